/*
 * Moves a projectile in a straight line at a fixed angle, one step per Update, and removes it when
 * it touches a BOSSWALLS or LIGHTNINGBUBBLE collider or its X leaves 0 to 720. Each step is 3
 * pixels, or 6 when the bottle is built angry.
 */
using Otter;
using System;
using BubbleGame.entities.Enemies;

namespace BubbleGame.entities.bubbles
{
    class BossBottle : Entity
    {
        Spritemap<String> _spriteMap;
        bool _isLeft;
        float speed = 3f;
        /// <summary>
        /// Angle in radians, passed to Math.Cos and Math.Sin; Update subtracts both terms, so an
        /// angle of 0 travels toward smaller X.
        /// </summary>
        double _angleNumber = 1;

        public BossBottle(float x, float y, bool isLeft, bool isAngry, double angleNumber)
        {
            _angleNumber = angleNumber;
            Y = y;
            X = x;
            _isLeft = isLeft;

            if (isAngry)
            {
                speed *= 2;
            }

            SetHitbox(16, 16, new int[] { (int)Global.Type.BOTTLE });
            // Shifts the 16x16 hitbox by 4 on each axis, which centers it in the 24x24 sprite
            // frame.
            base.Collider.X = 4;
            base.Collider.Y = 4;

            _spriteMap = new Spritemap<String>("assets/gfx/enemies/EnemyBottle.png", 24, 24);
            _spriteMap.Add("left", new int[] { 0, 1, 2, 3 }, 7f, 7f);
            _spriteMap.Add("right", new int[] { 3, 2, 1, 0 }, 7f, 7f);

            Graphic = _spriteMap;

            if (isLeft)
            {
                _spriteMap.Play("left");
            }
            else
            {
                _spriteMap.Play("right");
            }
        }

        public override void Update()
        {
            base.Update();

            // Example: with speed 3 and an angle of π/2, cos is about 0 and sin is 1, so X stays
            // put and Y drops by 3 each frame.
            X = X - (speed * ((float)Math.Cos(_angleNumber)));
            Y = Y - (speed * ((float)Math.Sin(_angleNumber)));

            var collidingWall = Collide((int)X, (int)Y, (int)Global.Type.BOSSWALLS);
            var playerBubble = Collide((int)X, (int)Y, (int)Global.Type.LIGHTNINGBUBBLE);

            if (collidingWall != null || playerBubble != null)
            {
                RemoveSelf();
            }
            if (X < 0 || X > 720)
            {
                RemoveSelf();
            }
        }

        public void ChangeAnimTo(String desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }
        public void Destroy()
        {
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
