/*
 * A marker that sweeps right across player one's name row at 8 pixels per update, collecting the
 * letter of each LETTERSELECTOR it overlaps. At x 720 it either rejects the row, when any
 * overlapped selector was still unlocked, or saves the name to the board picked by the player
 * count. A save either inserts a new score or renames the entry saved earlier, then the board is
 * exported and the scanner removes itself. PlayerOneHighScoreSet reports the row's outcome, and
 * PlayerOneHighScoreIsSet records that the score is already on the board.
 */
using System.Collections.Generic;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.ui.Leaderboards;

internal class RowScanner : Entity
{
    private Spritemap<string> _spriteMap;
    private List<string> name = new List<string>();
    private Session _board;
    private string _boardName;
    public bool IsRowReady = true;

    public RowScanner(float x, float y)
    {
        X = x;
        Y = y;
        SetHitbox(4, 4, Global.Type.ROWSCANNER);
        Collider.X = -2;
        Collider.Y = -8;
        _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
        _spriteMap.Add("main", new[] { 3 }, new[] { 1f, 1f });
        _spriteMap.Play("main");
        Graphic = _spriteMap;
    }

    public override void Update()
    {
        base.Update();
        // A selector still being edited marks the whole row as not ready. Its current letter is
        // appended either way, once for each update of overlap.
        Collider c = Collider.Collide(X, Y, Global.Type.LETTERSELECTOR);
        if (c != null)
        {
            LetterSelector ll = (LetterSelector)c.Entity;
            if (!ll.NumberSet) 
            {
                Global.PlayerOneHighScoreSet = false;
                IsRowReady = false;
            }
            name.Add(ll.ReturnLetter(ll.sprite.CurrentAnim));
        }

        // x 720 ends the sweep; IsRowReady decides between saving and rejecting.
        if (X >= 720 && IsRowReady)
        {
            SoundManager.PlayRequestedSound("_extraLife", 0.7f);
            var nametext = string.Join("", name);
            // The player count picks both the board session and the key prefix for its entries.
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

            _board.Data.Import("", true);

            if (!Global.PlayerOneHighScoreIsSet) //if the highscore ISN'T set
            {
                var t1 = "";
                var s1 = "";
                // Positions 1 to 20 are read in order, and their stored scores must parse as long.
                // The first position whose score is at or below the new one takes the new entry,
                // and each later position takes the entry above it, so the old 20th entry drops
                // off. Example: stored 500, 300, 100 with a score of 350 become 500, 350, 300,
                // 100.
                for (var i = 1; i <= 20; i++)
                {
                    var s = _board.Data.GetString(_boardName + "ScorePosition" + i);
                    var n = _board.Data.GetString(_boardName + "NamePosition" + i);
                    if (Global.Score >= long.Parse(s) && !Global.PlayerOneHighScoreIsSet) //if the score is higher than one of the previous scores AND only run once
                    {
                        _board.Data.SetData(_boardName + "NamePosition" + i, nametext);
                        _board.Data.SetData(_boardName + "ScorePosition" + i, Global.Score);
                        t1 = n;
                        s1 = s;
                        Global.PlayerOneOldHighScoreName = nametext;
                        Global.PlayerOneHighScoreIsSet = true;
                    }
                    else if (Global.PlayerOneHighScoreIsSet) //shift the lower entries down one place
                    {
                        _board.Data.SetData(_boardName + "NamePosition" + i, t1);
                        _board.Data.SetData(_boardName + "ScorePosition" + i, s1);
                        t1 = n;
                        s1 = s;
                    }
                }
            }
            else if (Global.PlayerOneHighScoreIsSet)
            {
                // Once the score is on the board, only the name changes. The first position
                // holding the saved name is renamed if its score still equals the current score,
                // and the search stops at that match either way.
                for (var i = 1; i <= 20; i++)
                {
                    var score = _board.Data.GetString(_boardName + "ScorePosition" + i);
                    if (Global.PlayerOneOldHighScoreName == _board.Data.GetString(_boardName + "NamePosition" + i))
                    {
                        if (Global.Score != long.Parse(score))
                        {
                            break;
                        }

                        _board.Data.SetData(_boardName + "NamePosition" + i, nametext);
                        break;
                    }
                }
            }

            _board.Data.Export();
            Global.PlayerOneHighScoreSet = true;
            RemoveSelf();
        }
        else if (X >= 720 && !IsRowReady)
        {
            Global.PlayerOneHighScoreSet = false;
            SoundManager.PlayRequestedSound("_badPassword", 0.5f);
            RemoveSelf();
        }
        // The move happens after the checks, even on the update that removes the scanner.
        X += 8;
    }

    public override void Render()
    {
        base.Render();
    }
}
