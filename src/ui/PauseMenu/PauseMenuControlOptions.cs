using Otter;
using System.Collections.Generic;

namespace BubbleGame.ui.PauseMenu
{
    /// <summary>
    /// Controller options panel. It shows four columns of per-player bindings plus the "Go Back"
    /// row, all written once as character entities.
    /// </summary>
    public class PauseMenuControlOptions : Entity
    {
        public static bool IsDestroy;
        private bool _one = true;
        private Session _app = Global.PlayerSession;
        private Session _app2 = Global.Player2Session;
        private Session _app3 = Global.Player3Session;
        private Session _app4 = Global.Player4Session;
        private Session _pp = Global.PausePersonSession;

        /// <summary>
        /// Constructor. Adds the large black background graphic.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <date>
        /// Updated: 6/28/2017
        /// </date>
        public PauseMenuControlOptions(float x, float y)
        {
            AddGraphic(Image.CreateRectangle(675, 300, Color.Black));
            Layer = -10;
            Group = 100;

            //Import the controls for each person
            _app.Data.Import("", true);
            _app2.Data.Import("", true);
            _app3.Data.Import("", true);
            _app4.Data.Import("", true);
            _pp.Data.Import("", true);
        }

        /// <summary>
        /// Update method. 
        /// </summary>
        /// <date>
        /// Updated: 6/28/2017
        /// </date>
        public override void Update()
        {
            base.Update();

            //Make sure the options are 
            X = Scene.CameraX + 20;
            Y = Scene.CameraY + 100;

            //If we are done changing controls and then press the escape key/button, we 
            //should destroy our tool tool so we can return to our normal game.
            if(!PauseMenuBubble.IsChangingEscape)
            {
                if (Global.PausePersonSession.Controller.Button("PPEscape").Pressed || IsDestroy)
                    Destroy();
            }


            //And finally, since this is just loop through the files many times, 
            //we can just use an illogical bit of code to keep track if it's ran 
            //once.
            if(_one)
            {
                // Cleared first so the character entities are only added on the first frame.
                _one = false;

                //Write the main menu header. Writing is just constantly adding 8 onto x because
                //every character is 8 pixels wide.
                WriteWord(275, 110, "Controller Options: ", Color.White, 1, -10);

                //Write the player 1 control menu.
                WriteWord(25, 150, "Player 1 Controls:", Color.Green, 1, -10);
                // Labels are a snapshot of the session data at this moment. A rebinding made
                // afterwards only shows once the panel is rebuilt.
                WriteWord(25, 170, "Up:   " + _app.Data.GetStringOrDefault("P1Up"), Color.Green, 1, -10);
                WriteWord(25, 190, "Down: " + _app.Data.GetStringOrDefault("P1Down"), Color.Green, 1, -10);
                WriteWord(25, 210, "Left: " + _app.Data.GetStringOrDefault("P1Left"), Color.Green, 1, -10);
                // Each prefix is 6 characters wide, so every value starts at the same column: 25 +
                // 6 * 8 = 73.
                WriteWord(25, 230, "Right:" + _app.Data.GetStringOrDefault("P1Right"), Color.Green, 1, -10);
                WriteWord(25, 250, "Jump: " + _app.Data.GetStringOrDefault("P1Jump"), Color.Green, 1, -10);
                WriteWord(25, 270, "Fire: " + _app.Data.GetStringOrDefault("P1Fire"), Color.Green, 1, -10);
                WriteWord(25, 290, "Start:" + _app.Data.GetStringOrDefault("P1Start"), Color.Green, 1, -10);
                // "Escape:" is 7 characters, so this value starts at 81 instead of 73. Only player
                // 1 has this row.
                WriteWord(25, 310, "Escape:" + _app.Data.GetStringOrDefault("P1Escape"), Color.Green, 1, -10);
                // The defaults rows for all four columns sit at y = 350, leaving a gap below the
                // last binding row.
                WriteWord(25, 350, "Set P1 to Defaults", Color.Green, 1, -10);

                //Write the player 2 control menu.
                WriteWord(200, 150, "Player 2 Controls:", Color.Cyan, 1, -10);
                WriteWord(200, 170, "Up:   " + _app2.Data.GetStringOrDefault("P2Up"), Color.Cyan, 1, -10);
                WriteWord(200, 190, "Down: " + _app2.Data.GetStringOrDefault("P2Down"), Color.Cyan, 1, -10);
                WriteWord(200, 210, "Left: " + _app2.Data.GetStringOrDefault("P2Left"), Color.Cyan, 1, -10);
                WriteWord(200, 230, "Right:" + _app2.Data.GetStringOrDefault("P2Right"), Color.Cyan, 1, -10);
                WriteWord(200, 250, "Jump: " + _app2.Data.GetStringOrDefault("P2Jump"), Color.Cyan, 1, -10);
                WriteWord(200, 270, "Fire: " + _app2.Data.GetStringOrDefault("P2Fire"), Color.Cyan, 1, -10);
                WriteWord(200, 350, "Set P2 to Defaults", Color.Cyan, 1, -10);

                //Write the player 3 control menu.
                WriteWord(375, 150, "Player 3 Controls:", Color.Magenta, 1, -10);
                WriteWord(375, 170, "Up:   " + _app3.Data.GetStringOrDefault("P3Up"), Color.Magenta, 1, -10);
                WriteWord(375, 190, "Down: " + _app3.Data.GetStringOrDefault("P3Down"), Color.Magenta, 1, -10);
                WriteWord(375, 210, "Left: " + _app3.Data.GetStringOrDefault("P3Left"), Color.Magenta, 1, -10);
                WriteWord(375, 230, "Right:" + _app3.Data.GetStringOrDefault("P3Right"), Color.Magenta, 1, -10);
                WriteWord(375, 250, "Jump: " + _app3.Data.GetStringOrDefault("P3Jump"), Color.Magenta, 1, -10);
                WriteWord(375, 270, "Fire: " + _app3.Data.GetStringOrDefault("P3Fire"), Color.Magenta, 1, -10);
                WriteWord(375, 350, "Set P3 to Defaults", Color.Magenta, 1, -10);

                //Write the player 4 control menu.
                WriteWord(550, 150, "Player 4 Controls:", Color.Orange, 1, -10);
                WriteWord(550, 170, "Up:   " + _app4.Data.GetStringOrDefault("P4Up"), Color.Orange, 1, -10);
                WriteWord(550, 190, "Down: " + _app4.Data.GetStringOrDefault("P4Down"), Color.Orange, 1, -10);
                WriteWord(550, 210, "Left: " + _app4.Data.GetStringOrDefault("P4Left"), Color.Orange, 1, -10);
                WriteWord(550, 230, "Right:" + _app4.Data.GetStringOrDefault("P4Right"), Color.Orange, 1, -10);
                WriteWord(550, 250, "Jump: " + _app4.Data.GetStringOrDefault("P4Jump"), Color.Orange, 1, -10);
                WriteWord(550, 270, "Fire: " + _app4.Data.GetStringOrDefault("P4Fire"), Color.Orange, 1, -10);
                WriteWord(550, 350, "Set P4 to Defaults", Color.Orange, 1, -10);

                //Write the Go Back option.
                WriteWord(325, 370, "Go Back", Color.White, 1, -10);
            }
        }

        /// <summary>
        /// Method to write a word individually as we keep moving on
        /// the x for every number we write.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="word"></param>
        /// <param name="color"></param>
        /// <param name="scale"></param>
        /// <param name="layer"></param>
        /// <date>
        /// Updated: 6/28/2017
        /// </date>
        public void WriteWord(float x, float y, string word, Color color, float scale, int layer)
        {
            int offset = 0;
            for (int i = 0; i < word.Length; i++)
            {
                Scene.Add(new PauseMenuNumbers(x + offset, y, word[i].ToString(), color, scale, layer));
                offset += 8;
            }
        }

        /// <summary>
        /// Destroys this object and then destroys every PauseMenuNumber object
        /// that exists.
        /// </summary>
        /// <date>
        /// Updated: 6/19/2017
        /// </date>
        public void Destroy()
        {
            // Collects every PauseMenuNumbers in the scene, including text that this panel did not
            // write.
            IEnumerable<PauseMenuNumbers> test = Scene.GetEntities<PauseMenuNumbers>();
            foreach (PauseMenuNumbers get in test)
                get.RemoveSelf();
            // Reset before removal so the static flag does not close the next panel straight away.
            IsDestroy = false;
            RemoveSelf();
        }
    }
}
