/*
 * A single character slot that player three edits with a cursor while typing a leaderboard name.
 * Each update reads player three's controller and checks whether the player-three cursor overlaps
 * the slot. The slot switches between a locked state and an editing state, blinks the glyph while
 * editing, and steps through 52 glyph frames with up and down, repeating while a button is held.
 * The glyph index, the animation keys made in addSprites and the cases in ReturnLetter all use the
 * same numbers 0 to 51, so they must change together.
 */
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.ui.Leaderboards;

public class LetterSelector3 : Entity
{
    public Spritemap<string> sprite;
    private float x_;
    /// <summary>
    /// Blink phase: true hides the glyph and false shows it.
    /// </summary>
    private bool _switch;
    public int Location;
    /// <summary>
    /// Character passed to the constructor; only "A" is tested, to choose the starting state.
    /// </summary>
    public string c = "";
    /// <summary>
    /// Index of the glyph shown, kept in 0..51; each change is followed by Play with the same
    /// number as text, so the sprite's animation key always matches it.
    /// </summary>
    private int _spriteNumber;
    /// <summary>
    /// Updates to wait after a fresh up or down press before holding the button starts repeating;
    /// reset to 15 on each press.
    /// </summary>
    private int _delay = 15;
    /// <summary>
    /// True while the slot is locked: no blinking and no glyph changes. False while the player is
    /// choosing a glyph.
    /// </summary>
    public bool NumberSet = true;
    /// <summary>
    /// Pending request to lock, carried out only on an update where the glyph is fully visible.
    /// </summary>
    private bool _setNumber;
    /// <summary>
    /// Gap, in updates, between repeated steps while up or down is held.
    /// </summary>
    private int _letterDelayer;

