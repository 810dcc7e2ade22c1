/*
 * Draws a fixed glyph, cell 36 of the white glyph sheet (the text entities' x cell), at the given
 * position on layer -10 and in group 100.
 */
using Otter;

namespace BubbleGame.ui
{
    class PauseMenuMusicX : Entity
    {
        private Spritemap<string> _spriteMap;

        public PauseMenuMusicX(float x, float y)
        {
            X = x;
            Y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/ui/WhiteNumbers.png", 10, 10);
            _spriteMap.Add("x", new int[] { 36 }, new float[] { 10, 10 });
            _spriteMap.Play("x", true);

            Graphic = _spriteMap;

            Layer = -10;
            Group = 100;
        }

        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
