/*
 * Shows the three-player high-score table: twenty ranked rows whose names and scores come from
 * Global.LBD3, over 150 bubbles at random positions. In normal play it starts looping music and
 * sets the timer to 18500 Updates. In demo mode it forces three players, leaves the new track
 * stopped, and sets the timer to only 925. Update counts the timer down, goes to the menu on
 * player 1's start button, and when the timer runs out turns on demo mode and moves to the
 * four-player table.
 */
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.ui;
using Otter;
using System.Collections.Generic;
using BubbleGame.Utility;

namespace BubbleGame.scenes.Leaderboards
{
    class ThreePlayerLeaderboards : Scene
    {
        List<string> _listPasswords = new List<string>();
        public ThreePlayerLeaderboards() : base(0,0)
        {

            Global.cam = new Camera(100, 2);

            AddFirstLine();
            AddNumbers();
            AddNames();
            AddScores();
            AddLastLine();

            if(Global.music != null)
            {
                Global.music.Stop();
                Global.music = new Music("assets/sfx/originalsfx/MusicSecretTreasureRooms.ogg", true);
            }
            else
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicSecretTreasureRooms.ogg", true);
            }

            Add(Global.cam);
            // The HUD uses Global.NumberOfPlayers as it stands here, before the loop below sets it
            // to 3 in demo mode.
            if(Global.NumberOfPlayers == 1)
            {
                Add(new Score(16));
            }
            else if(Global.NumberOfPlayers == 2)
            {
                Add(new Score(16));
                Add(new Score2(180));
            }
            else if(Global.NumberOfPlayers == 3)
            {
                Add(new Score(16));
                Add(new Score2(180));
                Add(new Score3(416));
            }
            else if(Global.NumberOfPlayers == 4)
            {
                Add(new Score(16));
                Add(new Score2(180));
                Add(new Score3(416));  
                Add(new Score4(580)); 
            }


            for(int i = 0; i < 150; i++)
            {
                // In demo mode the global count is set to 3 on each of the 150 passes, with the
                // same result every time.
                if(Global.IsDemoMode)
                {
                    Global.NumberOfPlayers = 3;
                }
                Add(new LeaderboardBubble(Rand.Int(0, 720), Rand.Int(0, 480)));
            }
            // Demo mode keeps the table up for 925 Updates, and normal play allows 18500, before
            // the timer check in Update moves on.
            if(Global.IsDemoMode)
            {
                Global.DemoModeTimer = 925;
            }
            else
            {
                Global.music.Play();
                Global.music.Volume = 0.5f;
                Global.music.Loop = true;
                Global.DemoModeTimer = 18500;
            }

        }

        public override void Update()
        {
            base.Update();   

            // Start clears demo mode, so the menu opens as normal play.
            if(Global.PlayerSession.Controller.Button("P1Start").Pressed)
            {
                Global.IsDemoMode = false;
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new MenuScreen());
            }

            // The check runs before the decrement. With the timer at 1, the switch happens on the
            // Update after the one that drops it to 0.
            if(Global.DemoModeTimer <= 0)
            {
                Global.IsDemoMode = true;
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new FourPlayerLeaderboards());
            }
            if(Global.DemoModeTimer > 0)
            {
                Global.DemoModeTimer--;
            }

        }

        public void AddFirstLine()
        {
            string word = "THREE PLAYER HIGH SCORES";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(230 + padding, 32, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// Ranks below 10 get a leading space so every label is four characters and the dots line
        /// up: " 9. " and "10. " both start at x 76. Rows run from y 50 in 20 px steps, ending at
        /// 50 + 19 × 20 = 430.
        /// </summary>
        public void AddNumbers()
        {
            int yPadding = 50;
            string word = "";
            for(int i = 1; i <= 20; i++) //counting 1-20
            {
                if(i < 10)
                {
                    word = " " + i + ". ";
                }
                else
                {
                    word = i + ". ";
                }
                int xPadding = 0;
                for(int a = 0; a < word.Length; a++)
                {
                    Add(new Numbers(76 + xPadding, yPadding, word[a].ToString(), Color.White, 1f, 1));
                    xPadding += 8;
                }
                yPadding += 20;
            }
        }

        /// <summary>
        /// Reads the keys "LBD3NamePosition1" to "LBD3NamePosition20" and draws each at x 100 on
        /// the same rows as the ranks. AddScores does the same with the score keys at x 470.
        /// </summary>
        public void AddNames()
        {
            int yPadding = 50;

            for(int i = 1; i <= 20; i++)
            {
                string word = Global.LBD3.Data.GetString("LBD3NamePosition" + i);
                int xPadding = 0;
                for(int a = 0; a < word.Length; a++)
                {
                    Add(new Numbers(100 + xPadding, yPadding, word[a].ToString(), Color.White, 1f, 1));
                    xPadding += 8;
                }
                yPadding += 20;
            }
        }

        public void AddScores()
        {
            int yPadding = 50;

            for(int i = 1; i <= 20; i++)
            {
                string word = Global.LBD3.Data.GetString("LBD3ScorePosition" + i);
                int xPadding = 0;
                for(int a = 0; a < word.Length; a++)
                {
                    Add(new Numbers(470 + xPadding, yPadding, word[a].ToString(), Color.White, 1f, 1));
                    xPadding += 8;
                }
                yPadding += 20;
            }
        }

        /// <summary>
        /// The prompt sits at y 448, below the last table row at 430.
        /// </summary>
        public void AddLastLine()
        {
            string word = "PUSH START";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(270 + padding, 448, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }
    }
}