    public LetterSelector3(float x, float y, string charToDisplay, Color color, float scale = 1, int layer = 1, int location = 0)
    {
        X = x;
        Y = y;
        c = charToDisplay;
        x_ = x;
        Location = location;
        // The 8x8 hitbox, offset by 2,2, sits inside the 10x10 glyph frame and uses the
        // LETTERSELECTOR3 collision type.
        SetHitbox(8, 8, (int)Global.Type.LETTERSELECTOR3);
        Collider.X = 2;
        Collider.Y = 2;
        sprite = new Spritemap<string>("assets/gfx/ui/WhiteNumbers.png", 10, 10);
        addSprites();
        // "A" starts unlocked on glyph 13, which ReturnLetter turns into "A". Any other character
        // starts locked on glyph 12, which ReturnLetter turns into a space.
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
        // This local c is the cursor collider over the slot, or null when the player-three cursor
        // is elsewhere; it hides the field c inside this method.
        Collider c = Collider.Collide(X, Y, Global.Type.CURSOR3);
        Controller p = Global.Player3Session.Controller;

        // Right, left, fire or jump on this slot toggles it: a locked slot unlocks at once with a
        // sound, and an unlocked one only queues a lock request.
        if (p.Button("P3Right").Pressed || p.Button("P3Left").Pressed || p.Button("P3Fire").Pressed || p.Button("P3Jump").Pressed)
        {
            if (c != null)
            {
                if (NumberSet)
                {
                    SoundManager.PlayRequestedSound("_itemBounce", 0.1f);
                    NumberSet = false;
                }
                else _setNumber = true;
            }
        }

        // The same buttons pressed while the cursor is not on this slot also queue a lock, so an
        // unlocked slot becomes locked once the player acts elsewhere.
        if (!_setNumber && c == null)
        {
            if (p.Button("P3Right").Pressed || p.Button("P3Left").Pressed || p.Button("P3Fire").Pressed || p.Button("P3Jump").Pressed)
            {
                _setNumber = true;
            }
        }

        // The lock waits for an update with Alpha at 1, so the glyph never stays stuck in its
        // hidden blink phase. The confirm sound plays only when the cursor is on the slot.
        if (_setNumber && sprite.Alpha == 1)
        {
            NumberSet = true;
            _setNumber = false;
            if (c != null)
            {
                SoundManager.PlayRequestedSound("_bounceBottle", 0.5f);
            }
        }


        if (!NumberSet)
        {
            // While unlocked, _switch flips whenever Timer is even, and Alpha follows it between 0
            // and 1, which makes the glyph blink.
            if (Timer % 2 == 0)
            {
                if (_switch) _switch = false;
                else _switch = true;
            }

            if (_switch) sprite.Alpha = 0;
            else sprite.Alpha = 1;
        }

        // Glyph changes happen only while the cursor is on the slot and the slot is unlocked.
        if (c != null && !NumberSet)
        {
            // A fresh up press steps one glyph forward, plays a sound and restarts the hold delay.
            // At 51 the index is first set to -1, so the increment wraps it to 0.
            if (p.Button("P3Up").Pressed)
            {
                _delay = 15;
                if (_spriteNumber >= 51)
                {
                    _spriteNumber = -1;
                }

                _spriteNumber++;
                SoundManager.PlayRequestedSound("_blowBubble", 0.3f);
                sprite.Play(_spriteNumber.ToString());
            }

            // A held up button repeats silently once the hold delay runs out, then every 10
            // updates. Example: pressed on update 0, _delay reaches 0 at the end of update 14, so
            // the first repeat comes on update 15 and the next on update 25.
            if (p.Button("P3Up").Down && _delay <= 0 && _letterDelayer <= 0)
            {
                _letterDelayer = 10;
                if (_spriteNumber >= 51)
                {
                    _spriteNumber = -1;
                }

                _spriteNumber++;
                sprite.Play(_spriteNumber.ToString());
            }

            // Down mirrors up. At 0 the index is first set to 52, so the decrement wraps it to 51.
            if (p.Button("P3Down").Pressed)
            {
                _delay = 15;
                if (_spriteNumber <= 0)
                {
                    _spriteNumber = 52;
                }

                _spriteNumber--;
                SoundManager.PlayRequestedSound("_differentBubbleSound", 0.2f);
                sprite.Play(_spriteNumber.ToString());
            }

            // A held down button repeats on the same two timers as a held up button.
            if (p.Button("P3Down").Down && _delay <= 0 && _letterDelayer <= 0)
            {
                _letterDelayer = 10;
                if (_spriteNumber <= 0)
                {
                    _spriteNumber = 52;
                }

                _spriteNumber--;
                sprite.Play(_spriteNumber.ToString());
            }

            // Both counters tick down only inside this block, so they pause while the cursor is
            // off the slot or the slot is locked.
            if (_delay > 0) _delay--;
            if (_letterDelayer > 0) _letterDelayer--;
        }
    }

    /// <summary>
    /// Turns an animation key, the glyph index as text, into its character. Keys 0-9 give digits,
    /// 13-38 give A-Z and the others give punctuation. Key 12, and any key not listed, gives a
    /// space.
    /// </summary>
    public string ReturnLetter(string character)
    {
        if (character == "12") return " ";
        if (character == "0") return "0";
        if (character == "1") return "1";
        if (character == "2") return "2";
        if (character == "3") return "3";
        if (character == "4") return "4";
        if (character == "5") return "5";
        if (character == "6") return "6";
        if (character == "7") return "7";
        if (character == "8") return "8";
        if (character == "9") return "9";
        if (character == "10") return "&";
        if (character == "11") return "!";
        if (character == "13") return "A";
        if (character == "14") return "B";
        if (character == "15") return "C";
        if (character == "16") return "D";
        if (character == "17") return "E";
        if (character == "18") return "F";
        if (character == "19") return "G";
        if (character == "20") return "H";
        if (character == "21") return "I";
        if (character == "22") return "J";
        if (character == "23") return "K";
        if (character == "24") return "L";
        if (character == "25") return "M";
        if (character == "26") return "N";
        if (character == "27") return "O";
        if (character == "28") return "P";
        if (character == "29") return "Q";
        if (character == "30") return "R";
        if (character == "31") return "S";
        if (character == "32") return "T";
        if (character == "33") return "U";
        if (character == "34") return "V";
        if (character == "35") return "W";
        if (character == "36") return "X";
        if (character == "37") return "Y";
        if (character == "38") return "Z";
        if (character == "39") return ".";
        if (character == "40") return ",";
        if (character == "41") return ":";
        if (character == "42") return ";";
        if (character == "43") return ">";
        if (character == "44") return "<";
        if (character == "45") return "/";
        if (character == "46") return "%";
        if (character == "47") return "-";
        if (character == "48") return "=";
        if (character == "49") return "'";
        if (character == "50") return "`";
        if (character == "51") return "?";
        return " ";
    }

