/*
 * Shows the title image and, while the game is not paused, lowers it 2.5 pixels per update until
 * the shared DropTime countdown runs out: 200 updates move it 500 pixels.
 */
namespace BubbleGame.ui
{
    using Otter;

    public class Title : Entity
    {
        /// <summary>
        /// Static, so every Title shares and spends one countdown, and this class never resets it.
        /// </summary>
        public static int DropTime = 200;

        private Image _image;

        public Title(float x, float y)
        {
            X = x;
            Y = y;

            _image = new Image("assets/gfx/menus/Title.png");

            Graphic = _image;
        }

        public override void Update()
        {
            base.Update();

            if (Global.IsGamePaused == false && DropTime > 0)
            {
                Y += 2.5f;
                DropTime--;
            }
        }
    }
}
