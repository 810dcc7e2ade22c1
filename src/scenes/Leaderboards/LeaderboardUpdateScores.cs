/*
 * Collects names from players who reached a high score. The constructor builds a prompt and a
 * 22-slot letter row for each player whose flag is true, and at once sets the Global
 * high-score-set flag of every other player. Each frame, Update lets each flagged player within
 * the current player count press jump or fire to add a row scanner on their row. The scene leaves
 * only when all four Global flags are true, then swaps itself for the leaderboard scene that
 * matches Global.NumberOfPlayers. It also replaces the music track and draws the score HUD for the
 * active players.
 */
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.ui;
using BubbleGame.ui.Leaderboards;
using Otter;
using System.Collections.Generic;
using BubbleGame.Utility;


namespace BubbleGame.scenes.Leaderboards
{
    class LeaderboardUpdateScores : Scene
    {
        /// <summary>
        /// Copies of the four constructor flags; Update reads them to decide whose jump or fire
        /// presses add a row scanner.
        /// </summary>
        bool _didP1Score = false;
        bool _didP2Score = false;
        bool _didP3Score = false;
        bool _didP4Score = false;

        /// <summary>
        /// List that GetOffensiveWordList appends to and returns; the constructor and Update do not
        /// read or change it.
        /// </summary>
        List<string> _listWords = new List<string>();
        /// <summary>
        /// Latch that stops the scene swap in Update from running again on a later Update of this
        /// scene while all four flags stay true.
        /// </summary>
        bool _once = true;
        /// <summary>
        /// Each flag says whether that player, 1 to 4 in order, made the high-score table; a false
        /// flag skips that player's input row and marks them done at once.
        /// </summary>
        public LeaderboardUpdateScores(bool isHighScore, bool isHighScore2, bool isHighScore3, bool isHighScore4) : base(0, 0)
        {
            _didP1Score = isHighScore;
            _didP2Score = isHighScore2;
            _didP3Score = isHighScore3;
            _didP4Score = isHighScore4;
            Global.cam = new Camera(100, 2);

            AddFirstLine();

            // Player 1's row puts the prompt at y 100, then 22 letter slots 8 px apart from x 252,
            // so the last slot sits at 252 + 21 × 8 = 420. Each underscore is 2 px right of its
            // slot and 11 px lower, on the same y as the cursor.
            if(isHighScore) //player 1
            {
                AddName1();
                Add(new Cursor(254, 111));
                // d is the horizontal offset shared by each slot's selector and its underscore, so
                // the two stay paired as d grows by 8.
                int d = 0;
                for(int i = 0; i < 22; i++)
                {
                    // Only the first slot starts on "A"; the other 21 start blank.
                    if(i == 0)
                    {
                        Add(new LetterSelector(252 + d, 100, "A", Color.White, 1f, 1, 0));
                    }
                    else
                    {
                        Add(new LetterSelector(252 + d, 100, " ", Color.White, 1f, 1, 0));
                    }
                    Add(new Underscore(254 + d, 111));
                    d += 8;
                }

            }
            else
            {
                // A player with no high score is marked done here, so the all-four check in Update
                // does not wait on them. If every flag is false, the swap happens on the first
                // Update.
                Global.PlayerOneHighScoreSet = true;
            }
            // Players 2 to 4 repeat player 1's layout 50 px lower each time: prompts at y 150, 200
            // and 250, with cursors and underscores at 161, 211 and 261. Each player has their own
            // selector, cursor and underscore types.
            if(isHighScore2) //player 2
            {
                AddName2();
                Add(new Cursor2(254, 161));
                int d = 0;
                for(int i = 0; i < 22; i++)
                {
                    if(i == 0)
                    {
                        Add(new LetterSelector2(252 + d, 150, "A", Color.White, 1f, 1, 0));
                    }
                    else
                    {
                        Add(new LetterSelector2(252 + d, 150, " ", Color.White, 1f, 1, 0));
                    }
                    Add(new Underscore2(254 + d, 161));
                    d += 8;
                }
            }
            else
            {
                Global.PlayerTwoHighScoreSet = true;
            }
            if(isHighScore3) //player 3
            {
                AddName3();
                Add(new Cursor3(254, 211));
                int d = 0;
                for(int i = 0; i < 22; i++)
                {
                    if(i == 0)
                    {
                        Add(new LetterSelector3(252 + d, 200, "A", Color.White, 1f, 1, 0));
                    }
                    else
                    {
                        Add(new LetterSelector3(252 + d, 200, " ", Color.White, 1f, 1, 0));
                    }
                    Add(new Underscore3(254 + d, 211));
                    d += 8;
                }
            }
            else
            {
                Global.PlayerThreeHighScoreSet = true;
            }
            if(isHighScore4) //player 4
            {
                AddName4();
                Add(new Cursor4(254, 261));
                int d = 0;
                for(int i = 0; i < 22; i++)
                {
                    if(i == 0)
                    {
                        Add(new LetterSelector4(252 + d, 250, "A", Color.White, 1f, 1, 0));
                    }
                    else
                    {
                        Add(new LetterSelector4(252 + d, 250, " ", Color.White, 1f, 1, 0));
                    }
                    Add(new Underscore4(254 + d, 261));
                    d += 8;
                }
            }
            else
            {
                Global.PlayerFourHighScoreSet = true;
            }
            // The two help lines are drawn after all rows, at y 432 and 448 near the bottom of the
            // screen.
            AddLastLine();
            AddLastLine2();


            // The old track is stopped before Global.music is overwritten, because after that this
            // scene holds no reference to stop it. Both branches then load the same file.
            if(Global.music != null)
            {
                Global.music.Stop();
                Global.music = new Music("assets/sfx/originalsfx/MusicSecretTreasureRooms.ogg", true);
            }
            else
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicSecretTreasureRooms.ogg", true);
            }
            Global.music.Play();
            Global.music.Volume = 0.5f;
            Global.music.Loop = true;

