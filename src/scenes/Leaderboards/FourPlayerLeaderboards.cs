/*
 * Shows the four-player high-score table and, if nobody presses start, hands off to the title
 * screen. The constructor draws every label one character per Numbers entity: a title, twenty rank
 * labels, twenty names and scores read from Global.LBD4 under numbered keys, and a prompt. It then
 * replaces the music, adds per-player Score entities and 150 bubbles, and sets
 * Global.DemoModeTimer. Update counts that timer down once per frame: P1Start goes to MenuScreen,
 * while reaching zero turns on demo mode and moves to TitleScreen.
 */
using BubbleGame.ui;
using BubbleGame.Utility;
using Otter;
using System.Collections.Generic;

namespace BubbleGame.scenes.Leaderboards
{
    class FourPlayerLeaderboards : Scene
    {

        List<string> _listPasswords = new List<string>();

        public FourPlayerLeaderboards() :base (0,0)
        {
            Global.cam = new Camera(100, 2.0f);

            AddFirstLine();
            AddNumbers();
            AddNames();
            AddScores();
            AddLastLine();

            #region Music
            // Any earlier track is stopped before it is replaced. The new track only starts
            // further down, and only outside demo mode.
            if (Global.music != null)
            {
                Global.music.Stop();
                Global.music = new Music("assets/sfx/originalsfx/MusicSecretTreasureRooms.ogg", true);
            }
            else
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicSecretTreasureRooms.ogg", true);
            }
            #endregion

            Add(Global.cam);

            #region Score
            // Score entities follow the player count as it stands on entry, before the demo branch
            // below changes it. A count outside 1 to 4 adds none.
            if (Global.NumberOfPlayers == 1)
            {
                Add(new Score(16));
            }
            else if (Global.NumberOfPlayers == 2)
            {
                Add(new Score(16));
                Add(new Score2(180));
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Add(new Score(16));
                Add(new Score2(180));
                Add(new Score3(416));
            }
            else if (Global.NumberOfPlayers == 4)
            {
                Add(new Score(16));
                Add(new Score2(180));
                Add(new Score3(416));
                Add(new Score4(580));
            }
            #endregion

            // In demo mode the count is forced to 4 for whatever reads it next. This does not
            // change the Score entities already added.
            for (int i = 0; i < 150; i++)
            {
                if (Global.IsDemoMode) // Demo Mode
                {
                    Global.NumberOfPlayers = 4;
                }
                //Bubbles On Menu Screen
                Add(new LeaderboardBubble(Rand.Int(0, 720), Rand.Int(0, 480)));
            }

            // Demo visits stay briefly and start no music. Normal visits loop the track at half
            // volume and wait far longer. With one tick per Update, 925 means the scene switches
            // on the 926th update.
            if (Global.IsDemoMode == true)
            {
                Global.DemoModeTimer = 925; // 925 = about 4 pops, 450 = about 3 pops 
            }
            else
            {
                Global.music.Play();
                Global.music.Volume = .50f;
                Global.music.Loop = true;
                Global.DemoModeTimer = 18500; // Start Demo Mode
            }
        }

        public override void Update()
        {
            base.Update();

            if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
            {
                Global.IsDemoMode = false;
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new MenuScreen());
            }

            // The zero check runs before the decrement, so the timer reaches 0 on one update and
            // the switch happens on the next. Demo mode is set before the new scene is built, so
            // that scene sees it.
            if (Global.DemoModeTimer <= 0)
            {
                Global.IsDemoMode = true;
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new TitleScreen());
            }

            //Demo Mode
            if (Global.DemoModeTimer > 0)
            {
                Global.DemoModeTimer--;
            }
        }

        /// <summary>
        /// Each character is placed 8 pixels right of the last at y=32, so the 23 characters span
        /// x=230 to 406.
        /// </summary>
        public void AddFirstLine()
        {
            string leaderBoard = "FOUR PLAYER HIGH SCORES";
            int texttext = 0; // Places Spaces Between Individual Characters
            for (int i = 0; i < leaderBoard.Length; i++)
            {
                Add(new Numbers(230 + texttext, 32, leaderBoard[i] + "", Color.White, 1, 1));
                texttext += 8;
            }
        }

        /// <summary>
        /// Labels are padded to four characters so that " 9. " and "10. " both put the dot at x=92.
        /// Rows start at y=50 and step 20, so rank 20 sits at y=430.
        /// </summary>
        public void AddNumbers()
        {
            int texttext2 = (int)50;
            string word = "";
            //Numbers
            for (int j = 1; j <= 20; j++)
            {
                if (j < 10)
                {
                    word = " " + j + ". ";
                }
                else
                {
                    word = j + ". ";
                }

                int texttext = 0; // Places Spaces Between Individual Characters
                for (int i = 0; i < word.Length; i++)
                {
                    Add(new Numbers(76 + texttext, texttext2, word[i] + "", Color.White, 1, 1));
                    texttext += 8;
                }
                texttext2 += 20;
            }
        }

        /// <summary>
        /// Names are read under LBD4NamePosition1 to LBD4NamePosition20 and drawn from x=100 on the
        /// rank rows. An empty name adds nothing, but its row still advances.
        /// </summary>
        public void AddNames()
        {
            int texttext2 = (int)50;
            //Player Names
            for (int j = 1; j <= 20; j++)
            {
                string word = Global.LBD4.Data.GetString("LBD4NamePosition" + j);
                int texttext = 0; // Places Spaces Between Individual Characters
                for (int i = 0; i < word.Length; i++)
                {
                    Add(new Numbers(100 + texttext, texttext2, word[i] + "", Color.White, 1, 1));
                    texttext += 8;
                }
                texttext2 += 20;
            }
        }

        /// <summary>
        /// Scores are drawn as stored text from the matching LBD4ScorePosition keys, starting at
        /// x=470.
        /// </summary>
        public void AddScores()
        {
            int texttext2 = (int)50;
            for (int j = 1; j <= 20; j++)
            {
                string word = Global.LBD4.Data.GetString("LBD4ScorePosition" + j);
                int texttext = 0; // Places Spaces Between Individual Characters
                for (int i = 0; i < word.Length; i++)
                {
                    Add(new Numbers(470 + texttext, texttext2, word[i] + "", Color.White, 1, 1));
                    texttext += 8;
                }
                texttext2 += 20;
            }
        }

        /// <summary>
        /// The prompt sits at y=448, just below rank 20, and its 10 characters span x=270 to 342.
        /// </summary>
        public void AddLastLine()
        {
            string leaderBoard = "PUSH START";
            int texttext = 0; // Places Spaces Between Individual Characters
            for (int i = 0; i < leaderBoard.Length; i++)
            {
                Add(new Numbers(270 + texttext, 448, leaderBoard[i] + "", Color.White, 1, 1));
                texttext += 8;
            }
        }
    }
}
