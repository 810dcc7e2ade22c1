/*
 * Builds a closing scene that shows a block of text, places the players and their score displays,
 * starts looping music and presets the shared level flags. The constructor writes all of that into
 * Global state, Begin centres the camera, and Update then runs the shared level logic each frame
 * while waiting for the first player's Start button. Start compares every active player's score
 * with the 20 stored entries of the leaderboard for that player count and replaces this scene with
 * either the score-entry scene or the plain leaderboard. If nothing is pressed, a countdown stored
 * in Global eventually switches to the title screen in demo mode.
 */
using System.Text;
using Otter;
using BubbleGame.scenes.Leaderboards;
using BubbleGame.Utility;
using BubbleGame.entities.items;
using BubbleGame.ui;

namespace BubbleGame.scenes.Levels
{
    class BadEnding : Scene
    {
        //Attributes
        public const int _width = 2160;
        public const int _height = 1440;
        /// <summary>
        /// One flag per player, set in Update when that player's score reaches any stored
        /// leaderboard entry; none of them is ever cleared again, and all four are passed on to
        /// LeaderboardUpdateScores.
        /// </summary>
        private bool _scoreNeedsEntered;
        private bool _score2NeedsEntered;
        private bool _score3NeedsEntered;
        private bool _score4NeedsEntered;
        /// <summary>
        /// Makes the Global.AddAllLevelUI call in Update happen once, on the first update that is
        /// not paused.
        /// </summary>
        private bool _addGlobalUI = true;
        //Constructors
        public BadEnding()
        {
            //Code
            Global.DemoModeTimer = (30 * 10)* 60 + 500;

            Global.cam = new Camera(100, 2);

            // Each line is built from one entity per character, so the order of these calls only
            // affects the order in which entities are added.
            this.AddLine1();
            this.AddLine2();
            this.AddLine3();
            this.AddLine4();
            this.AddLine5();
            this.AddLine6();
            this.AddLine7();

            // Score displays are spread out by player count: x 16 and 580 for two players, 16, 180
            // and 580 for three, and 16, 180, 416 and 580 for four. A count outside 1 to 4 adds no
            // players and no score displays.
            if (Global.NumberOfPlayers == 1)
            {
                Global.player = new entities.Player(Global.PlayerX, Global.PlayerY);
                this.Add(Global.player);
                this.Add(new ui.Score(16));
                this.Add(new entities.items.LightningBottle(135, 64));
                this.Add(new entities.items.Girl(90, 64));
            }
            else if (Global.NumberOfPlayers == 2)
            {
                Global.player = new entities.Player(Global.PlayerX, Global.PlayerY);
                this.Add(Global.player);
                this.Add(new ui.Score(16));
                this.Add(new entities.items.LightningBottle(135, 64));
                this.Add(new entities.items.Girl(90, 64));
                Global.player2 = new entities.Player2(Global.Player2X, Global.Player2Y);
                this.Add(Global.player2);
                this.Add(new ui.Score2(580));
                this.Add(new entities.items.LightningBottle(583, 64));
                this.Add(new entities.items.Girl2(540, 64));
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new entities.Player(Global.PlayerX, Global.PlayerY);
                this.Add(Global.player);
                this.Add(new ui.Score(16));
                this.Add(new entities.items.LightningBottle(135, 64));
                this.Add(new entities.items.Girl(90, 64));
                Global.player2 = new entities.Player2(Global.Player2X, Global.Player2Y);
                this.Add(Global.player2);
                this.Add(new ui.Score2(180));
                this.Add(new entities.items.LightningBottle(295, 64));
                this.Add(new entities.items.Girl2(250, 64));
                Global.player3 = new entities.Player3(Global.Player3X, Global.Player3Y);
                this.Add(Global.player3);
                this.Add(new ui.Score3(580));
                this.Add(new entities.items.LightningBottle(583, 64));
                this.Add(new entities.items.Girl3(540, 64));
            }
            else if (Global.NumberOfPlayers == 4)
            {
                Global.player = new entities.Player(Global.PlayerX, Global.PlayerY);
                this.Add(Global.player);
                this.Add(new ui.Score(16));
                this.Add(new entities.items.LightningBottle(135, 64));
                this.Add(new entities.items.Girl(90, 64));
                Global.player2 = new entities.Player2(Global.Player2X, Global.Player2Y);
                this.Add(Global.player2);
                this.Add(new ui.Score2(180));
                this.Add(new entities.items.LightningBottle(295, 64));
                this.Add(new entities.items.Girl2(250, 64));
                Global.player3 = new entities.Player3(Global.Player3X, Global.Player3Y);
                this.Add(Global.player3);
                this.Add(new ui.Score3(416));
                this.Add(new entities.items.LightningBottle(423, 64));
                this.Add(new entities.items.Girl3(380, 64));
                Global.player4 = new entities.Player4(Global.Player4X, Global.Player4Y);
                this.Add(Global.player4);
                this.Add(new ui.Score4(580));
                this.Add(new entities.items.LightningBottle(583, 64));
                this.Add(new entities.items.Girl4(540, 64));
            }

            // An existing track is stopped before being replaced, so two tracks never play at
            // once; only the replacement branch calls Play directly.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicBadEnding.ogg", true);
                Global.music.Volume = 0.3f;
            }
            else
            {
                Global.music.Stop();
                Global.music = new Music("assets/sfx/originalsfx/MusicBadEnding.ogg", true);
                Global.music.Volume = 0.3f;
                Global.music.Play();
            }
            // Covers the freshly created track, which has not been started yet, and sets the
            // volume and looping again.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            this.Add(Global.cam);