            // The score HUD grows with the player count: 1 player draws Score at x 16, and each
            // extra player adds the next entry at x 180, 416 and 580. A count outside 1 to 4 draws
            // no HUD.
            Add(Global.cam);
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
        }

        /// <summary>
        /// Polls the confirm buttons of each player who has a high score. Once all four Global
        /// flags are true, it replaces this scene with the leaderboard for the current player
        /// count.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Player 1 is read for any count from 1 to 4, and each later block needs at least that
            // many players. A true flag for a player beyond the count is therefore never polled.
            if(Global.NumberOfPlayers == 1 || Global.NumberOfPlayers == 2
                || Global.NumberOfPlayers == 3 || Global.NumberOfPlayers == 4)
            {
                if(_didP1Score)
                {
                    // Buttons are looked up by player-prefixed names on that player's own session
                    // controller.
                    Controller controller = Global.PlayerSession.Controller;
                    // Pressed fires once per press, so a held button adds one scanner. Each new
                    // press adds another RowScanner on the same row, at x 252, y 111.
                    if(controller.Button("P1Jump").Pressed
                        || controller.Button("P1Fire").Pressed)
                    {
                        Add(new RowScanner(252, 111));
                    }
                }
            }
            // Same pattern for player 2, whose scanner goes on the y 161 row; players 3 and 4
            // follow at y 211 and 261.
            if(Global.NumberOfPlayers == 2 || Global.NumberOfPlayers == 3 || Global.NumberOfPlayers == 4)
            {
                if(_didP2Score)
                {
                    Controller controller = Global.Player2Session.Controller;
                    if(controller.Button("P2Jump").Pressed
                    || controller.Button("P2Fire").Pressed)
                    {
                        Add(new RowScanner2(252, 161));
                    }
                }
            }
            if(Global.NumberOfPlayers == 3 || Global.NumberOfPlayers == 4)
            {
                if(_didP3Score)
                {
                    Controller controller = Global.Player3Session.Controller;
                    if(controller.Button("P3Jump").Pressed
                    || controller.Button("P3Fire").Pressed)
                    {
                        Add(new RowScanner3(252, 211));
                    }
                }
            }
            if(Global.NumberOfPlayers == 4)
            {
                if(_didP4Score)
                {
                    Controller controller = Global.Player4Session.Controller;
                    if(controller.Button("P4Jump").Pressed
                    || controller.Button("P4Fire").Pressed)
                    {
                        Add(new RowScanner4(252, 261));
                    }
                }
            }
            // All four flags must be true, including those of players outside the current count.
            // The constructor sets those when their high-score flag is false.
            if (Global.PlayerOneHighScoreSet && 
                Global.PlayerTwoHighScoreSet && 
                Global.PlayerThreeHighScoreSet &&
                Global.PlayerFourHighScoreSet && _once)
            {
                _once = false;
                // This scene is removed before the leaderboard is added. A count outside 1 to 4
                // removes this scene without adding another.
                Global.GAME.RemoveScene();
                if(Global.NumberOfPlayers == 1)
                {
                    Global.GAME.AddScene(new OnePlayerLeaderboards());
                }
                if(Global.NumberOfPlayers == 2)
                {
                    Global.GAME.AddScene(new TwoPlayerLeaderboards());
                }
                if(Global.NumberOfPlayers == 3)
                {
                    Global.GAME.AddScene(new ThreePlayerLeaderboards());
                }
                if(Global.NumberOfPlayers == 4)
                {
                    Global.GAME.AddScene(new FourPlayerLeaderboards());
                }
            }
            
        }

        /// <summary>
        /// Each character becomes its own Numbers entity, 8 px right of the previous one. The
        /// 44-character heading starts at x 170, y 50 and ends at 170 + 43 × 8 = 514.
        /// </summary>
        public void AddFirstLine()
        {
            string word = "Congratulations! You are on the high scores!";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(170 + padding, 50, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// The 25-character prompt at x 60 ends with a space at 60 + 24 × 8 = 252. That is the x of
        /// the first letter selector, so the input follows straight after the colon.
        /// </summary>
        public void AddName1()
        {
            string word ="PLAYER1 ENTER YOUR NAME: ";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(60 + padding, 100, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// Same as AddName1 with player 2's text at y 150. AddName3 and AddName4 use y 200 and 250,
        /// matching the selector rows built in the constructor.
        /// </summary>
        public void AddName2()
        {
            string word ="PLAYER2 ENTER YOUR NAME: ";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(60 + padding, 150, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        public void AddName3()
        {
            string word ="PLAYER3 ENTER YOUR NAME: ";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(60 + padding, 200, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        public void AddName4()
        {
            string word ="PLAYER4 ENTER YOUR NAME: ";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(60 + padding, 250, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// The instruction line is drawn at x 170, y 432, 8 px per character; AddLastLine2 sits 16
        /// px below at y 448 with the same spacing.
        /// </summary>
        public void AddLastLine()
        {
            string word = "SELECT LETTERS WITH MOVEMENT KEYS";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(170 + padding, 432, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        public void AddLastLine2()
        {
            string word = "ONCE YOUR NAME IS ENTERED, PUSH JUMP OR FIRE";
            int padding = 0;
            for(int i = 0; i < word.Length; i++)
            {
                Add(new Numbers(170 + padding, 448, word[i].ToString(), Color.White, 1f, 1));
                padding += 8;
            }
        }

        /// <summary>
        /// Appends its fixed five-letter entries to the _listWords field and returns that same list
        /// instance, not a copy. A caller that changes the result changes the field.
        /// </summary>
        private List<string> GetOffensiveWordList()
        {
            _listWords.Add("BBAAB");
            _listWords.Add("BAAAB");
            _listWords.Add("BABBI");
            _listWords.Add("BIIIB");
            _listWords.Add("BIFFB");
            _listWords.Add("BFFFB");
            _listWords.Add("BFIIG");
            _listWords.Add("BJJJB");
            _listWords.Add("BJCCB");
            _listWords.Add("BCCCB");
            _listWords.Add("BCJJI");
            _listWords.Add("BGGGB");
            _listWords.Add("BGEEB");
            _listWords.Add("BEEEB");
            _listWords.Add("BEJJJ");
            _listWords.Add("AAAAB");
            _listWords.Add("AABBI");
            _listWords.Add("ABBBI");
            _listWords.Add("ABAAI");
            _listWords.Add("AFFFB");
            _listWords.Add("AFIIG");
            _listWords.Add("AIIIG");
            _listWords.Add("AIFFG");
            _listWords.Add("ACCCB");
            _listWords.Add("ACJJI");
            _listWords.Add("AJJJI");
            _listWords.Add("AJCCI");
            _listWords.Add("AEEEB");
            _listWords.Add("AEJJJ");
            _listWords.Add("AGJJJ");
            _listWords.Add("AGCCJ");
            _listWords.Add("IIIIB");
            _listWords.Add("IIFFB");
            _listWords.Add("IFFFB");
            _listWords.Add("IFIIG");
            _listWords.Add("IBBBJ");
            _listWords.Add("IBAAJ");
            _listWords.Add("IAAAJ");
            _listWords.Add("IABBG");
            _listWords.Add("IGGGB");
            _listWords.Add("IGEEB");
            _listWords.Add("IEEEB");
            _listWords.Add("IEJJJ");
            _listWords.Add("IJGGG");
            _listWords.Add("IJEEG");
            _listWords.Add("ICEEG");
            _listWords.Add("ICGGJ");
            _listWords.Add("FFFFB");
            _listWords.Add("FFIIG");
            _listWords.Add("FFIFG");
            _listWords.Add("FIIIG");
            _listWords.Add("FAAAJ");
            _listWords.Add("FABBG");
            _listWords.Add("FBBBG");
            _listWords.Add("FBAAG");
            _listWords.Add("FEEEB");
            _listWords.Add("FEJJJ");
            _listWords.Add("FGJJJ");
            _listWords.Add("FGCCJ");
            _listWords.Add("FCEEG");
            _listWords.Add("FCGGJ");
            _listWords.Add("FJGGJ");
            _listWords.Add("FJEEJ");
            _listWords.Add("JJJJB");
            _listWords.Add("JJCCB");
            _listWords.Add("JCCCB");
            _listWords.Add("JCJJI");
            _listWords.Add("JGGGB");
            _listWords.Add("JGEEB");
            _listWords.Add("JEEEB");
            _listWords.Add("JEJJJ");
            _listWords.Add("JBIII");
            _listWords.Add("JBFFI");
            _listWords.Add("JAFFI");
            _listWords.Add("JAIIB");
            _listWords.Add("JIBBI");
            _listWords.Add("JIAAI");
            _listWords.Add("JFAAI");
            _listWords.Add("JFBBJ");
            _listWords.Add("CCCCB");
            _listWords.Add("CCJJI");
            _listWords.Add("CJJJI");
            _listWords.Add("CJCCI");
            _listWords.Add("CEEEB");
            _listWords.Add("CEJJJ");
            _listWords.Add("CGJJJ");
            _listWords.Add("CGCCJ");
            _listWords.Add("CAFFI");
            _listWords.Add("CAJFI");
            _listWords.Add("CBIIB");
            _listWords.Add("CBFFB");
            _listWords.Add("CFAAI");
            _listWords.Add("CJBBJ");
            _listWords.Add("CIBBJ");
            _listWords.Add("CIAAJ");
            _listWords.Add("GGJBI");
            _listWords.Add("GGEEB");
            _listWords.Add("GEEEB");
            _listWords.Add("GEJJJ");
            _listWords.Add("BBAJI");
            _listWords.Add("BAAJI");
            _listWords.Add("BABCI");
            _listWords.Add("BIIEB");
            _listWords.Add("BIAJJ");
            _listWords.Add("BFAJJ");
            _listWords.Add("BFBCJ");
            _listWords.Add("BJGFI");
            _listWords.Add("BJEIB");
            _listWords.Add("BCEIB");
            _listWords.Add("BCGFB");
            _listWords.Add("BGJAI");
            _listWords.Add("BGCBJ");
            _listWords.Add("BECBJ");
            _listWords.Add("BEJAJ");
            _listWords.Add("AAAJI");
            _listWords.Add("AABCI");
            _listWords.Add("ABBCI");
            _listWords.Add("ABFGG");
            _listWords.Add("AFAJJ");
            _listWords.Add("AFBCJ");
            _listWords.Add("AIBCJ");
            _listWords.Add("AIAJG");
            _listWords.Add("ACEIB");
            _listWords.Add("ACGFB");
            _listWords.Add("AJGBF");
            _listWords.Add("AJEIG");
            _listWords.Add("AECBJ");
            _listWords.Add("AEJAJ");
            _listWords.Add("AGJAJ");
            _listWords.Add("AGCBG");
            _listWords.Add("IIIEB");
            _listWords.Add("IIAJJ");
            _listWords.Add("IFAJJ");
            _listWords.Add("IFBCJ");
            _listWords.Add("IBIEG");
            _listWords.Add("IBFGJ");
            _listWords.Add("IAFGJ");
            _listWords.Add("IAIEJ");
            _listWords.Add("IGJAI");
            _listWords.Add("IGCBJ");
            _listWords.Add("IECBJ");
            _listWords.Add("IEJAJ");
            _listWords.Add("IJGFG");
            _listWords.Add("IJEIJ");
            _listWords.Add("ICEIJ");
            _listWords.Add("ICGFJ");
            _listWords.Add("FFAJJ");
            _listWords.Add("FFBCJ");
            _listWords.Add("FIBCJ");
            _listWords.Add("FIAJG");
            _listWords.Add("FAFGJ");
            _listWords.Add("FAIEJ");
            _listWords.Add("FBIEJ");
            _listWords.Add("FBFGI");
            _listWords.Add("FECBJ");
            _listWords.Add("FEJAJ");
            _listWords.Add("FGJAJ");
            _listWords.Add("FGCBG");
            _listWords.Add("FCEIJ");
            _listWords.Add("FCGFJ");
            _listWords.Add("FJGFJ");
            _listWords.Add("FJAJJ");
            _listWords.Add("JJGFI");
            _listWords.Add("JJEIB");
            _listWords.Add("JCEIB");
            _listWords.Add("JCGFB");
            _listWords.Add("JGJAI");
            _listWords.Add("JGCBJ");
            _listWords.Add("JECBJ");
            _listWords.Add("JEJAJ");
            _listWords.Add("JBIEI");
            _listWords.Add("JBFGB");
            _listWords.Add("JAFGB");
            _listWords.Add("JAIEB");
            _listWords.Add("JIBCI");
            _listWords.Add("JIEII");
            _listWords.Add("JFEII");
            _listWords.Add("JFGFI");
            _listWords.Add("CCEIB");
            _listWords.Add("CCGFB");
            _listWords.Add("CJGFB");
            _listWords.Add("CJEIG");
            _listWords.Add("CECBJ");
            _listWords.Add("CEJAJ");
            _listWords.Add("CGJAJ");
            _listWords.Add("CGCBG");
            _listWords.Add("CAFGB");
            _listWords.Add("CAIEB");
            _listWords.Add("CBIEB");
            _listWords.Add("CBCBB");
            _listWords.Add("CFEII");
            _listWords.Add("CFGFI");
            _listWords.Add("CIGFI");
            _listWords.Add("CIEIB");
            _listWords.Add("GGJAI");
            _listWords.Add("GGCBJ");
            _listWords.Add("GECBJ");
            _listWords.Add("GEJAJ");

            return _listWords;
        }
    }
}
