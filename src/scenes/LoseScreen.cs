/*
 * Shows the game-over screen, which has a GameOver graphic, the password for the level reached, a
 * push-start prompt and one score display per active player. The game-over music plays once. When
 * player one presses start, Update compares each active player's score with the 20 stored entries
 * of the leaderboard for the current player count. If any player qualifies, the scene is replaced
 * by LeaderboardUpdateScores with one flag per player; otherwise it is replaced by the matching
 * leaderboard scene. If nobody presses start before Global.DemoModeTimer runs out, demo mode is
 * switched on and TitleScreen takes over.
 */
using System.Collections.Generic;
using System.Text;
using Otter;
using BubbleGame.Utility;
using BubbleGame.ui;
using BubbleGame.scenes.Leaderboards;

namespace BubbleGame.scenes
{
    class LoseScreen : Scene
    {
        /// <summary>
        /// Each flag is set when the matching player's score ties or beats any of the 20 stored
        /// entries. Once set, it stays true for the life of this scene.
        /// </summary>
        bool _scoreNeedsEntered = false;
        bool _score2NeedsEntered = false;
        bool _score3NeedsEntered = false;
        bool _score4NeedsEntered = false;
        /// <summary>
        /// Filled by GetPasswordList in the constructor; entry n - 1 holds the password shown for
        /// level n.
        /// </summary>
        List<string> _listPasswords = new List<string>();
        public LoseScreen() : base(0, 0)
        {
            Global.cam = new Camera(100, 2);
            // Must run before AddLine3, which indexes this list with Global.Level.
            GetPasswordList();
            AddLine1();
            AddLine2();
            AddLine3();
            AddLine4();

            // Stops any running track before replacing it; both branches then create the same
            // game-over track.
            if (Global.music != null)
            {
                Global.music.Stop();
                Global.music = new Music("assets/sfx/originalsfx/MusicGameOver.ogg", true);
            }
            else
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicGameOver.ogg", true);
            }
            
            Global.music.Play();

            // Plays at full volume, once, without looping.
            Global.music.Volume = 1;
            Global.music.Loop = false;

            Add(Global.cam);
            
            // Adds one score entity for each active player, each built with its own fixed
            // constructor argument. A player count outside 1 to 4 shows no scores.
            if(Global.NumberOfPlayers == 1)
            {
                
                Add(new Score(16));
            }
            else if(Global.NumberOfPlayers == 2)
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
            // Starts the idle countdown that Update decrements once per frame, so 18500 frames
            // pass before demo mode begins. This Update does not check pause group 0, so the
            // countdown runs on every frame.
            Global.DemoModeTimer = 18500;
        }

