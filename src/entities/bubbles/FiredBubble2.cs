/*
 * Carries the second player's just-fired bubble sideways, tagged FIREDBUBBLECYAN and moving by
 * Global.Player2BubbleSpeed per update, with wall probes starting only 8 pixels from its start. On
 * the third frame of its short animation it leaves a CyanBubble in its place, or a LightningBubble
 * owned by "player2" when the lightning flag is set, and then removes itself.
 */
using Otter;

namespace BubbleGame.entities.bubbles
{
    class FiredBubble2 : Entity
    {
        private Spritemap<string> _spriteMap;
        private bool _isLeft;
        private bool _isLightning;
        private float _initialX;

        public FiredBubble2(float x, float y, bool isLeft, bool isLightning = false)
        {
            if (isLeft)
            {
                X = x + 8;
                Y = y + 7;
            }
            else
            {
                X = x + 8;
                Y = y + 7;
            }

            _initialX = X;
            _isLeft = isLeft;
            _isLightning = isLightning;

            SetHitbox(8, 8, (int)Global.Type.FIREDBUBBLECYAN);
            Collider.X = 5;
            Collider.Y = 5;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            // Update watches for entry 2 of this list, so the flight lasts until the animation
            // reaches sprite frame 9. Changing the frames or delays changes how far the bubble
            // travels.
            _spriteMap.Add("main", new[] { 7, 8, 9 }, 10, 10);

            Graphic = _spriteMap;
            _spriteMap.Play("main", true);
        }

        public override void Update()
        {
            base.Update();

            if (_isLeft && X <= _initialX - 8)
            {
                if (!(AmICollidingWithWallsLeft(Collider)))
                {
                    X -= Global.Player2BubbleSpeed;
                }
                else
                {
                    X += 0;
                }
            }
            else if (_isLeft)
            {
                X -= Global.Player2BubbleSpeed;
            }
            else if (X >= _initialX + 8)
            {
                if (!(AmICollidingWithWallsRight(Collider)))
                {
                    X += Global.Player2BubbleSpeed;
                }
                else
                {
                    X += 0;
                }
            }
            else
            {
                X += Global.Player2BubbleSpeed;
            }

            // Spawning uses the current X and Y, so the floating bubble appears wherever the
            // flight stopped, including against a wall.
            if (_spriteMap.CurrentAnim == "main" && _spriteMap.CurrentFrameIndex == 2)
            {
                if (_isLightning == false)
                {
                    Scene.Add<CyanBubble>(new CyanBubble(X, Y));
                }
                else
                {
                    Scene.Add<LightningBubble>(new LightningBubble(X, Y, "player2"));
                }
                Destroy();
            }
        }

        /// <summary>
        /// Restarts only when the name changes, so calling this every update with the same name
        /// does not keep resetting the animation to its first frame.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

        public bool AmICollidingWithWalls(Collider c)
        {
            return c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null;
        }

        /// <summary>
        /// Probes one Player2BubbleSpeed step to the left using the truncated integer position. Any
        /// SOLID collider there gives true.
        /// </summary>
        public bool AmICollidingWithWallsLeft(Collider c)
        {
            return c.Collide((int)X - Global.Player2BubbleSpeed, (int)Y, (int)Global.Type.SOLID) != null;
        }

        public bool AmICollidingWithWallsRight(Collider c)
        {
            return c.Collide((int)X + Global.Player2BubbleSpeed, (int)Y, (int)Global.Type.SOLID) != null;
        }

        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
