using System.Collections.Generic;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.ui.Leaderboards;

internal class RowScanner2 : Entity
{
    private Spritemap<string> _spriteMap;
    private List<string> name = new List<string>();
    private Session _cl;
    private string _b;
    public bool IsRowReady = true;

    public RowScanner2(float x, float y)
    {
        X = x;
        Y = y;
        SetHitbox(4, 4, Global.Type.ROWSCANNER2);
        Collider.X = -2;
        Collider.Y = -8;
        _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
        _spriteMap.Add("main", new[] { 10 }, new[] { 1f, 1f });
        _spriteMap.Play("main");
        Graphic = _spriteMap;
    }

    public override void Update()
    {
        base.Update();
        Collider c = Collider.Collide(X, Y, Global.Type.LETTERSELECTOR2);
        if (c != null)
        {
            LetterSelector2 ll = (LetterSelector2)c.Entity;
            if (!ll.NumberSet) 
            {
                Global.PlayerTwoHighScoreSet = false;
                IsRowReady = false;
            }
            name.Add(ll.ReturnLetter(ll.sprite.CurrentAnim));
        }

        if (X >= 720 && IsRowReady)
        {
            SoundManager.PlayRequestedSound("_extraLife", 0.7f);
            var nametext = string.Join("", name);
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

            if (!Global.PlayerTwoHighScoreIsSet) //if the highscore ISN'T set
            {
                var t1 = "";
                var s1 = "";
                for (var i = 1; i <= 20; i++)
                {
                    var s = _cl.Data.GetString(_b + "ScorePosition" + i);
                    var n = _cl.Data.GetString(_b + "NamePosition" + i);
                    if (Global.Score2 >= long.Parse(s) && !Global.PlayerTwoHighScoreIsSet) //if the score is higher than one of the previous scores AND only run once
                    {
                        _cl.Data.SetData(_b + "NamePosition" + i, nametext);
                        _cl.Data.SetData(_b + "ScorePosition" + i, Global.Score2);
                        t1 = n;
                        s1 = s;
                        Global.PlayerTwoOldHighScoreName = nametext;
                        Global.PlayerTwoHighScoreIsSet = true;
                    }
                    else if (Global.PlayerTwoHighScoreIsSet) //shift the lower entries down one place
                    {
                        _cl.Data.SetData(_b + "NamePosition" + i, t1);
                        _cl.Data.SetData(_b + "ScorePosition" + i, s1);
                        t1 = n;
                        s1 = s;
                    }
                }
            }
            else if (Global.PlayerTwoHighScoreIsSet)
            {
                for (var i = 1; i <= 20; i++)
                {
                    var score = _cl.Data.GetString(_b + "ScorePosition" + i);
                    if (Global.PlayerTwoOldHighScoreName == _cl.Data.GetString(_b + "NamePosition" + i))
                    {
                        if (Global.Score2 != long.Parse(score))
                        {
                            break;
                        }

                        _cl.Data.SetData(_b + "NamePosition" + i, nametext);
                        break;
                    }
                }
            }

            _cl.Data.Export();
            Global.PlayerTwoHighScoreSet = true;
            RemoveSelf();
        }
        else if (X >= 720 && !IsRowReady)
        {
            Global.PlayerTwoHighScoreSet = false;
            SoundManager.PlayRequestedSound("_badPassword", 0.5f);
            RemoveSelf();
        }
        X += 8;
    }

    public override void Render()
    {
        base.Render();
    }
}
