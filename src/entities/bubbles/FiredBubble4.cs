/*
 * A short-lived shot for player four that moves horizontally by Global.Player4BubbleSpeed each
 * frame, checking for walls only after its first 8 pixels. When its three-frame animation reaches
 * the last frame, it spawns an OrangeBubble, or a LightningBubble labelled "player4", where it
 * stands and removes itself. The reach of a shot therefore depends on the animation timing and the
 * speed together.
 */
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.entities.bubbles
{
    class FiredBubble4 : Entity
    {
        private Spritemap<string> _spriteMap;
        private bool _isLeft, _isLightning;
        private float _initialX;

        /// <summary>
        /// The spawn point is offset by 8 and 7 pixels whichever way the shot faces. The 8 by 8
        /// hitbox sits 5 pixels in from the sprite's corner.
        /// </summary>
        public FiredBubble4(float x, float y, bool isLeft, bool isLightning = false)
        {
            if (isLeft == true)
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

            SetHitbox(8, 8, new int[] { (int)Global.Type.FIREDBUBBLEORANGE });
            Collider.X = 5;
            Collider.Y = 5;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 19, 20, 21 }, 10, 10);
            Graphic = _spriteMap;
            _spriteMap.Play("main", true);
        }

        public override void Update()
        {
            base.Update();

            // Free travel for the first 8 pixels. With a speed of 3, a right shot reaches 3, 6 and
            // then 9 pixels before the tag 9 check one step ahead can stop it.
            if (_isLeft == true && X <= _initialX - 8)
            {
                if (!AmICollidingWithWallsLeft(Collider))
                {
                    X -= Global.Player4BubbleSpeed;
                }
                else
                {
                    X += 0;
                }
            }
            else if (_isLeft == true)
            {
                X -= Global.Player4BubbleSpeed;
            }
            else if (X >= _initialX + 8)
            {
                if (!AmICollidingWithWallsRight(Collider))
                {
                    X += Global.Player4BubbleSpeed;
                }
                else
                {
                    X += 0;
                }
            }
            else
            {
                X += Global.Player4BubbleSpeed;
            }

            // Index 2 is the last of the three frames; the shot converts into a bubble when that
            // frame starts.
            if (_spriteMap.CurrentAnim == "main" && _spriteMap.CurrentFrameIndex == 2)
            {
                if(_isLightning == false)
                    Scene.Add<OrangeBubble>(new OrangeBubble(X, Y));
                else
                    Scene.Add<LightningBubble>(new LightningBubble(X, Y, "player4"));

                Destroy();
            }
        }

        /// <summary>
        /// Starts the animation only when the name changes, so repeated calls do not reset it.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
                _spriteMap.Play(desiredAnimation, true);
        }

        /// <summary>
        /// Checks tag 9 at the current truncated position. The Left and Right forms check one speed
        /// step ahead.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            Collider other;
            if ((other = c.Collide((int)X, (int)Y, new int[] { 9 })) != null)
                return true;

            return false;
        }
        public bool AmICollidingWithWallsLeft(Collider c)
        {
            Collider other;
            if ((other = c.Collide((int)X - Global.Player4BubbleSpeed, (int)Y, new int[] { 9 })) != null)
                return true;

            return false;
        }
        public bool AmICollidingWithWallsRight(Collider c)
        {
            Collider other;
            if ((other = c.Collide((int)X + Global.Player4BubbleSpeed, (int)Y, new int[] { 9 })) != null)
                return true;

            return false;
        }
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
