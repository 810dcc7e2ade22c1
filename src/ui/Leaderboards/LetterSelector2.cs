/*
 * Shows one character of player two's entry as a frame of a 52-frame spritemap, editable while
 * player two's cursor overlaps it. A fire, jump, left or right press over a locked selector
 * unlocks it and makes it blink. A second such press, or any such press with the cursor somewhere
 * else, asks for a lock, which takes effect on an update when the sprite is visible. While
 * unlocked and under the cursor, up and down cycle frames 0 to 51 with wrap-around, and
 * ReturnLetter turns a frame name back into its character.
 */
using System;
using Otter;
using BubbleGame.Utility;

namespace BubbleGame.ui.Leaderboards
{
    public class LetterSelector2 : Entity
    {
        public Spritemap<string> sprite;
        float x_ = 0;
        /// <summary>
        /// Blink phase used while unlocked; true means hidden.
        /// </summary>
        bool _switch = false;
        public int Location = 0;
        /// <summary>
        /// Frame index shown, held in 0..51 by the wrap checks in Update so that its string always
        /// names a registered animation.
        /// </summary>
        int _spriteNumber;
        /// <summary>
        /// Lock request waiting for a visible update before it completes.
        /// </summary>
        bool _setNumber = false;
        /// <summary>
        /// Gap between repeat steps while up or down is held; each repeat step resets it to 10.
        /// </summary>
        int _letterDelayer = 0;
        /// <summary>
        /// True when the character is locked and steady; false while it blinks and can be changed.
        /// </summary>
        public bool NumberSet = true;
        public string c = "";
        /// <summary>
        /// Delay after a fresh up or down press before holding starts to repeat.
        /// </summary>
        int _delay = 15;

        public LetterSelector2(float x, float y, string charToDisplay, Color color, float scale = 1, int layer = 1, int location = 0) : base(0, 0)
        {
            X = x;
            Y = y;
            c = charToDisplay;
            x_ = x;
            Location = location;
            // The 8x8 box at offset (2, 2) covers the character; Update checks it against player
            // two's cursor box.
            SetHitbox(8, 8, (int)Global.Type.LETTERSELECTOR2);
            Collider.X = 2;
            Collider.Y = 2;
            sprite = new Spritemap<string>("assets/gfx/ui/WhiteNumbers.png", 10, 10);
            // Adds the animation names that the Play calls below use.
            addSprites();
            // Only "A" starts unlocked, on frame 13, which ReturnLetter turns into "A". Every
            // other string starts locked on frame 12, which ReturnLetter turns into a space.
            if (c == "A")
            {
                _spriteNumber = 13;
                sprite.Play("13");
                NumberSet = false;
            }
            else
            {
                _spriteNumber = 12;
                sprite.Play("12");
                NumberSet = true;
            }
            sprite.Color = new Color(color);
            sprite.Scale = scale;
            Graphic = sprite;
            Layer = layer;
        }

