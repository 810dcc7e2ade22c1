using System.Linq;
using Otter;

namespace BubbleGame.entities.items
{
    /// <summary>
    /// This is a special item that was added in where you collect an item in a level that is turning things
    /// on and off, such as Bubble Bobble's "Vutti Vutti" track in the original, or probably other games.
    /// Upon collecting it, the level will automatically win.
    /// </summary>
    public class Sunflower : Otter.Entity
    {
        private Spritemap<string> _spriteMap;
        private bool _eaten;

        public Sunflower(float x, float y)
        {
            X = x;
            Y = y;

            // A 14x14 box offset by 1 pixel fits inside the 16x16 sprite with a one-pixel margin
            // all round.
            SetHitbox(14, 14, (int)Global.Type.POTIONITEM);
            Collider.X = 1; // This was added because otherwise the Sunflower would rounded down when colliding
            Collider.Y = 1; // with the left or top part of the Bubble. Needed for the next sunflower scene.

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[] { 94 }, new float[] { 7, 7 });
            _spriteMap.Play("main");

            Graphic = _spriteMap;
        }

        public override void Update()
        {
            base.Update();

            // Inactive until the potion items are added, so the sunflower cannot be collected or
            // removed before then.
            if (Global.ArePotionItemsAdded)
            {
                // Touching a solid removes the sunflower without scoring it or marking it eaten.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    Destroy();
                }

                // The popup value and the score added are both 500 and must stay equal. The
                // popup's player index (1-4) matches the score field.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER) != null)
                {
                    PlayEatSound();

                    Scene.Add(new ui.FruitScores.FruitScore(X, Y, 1, 500, false, false));
                    Global.Score += 500;
                    Global.PotionScore++; // This easter egg scene is still not over... Unless your special powers killed things...
                    CheckIfAllAreGone();
                    Destroy();
                }

                // These checks are not exclusive, so two players touching in the same frame are
                // each scored.
                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2) != null)
                {
                    PlayEatSound();

                    Scene.Add(new ui.FruitScores.FruitScore(X, Y, 2, 500, false, false));
                    Global.Score2 += 500;
                    Global.PotionScore2++;
                    CheckIfAllAreGone();
                    Destroy();
                }

                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3) != null)
                {
                    PlayEatSound();

                    Scene.Add(new ui.FruitScores.FruitScore(X, Y, 3, 500, false, false));
                    Global.Score3 += 500;
                    Global.PotionScore3++;
                    CheckIfAllAreGone();
                    Destroy();
                }

                if (Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4) != null)
                {
                    PlayEatSound();

                    Scene.Add(new ui.FruitScores.FruitScore(X, Y, 4, 500, false, false));
                    Global.Score4 += 500;
                    Global.PotionScore4++;
                    CheckIfAllAreGone();
                    Destroy();
                }
            }
        }

        void CheckIfAllAreGone()
        {
            // Set before counting, so this sunflower counts as eaten even while the scene still
            // lists it.
            _eaten = true;
            // Only Sunflowers are counted, so the finale runs when none is left uneaten.
            if (GetEntities<Sunflower>().Count(s => !s._eaten) == 0) // We need to check if every sunflower has been eaten, otherwise the game won't finish the stage.
            {
                Scene.Add(new ui.PotionScores.PotionBackground(10, 10, true));
                Global.IsMusicPotionThemeOver = true;
                Utility.SoundManager.PlayRequestedSound("_goodPassword", 1);
            }
        }
        
        void PlayEatSound()
        {
            // The first sound plays only when Rand.Int returns 1, and the second otherwise.
            if (Rand.Int(1, 3) == 1)
            {
                Utility.SoundManager.PlayRequestedSound("_eatCake", 0.70f);
            }
            else
            {
                Utility.SoundManager.PlayRequestedSound("_eatCakeTwo", 0.70f);
            }
        }

        public override void Render()
        {
            base.Render();
        }

        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
