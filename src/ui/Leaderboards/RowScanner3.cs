using System;
using System.Collections.Generic;
using System.Text;
using Otter;
using BubbleGame.Utility;

namespace BubbleGame.ui.Leaderboards
{
    class RowScanner3 : Entity
    {
        public bool IsRowReady = true;

        private Spritemap<string> _spriteMap;
        List<string> name = new List<string>();

        Session _cl;
        string _b;

        public RowScanner3(float x, float y) : base()
        {
            X = x;
            Y = y;
            SetHitbox(4, 4, Global.Type.ROWSCANNER3);
            Collider.X = -2;
            Collider.Y = -8;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 16 }, new[] { 1f, 1f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
        }

        public override void Update()
        {
            base.Update();

            Collider c = Collider.Collide(X, Y, Global.Type.LETTERSELECTOR3);
            if (c != null)
            {
                LetterSelector3 letter = c.Entity as LetterSelector3;

                if (letter.NumberSet == false)
                {
                    Global.PlayerThreeHighScoreSet = false;
                    IsRowReady = false;
                }

                name.Add(letter.ReturnLetter(letter.sprite.CurrentAnim));
            }

            if (X >= 720 && IsRowReady == true)
            {
                SoundManager.PlayRequestedSound("_extraLife", 0.7f);
                string joinedName = string.Concat(name);

                if (Global.NumberOfPlayers == 1)
                {
                    _cl = Global.LBD1;
                    _b = "LBD1";
                }
                else if (Global.NumberOfPlayers == 2)
                {
                    _cl = Global.LBD2;
                    _b = "LBD2";
                }
                else if (Global.NumberOfPlayers == 3)
                {
                    _cl = Global.LBD3;
                    _b = "LBD3";
                }
                else if (Global.NumberOfPlayers == 4)
                {
                    _cl = Global.LBD4;
                    _b = "LBD4";
                }

                _cl.Data.Import("", true);

                if (Global.PlayerThreeHighScoreIsSet == false)
                {
                    string hN = "";
                    string hS = "";

                    for (int i = 1; i <= 20; i++)
                    {
                        string checkedNumber = _cl.Data.GetString(_b + "ScorePosition" + i.ToString());
                        string checkedName = _cl.Data.GetString(_b + "NamePosition" + i.ToString());
                        if (Global.Score3 >= long.Parse(checkedNumber) && Global.PlayerThreeHighScoreIsSet == false)
                        {
                            _cl.Data.SetData(_b + "NamePosition" + i.ToString(), joinedName);
                            _cl.Data.SetData(_b + "ScorePosition" + i.ToString(), Global.Score3);

                            hN = checkedName;
                            hS = checkedNumber;

                            Global.PlayerThreeOldHighScoreName = joinedName;
                            Global.PlayerThreeHighScoreIsSet = true;
                        }
                        else if (Global.PlayerThreeHighScoreIsSet)
                        {
                            _cl.Data.SetData(_b + "NamePosition" + i.ToString(), hN);
                            _cl.Data.SetData(_b + "ScorePosition" + i.ToString(), hS);

                            hN = checkedName;
                            hS = checkedNumber;
                        }
                    }
                }
                else if (Global.PlayerThreeHighScoreIsSet)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        string checkedNumber = _cl.Data.GetString(_b + "ScorePosition" + i.ToString());
                        if (Global.PlayerThreeOldHighScoreName == _cl.Data.GetString(_b + "NamePosition" + i.ToString()))
                        {
                            string checkedName = _cl.Data.GetString(_b + "NamePosition" + i.ToString());
                            if (Global.Score3 != long.Parse(checkedNumber))
                            {
                                break;
                            }
                            _cl.Data.SetData(_b + "NamePosition" + i.ToString(), joinedName);
                            break;
                        }
                    }
                }

                _cl.Data.Export("");

                Global.PlayerThreeHighScoreSet = true;
                RemoveSelf();

            }
            else if (X >= 720 && IsRowReady == false)
            {
                    Global.PlayerThreeHighScoreSet = false;
                    SoundManager.PlayRequestedSound("_badPassword", 0.5f);
                    RemoveSelf();
            }

            X = X + 8f;
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
