/*
 * Draws one character from a sheet of 10 by 10 pixel glyphs as a scene entity, tinted and scaled
 * as the caller asks. The constructor registers one single-frame animation per sheet cell, named
 * by its cell index, and starts on cell 12, the cell the update uses for an empty or space
 * character. Every update reads the public field c and replays the cell that matches it, so
 * callers change the shown glyph just by assigning c. Digits, both letter cases, several
 * punctuation marks and a few spelled-out names are recognised, and Destroy takes the entity out
 * of its scene.
 */
using Otter;

namespace BubbleGame.ui
{
    /// <summary>
    /// A line of text is built from one instance per character; each instance creates its own
    /// spritemap, so recolouring or rescaling one glyph leaves the others as they are.
    /// </summary>
    public class Numbers : Entity
    {
        /// <summary>
        /// Holds cells 0 to 51 of the glyph sheet as animations keyed by their index written as a
        /// string, for example cell 13 under the key "13".
        /// </summary>
        private Spritemap<string> sprite;
        /// <summary>
        /// Character to show, read on every update. A value that matches no branch leaves whatever
        /// cell was last played on screen, so an unknown character keeps the previous glyph rather
        /// than clearing it. Besides single characters it accepts the names "cc", "backslash" and
        /// "quote".
        /// </summary>
        public string c = "";
        private float x_;

        /// <summary>
        /// Position, colour, scale and draw layer are fixed here, and only c is changed afterwards;
        /// scale defaults to 1 and layer to 1.
        /// </summary>
        public Numbers(float x, float y, string charToDisplay, Color color, float scale = 1, int layer = 1)
        {
            X = x;
            Y = y;
            c = charToDisplay;
            x_ = x;

            // Tags the entity as NUMBERS for collision queries; the box is 16 by 16 while each
            // drawn cell is 10 by 10.
            SetHitbox(16, 16, (int)Global.Type.NUMBERS);

            // Cuts the sheet into 10 by 10 pixel cells; the indices used below count those cells
            // from the first one in the sheet.
            sprite = new Spritemap<string>("assets/gfx/ui/WhiteNumbers.png", 10, 10);
            // Animations have to exist before the Play call below, because Play looks them up by
            // key.
            addSprites();
            // Starts on the cell used for empty and space, and it stays there until the first
            // update picks the cell for c.
            sprite.Play("12", true);

            // A new Color is built from the argument, so the sprite holds its own tint object
            // rather than the caller's.
            sprite.Color = new Color(color);
            // Scale multiplies the 10 pixel cell, so with scale 2 the glyph is drawn 20 by 20
            // pixels.
            sprite.Scale = scale;
            // Assigning Graphic is what makes the entity render the spritemap.
            Graphic = sprite;

            // Sets this glyph's draw order relative to the other entities in the scene.
            Layer = layer;
        }

        /// <summary>
        /// Picks a cell by comparing c against every known string in turn. The comparisons are
        /// exact and case-sensitive, and because c can equal at most one of them, at most one Play
        /// call fires per frame. Play is called with retrigger on every frame that has a match,
        /// which for a single-frame animation just reasserts the same cell.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Empty string and a single space both use cell 12.
            if (c == "")
            {
                sprite.Play("12", true);
            }
            if (c == " ")
            {
                sprite.Play("12", true);
            }

            // Numbers
            if (c == "0")
            {
                // Digits use the cell with the same index, so "7" plays cell 7.
                sprite.Play("0", true);
            }
            if (c == "1")
            {
                sprite.Play("1", true);
            }
            if (c == "2")
            {
                sprite.Play("2", true);
            }
            if (c == "3")
            {
                sprite.Play("3", true);
            }
            if (c == "4")
            {
                sprite.Play("4", true);
            }
            if (c == "5")
            {
                sprite.Play("5", true);
            }
            if (c == "6")
            {
                sprite.Play("6", true);
            }
            if (c == "7")
            {
                sprite.Play("7", true);
            }
            if (c == "8")
            {
                sprite.Play("8", true);
            }
            if (c == "9")
            {
                sprite.Play("9", true);
            }

            // The name "cc" and the ampersand share cell 10.
            if (c == "cc")
            {
                sprite.Play("10", true);
            }
            if (c == "&")
            {
                sprite.Play("10", true);
            }
            // "!" uses cell 11, the last cell before the one used for empty and space.
            if (c == "!")
            {
                sprite.Play("11", true);
            }

