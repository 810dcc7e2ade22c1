/*
 * Player four's version of the row scanner. It slides right 8 pixels per frame over
 * LetterSelector4 entities and builds a name from the letters it touches. At X 720 it either
 * rejects the row or writes Global.Score4 and that name into the top-20 board chosen by
 * Global.NumberOfPlayers. Writing the board means inserting and shifting the entries below, or
 * renaming an entry placed earlier. After saving, it reports through Global.PlayerFourHighScoreSet
 * and removes itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Otter;
using BubbleGame.Utility;

namespace BubbleGame.ui.Leaderboards
{
    class RowScanner4 : Entity
    {
        /// <summary>
        /// Any touched selector with NumberSet false clears this for good. The clear sends the
        /// finish into the rejection branch instead of the save.
        /// </summary>
        public bool IsRowReady = true;

        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Collected in the order touched while moving right. string.Concat joins these into the
        /// name that is stored.
        /// </summary>
        List<string> name = new List<string>();

        Session _board;
        string _boardName;

        public RowScanner4(float x, float y) : base()
        {
            X = x;
            Y = y;
            SetHitbox(4, 4, Global.Type.ROWSCANNER4);
            Collider.X = -2;
            Collider.Y = -8;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 22 }, new[] { 1f, 1f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
        }

        public override void Update()
        {
            base.Update();

            // Checks overlap before the position advances. The letter is recorded even for a
            // selector that fails the NumberSet test.
            Collider c = Collider.Collide(X, Y, Global.Type.LETTERSELECTOR4);
            if (c != null)
            {
                LetterSelector4 letter = c.Entity as LetterSelector4;

                if (letter.NumberSet == false)
                {
                    Global.PlayerFourHighScoreSet = false;
                    IsRowReady = false;
                }

                name.Add(letter.ReturnLetter(letter.sprite.CurrentAnim));
            }

            // Triggers once, on the first frame at or past 720, because RemoveSelf follows on both
            // branches.
            if (X >= 720 && IsRowReady == true)
            {
                SoundManager.PlayRequestedSound("_extraLife", 0.7f);
                string joinedName = string.Concat(name);

                // Picks the board and its key prefix from the player count, so each mode keeps a
                // separate top 20.
                if (Global.NumberOfPlayers == 1)
                {
                    _board = Global.LBD1;
                    _boardName = "LBD1";
                }
                else if (Global.NumberOfPlayers == 2)
                {
                    _board = Global.LBD2;
                    _boardName = "LBD2";
                }
                else if (Global.NumberOfPlayers == 3)
                {
                    _board = Global.LBD3;
                    _boardName = "LBD3";
                }
                else if (Global.NumberOfPlayers == 4)
                {
                    _board = Global.LBD4;
                    _boardName = "LBD4";
                }

                // Loads the saved board so that the comparisons below use stored ranks.
                _board.Data.Import("", true);

                // First placement. The new entry goes into the first rank from 1 to 20 whose
                // stored score Score4 meets or beats. Every lower rank then takes the entry from
                // the rank above it via hN and hS, and the previous rank-20 entry is lost. For
                // example, with stored 800, 600, 200 and Score4 600, the tie places the new entry
                // at rank 2 and pushes the old 600 to rank 3.
                if (Global.PlayerFourHighScoreIsSet == false)
                {
                    string hN = "";
                    string hS = "";

                    for (int i = 1; i <= 20; i++)
                    {
                        string checkedNumber = _board.Data.GetString(_boardName + "ScorePosition" + i.ToString());
                        string checkedName = _board.Data.GetString(_boardName + "NamePosition" + i.ToString());
                        if (Global.Score4 >= long.Parse(checkedNumber) && Global.PlayerFourHighScoreIsSet == false)
                        {
                            _board.Data.SetData(_boardName + "NamePosition" + i.ToString(), joinedName);
                            _board.Data.SetData(_boardName + "ScorePosition" + i.ToString(), Global.Score4);

                            hN = checkedName;
                            hS = checkedNumber;

                            Global.PlayerFourOldHighScoreName = joinedName;
                            Global.PlayerFourHighScoreIsSet = true;
                        }
                        else if (Global.PlayerFourHighScoreIsSet)
                        {
                            _board.Data.SetData(_boardName + "NamePosition" + i.ToString(), hN);
                            _board.Data.SetData(_boardName + "ScorePosition" + i.ToString(), hS);

                            hN = checkedName;
                            hS = checkedNumber;
                        }
                    }
                }
                else if (Global.PlayerFourHighScoreIsSet)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        string checkedNumber = _board.Data.GetString(_boardName + "ScorePosition" + i.ToString());
                        if (Global.PlayerFourOldHighScoreName == _board.Data.GetString(_boardName + "NamePosition" + i.ToString()))
                        {
                            string checkedName = _board.Data.GetString(_boardName + "NamePosition" + i.ToString());
                            if (Global.Score4 != long.Parse(checkedNumber))
                            {
                                break;
                            }
                            _board.Data.SetData(_boardName + "NamePosition" + i.ToString(), joinedName);
                            break;
                        }
                    }
                }

                // Saves the edited ranks. Skipping this would discard every change made above.
                _board.Data.Export("");

                // Underscore4 goes invisible once this is true.
                Global.PlayerFourHighScoreSet = true;
                RemoveSelf();

            }
            else if (X >= 720 && IsRowReady == false)
            {
                    // Keeps Underscore4 visible and plays the failure sound. The board is neither
                    // loaded nor saved on this path.
                    Global.PlayerFourHighScoreSet = false;
                    SoundManager.PlayRequestedSound("_badPassword", 0.5f);
                    RemoveSelf();
            }

            // The 8-pixel step is what moves the scanner across the row toward the 720 finish
            // line.
            X = X + 8f;
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