        public override void Update()
        {
            base.Update();

            // Non-null only while player two's cursor hitbox overlaps this selector at its current
            // position.
            Collider cursor = Collider.Collide(X, Y, Global.Type.CURSOR2);
            Otter.Controller _controller = Global.Player2Session.Controller;



            // Over the selector, a press toggles it: a locked letter unlocks at once with a sound,
            // while an unlocked letter only asks for the lock.
            if ((_controller.Button("P2Right").Pressed || _controller.Button("P2Left").Pressed || _controller.Button("P2Fire").Pressed || _controller.Button("P2Jump").Pressed) && cursor != null)
            {
                if (NumberSet == true)
                {
                    SoundManager.PlayRequestedSound("_itemBounce", .1f);
                    NumberSet = false;
                }
                else
                {
                    _setNumber = true;
                }
            }
            else if (_setNumber == false)
            {
                // A press while the cursor is elsewhere also asks for a lock, so an editing letter
                // locks once the player acts elsewhere. For a letter that is already locked, this
                // just repeats the lock without a sound.
                if (_controller.Button("P2Right").Pressed || _controller.Button("P2Left").Pressed || _controller.Button("P2Fire").Pressed || _controller.Button("P2Jump").Pressed)
                {
                    _setNumber = true;
                }
            }

            // Waiting for Alpha 1 matters because the blink code below stops once NumberSet is
            // true. A lock taken on a hidden update would leave the letter invisible.
            if (_setNumber == true && sprite.Alpha == 1)
            {
                NumberSet = true;
                _setNumber = false;

                if (cursor != null)
                {
                    // The confirm sound plays only for a lock requested by a press over this
                    // selector.
                    SoundManager.PlayRequestedSound("_bounceBottle", .5f);
                }
            }

            if (NumberSet == false)
            {
                // Flips whenever Timer is even, so an editable letter flickers quickly.
                if (Timer % 2 == 0)
                {
                    if (_switch == true)
                    {
                        _switch = false;
                    }
                    else
                    {
                        _switch = true;
                    }
                }

                if (_switch == true)
                {
                    sprite.Alpha = 0;
                }
                else
                {
                    sprite.Alpha = 1;
                }
            }


            // Changes need both the cursor over the letter and the letter unlocked. The countdowns
            // below only tick in this block, so they hold their values otherwise.
            if (cursor != null && NumberSet == false)
            {
                if (_controller.Button("P2Up").Pressed)
                {
                    // Setting the delay ahead of the held check keeps the press update from also
                    // making a repeat step.
                    _delay = 15;
                    // Forward wrap: 51 becomes -1 and then 0, so "?" is followed by "0".
                    if (_spriteNumber >= 51)
                    {
                        _spriteNumber = -1;
                    }
                    _spriteNumber++;
                    SoundManager.PlayRequestedSound("_blowBubble", .3f);
                    sprite.Play(_spriteNumber.ToString());
                }
                // Holding after a press waits about 15 updates, then steps every 10. The step sets
                // the gap to 10, the same update lowers it to 9, and the next step comes when it
                // reaches 0.
                if (_controller.Button("P2Up").Down && _delay <= 0 && _letterDelayer <= 0)
                {
                    _letterDelayer = 10;
                    if (_spriteNumber >= 51)
                    {
                        _spriteNumber = -1;
                    }
                    _spriteNumber++;
                    sprite.Play(_spriteNumber.ToString());
                }
                if (_controller.Button("P2Down").Pressed)
                {
                    _delay = 15;
                    // Backward wrap: 0 becomes 52 and then 51, so "0" is preceded by "?".
                    if (_spriteNumber <= 0)
                    {
                        _spriteNumber = 52;
                    }
                    _spriteNumber--;
                    SoundManager.PlayRequestedSound("_differentBubbleSound", .2f);
                    sprite.Play(_spriteNumber.ToString());
                }
                if (_controller.Button("P2Down").Down && _delay <= 0 && _letterDelayer <= 0)
                {
                    _letterDelayer = 10;
                    if (_spriteNumber <= 0)
                    {
                        _spriteNumber = 52;
                    }
                    _spriteNumber--;
                    sprite.Play(_spriteNumber.ToString());
                }
                if (_delay > 0)
                {
                    _delay--;
                }
                if (_letterDelayer > 0)
                {
                    _letterDelayer--;
                }

            }
        }

        /// <summary>
        /// Turns a frame name into its character. "0" to "9" are digits, "13" to "38" run A to Z
        /// (for example "38" is 13 + 25, "Z"), "12" is a space and the rest are punctuation. Any
        /// unmatched string, such as one outside 0..51, gives a space.
        /// </summary>
        public string ReturnLetter(string character)
        {
            if (character == "12")
            {
                return " ";
            }
            else if (character == "0")
            {
                return "0";
            }
            else if (character == "1")
            {
                return "1";
            }
            else if (character == "2")
            {
                return "2";
            }
            else if (character == "3")
            {
                return "3";
            }
            else if (character == "4")
            {
                return "4";
            }
            else if (character == "5")
            {
                return "5";
            }
            else if (character == "6")
            {
                return "6";
            }
            else if (character == "7")
            {
                return "7";
            }
            else if (character == "8")
            {
                return "8";
            }
            else if (character == "9")
            {
                return "9";
            }
            else if (character == "10")
            {
                return "&";
            }
            else if (character == "11")
            {
                return "!";
            }
            else if (character == "13")
            {
                return "A";
            }
            else if (character == "14")
            {
                return "B";
            }
            else if (character == "15")
            {
                return "C";
            }
            else if (character == "16")
            {
                return "D";
            }
            else if (character == "17")
            {
                return "E";
            }
            else if (character == "18")
            {
                return "F";
            }
            else if (character == "19")
            {
                return "G";
            }
            else if (character == "20")
            {
                return "H";
            }
            else if (character == "21")
            {
                return "I";
            }
            else if (character == "22")
            {
                return "J";
            }
            else if (character == "23")
            {
                return "K";
            }
            else if (character == "24")
            {
                return "L";
            }
            else if (character == "25")
            {
                return "M";
            }
            else if (character == "26")
            {
                return "N";
            }
            else if (character == "27")
            {
                return "O";
            }
            else if (character == "28")
            {
                return "P";
            }
            else if (character == "29")
            {
                return "Q";
            }
            else if (character == "30")
            {
                return "R";
            }
            else if (character == "31")
            {
                return "S";
            }
            else if (character == "32")
            {
                return "T";
            }
            else if (character == "33")
            {
                return "U";
            }
            else if (character == "34")
            {
                return "V";
            }
            else if (character == "35")
            {
                return "W";
            }
            else if (character == "36")
            {
                return "X";
            }
            else if (character == "37")
            {
                return "Y";
            }
            else if (character == "38")
            {
                return "Z";
            }
            else if (character == "39")
            {
                return ".";
            }
            else if (character == "40")
            {
                return ",";
            }
            else if (character == "41")
            {
                return ":";
            }
            else if (character == "42")
            {
                return ";";
            }
            else if (character == "43")
            {
                return ">";
            }
            else if (character == "44")
            {
                return "<";
            }
            else if (character == "45")
            {
                return "/";
            }
            else if (character == "46")
            {
                return "%";
            }
            else if (character == "47")
            {
                return "-";
            }
            else if (character == "48")
            {
                return "=";
            }
            else if (character == "49")
            {
                return "'";
            }
            else if (character == "50")
            {
                return "`";
            }
            else if (character == "51")
            {
                return "?";
            }

            return " ";

        }

