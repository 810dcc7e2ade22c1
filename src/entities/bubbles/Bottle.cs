/*
 * Throws a bottle that flies horizontally, turns around on hitting a SOLID, and removes itself
 * once it passes back over its spawn X, which also clears the owning Drunk's wait flag. Update
 * moves it first and then checks the wall ahead, the return point and the screen bounds. A bottle
 * found inside a wall is destroyed at once.
 */
using BubbleGame.Utility;
using Otter;
using System;
using BubbleGame.entities.Enemies;

namespace BubbleGame.entities.bubbles
{
    class Bottle : Entity
    {
        /// <summary>
        /// Pixels moved per Update; an angry throw doubles it from 4 to 8.
        /// </summary>
        private float speed = 4;

        private Spritemap<String> _spriteMap;
        private bool _isLeft = false;
        /// <summary>
        /// Set false only when a wall overlap is found, so the in-wall check runs on every Update
        /// until then.
        /// </summary>
        private bool _firstCheck = true;

        /// <summary>
        /// Spawn X, used to detect when the bottle has come back past where it was thrown.
        /// </summary>
        private float _startPositionX;
        private bool _isDrunkFacingLeft = true;

        private Drunk _drunk;

        public Bottle(float x, float y, bool isLeft, bool isAngry, Drunk drunk)
        {
            _drunk = drunk;
            // Both branches place the bottle at x; only _isDrunkFacingLeft differs, and it ends up
            // equal to isLeft.
            if (isLeft)
            {
                this.X = x;
                this._startPositionX = x;
                this._isDrunkFacingLeft = true;
            }
            else
            {
                this.X = x;
                this._startPositionX = x;
                this._isDrunkFacingLeft = false;
            }

            this.Y = y;
            this._isLeft = isLeft;

            if (isAngry)
            {
                speed *= 2;
            }

            // The 8x8 hitbox is offset by 4,4 so it sits in the middle of the 16x16 sprite frame.
            SetHitbox(8, 8, (int)Global.Type.BOTTLE);
            this.Collider.X = 4;
            this.Collider.Y = 4;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);
            _spriteMap.Add("left", new int[] { 172, 175, 174, 173 }, 10, 10);
            _spriteMap.Add("right", new int[] { 172, 173, 174, 175 }, 10, 10);

            this.Graphic = _spriteMap;

            if (isLeft)
            {
                _spriteMap.Play("left", true);
            }
            else
            {
                _spriteMap.Play("right", true);
            }

            SoundManager.PlayRequestedSound("_bounceBottle", .5f);
        }

        public override void Update()
        {
            base.Update();

            // Destroy does not return from Update, so movement and the later checks still run this
            // frame.
            if(_firstCheck && AmICollidingWithWalls(this.Collider))
            {
                _firstCheck = false;
                Destroy();
            }

            if (_isLeft)
            {
                this.X -= speed;
            }
            else
            {
                this.X += speed;
            }

            if (_isLeft)
            {
                // Probes one step ahead at the current speed; a SOLID there flips direction and
                // animation.
                if (Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    _isLeft = false;
                    ChangeAnimTo("right");
                }
            }
            else
            {
                if (Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    _isLeft = true;
                    ChangeAnimTo("left");
                }
            }

            // Example: start 100, thrown left at speed 4; the first Update gives X=96, and once it
            // bounces back X reaches 100 and Destroy runs.
            if(_isDrunkFacingLeft && this.X >= this._startPositionX)
            {
                Destroy();
            }
            else if(!_isDrunkFacingLeft && this.X <= this._startPositionX)
            {
                Destroy();
            }

            // Outside 0..720 the entity is removed with RemoveSelf rather than Destroy.
            if (X < 0 || X > 720)
            {
                this.RemoveSelf();
            }
        }

        public void ChangeAnimTo(string desiredAnimation)
        {
            // Replays only on a real change, so the current animation is not restarted each frame.
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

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
            // Clears the Drunk's wait flag before the bottle leaves the scene.
            this._drunk.IsWaitingForBottle = false;
            this.RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
