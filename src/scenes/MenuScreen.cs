/*
 * Builds the main menu. It shows a title image scaled to 80% height and text labels drawn one
 * character entity at a time. It also adds a MenuBubble beside the first option and five password
 * slots that each start on "A". The constructor loads the stage theme but stops it, and Update
 * stops the music again on each unpaused frame. While group 0 is not paused, Update counts
 * Global.DemoModeTimer down from 18500. At zero it turns on demo mode and swaps to TitleScreen.
 */
using Otter;
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.ui;

namespace BubbleGame.scenes
{
    class MenuScreen : Scene
    {
        /// <summary>
        /// Added as a scene graphic, not as an entity, after the constructor sets its ScaleY to
        /// 0.8.
        /// </summary>
        public Image titleImage = new Image("assets/gfx/menus/TitleScreen.png");
        public MenuScreen() : base(0,0)
        {
            titleImage.ScaleY = 0.8f;
            AddGraphic(titleImage);
            AddTitle();
            AddOnePlayerStart();
            AddTwoPlayerStart();
            AddThreePlayerStart();
            AddFourPlayerStart();
            AddOnePlayerContinue();
            AddRound();
            AddTwoPlayerContinueRound();
            AddThreePlayerContinueRound();
            AddFourPlayerContinueRound();
            AddPassword();
            // The bubble starts at x 226, y 96, which is 24 px left of and 4 px above the "1p
            // start" label at (250, 100).
            Add(new MenuBubble(226,96));
            AddDashes();
            AddPasswordLetters();
            // Whichever branch runs, the stage theme is loaded and then stopped just below, so it
            // does not play when the menu opens.
            if(Global.music != null)
            {
                Global.music.Stop();
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }
            else
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }
            Global.music.Stop();
            // Resets the idle countdown each time a menu is built, so returning here restarts the
            // full 18500 Updates.
            Global.DemoModeTimer = 18500;

            Add(new PausePerson());
            
        }

        public override void Update()
        {
            base.Update();
            // While group 0 is paused, both the countdown and the music stop are skipped.
            if(!IsGroupPaused(0))
            {
                // The decrement comes before the check. Starting from 18500, the switch to
                // TitleScreen happens on the 18500th unpaused Update.
                if(Global.DemoModeTimer > 0)
                {
                    Global.DemoModeTimer--;
                }

                if(Global.DemoModeTimer <= 0)
                {
                    Global.IsDemoMode = true;
                    Global.GAME.RemoveScene();
                    Global.GAME.AddScene(new TitleScreen());
                }
                // The music is stopped on each unpaused frame, not just once in the constructor.
                if(Global.music != null)
                {
                    Global.music.Stop();
                }
            }
        }

        private void AddTitle()
        {
            string word = "Bulby Dino";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 75, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// Option labels share x 250 and step 25 px down from y 100. The start rows run to y 175,
        /// the continue rows span 200 to 275, and the password label is at 300.
        /// </summary>
        private void AddOnePlayerStart()
        {
            string word = "1p start";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 100, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddTwoPlayerStart()
        {
            string word = "2p start";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 125, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddThreePlayerStart()
        {
            string word = "3p start";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 150, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddFourPlayerStart()
        {
            string word = "4p start";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 175, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }


        private void AddOnePlayerContinue()
        {
            string word = "1p continue";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 200, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// "Round" sits at x 370 on the y 200 row of "1p continue", which ends at 250 + 10 × 8 =
        /// 330.
        /// </summary>
        private void AddRound()
        {
            string word = "Round";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(370 + padding, 200, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddTwoPlayerContinueRound()
        {
            string word = "2p continue";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 225, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddThreePlayerContinueRound()
        {
            string word = "3p continue";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 250, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddFourPlayerContinueRound()
        {
            string word = "4p continue";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 275, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        private void AddPassword()
        {
            string word = "password";
            int padding = 0;
            for(var i = 0; i < word.Length; i++)
            {
                Add(new Numbers(250 + padding, 300, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// Five dashes at x 250, 270, 290, 310 and 330 on y 330, 20 px apart instead of the 8 px
        /// used for text.
        /// </summary>
        private void AddDashes()
        {
            int padding = 0;
            for(var i = 0; i < 5; i++)
            {
                Add(new Dash(250 + padding, 330));
                padding += 20;
            }
        }

        /// <summary>
        /// Each letter starts as "A" and sits 1 px left of and 7 px above its dash, keeping the
        /// dashes' 20 px spacing.
        /// </summary>
        private void AddPasswordLetters()
        {
            string word = "A";
            int padding = 0;
            for(var i = 0; i < 5; i++)
            {
                Add(new PasswordLetters(249 + padding, 323, word[0].ToString(), Color.White));
                padding += 20;
            }
        }
    }
}