            // These globals are shared with other code and overwrite whatever the previous level
            // left: every listed enemy type is marked eliminated, and only bosses are not.
            Global.IsBossLevel = true;
            Global.DoesLevelHasHoles = false;
            Global.IsAirAtTopGoingUp = true;
            Global.areChompersEliminated = true;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;
            Global.areBossesEliminated = false;

            this.Add(new entities.PausePerson());
           
        }

        //Events
        public override void Begin()
        {
            base.Begin();

            // Centres the camera on the stored start position of player one, using a third of the
            // scene size (720 by 480).
            Global.cam.adjustToPlayer(_width / 3, _height / 3, Global.PlayerX, Global.PlayerY);
        }
        //Updates
        public override void Update()
        {
            base.Update();
            //CODE
            if (!IsGroupPaused(0))
            {

                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }

                Shared.LevelUpdate(Global.GAME.Scene);

            }

            // Only the first player's controller can end the scene.
            if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
            {

               

                if (Global.NumberOfPlayers == 1)
                {
                    // Reads entries 1 to 20 under keys such as "LBD1ScorePosition1"; long.Parse
                    // needs each stored value to be numeric text. A score that is at least equal
                    // to any one entry is enough to set the flag.
                    for (int i = 1; i <= 20; i++)
                    {
                        string LBD1ScorePosition = Global.LBD1.Data.GetString("LBD1ScorePosition" + i);
                        if (Global.Score >= long.Parse(LBD1ScorePosition))
                        {
                            _scoreNeedsEntered = true;
                        }
                    }

                    if (_scoreNeedsEntered)
                    {
                        // The current scene is removed before the next one is added, so this scene
                        // is replaced rather than stacked under the new one.
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new LeaderboardUpdateScores(_scoreNeedsEntered, false, false, false));
                    }
                    else
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new OnePlayerLeaderboards());
                    }
                }

                if (Global.NumberOfPlayers == 2)
                {
                    // For two players both scores are checked against the same two-player table,
                    // so either player can trigger score entry.
                    for (int i = 1; i <= 20; i++)
                    {
                        string LBD2ScorePosition = Global.LBD2.Data.GetString("LBD2ScorePosition" + i);
                        if (Global.Score >= long.Parse(LBD2ScorePosition))
                        {
                            _scoreNeedsEntered = true;
                        }
                        if (Global.Score2 >= long.Parse(LBD2ScorePosition))
                        {
                            _score2NeedsEntered = true;
                        }
                    }

                    // If any one player qualifies, all flags go to the entry scene, which receives
                    // false for players who did not qualify and for seats that do not exist.
                    if (_scoreNeedsEntered || _score2NeedsEntered)
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new LeaderboardUpdateScores(_scoreNeedsEntered, _score2NeedsEntered, false, false));
                    }
                    else
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new TwoPlayerLeaderboards());
                    }

                }

                // Three players use the third table, and each score is checked on its own against
                // every entry.
                if (Global.NumberOfPlayers == 3)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        string LBD3ScorePosition = Global.LBD3.Data.GetString("LBD3ScorePosition" + i);
                        if (Global.Score >= long.Parse(LBD3ScorePosition))
                        {
                            _scoreNeedsEntered = true;
                        }
                        if (Global.Score2 >= long.Parse(LBD3ScorePosition))
                        {
                            _score2NeedsEntered = true;
                        }
                        if (Global.Score3 >= long.Parse(LBD3ScorePosition))
                        {
                            _score3NeedsEntered = true;
                        }
                    }

                    if (_scoreNeedsEntered || _score2NeedsEntered || _score3NeedsEntered)
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new LeaderboardUpdateScores(_scoreNeedsEntered, _score2NeedsEntered, _score3NeedsEntered, false));
                    }
                    else
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new ThreePlayerLeaderboards());
                    }

                }

                if (Global.NumberOfPlayers == 4)
                {

                    // Four players use the fourth table; the loop keeps running after a flag is
                    // set because the other players still need checking.
                    for (int i = 1; i <= 20; i++)
                    {
                        string LBD4ScorePosition = Global.LBD4.Data.GetString("LBD4ScorePosition" + i);
                        if (Global.Score >= long.Parse(LBD4ScorePosition))
                        {
                            _scoreNeedsEntered = true;
                        }
                        if (Global.Score2 >= long.Parse(LBD4ScorePosition))
                        {
                            _score2NeedsEntered = true;
                        }
                        if (Global.Score3 >= long.Parse(LBD4ScorePosition))
                        {
                            _score3NeedsEntered = true;
                        }
                        if (Global.Score4 >= long.Parse(LBD4ScorePosition))
                        {
                            _score4NeedsEntered = true;
                        }
                    }

                    if (_scoreNeedsEntered || _score2NeedsEntered || _score3NeedsEntered || _score4NeedsEntered)
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new LeaderboardUpdateScores(_scoreNeedsEntered, _score2NeedsEntered, _score3NeedsEntered, _score4NeedsEntered));
                    }
                    else
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new FourPlayerLeaderboards());
                    }
                }

            }

            // The check comes before the decrement, so the switch happens on the update after the
            // counter reaches zero: from 18500 that is update 18501.
            if (Global.DemoModeTimer <= 0)
            {
                Global.IsDemoMode = true;
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new TitleScreen());
                
            }

            // Stops at zero so the counter never goes negative while this scene is still updating.
            if (Global.DemoModeTimer > 0)
            {
                Global.DemoModeTimer -= 1;
            }
        }

        /// <summary>
        /// Adds one ui.Numbers entity per character of the string, starting at x 300 and moving 8
        /// pixels right each time; ten characters end at x 372. All six large-text lines are placed
        /// 100 pixels lower than their base y, so this one sits at 150.
        /// </summary>
        public void AddLine1()
        {
            string line1 = "BAD    END";
            int extraTiles = 0;
            for (int i = 0; i < line1.Length; i = i + 1)
            {
                Add(new ui.Numbers((300 + extraTiles), (50 + 100), line1[i].ToString(), Color.Cyan, 1.0f, 1));
                extraTiles = extraTiles + 8;
            }
        }
        /// <summary>
        /// Same per-character layout, starting at x 230 and y 170.
        /// </summary>
        public void AddLine2()
        {
            string line2 = "THIS IS NOT A TRUE ENDING!";
            int extraTiles = 0;
            for (int i = 0; i < line2.Length; i = i + 1)
            {
                Add(new ui.Numbers((230 + extraTiles), (70 + 100), line2[i].ToString(), Color.Cyan, 1.0f, 1));
                extraTiles = extraTiles + 8;
            }
        }
        /// <summary>
        /// Starts at x 220 and y 190; the string has 29 characters, so the last one is at x 444.
        /// </summary>
        public void AddLine3()
        {
            string line3 = "TAKE THE MAGICAL CRYSTAL BALL";
            int extraTiles = 0;
            for (int i = 0; i < line3.Length; i = i + 1)
            {
                Add(new ui.Numbers((220 + extraTiles), (90 + 100), line3[i].ToString(), Color.Cyan, 1.0f, 1));
                extraTiles = extraTiles + 8;
            }
        }
        /// <summary>
        /// The longest large-text line, starting further left at x 190 and y 210.
        /// </summary>
        public void AddLine4()
        {
            string line4 = "AND YOU WILL FIND THE DOOR TO SECRET ROAD!";
            int extraTiles = 0;
            for (int i = 0; i < line4.Length; i = i + 1)
            {
                Add(new ui.Numbers((190 + extraTiles), (110 + 100), line4[i].ToString(), Color.Cyan, 1.0f, 1));
                extraTiles = extraTiles + 8;
            }
        }
        public void AddLine5()
        {
            string line5 = "PASSWORD GEJJJ";
            int extraTiles = 0;
            for (int i = 0; i < line5.Length; i = i + 1)
            {
                Add(new ui.Numbers((280 + extraTiles), (150 + 100), line5[i].ToString(), Color.Cyan, 1.0f, 1));
                extraTiles = extraTiles + 8;
            }
        }
        public void AddLine6()
        {
            string line6 = "PUSH START";
            int extraTiles = 0;
            for (int i = 0; i < line6.Length; i = i + 1)
            {
                Add(new ui.Numbers((300 + extraTiles), (170 + 100), line6[i].ToString(), Color.Cyan, 1.0f, 1));
                extraTiles = extraTiles + 8;
            }
        }
        /// <summary>
        /// Uses ui.SmallNumbers in blue with a 5-pixel step instead of 8, starting at x 220 and y
        /// 400.
        /// </summary>
        public void AddLine7()
        {
            string line7 = "Thank you for playing the demo! You ROCK. More to come!";
            int extraTiles = 0;
            for (int i = 0; i < line7.Length; i = i + 1)
            {
                // Each character, including spaces, becomes its own entity, so the spacing stays
                // even.
                Add(new ui.SmallNumbers((220 + extraTiles), (300 + 100), line7[i].ToString(), Color.Blue, 1.0f, 1));
                extraTiles = extraTiles + 5;
            }
        }

        //Renders
        public override void Render()
        {
            // Adds nothing of its own; all drawing comes from the entities added to the scene.
            base.Render();
        }
    }
}