        /// <summary>
        /// Adds 52 one-frame animations named "0" to "51", each showing the same-index frame from
        /// the 10x10 grid of WhiteNumbers.png, so Play(n.ToString()) shows frame n. Update's wrap
        /// bounds and ReturnLetter's cases depend on this same 0..51 range.
        /// </summary>
        public void addSprites()
        {
            sprite.Add("0", new int[] { 0 });
            sprite.Add("1", new int[] { 1 });
            sprite.Add("2", new int[] { 2 });
            sprite.Add("3", new int[] { 3 });
            sprite.Add("4", new int[] { 4 });
            sprite.Add("5", new int[] { 5 });
            sprite.Add("6", new int[] { 6 });
            sprite.Add("7", new int[] { 7 });
            sprite.Add("8", new int[] { 8 });
            sprite.Add("9", new int[] { 9 });
            sprite.Add("10", new int[] { 10 });
            sprite.Add("11", new int[] { 11 });
            sprite.Add("12", new int[] { 12 });
            sprite.Add("13", new int[] { 13 });
            sprite.Add("14", new int[] { 14 });
            sprite.Add("15", new int[] { 15 });
            sprite.Add("16", new int[] { 16 });
            sprite.Add("17", new int[] { 17 });
            sprite.Add("18", new int[] { 18 });
            sprite.Add("19", new int[] { 19 });
            sprite.Add("20", new int[] { 20 });
            sprite.Add("21", new int[] { 21 });
            sprite.Add("22", new int[] { 22 });
            sprite.Add("23", new int[] { 23 });
            sprite.Add("24", new int[] { 24 });
            sprite.Add("25", new int[] { 25 });
            sprite.Add("26", new int[] { 26 });
            sprite.Add("27", new int[] { 27 });
            sprite.Add("28", new int[] { 28 });
            sprite.Add("29", new int[] { 29 });
            sprite.Add("30", new int[] { 30 });
            sprite.Add("31", new int[] { 31 });
            sprite.Add("32", new int[] { 32 });
            sprite.Add("33", new int[] { 33 });
            sprite.Add("34", new int[] { 34 });
            sprite.Add("35", new int[] { 35 });
            sprite.Add("36", new int[] { 36 });
            sprite.Add("37", new int[] { 37 });
            sprite.Add("38", new int[] { 38 });
            sprite.Add("39", new int[] { 39 });
            sprite.Add("40", new int[] { 40 });
            sprite.Add("41", new int[] { 41 });
            sprite.Add("42", new int[] { 42 });
            sprite.Add("43", new int[] { 43 });
            sprite.Add("44", new int[] { 44 });
            sprite.Add("45", new int[] { 45 });
            sprite.Add("46", new int[] { 46 });
            sprite.Add("47", new int[] { 47 });
            sprite.Add("48", new int[] { 48 });
            sprite.Add("49", new int[] { 49 });
            sprite.Add("50", new int[] { 50 });
            sprite.Add("51", new int[] { 51 });
        }

        public override void Render()
        {
            base.Render();
        }

        /// <summary>
        /// Takes this entity out of its scene.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }

    }
}
