/*
 * Drifts an animated 8x8 bubble upward by half a pixel per frame while the game is not paused,
 * wrapping it inside a 720x480 area. Once Title.DropTime has run out, it also sways the bubble
 * left or right by a random amount each frame.
 */
namespace BubbleGame.ui
{
    using Otter;
    
    public class IntroBubble : Entity
    {
        private Spritemap<string> _spriteMap;
        private int direction;
        public IntroBubble(float x, float y)
        {
            X = x;
            Y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/ui/IntroBubble.png", 8, 8);
            GetAnimation();
            
            Graphic = _spriteMap;

            _spriteMap.Play("move", true);

            // Only the values 1 and 2 give sideways drift; any other value keeps X fixed.
            direction = Rand.Int(0, 4);

        }
      
        public override void Update()
        {
            base.Update();

            if (Global.IsGamePaused == false)
            {
                this.Y -= (.5f);
                // A bubble leaving the top comes back at Y 480; X wraps between 0 and 720 in the
                // same way.
                if(Y <= 0)
                {
                    Y = 480;
                }
            
                if(X <= 0)
                {
                    X = 720;
                }
                if(X > 720)
                {
                    X = 0;
                }
                
                if (direction == 1 && Title.DropTime <= 0)
                {
                    X += Rand.Float(0.2f, 0.6f);
                }
                else if (direction == 2 && Title.DropTime <= 0)
                {
                    X -= Rand.Float(0.3f, 0.6f);
                }
                else
                {
                    this.X += 0;
                }
            }
        }

        public void GetAnimation()
        {
            int Animation = Rand.Int(1, 5);
            float AnimationSpeed = Rand.Float(10, 16);

            // The four cases loop the same four frames from different starting frames, so bubbles
            // don't animate in step; the speed is also random, between 10 and 16.
            switch (Animation)
            {
                case 1:
                    _spriteMap.Add("move", new int[] { 0, 1, 2, 3 }, AnimationSpeed, AnimationSpeed);
                    break;
                case 2:
                    _spriteMap.Add("move", new int[] { 1, 2, 3, 0 }, AnimationSpeed, AnimationSpeed);
                    break;
                case 3:
                    _spriteMap.Add("move", new int[] { 2, 3, 0, 1 }, AnimationSpeed, AnimationSpeed);
                    break;
                default:
                    _spriteMap.Add("move", new int[] { 3, 0, 1, 2 }, AnimationSpeed, AnimationSpeed);
                    break;
            }
        }
    }
}
