/*
 * Drives the title-menu cursor. Up and Down move it through nine slots 25 pixels apart, wrapping
 * between top and bottom, and Start acts on the slot it sits on. Four slots begin a new game for
 * one to four players, four continue slots first display the round counter and then load that
 * round on a later press, and the last slot opens password entry. In password entry, Left and
 * Right step across five columns, and a submitted code found in the list built by the constructor
 * sets Global.MenuRoundCounter and shows it. IsRoundLoaded, once set, stays set for the life of
 * the entity.
 */
using BubbleGame.entities.bubbles;
using BubbleGame.ui;
using BubbleGame.Utility;
using Otter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BubbleGame.entities.bubbles
{
    public class MenuBubble : Entity
    {
        Spritemap<String> _spriteMap;

        /// <summary>
        /// True while the cursor is in password entry; it blocks Up and Down and routes input to
        /// the column logic instead.
        /// </summary>
        bool IsPasswordSectionEnabled;
        /// <summary>
        /// Set on the first release of Start inside password entry, so the press that opened the
        /// section cannot also submit a code in the same frame.
        /// </summary>
        bool IsReleased;
        /// <summary>
        /// Set by AddRoundCounter; until then, Start on a continue slot only displays the counter
        /// instead of loading a round.
        /// </summary>
        bool IsRoundLoaded;

        /// <summary>
        /// Subtracted from every slot Y, which puts the nine slots at 96, 121, and so on up to 296.
        /// </summary>
        int _o = 4;
        /// <summary>
        /// Set by pressing Left at the leftmost column; it forces a check of the letters and, if
        /// they do not match, leaves password entry.
        /// </summary>
        bool _isLeftToFar;

        /// <summary>
        /// Filled once by GetPasswordList from the constructor; an entry's position plus one is the
        /// round it unlocks.
        /// </summary>
        List<string> _listPasswords = new List<string>();

        /// <summary>
        /// y must lie on the 96 + 25k grid for the exact Y comparisons in Update to match a slot;
        /// if it is off the grid, Up and Down keep it off until a wrap sets 96 or 296.
        /// </summary>
        public MenuBubble(float x, float y)
        {
            X = x;
            Y = y;

            SetHitbox(16, 16, (int)Global.Type.MENUBUBBLE);

            _spriteMap = new Spritemap<String>("assets/gfx/ui/menububble.png", 16, 16);
            _spriteMap.Add("move", new int[] { 0 }, 1f, 1f);

            Graphic = _spriteMap;
            _spriteMap.Play("move");

            GetPasswordList();
        }

        public override void Update()
        {
            base.Update();

            // Only player one's controller is read, and every button name below is a P1 binding.
            var P1 = Global.PlayerSession.Controller;

            // Moves up one slot and wraps past the top: from 96, 71 is under 96, so Y becomes 296.
            if (P1.Button("P1Up").Pressed && !IsPasswordSectionEnabled)
            {
                if (Y - 25 < 100 - _o)
                {
                    Y = 300 - _o;
                }
                else
                {
                    Y -= 25;
                }
            }
            else if (P1.Button("P1Down").Pressed && !IsPasswordSectionEnabled)
            {
                // Mirror of the Up case: from 296, 321 is over 296, so Y wraps to 96.
                if (Y + 25 > 300 - _o)
                {
                    Y = 100 - _o;
                }
                else
                {
                    Y += 25;
                }
            }

            /* One Player Game */
            if (Y == 100 - _o && P1.Button("P1Start").Pressed)
            {
                // The slot tests use Y after any Up or Down move made earlier in this same Update.
                StartOnePlayerGame();
            }

            /* Two Player Game */
            else if (Y == 125 - _o && P1.Button("P1Start").Pressed)
            {
                StartTwoPlayerGame();
            }

            /* Three Player Game */
            else if (Y == 150 - _o && P1.Button("P1Start").Pressed)
            {
                StartThreePlayerGame();
            }

            /* Four Player Game */
            else if (Y == 175 - _o && P1.Button("P1Start").Pressed)
            {
                StartFourPlayerGame();
            }

            /* One Player Continue */
            else if (Y == 200 - _o && P1.Button("P1Start").Pressed)
            {
                // The first Start here only calls AddRoundCounter, which draws
                // Global.MenuRoundCounter and sets IsRoundLoaded; the next Start on any continue
                // slot then loads that round.
                if (IsRoundLoaded)
                {
                    StartOnePlayerContinue();
                }
                else
                {
                    AddRoundCounter();
                }
            }

            /* Two Player Continue */
            else if (Y == 225 - _o && P1.Button("P1Start").Pressed)
            {
                if (IsRoundLoaded)
                { 
                    StartTwoPlayerContinue();
                }
                else
                {
                    AddRoundCounter();
                }
            }

            /* Three Player Continue */
            else if (Y == 250 - _o && P1.Button("P1Start").Pressed)
            {
                if (IsRoundLoaded)
                {
                    StartThreePlayerContinue();
                }
                else
                {
                    AddRoundCounter();
                }
            }

            /* Four Player Continue */
            else if (Y == 275 - _o && P1.Button("P1Start").Pressed)
            {
                if (IsRoundLoaded)
                {
                    StartFourPlayerContinue();
                }
                else
                {
                    AddRoundCounter();
                }
            }

            /* Password Enable */
            else if (Y == 300 - _o && P1.Button("P1Start").Pressed)
            {
                // Moves the cursor to the first letter column at (246, 321), below the last slot.
                // Y 321 matches none of the slot tests, so Start inside entry never triggers a
                // menu action. The password block below runs in this same frame, but IsReleased is
                // still false, so this Start press does not submit.
                IsPasswordSectionEnabled = true;
                SoundManager.PlayRequestedSound("_extraLife");
                X = 246f;
                Y = 325 - _o;
            }

            /* Password Section */
            if (IsPasswordSectionEnabled)
            {
                // Both flags are set again on every frame the section is open.
                Dash.IsShown = true;
                PasswordLetters.IsPasswordLettersShown = true;

                if (P1.Button("P1Start").Released) {
                    // Released is true for the frame Start is let go; from then on, a Start press
                    // inside entry counts as a submit.
                    IsReleased = true;
                }
                // Columns are 20 pixels apart, from 246 to 326. Left at 246 does not move the
                // cursor but flags a submit, and Right at 326 does nothing.
                if (P1.Button("P1Left").Pressed)
                {
                    if (X == 246f)
                    {
                        _isLeftToFar = true;
                    }
                    else if (X == 266f)
                    {
                        X = 246f;
                    }
                    else if (X == 286f)
                    {
                        X = 266f;
                    }
                    else if (X == 306f)
                    {
                        X = 286f;
                    }
                    else if (X == 326f)
                    {
                        X = 306f;
                    }
                }
                else if (P1.Button("P1Right").Pressed)
                {
                    if (X == 246f)
                    {
                        X = 266f;
                    }
                    else if (X == 266f)
                    {
                        X = 286f;
                    }
                    else if (X == 286f)
                    {
                        X = 306f;
                    }
                    else if (X == 306f)
                    {
                        X = 326f;
                    }
                }
                // Parsed as (Start pressed after a release) OR _isLeftToFar, so Left at the first
                // column submits even without Start.
                if(P1.Button("P1Start").Pressed && IsReleased || _isLeftToFar)
                {
                    // Each submit parks the cursor on the first column before the check.
                    X = 246f;

                    string passwords = "";
                    // Joins the c value of every PASSWORDLETTERS entity in the order GetEntities
                    // returns them, then uppercases the result, since every list entry is
                    // uppercase and Contains compares exactly.
                    foreach (var letter in Global.GAME.Scene.GetEntities(Global.Type.PASSWORDLETTERS))
                    {
                        PasswordLetters lettersClass = letter as PasswordLetters;
                        passwords += lettersClass.c;
                    }
                    passwords = passwords.ToUpper();

                    if (_listPasswords.Contains(passwords))
                    {
                        // On a match all three entry flags are cleared, so the next Start press
                        // acts on the menu slots again.
                        IsPasswordSectionEnabled = false;
                        _isLeftToFar = false;
                        IsReleased = false;
                        SoundManager.PlayRequestedSound("_goodPassword");
                        // IndexOf gives the first matching position, so the round is that position
                        // plus one: the first entry yields 1 and the 198th yields 198. The cursor
                        // then returns to the top slot at (226, 96), and the counter is drawn.
                        Global.MenuRoundCounter = _listPasswords.IndexOf(passwords) + 1;
                        Y = 100 - _o;
                        X = 226f;
                        AddRoundCounter();
                    }
                    else
                    {
                        IsReleased = false;
                        // A wrong code sent with Left at the first column cancels entry and
                        // returns to the top slot; a wrong code sent with Start stays in entry
                        // with the cursor back on the first column.
                        if (_isLeftToFar)
                        {
                            _isLeftToFar = false;
                            IsPasswordSectionEnabled = false;
                            SoundManager.PlayRequestedSound("_badPassword", 0.5f);
                            Y = 100 - _o;
                            X = 226f;
                        }
                        else
                        {
                            SoundManager.PlayRequestedSound("_badPassword", 0.5f);
                            // Only the cursor is reset here; the letter entities are left as they
                            // are.
                            X = 246f;
                        }
                    }
                }
            }
        }

        /* Menu Functions */
        private void StartOnePlayerGame()
        {
            // New games reset the round counter and load level 0; of the four booleans after the
            // level, exactly one is true and picks the player count.
            Global.MenuRoundCounter = 0;
            Global.LoadLevel(0, true, false, false, false, true);
        }
        private void StartTwoPlayerGame()
        {
            Global.MenuRoundCounter = 0;
            Global.LoadLevel(0, false, true, false, false, true);
        }
        private void StartThreePlayerGame()
        {
            Global.MenuRoundCounter = 0;
            Global.LoadLevel(0, false, false, true, false, true);
        }
        private void StartFourPlayerGame()
        {
            Global.MenuRoundCounter = 0;
            Global.LoadLevel(0, false, false, false, true, true);
        }

        private void StartOnePlayerContinue()
        {
            // Each continue adds one to Global.multiplayerContinues and loads whatever round
            // Global.MenuRoundCounter holds.
            Global.multiplayerContinues++;
            Global.LoadLevel(Global.MenuRoundCounter, true, false, false, false, true);
        }
        private void StartTwoPlayerContinue()
        {
            Global.multiplayerContinues++;
            Global.LoadLevel(Global.MenuRoundCounter, false, true, false, false, true);
        }
        private void StartThreePlayerContinue()
        {
            Global.multiplayerContinues++;
            Global.LoadLevel(Global.MenuRoundCounter, false, false, true, false, true);
        }
        private void StartFourPlayerContinue()
        {
            Global.multiplayerContinues++;
            Global.LoadLevel(Global.MenuRoundCounter, false, false, false, true, true);
        }

        /// <summary>
        /// Draws the counter as digit entities on row 225, starting at X 385 with 8 pixels between
        /// them. Below 10, a leading "0" goes at 385 and the digit at 395, so a counter of 7 shows
        /// "0" then "7". A counter of 42 takes the else branch, with "4" at 385 and "2" at 393 and
        /// no leading zero.
        /// </summary>
        private void AddRoundCounter()
        {
            IsRoundLoaded = true;
            String s = Global.MenuRoundCounter.ToString();
            int xAdder = 0;

            if (Global.MenuRoundCounter < 10)
            {
                xAdder = 10;
                for (int i = 0; i < s.Length; i++)
                {
                    Global.GAME.Scene.Add(new Numbers(385, 225, "0", Color.White));
                    Global.GAME.Scene.Add(new Numbers(385 + xAdder, 225, s[i].ToString(), Color.White));
                    xAdder += 8;
                }
            }
            else
            {
                for (int i = 0; i < s.Length; i++)
                {
                    Global.GAME.Scene.Add(new Numbers(385 + xAdder, 225, s[i].ToString(), Color.White));
                    xAdder += 8;
                }
            }
        }
        /// <summary>
        /// Appends 198 codes in order to _listPasswords and returns that same list. Only the
        /// constructor calls it here; a second call would append the codes again, though IndexOf
        /// would still find the first copies.
        /// </summary>
        private List<string> GetPasswordList()
        {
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
