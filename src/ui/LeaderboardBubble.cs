/*
 * Drifts a one-frame 16x16 bubble upward by half a pixel per frame, wrapping it inside a 720x480
 * area, and may sway it left or right by a random amount each frame. Unlike IntroBubble, it
 * ignores pause and has no start delay. Its frame is picked from the number of players.
 */
namespace BubbleGame.ui
{
    using Otter;
    
    public class LeaderboardBubble : Entity
    {
        private Spritemap<string> _spriteMap;
        private int direction;
        public LeaderboardBubble(float x, float y)
        {
            X = x;
            Y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            GetAnimation();
            
            Graphic = _spriteMap;

            _spriteMap.Play("move", true);

            direction = Rand.Int(0, 4);
        }
      
        public override void Update()
        {
            base.Update();

            this.Y -= (.5f);
            // Wrapping waits until Y or X reaches -16, one sprite width, so the bubble is fully
            // off screen before it jumps to 480 or 720.
            if(Y <= -16)
            {
                Y = 480;
            }
            
            if(X <= -16)
            {
                X = 720;
            }
            if(X > 720)
            {
                X = 0;
            }

            // Only the values 1 and 2 give sideways drift; every other direction keeps X fixed.
            if (direction == 1)
            {
                X += Rand.Float(0.2f, 0.6f);
            }
            else if (direction == 2)
            {
                X -= Rand.Float(0.3f, 0.6f);
            }
            else
            {
                this.X += 0;
            }
        }

        /// <summary>
        /// Picks which of four frames to show, widening the random range by one for each player
        /// from one to four; any other NumberOfPlayers leaves Animation at 1, which is frame 3.
        /// </summary>
        public void GetAnimation()
        {
            int Animation = 1;

            if (Global.NumberOfPlayers == 1)
            {
                Animation = Rand.Int(1, 2);
            }
            
            if (Global.NumberOfPlayers == 2)
            {
                Animation = Rand.Int(1, 3);
            }
            
            if (Global.NumberOfPlayers == 3)
            {
                Animation = Rand.Int(1, 4);
            }
            
            if (Global.NumberOfPlayers == 4)
            {
                Animation = Rand.Int(1, 5);
            }
            
            
            float AnimationSpeed = Rand.Float(10, 16);

            // Each case holds a single frame, so the random speed has no visible effect.
            switch (Animation)
            {
                case 1:
                    _spriteMap.Add("move", new int[] { 3 }, AnimationSpeed, AnimationSpeed);
                    break;
                case 2:
                    _spriteMap.Add("move", new int[] { 10 }, AnimationSpeed, AnimationSpeed);
                    break;
                case 3:
                    _spriteMap.Add("move", new int[] { 16 }, AnimationSpeed, AnimationSpeed);
                    break;
                default:
                    _spriteMap.Add("move", new int[] { 22 }, AnimationSpeed, AnimationSpeed);
                    break;
            }
        }
    }
}