            // Letters
            if (c == "a")
            {
                // Lower and upper case map to the same cell, running from cell 13 for a to cell 38
                // for z. A letter's cell is 13 plus its zero-based position in the alphabet, so m
                // at position 12 gives cell 25.
                sprite.Play("13", true);
            }
            if (c == "A")
            {
                sprite.Play("13", true);
            }
            if (c == "b")
            {
                sprite.Play("14", true);
            }
            if (c == "B")
            {
                sprite.Play("14", true);
            }
            if (c == "c")
            {
                sprite.Play("15", true);
            }
            if (c == "C")
            {
                sprite.Play("15", true);
            }
            if (c == "d")
            {
                sprite.Play("16", true);
            }
            if (c == "D")
            {
                sprite.Play("16", true);
            }
            if (c == "e")
            {
                sprite.Play("17", true);
            }
            if (c == "E")
            {
                sprite.Play("17", true);
            }
            if (c == "f")
            {
                sprite.Play("18", true);
            }
            if (c == "F")
            {
                sprite.Play("18", true);
            }
            if (c == "g")
            {
                sprite.Play("19", true);
            }
            if (c == "G")
            {
                sprite.Play("19", true);
            }
            if (c == "h")
            {
                sprite.Play("20", true);
            }
            if (c == "H")
            {
                sprite.Play("20", true);
            }
            if (c == "i")
            {
                sprite.Play("21", true);
            }
            if (c == "I")
            {
                sprite.Play("21", true);
            }
            if (c == "j")
            {
                sprite.Play("22", true);
            }
            if (c == "J")
            {
                sprite.Play("22", true);
            }
            if (c == "k")
            {
                sprite.Play("23", true);
            }
            if (c == "K")
            {
                sprite.Play("23", true);
            }
            if (c == "l")
            {
                sprite.Play("24", true);
            }
            if (c == "L")
            {
                sprite.Play("24", true);
            }
            if (c == "m")
            {
                sprite.Play("25", true);
            }
            if (c == "M")
            {
                sprite.Play("25", true);
            }
            if (c == "n")
            {
                sprite.Play("26", true);
            }
            if (c == "N")
            {
                sprite.Play("26", true);
            }
            if (c == "o")
            {
                sprite.Play("27", true);
            }
            if (c == "O")
            {
                sprite.Play("27", true);
            }
            if (c == "p")
            {
                sprite.Play("28", true);
            }
            if (c == "P")
            {
                sprite.Play("28", true);
            }
            if (c == "q")
            {
                sprite.Play("29", true);
            }
            if (c == "Q")
            {
                sprite.Play("29", true);
            }
            if (c == "r")
            {
                sprite.Play("30", true);
            }
            if (c == "R")
            {
                sprite.Play("30", true);
            }
            if (c == "s")
            {
                sprite.Play("31", true);
            }
            if (c == "S")
            {
                sprite.Play("31", true);
            }
            if (c == "t")
            {
                sprite.Play("32", true);
            }
            if (c == "T")
            {
                sprite.Play("32", true);
            }
            if (c == "u")
            {
                sprite.Play("33", true);
            }
            if (c == "U")
            {
                sprite.Play("33", true);
            }
            if (c == "v")
            {
                sprite.Play("34", true);
            }
            if (c == "V")
            {
                sprite.Play("34", true);
            }
            if (c == "w")
            {
                sprite.Play("35", true);
            }
            if (c == "W")
            {
                sprite.Play("35", true);
            }
            if (c == "x")
            {
                sprite.Play("36", true);
            }
            if (c == "X")
            {
                sprite.Play("36", true);
            }
            if (c == "y")
            {
                sprite.Play("37", true);
            }
            if (c == "Y")
            {
                sprite.Play("37", true);
            }
            if (c == "z")
            {
                sprite.Play("38", true);
            }
            if (c == "Z")
            {
                sprite.Play("38", true);
            }

