/*
 * A short-lived shot for player three that moves horizontally by Global.Player3BubbleSpeed each
 * frame. Walls ahead are checked only after the first 8 pixels of travel. When its three-frame
 * animation reaches the last frame, it spawns a PurpleBubble, or a LightningBubble labelled
 * "player3", at its position and removes itself. The animation timing together with the speed
 * decides how far the shot flies.
 */
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.entities.bubbles
{
   class FiredBubble3 : Entity
    {
        private Spritemap<string> _spriteMap;
        private bool _isLeft, _isLightning;
        private float _initialX;

        /// <summary>
        /// Both branches use the same 8 and 7 pixel offset. The 8 by 8 hitbox is shifted 5 pixels
        /// in each axis inside the 16 by 16 sprite.
        /// </summary>
        public FiredBubble3(float x, float y, bool isLeft, bool isLightning = false)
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

            SetHitbox(8, 8, new int[] { (int)Global.Type.FIREDBUBBLEPURPLE });
            Collider.X = 5;
            Collider.Y = 5;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 13, 14, 15 }, 10, 10);
            Graphic = _spriteMap;
            _spriteMap.Play("main", true);
        }

        public override void Update()
        {
            base.Update();

            // The wall test starts once the shot is 8 pixels from its start. With a speed of 4, a
            // left shot moves 4 and then 8 pixels unchecked; after that it holds still whenever a
            // tag 9 collider lies one step ahead.
            if (_isLeft == true && X <= _initialX - 8)
            {
                if (!AmICollidingWithWallsLeft(Collider))
                {
                    X -= Global.Player3BubbleSpeed;
                }
                else
                {
                    X += 0;
                }
            }
            else if (_isLeft == true)
            {
                X -= Global.Player3BubbleSpeed;
            }
            else if (X >= _initialX + 8)
            {
                if (!AmICollidingWithWallsRight(Collider))
                {
                    X += Global.Player3BubbleSpeed;
                }
                else
                {
                    X += 0;
                }
            }
            else
            {
                X += Global.Player3BubbleSpeed;
            }



            // Frame index 2 is the third and last frame, so the shot turns into a bubble when that
            // frame begins.
            if (_spriteMap.CurrentAnim == "main" && _spriteMap.CurrentFrameIndex == 2)
            {
                if (_isLightning == false)
                    Scene.Add<PurpleBubble>(new PurpleBubble(X, Y));
                else
                    Scene.Add<LightningBubble>(new LightningBubble(X, Y, "player3"));

                Destroy();
                
            }

            
        }

        /// <summary>
        /// Plays the animation only when the name differs, so calling it each frame does not
        /// restart the current one.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
                _spriteMap.Play(desiredAnimation, true);
        }

        /// <summary>
        /// Tests for tag 9 at the current position, truncated to int. The Left and Right variants
        /// test one speed step ahead instead.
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
            if ((other = c.Collide((int)X - Global.Player3BubbleSpeed, (int)Y, new int[] { 9 })) != null)
                return true;

            return false;
        }
        public bool AmICollidingWithWallsRight(Collider c)
        {
            Collider other;
            if ((other = c.Collide((int)X + Global.Player3BubbleSpeed, (int)Y, new int[] { 9 })) != null)
                return true;

            return false;
        }
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
