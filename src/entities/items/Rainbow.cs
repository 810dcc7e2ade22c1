/*
 * A potion pickup that scores like the other potion items. Once Global.ArePotionItemsAdded is
 * true, touching it gives that player 500 points, one potion count and a score popup, then removes
 * it. Each eaten rainbow flags itself. When the scene holds no uneaten Rainbow, the potion
 * background is added, the music-over flag is set and the closing sound plays.
 */
using BubbleGame.ui.FruitScores;
using BubbleGame.ui.PotionScores;
using BubbleGame.Utility;
using Otter;
using System;
using System.Linq;

namespace BubbleGame.entities.items
{
    public class Rainbow : Entity
    {
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Becomes true at pickup, so the final rainbow counts as eaten even though it is still
        /// present during the count.
        /// </summary>
        private bool _eaten;
        public Rainbow(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;
            SetHitbox(14, 14, new int[] {(int)Global.Type.POTIONITEM});
            base.Collider.X = 1;
            base.Collider.Y = 1;
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[1] { 125 }, 7, 7);
            _spriteMap.Play("main", true);
            this.Graphic = _spriteMap;

        }
        public override void Update()
        {
            base.Update();
            // Nothing happens, not even removal on solid tiles, until the potion items are flagged
            // as added.
            if (Global.ArePotionItemsAdded)
            {
                // A rainbow inside a solid tile is removed with no score.
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    Destroy();
                }

                //player1
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER) != null)
                {
                    // Each player's block runs separately, so two players touching the rainbow in
                    // the same frame both score.
                    PlayEatSound();

                    Scene.Add(new FruitScore(X, Y, 1, 500, false, false));
                    Global.Score += 500;
                    Global.PotionScore++;
                    CheckIfAllAreGone();

                    Destroy();
                }
                //2
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2) != null)
                {
                    PlayEatSound();

                    Scene.Add(new FruitScore(X, Y, 2, 500, false, false));
                    Global.Score2 += 500;
                    Global.PotionScore2++;
                    CheckIfAllAreGone();

                    Destroy();
                }
                //3
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3) != null)
                {
                    PlayEatSound();

                    Scene.Add(new FruitScore(X, Y, 3, 500, false, false));
                    Global.Score3 += 500;
                    Global.PotionScore3++;
                    CheckIfAllAreGone();

                    Destroy();
                }
                //4
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4) != null)
                {
                    PlayEatSound();

                    Scene.Add(new FruitScore(X, Y, 4, 500, false, false));
                    Global.Score4 += 500;
                    Global.PotionScore4++;
                    CheckIfAllAreGone();

                    Destroy();
                }
            }
        }

        private void CheckIfAllAreGone()
        {
            _eaten = true;
            // Only Rainbow entities are counted; other potion items do not affect this check.
            if (GetEntities<Rainbow>().Count(r => !r._eaten) == 0)
            {
                Scene.Add(new PotionBackground(10,10,true));
                Global.IsMusicPotionThemeOver = true;
                SoundManager.PlayRequestedSound("_goodPassword", 1f);

            }
        }

        private void PlayEatSound()
        {
            // Rolling 1 plays the first eating sound; any other result plays the second.
            int randNum = Rand.Int(1, 3);
            if(randNum == 1)
            {
               
                SoundManager.PlayRequestedSound("_eatCake", 0.7f);
            }
            else
            {
                SoundManager.PlayRequestedSound("_eatCakeTwo", 0.7f);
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