        public override void Update()
        {
            base.Update();

            // Only player one's start button advances this screen, whatever the player count.
            if(Global.PlayerSession.Controller.Button("P1Start").Pressed)
            {
                // If it is a 1 player game and the players score is in the top 20, add new participant!
                if(Global.NumberOfPlayers == 1)
                {
                    // The loop does not stop at the first hit. A flag is set if the score is at
                    // least any of positions 1 to 20, so matching only the lowest entry is enough.
                    // For example, with position 20 holding 100, a score of 100 sets the flag.
                    // Every stored entry must parse as a long, or long.Parse throws.
                    for (int i = 1; i <= 20; i++)
                    {
                        // Keys are numbered from 1, so "LBD1ScorePosition20" is the last place on
                        // the one-player board.
                        string checkIfNeedsToBeAdded = Global.LBD1.Data.GetString("LBD1ScorePosition" + i);
                        if (Global.Score >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _scoreNeedsEntered = true;
                        }
                    }

                    if (_scoreNeedsEntered)
                    {
                        // RemoveScene followed by AddScene swaps this scene for the next one
                        // instead of stacking the next one on top of it.
                        Global.GAME.RemoveScene();
                        // Only the first flag can be true in a one-player game, so the other three
                        // are passed as false.
                        Global.GAME.AddScene(new LeaderboardUpdateScores(_scoreNeedsEntered, false, false, false));
                    }
                    else
                    {
                        Global.GAME.RemoveScene();
                        // Nobody qualified, so the one-player leaderboard opens directly without
                        // name entry.
                        Global.GAME.AddScene(new OnePlayerLeaderboards());
                    }
                }
                if (Global.NumberOfPlayers == 2)
                {
                    // Both players are judged against the same two-player board, and each sets
                    // only their own flag, so both can qualify at once.
                    for (int i = 1; i <= 20; i++)
                    {
                        string checkIfNeedsToBeAdded = Global.LBD2.Data.GetString("LBD2ScorePosition" + i);
                        if (Global.Score >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _scoreNeedsEntered = true;
                        }
                        if(Global.Score2 >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _score2NeedsEntered = true;
                        }
                    }

                    // One qualifying player is enough to open name entry. LeaderboardUpdateScores
                    // receives the flags in player order, with the unused slots set to false.
                    if (_scoreNeedsEntered || _score2NeedsEntered)
                    {
                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new LeaderboardUpdateScores(_scoreNeedsEntered, _score2NeedsEntered, false, false));
                    }
                    else
                    {
                        Global.GAME.RemoveScene();
                        // Nobody qualified, so the two-player leaderboard is shown directly.
                        Global.GAME.AddScene(new TwoPlayerLeaderboards());
                    }
                }
                // Runs the same check for three players on the three-player board; the fourth flag
                // is passed as false.
                if (Global.NumberOfPlayers == 3)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        string checkIfNeedsToBeAdded = Global.LBD3.Data.GetString("LBD3ScorePosition" + i);
                        if (Global.Score >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _scoreNeedsEntered = true;
                        }
                        if (Global.Score2 >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _score2NeedsEntered = true;
                        }
                        if (Global.Score3 >= long.Parse(checkIfNeedsToBeAdded))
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
                // Four players use the four-player board and fill all four flags.
                if (Global.NumberOfPlayers == 4)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        string checkIfNeedsToBeAdded = Global.LBD4.Data.GetString("LBD4ScorePosition" + i);
                        if (Global.Score >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _scoreNeedsEntered = true;
                        }
                        if (Global.Score2 >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _score2NeedsEntered = true;
                        }
                        if (Global.Score3 >= long.Parse(checkIfNeedsToBeAdded))
                        {
                            _score3NeedsEntered = true;
                        }
                        if (Global.Score4 >= long.Parse(checkIfNeedsToBeAdded))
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
            // On the idle timeout, demo mode is switched on and the title screen takes over.
            // TitleScreen shortens its own demo timer when it sees demo mode set.
            if(Global.DemoModeTimer <= 0)
            {
                Global.IsDemoMode = true;
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new TitleScreen());
            }
            // The countdown is held at 0 once it runs out.
            if(Global.DemoModeTimer > 0)
            {
                Global.DemoModeTimer--;
            }
        }
        /// <summary>
        /// Places the game-over graphic above the password row.
        /// </summary>
        public void AddLine1()
        {
            Add(new GameOver(300, 180));
        }

        /// <summary>
        /// The label and the password share row y 270: the 8-letter label spans x 270 to x 326, and
        /// the password starts at x 370.
        /// </summary>
        public void AddLine2()
        {
            string text = "PASSWORD";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(270 + count, 270, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        /// <summary>
        /// Global.Level is 1-based, so level 1 shows entry 0. Level must be between 1 and the
        /// list's 198 entries, or the list index throws.
        /// </summary>
        public void AddLine3()
        {
            string text = _listPasswords[Global.Level - 1];
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(370 + count, 270, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        /// <summary>
        /// Puts the prompt on the row below the password at y 310; its 10 characters run from x 300
        /// to x 372.
        /// </summary>
        public void AddLine4()
        {
            string text = "PUSH START";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(300 + count, 310, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        
        /// <summary>
        /// Appends the 198 level passwords, in level order, to _listPasswords and returns that same
        /// list. A second call would append a second copy after the first.
        /// </summary>
        private List<string> GetPasswordList()
        {
            // Entry 0 is the password shown after losing on level 1. Each later line maps to the
            // next level by its position alone.
            _listPasswords.Add("BBAAB");
            _listPasswords.Add("BAAAB");
            _listPasswords.Add("BABBI");
            _listPasswords.Add("BIIIB");
            _listPasswords.Add("BIFFB");

            _listPasswords.Add("BFFFB");
            _listPasswords.Add("BFIIG");
            _listPasswords.Add("BJJJB");
            _listPasswords.Add("BJCCB");
            _listPasswords.Add("BCCCB");

            _listPasswords.Add("BCJJI");
            _listPasswords.Add("BGGGB");
            _listPasswords.Add("BGEEB");
            _listPasswords.Add("BEEEB");
            _listPasswords.Add("BEJJJ");

            _listPasswords.Add("AAAAB");
            _listPasswords.Add("AABBI");
            _listPasswords.Add("ABBBI");
            _listPasswords.Add("ABAAI");
            _listPasswords.Add("AFFFB");

            _listPasswords.Add("AFIIG");
            _listPasswords.Add("AIIIG");
            _listPasswords.Add("AIFFG");
            _listPasswords.Add("ACCCB");
            _listPasswords.Add("ACJJI");

            _listPasswords.Add("AJJJI");
            _listPasswords.Add("AJCCI");
            _listPasswords.Add("AEEEB");
            _listPasswords.Add("AEJJJ");
            _listPasswords.Add("AGJJJ");

            _listPasswords.Add("AGCCJ");
            _listPasswords.Add("IIIIB");
            _listPasswords.Add("IIFFB");
            _listPasswords.Add("IFFFB");
            _listPasswords.Add("IFIIG");

            _listPasswords.Add("IBBBJ");
            _listPasswords.Add("IBAAJ");
            _listPasswords.Add("IAAAJ");
            _listPasswords.Add("IABBG");
            _listPasswords.Add("IGGGB");

            _listPasswords.Add("IGEEB");
            _listPasswords.Add("IEEEB");
            _listPasswords.Add("IEJJJ");
            _listPasswords.Add("IJGGG");
            _listPasswords.Add("IJEEG");

            _listPasswords.Add("ICEEG");
            _listPasswords.Add("ICGGJ");
            _listPasswords.Add("FFFFB");
            _listPasswords.Add("FFIIG");
            _listPasswords.Add("FFIFG");

            _listPasswords.Add("FIIIG");
            _listPasswords.Add("FAAAJ");
            _listPasswords.Add("FABBG");
            _listPasswords.Add("FBBBG");
            _listPasswords.Add("FBAAG");

            _listPasswords.Add("FEEEB");
            _listPasswords.Add("FEJJJ");
            _listPasswords.Add("FGJJJ");
            _listPasswords.Add("FGCCJ");
            _listPasswords.Add("FCEEG");

            _listPasswords.Add("FCGGJ");
            _listPasswords.Add("FJGGJ");
            _listPasswords.Add("FJEEJ");
            _listPasswords.Add("JJJJB");
            _listPasswords.Add("JJCCB");

            _listPasswords.Add("JCCCB");
            _listPasswords.Add("JCJJI");
            _listPasswords.Add("JGGGB");
            _listPasswords.Add("JGEEB");
            _listPasswords.Add("JEEEB");

            _listPasswords.Add("JEJJJ");
            _listPasswords.Add("JBIII");
            _listPasswords.Add("JBFFI");
            _listPasswords.Add("JAFFI");
            _listPasswords.Add("JAIIB");

            _listPasswords.Add("JIBBI");
            _listPasswords.Add("JIAAI");
            _listPasswords.Add("JFAAI");
            _listPasswords.Add("JFBBJ");
            _listPasswords.Add("CCCCB");

            _listPasswords.Add("CCJJI");
            _listPasswords.Add("CJJJI");
            _listPasswords.Add("CJCCI");
            _listPasswords.Add("CEEEB");
            _listPasswords.Add("CEJJJ");

            _listPasswords.Add("CGJJJ");
            _listPasswords.Add("CGCCJ");
            _listPasswords.Add("CAFFI");
            _listPasswords.Add("CAJFI");
            _listPasswords.Add("CBIIB");

            _listPasswords.Add("CBFFB");
            _listPasswords.Add("CFAAI");
            _listPasswords.Add("CJBBJ");
            _listPasswords.Add("CIBBJ");
            _listPasswords.Add("CIAAJ");

            _listPasswords.Add("GGJBI");
            _listPasswords.Add("GGEEB");
            _listPasswords.Add("GEEEB");
            _listPasswords.Add("GEJJJ");
            _listPasswords.Add("BBAJI");

            _listPasswords.Add("BAAJI");
            _listPasswords.Add("BABCI");
            _listPasswords.Add("BIIEB");
            _listPasswords.Add("BIAJJ");
            _listPasswords.Add("BFAJJ");

            _listPasswords.Add("BFBCJ");
            _listPasswords.Add("BJGFI");
            _listPasswords.Add("BJEIB");
            _listPasswords.Add("BCEIB");
            _listPasswords.Add("BCGFB");

            _listPasswords.Add("BGJAI");
            _listPasswords.Add("BGCBJ");
            _listPasswords.Add("BECBJ");
            _listPasswords.Add("BEJAJ");
            _listPasswords.Add("AAAJI");

            _listPasswords.Add("AABCI");
            _listPasswords.Add("ABBCI");
            _listPasswords.Add("ABFGG");
            _listPasswords.Add("AFAJJ");
            _listPasswords.Add("AFBCJ");

            _listPasswords.Add("AIBCJ");
            _listPasswords.Add("AIAJG");
            _listPasswords.Add("ACEIB");
            _listPasswords.Add("ACGFB");
            _listPasswords.Add("AJGBF");

            _listPasswords.Add("AJEIG");
            _listPasswords.Add("AECBJ");
            _listPasswords.Add("AEJAJ");
            _listPasswords.Add("AGJAJ");
            _listPasswords.Add("AGCBG");

            _listPasswords.Add("IIIEB");
            _listPasswords.Add("IIAJJ");
            _listPasswords.Add("IFAJJ");
            _listPasswords.Add("IFBCJ");
            _listPasswords.Add("IBIEG");

            _listPasswords.Add("IBFGJ");
            _listPasswords.Add("IAFGJ");
            _listPasswords.Add("IAIEJ");
            _listPasswords.Add("IGJAI");
            _listPasswords.Add("IGCBJ");

            _listPasswords.Add("IECBJ");
            _listPasswords.Add("IEJAJ");
            _listPasswords.Add("IJGFG");
            _listPasswords.Add("IJEIJ");
            _listPasswords.Add("ICEIJ");

            _listPasswords.Add("ICGFJ");
            _listPasswords.Add("FFAJJ");
            _listPasswords.Add("FFBCJ");
            _listPasswords.Add("FIBCJ");
            _listPasswords.Add("FIAJG");

            _listPasswords.Add("FAFGJ");
            _listPasswords.Add("FAIEJ");
            _listPasswords.Add("FBIEJ");
            _listPasswords.Add("FBFGI");
            _listPasswords.Add("FECBJ");

            _listPasswords.Add("FEJAJ");
            _listPasswords.Add("FGJAJ");
            _listPasswords.Add("FGCBG");
            _listPasswords.Add("FCEIJ");
            _listPasswords.Add("FCGFJ");

            _listPasswords.Add("FJGFJ");
            _listPasswords.Add("FJAJJ");
            _listPasswords.Add("JJGFI");
            _listPasswords.Add("JJEIB");
            _listPasswords.Add("JCEIB");

            _listPasswords.Add("JCGFB");
            _listPasswords.Add("JGJAI");
            _listPasswords.Add("JGCBJ");
            _listPasswords.Add("JECBJ");
            _listPasswords.Add("JEJAJ");

            _listPasswords.Add("JBIEI");
            _listPasswords.Add("JBFGB");
            _listPasswords.Add("JAFGB");
            _listPasswords.Add("JAIEB");
            _listPasswords.Add("JIBCI");

            _listPasswords.Add("JIEII");
            _listPasswords.Add("JFEII");
            _listPasswords.Add("JFGFI");
            _listPasswords.Add("CCEIB");
            _listPasswords.Add("CCGFB");

            _listPasswords.Add("CJGFB");
            _listPasswords.Add("CJEIG");
            _listPasswords.Add("CECBJ");
            _listPasswords.Add("CEJAJ");
            _listPasswords.Add("CGJAJ");

            _listPasswords.Add("CGCBG");
            _listPasswords.Add("CAFGB");
            _listPasswords.Add("CAIEB");
            _listPasswords.Add("CBIEB");
            _listPasswords.Add("CBCBB");

            _listPasswords.Add("CFEII");
            _listPasswords.Add("CFGFI");
            _listPasswords.Add("CIGFI");
            _listPasswords.Add("CIEIB");
            _listPasswords.Add("GGJAI");

            _listPasswords.Add("GGCBJ");
            _listPasswords.Add("GECBJ");
            _listPasswords.Add("GEJAJ");

            return _listPasswords;
        }
    }
}