    /// <summary>
    /// Adds one single-frame animation per glyph, keyed by its own frame index 0 to 51, so Play and
    /// ReturnLetter can work with plain numbers.
    /// </summary>
    public void addSprites()
    {
        sprite.Add("0", new[] { 0 });
        sprite.Add("1", new[] { 1 });
        sprite.Add("2", new[] { 2 });
        sprite.Add("3", new[] { 3 });
        sprite.Add("4", new[] { 4 });
        sprite.Add("5", new[] { 5 });
        sprite.Add("6", new[] { 6 });
        sprite.Add("7", new[] { 7 });
        sprite.Add("8", new[] { 8 });
        sprite.Add("9", new[] { 9 });
        sprite.Add("10", new[] { 10 });
        sprite.Add("11", new[] { 11 });
        sprite.Add("12", new[] { 12 });
        sprite.Add("13", new[] { 13 });
        sprite.Add("14", new[] { 14 });
        sprite.Add("15", new[] { 15 });
        sprite.Add("16", new[] { 16 });
        sprite.Add("17", new[] { 17 });
        sprite.Add("18", new[] { 18 });
        sprite.Add("19", new[] { 19 });
        sprite.Add("20", new[] { 20 });
        sprite.Add("21", new[] { 21 });
        sprite.Add("22", new[] { 22 });
        sprite.Add("23", new[] { 23 });
        sprite.Add("24", new[] { 24 });
        sprite.Add("25", new[] { 25 });
        sprite.Add("26", new[] { 26 });
        sprite.Add("27", new[] { 27 });
        sprite.Add("28", new[] { 28 });
        sprite.Add("29", new[] { 29 });
        sprite.Add("30", new[] { 30 });
        sprite.Add("31", new[] { 31 });
        sprite.Add("32", new[] { 32 });
        sprite.Add("33", new[] { 33 });
        sprite.Add("34", new[] { 34 });
        sprite.Add("35", new[] { 35 });
        sprite.Add("36", new[] { 36 });
        sprite.Add("37", new[] { 37 });
        sprite.Add("38", new[] { 38 });
        sprite.Add("39", new[] { 39 });
        sprite.Add("40", new[] { 40 });
        sprite.Add("41", new[] { 41 });
        sprite.Add("42", new[] { 42 });
        sprite.Add("43", new[] { 43 });
        sprite.Add("44", new[] { 44 });
        sprite.Add("45", new[] { 45 });
        sprite.Add("46", new[] { 46 });
        sprite.Add("47", new[] { 47 });
        sprite.Add("48", new[] { 48 });
        sprite.Add("49", new[] { 49 });
        sprite.Add("50", new[] { 50 });
        sprite.Add("51", new[] { 51 });
    }

    /// <summary>
    /// Drawing is left to the base entity, which renders the sprite assigned to Graphic.
    /// </summary>
    public override void Render()
    {
        base.Render();
    }

    /// <summary>
    /// Takes the slot out of its scene.
    /// </summary>
    public void Destroy()
    {
        RemoveSelf();
    }
}
