/*
 * Shows a one-frame 8x8 dash sprite at the given position, and each frame shows or hides it from
 * the static IsShown flag that every Dash instance shares.
 */
namespace BubbleGame.ui
{
    using Otter;

    internal class Dash : Entity
    {
        private Spritemap<string> _spriteMap;

        public Dash(float x, float y)
        {
            X = x;
            Y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/ui/dash.png", 8, 8);

            _spriteMap.Add("move", new int[] { 0 }, 1.0f, 1.0f);

            Graphic = _spriteMap;

            _spriteMap.Play("move", true);
        }

        public static bool IsShown;

        public override void Update()
        {
            base.Update();
            
            // Visibility is set only through alpha, so a hidden Dash still exists and updates.
            if (IsShown)
            {
                Graphic.Alpha = 1f;
                return;
            }

            Graphic.Alpha = 0.0f;
           
            
        }
        
        
    }
}