            // Punctuation continues the sheet after the letters, from cell 39 for the full stop to
            // cell 51 for the question mark.
            if (c == ".")
            {
                sprite.Play("39", true);
            }
            if (c == ",")
            {
                sprite.Play("40", true);
            }
            if (c == ":")
            {
                sprite.Play("41", true);
            }
            if (c == ";")
            {
                sprite.Play("42", true);
            }
            if (c == ">")
            {
                sprite.Play("43", true);
            }
            if (c == "<")
            {
                sprite.Play("44", true);
            }
            if (c == "/")
            {
                sprite.Play("45", true);
            }
            // A backslash is passed as the word "backslash" rather than as the character itself,
            // and it shares cell 46 with the percent sign below.
            if (c == "backslash")
            {
                sprite.Play("46", true);
            }
            if (c == "%")
            {
                sprite.Play("46", true);
            }
            if (c == "-")
            {
                sprite.Play("47", true);
            }
            if (c == "=")
            {
                sprite.Play("48", true);
            }
            if (c == "'")
            {
                sprite.Play("49", true);
            }
            // The word "quote" and the backtick both select cell 50, which is a different cell
            // from the apostrophe at cell 49.
            if (c == "quote")
            {
                sprite.Play("50", true);
            }
            if (c == "`")
            {
                sprite.Play("50", true);
            }
            // Cell 51 is the highest cell registered in addSprites, so any new key above it also
            // needs a matching Add call there.
            if (c == "?")
            {
                sprite.Play("51", true);
            }
        }

        /// <summary>
        /// Registers cells 0 to 51 as one-frame animations whose key is the cell index as text.
        /// Passing null for the frame delays leaves timing to the library default, which has no
        /// visible effect with only one frame. The keys must match the strings given to Play
        /// exactly, or that Play finds nothing.
        /// </summary>
        public void addSprites()
        {
            sprite.Add("0", new int[] { 0 }, null);
            sprite.Add("1", new int[] { 1 }, null);
            sprite.Add("2", new int[] { 2 }, null);
            sprite.Add("3", new int[] { 3 }, null);
            sprite.Add("4", new int[] { 4 }, null);
            sprite.Add("5", new int[] { 5 }, null);
            sprite.Add("6", new int[] { 6 }, null);
            sprite.Add("7", new int[] { 7 }, null);
            sprite.Add("8", new int[] { 8 }, null);
            sprite.Add("9", new int[] { 9 }, null);
            sprite.Add("10", new int[] { 10 }, null);
            sprite.Add("11", new int[] { 11 }, null);
            sprite.Add("12", new int[] { 12 }, null);
            sprite.Add("13", new int[] { 13 }, null);
            sprite.Add("14", new int[] { 14 }, null);
            sprite.Add("15", new int[] { 15 }, null);
            sprite.Add("16", new int[] { 16 }, null);
            sprite.Add("17", new int[] { 17 }, null);
            sprite.Add("18", new int[] { 18 }, null);
            sprite.Add("19", new int[] { 19 }, null);
            sprite.Add("20", new int[] { 20 }, null);
            sprite.Add("21", new int[] { 21 }, null);
            sprite.Add("22", new int[] { 22 }, null);
            sprite.Add("23", new int[] { 23 }, null);
            sprite.Add("24", new int[] { 24 }, null);
            sprite.Add("25", new int[] { 25 }, null);
            sprite.Add("26", new int[] { 26 }, null);
            sprite.Add("27", new int[] { 27 }, null);
            sprite.Add("28", new int[] { 28 }, null);
            sprite.Add("29", new int[] { 29 }, null);
            sprite.Add("30", new int[] { 30 }, null);
            sprite.Add("31", new int[] { 31 }, null);
            sprite.Add("32", new int[] { 32 }, null);
            sprite.Add("33", new int[] { 33 }, null);
            sprite.Add("34", new int[] { 34 }, null);
            sprite.Add("35", new int[] { 35 }, null);
            sprite.Add("36", new int[] { 36 }, null);
            sprite.Add("37", new int[] { 37 }, null);
            sprite.Add("38", new int[] { 38 }, null);
            sprite.Add("39", new int[] { 39 }, null);
            sprite.Add("40", new int[] { 40 }, null);
            sprite.Add("41", new int[] { 41 }, null);
            sprite.Add("42", new int[] { 42 }, null);
            sprite.Add("43", new int[] { 43 }, null);
            sprite.Add("44", new int[] { 44 }, null);
            sprite.Add("45", new int[] { 45 }, null);
            sprite.Add("46", new int[] { 46 }, null);
            sprite.Add("47", new int[] { 47 }, null);
            sprite.Add("48", new int[] { 48 }, null);
            sprite.Add("49", new int[] { 49 }, null);
            sprite.Add("50", new int[] { 50 }, null);
            sprite.Add("51", new int[] { 51 }, null);
        }

        /// <summary>
        /// Takes this glyph out of the scene it was added to.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
