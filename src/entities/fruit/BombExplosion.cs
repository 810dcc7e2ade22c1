/*
 * Plays a short explosion or hit animation at a point together with a separate full-screen flash
 * entity, and removes both once the animation reaches its last frame. The constructor picks one of
 * three frame sequences from the two flags. Added puts the flash into the same scene, and each
 * Update recolors the flash and checks for the final frame index of the chosen sequence.
 */
using Otter;

namespace BubbleGame.entities.fruit
{
    public class BombExplosion : Otter.Entity
    {
        private Spritemap<string> _spriteMap;

        Entity _flash; // anything that isn't a bomb needs a flash graphic to indicate that they just hit the special.

        bool _isBomb;
        bool _isFlash;

        public BombExplosion(float x, float y, bool isBomb = true, bool isFlash = true)
        {
            // The 32x32 sprite is drawn 7 pixels up and left of the given point.
            X = x - 7;
            Y = y - 7;

            _isBomb = isBomb;
            _isFlash = isFlash;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/BombExplosion.png", 32, 32);

            // isBomb is checked first, so isFlash only matters when isBomb is false; the same
            // order is repeated in Update.
            if (isBomb)
            {
                _spriteMap.Add("explode", new int[] { 0, 1, 0, 1 }, new float[] { 7, 7 });
            }
            else if (isFlash)
            {
                _spriteMap.Add("explode", new int[] { 2, 2, 2, 2 }, new float[] { 7, 7 });
            }
            else
            {
                // With both flags false the sequence has 13 frames at a shorter frame time of 3,
                // so it flickers for longer.
                _spriteMap.Add("explode", new int[] { 0, 1, 0, 1, 1, 0, 1, 1, 0, 1, 1, 0, 1 }, new float[] { 3, 3 });
            }

            _spriteMap.Play("explode"); // Little hack so this will play the animation.

            Graphic = _spriteMap;

            Layer = 1;

            // The flash is its own entity covering 720x480, so it has to be added to and removed
            // from the scene separately from this one.
            _flash = new Entity(0, 0);
            _flash.AddGraphic(Image.CreateRectangle(720, 480, Color.Orange));
            _flash.Layer = 4;
        }

        public override void Added()
        {
            base.Added();

            // Scene is only set once this entity has been added, so the flash cannot be added from
            // the constructor.
            Scene.Add(_flash);
        }

        public override void Update()
        {
            base.Update();

            Global.ColorChanger(_flash, Color.FromBytes(0, 0, 0, 200), Color.FromBytes(254, 172, 78, 200), 3);

            if (_isBomb)
            {
                // Index 3 is the last of the four frames, so the entity is removed as soon as that
                // frame is reached.
                if (_spriteMap.CurrentAnim == "explode" && _spriteMap.CurrentFrameIndex == 3)
                {
                    // The flash is removed together with this entity; otherwise it would stay on
                    // screen with nothing left to remove it.
                    _flash.RemoveSelf();
                    Destroy();
                }
            }
            else if (_isFlash)
            {
                if (_spriteMap.CurrentAnim == "explode" && _spriteMap.CurrentFrameIndex == 3)
                {
                    _flash.RemoveSelf();
                    Destroy();
                }
            }
            else
            {
                // Index 12 is the last of the 13 frames in this sequence.
                if (_spriteMap.CurrentAnim == "explode" && _spriteMap.CurrentFrameIndex == 12)
                {
                    _flash.RemoveSelf();
                    Destroy();
                }
            }
        }

        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
