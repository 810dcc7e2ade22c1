/*
 * Places a looping two-frame GameOver sprite, cut into 91x11 frames, at the given position on
 * layer 1.
 */
namespace BubbleGame.ui
{
    using Otter;
    
    internal class GameOver : Entity
    {
        private Spritemap<string> _spriteMap;

        public GameOver(float x, float y)
        {
            
            X = x;
            Y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/ui/GameOver.png", 91, 11);
            
            // Both frames run at speed 10, so frames 0 and 1 alternate at an even pace.
            _spriteMap.Add("main", new int[] { 0, 1 },10.0f, 10.0f);
            
            _spriteMap.Play("main", true);
            
            Graphic = _spriteMap;
            
            Layer = 1;
        }
        
        
        
        
    }
}
