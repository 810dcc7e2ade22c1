/*
 * Fires a rock that travels straight in one direction until a SOLID is one step ahead. At that
 * point it plays a two-frame death animation and removes itself. It also removes itself outside
 * the 0..720 horizontal range. Angry rocks move twice as fast.
 */
using BubbleGame.Utility;
using Otter;
using System;

namespace BubbleGame.entities.bubbles
{
    class Redrock : Entity
    {
        /// <summary>
        /// Pixels moved per Update; an angry rock moves 2.
        /// </summary>
        private float speed = 1f;

        private Spritemap<String> _spriteMap;
        private bool _isLeft = true;

        public Redrock(float x, float y, bool isLeft, bool isAngry)
        {
            // Spawns 8 pixels toward its direction of travel, so a left rock at x=50 starts at 42.
            if (isLeft)
            {
                this.X = x - 8;
            }
            else
            {
                this.X = x + 8;
            }
            
            this.Y = y;
            this._isLeft = isLeft;

            if(isAngry)
            {
                speed *= 2;
            }

            // The 8x8 hitbox is offset by 4,4 to centre it in the 16x16 frame.
            SetHitbox(8,8,(int)Global.Type.REDROCK);
            this.Collider.X = 4;
            this.Collider.Y = 4;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);
            _spriteMap.Add("left", new int[] { 176, 178 }, 10, 10);
            _spriteMap.Add("right", new int[] { 177, 179 }, 10, 10);
            _spriteMap.Add("death", new int[] { 180, 181 }, 10, 10);
            this.Graphic = _spriteMap;

            if (isLeft)
            {
                _spriteMap.Play("left", true);
            }
            else
            {
                _spriteMap.Play("right", true);
            }

            SoundManager.PlayRequestedSound("_paback", 1);
        }

        public override void Update()
        {
            base.Update();
            // Movement stops once the death animation is playing.
            if (_isLeft && _spriteMap.CurrentAnim != "death")
            {
                this.X -= speed;
            }
            else if (_spriteMap.CurrentAnim != "death")
            {
                this.X += speed;
            }

            // A SOLID one step ahead starts the death animation; later frames leave it running
            // because ChangeAnimTo skips the same name.
            if(_isLeft)
            {
                if(Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    ChangeAnimTo("death");
                }
            }
            else
            {
                if (Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    ChangeAnimTo("death");
                }
            }

            // Removal waits until the death animation reaches its second frame (index 1).
            if(_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }

            if (X < 0 || X > 720)
            {
                this.RemoveSelf();
            }
        }

        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

        /// <summary>
        /// Tests the given collider at the rock's current position against SOLID.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            this.RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
