namespace BubbleGame.Scenes
{
    using Otter;

    /// <summary>
    /// A Scene shown when the Game is won; pressing start returns to the menu
    /// </summary>
    internal class WinScreen : Scene
    {
        public Image titleImage = new Image("assets/gfx/menus/WinImage.png");
        /// <summary>
        /// The health figure is read once, when this scene is built, so the text keeps that value
        /// even after the reset below sets health back to 500.
        /// </summary>
        public Text enterText = new Text("You had this much health left: " + Global.PlayerHealth, 30);
        public Text enterText2 = new Text("heee!", 30);

        /// <summary>
        /// Create a new WinScreen Scene
        /// </summary>
        public WinScreen()
            : base()
        {
            titleImage.ScaleY = .8f;
            this.AddGraphic(titleImage);
            enterText.OutlineThickness = 12;
            enterText.CenterOrigin();
            enterText.X = Global.GAME.HalfWidth;
            enterText.Y = 230;

            enterText2.OutlineThickness = 12;
            enterText2.CenterOrigin();
            enterText2.X = Global.GAME.HalfWidth;
            enterText2.Y = 280;
            this.AddGraphic(enterText);
            this.AddGraphic(enterText2);
        }

        /// <summary>
        /// Update the Scene every frame; Only be called when the scene is active
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Restores every player global to its starting value before swapping to the menu, so a
            // new game does not inherit this run's position, speed, health or animation.
            if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
            {
                Global.PlayerX = 0.0f;
                Global.PlayerY = 0.0f;
                Global.PlayerSpeed = 1.0f;
                Global.PlayerHealth = 500;
                Global.PlayerCurrentAnim = "";
                
                Global.Player2X = 0.0f;
                Global.Player2Y = 0.0f;
                Global.Player2Speed = 3.0f;
                Global.Player2Health = 500;
                Global.Player2CurrentAnim = "";
                
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new BubbleGame.scenes.MenuScreen());
            }
        }
    }
}
