/*
 * Shows the whole-number value in Global.Score3 on screen as a row of up to fifteen one-character
 * slots, and redraws it only when the value changes. When added to a scene, it creates fifteen
 * Numbers entities spaced 8 pixels apart, with the ones place on the right; the two rightmost
 * slots start as "0" and the rest start blank. Each Update compares the global value with the last
 * value it drew. On a change it measures the length of the value's text and calls the one layout
 * method for that length, which sets a visibility flag and a character index for each place. It
 * then copies one character into every visible slot and blanks the others. The layout call must
 * come before the copy in the same Update, because the copy reads the flags and indices that the
 * layout leaves in shared fields.
 */
namespace BubbleGame.ui
{
    using Otter;

    /// <summary>
    /// The base entity sits at (0, 0). The digit slots take their positions from startingPositionX
    /// and startingPositionY instead.
    /// </summary>
    internal class Score3 : Otter.Entity
    {
        #region Fields

        /// <summary>
        /// One display entity per decimal place, ones first. Each is null until Added creates it,
        /// and Update rewrites its text whenever the value changes.
        /// </summary>
        public Numbers place_units;
        public Numbers place_tens;
        public Numbers place_hundreds;
        public Numbers place_thousands;
        public Numbers place_tenThousands;
        public Numbers place_hunThousands;
        public Numbers place_millions;
        public Numbers place_tenMillions;
        public Numbers place_hunMillions;

        public Numbers place_billions;
        public Numbers place_tenBillions;
        public Numbers place_hunBillions;
        public Numbers place_trillions;
        public Numbers place_tenTrillions;
        public Numbers place_hunTrillions;

        /// <summary>
        /// The last value drawn. It starts at 0, so if the global value is 0 on the first update
        /// nothing is redrawn, and the "0" "0" set up in Added stays on screen.
        /// </summary>
        public long holdingNumber;

        /// <summary>
        /// Character count of the value's text, including the leading minus sign of a negative
        /// value. It picks which layout method runs.
        /// </summary>
        public int size;

        /// <summary>
        /// Visibility flag for each place. True means the slot shows the character at its start
        /// index; false means Update gives the slot an empty string.
        /// </summary>
        public bool isUnit;
        public bool isTens;
        public bool isHundreds;
        public bool isThousands;
        public bool isTenThousands;
        public bool isHunThousands;
        public bool isMillions;
        public bool isTenMillions;
        public bool isHunMillions;

        public bool isBillions;
        public bool isTenBillions;
        public bool isHunBillions;
        public bool isTrillions;
        public bool isTenTrillions;
        public bool isHunTrillions;

        /// <summary>
        /// Index into the value's text for each place, counted from the leftmost character, and
        /// meaningful only while the matching flag is true. For text of length n, the place k steps
        /// left of the ones place reads index n - 1 - k.
        /// </summary>
        private int unitsStart;
        private int tensStart;
        private int hunStart;
        private int thouStart;
        private int tenThouStart;
        private int hunThouStart;
        private int millStart;
        private int tenMillStart;
        private int hunMillStart;

        private int billStart;
        private int tenBillStart;
        private int hunBillStart;
        private int trillStart;
        private int tenTrillStart;
        private int hunTrillStart;

        /// <summary>
        /// Left edge of the row: the highest place is drawn here and the ones place 112 pixels to
        /// the right. The only constructor always replaces the 416 with its argument.
        /// </summary>
        private int startingPositionX = 416;
        /// <summary>
        /// Vertical position shared by all fifteen slots.
        /// </summary>
        private int startingPositionY = 5;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// spx sets the left edge of the digit row; the vertical position keeps its field value.
        /// </summary>
        public Score3(int spx) : base(0, 0)
        {
            this.startingPositionX = spx;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Runs when the entity joins a scene. It builds the fifteen slots and adds each one to the
        /// game's current scene as a separate entity, so they are drawn alongside this one rather
        /// than as its graphics.
        /// </summary>
        public override void Added()
        {
            base.Added();

            // Slots step 8 pixels left per place: ones at +112, tens at +104, and so on down to
            // the hundred-trillions place at +0. Ones and tens begin as "0", so a fresh display
            // reads 00; every other place begins as a single space.
            Global.GAME.Scene.Add(this.place_units = new Numbers(this.startingPositionX + 112, this.startingPositionY, "0", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_tens = new Numbers(this.startingPositionX + 104, this.startingPositionY, "0", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_hundreds = new Numbers(this.startingPositionX + 96, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_thousands = new Numbers(this.startingPositionX + 88, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_tenThousands = new Numbers(this.startingPositionX + 80, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_hunThousands = new Numbers(this.startingPositionX + 72, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_millions = new Numbers(this.startingPositionX + 64, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_tenMillions = new Numbers(this.startingPositionX + 56, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_hunMillions = new Numbers(this.startingPositionX + 48, this.startingPositionY, " ", Color.Magenta, 1, 1));

            Global.GAME.Scene.Add(this.place_billions = new Numbers(this.startingPositionX + 40, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_tenBillions = new Numbers(this.startingPositionX + 32, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_hunBillions = new Numbers(this.startingPositionX + 24, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_trillions = new Numbers(this.startingPositionX + 16, this.startingPositionY, " ", Color.Magenta, 1, 1));
            Global.GAME.Scene.Add(this.place_tenTrillions = new Numbers(this.startingPositionX + 8, this.startingPositionY, " ", Color.Magenta, 1, 1));
            // The highest place sits exactly on the left edge, at offset 0.
            Global.GAME.Scene.Add(this.place_hunTrillions = new Numbers(this.startingPositionX, this.startingPositionY, " ", Color.Magenta, 1, 1));
        }

        /// <summary>
        /// All the slot text is rebuilt only when the value differs from holdingNumber, so a steady
        /// value costs one comparison per frame.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (this.holdingNumber != Global.Score3)
            {
                // For example, 4321 has text "4321", length 4, so Thousands runs. A negative value
                // counts its minus sign: -5 has length 2, so Tens runs and the tens slot ends up
                // showing "-".
                this.size = Global.Score3.ToString().Length;
                // Cleared here because Units through TenThousands never assign isHunThousands.
                // Without this reset, a drop from six or more characters to five or fewer would
                // leave the flag true with an index from the longer text. Substring would then
                // throw or pick the wrong character; for example, an index of 1 left over from
                // seven characters fails on the one-character text "5".
                this.isHunThousands = false;
                // At most one of these tests matches. Lengths above 15 match none, so the flags
                // and indices keep the values set at the previous change, apart from
                // isHunThousands, which was just cleared.
                if (this.size == 1)
                {
                    this.Units();
                }
                if (this.size == 2)
                {
                    this.Tens();
                }
                if (this.size == 3)
                {
                    this.Hundreds();
                }
                if (this.size == 4)
                {
                    this.Thousands();
                }
                if (this.size == 5)
                {
                    this.TenThousands();
                }
                if (this.size == 6)
                {
                    this.HunThousands();
                }
                if (this.size == 7)
                {
                    this.Millions();
                }
                if (this.size == 8)
                {
                    this.TenMillions();
                }
                if (this.size == 9)
                {
                    this.HunMillions();
                }
                if (this.size == 10)
                {
                    this.Billions();
                }
                if (this.size == 11)
                {
                    this.TenBillions();
                }
                if (this.size == 12)
                {
                    this.HunBillions();
                }
                if (this.size == 13)
                {
                    this.Trillions();
                }
                if (this.size == 14)
                {
                    this.TenTrillions();
                }
                if (this.size == 15)
                {
                    this.HunTrillions();
                }

                // For lengths 1 to 15, each place now either shows one character of the current
                // text or is blanked. The layout methods leave every place above the text's length
                // flagged false.
                if (this.isUnit)
                {
                    // Trace for 4321 after Thousands: unitsStart 3 gives "1", tensStart 2 gives
                    // "2", hunStart 1 gives "3", and thouStart 0 gives "4". Every higher slot is
                    // blanked.
                    this.place_units.c = Global.Score3.ToString().Substring(this.unitsStart, 1);
                }
                else
                {
                    // Hidden slots get an empty string, unlike the single space that Added starts
                    // them with.
                    this.place_units.c = "";
                }
                if (this.isTens)
                {
                    this.place_tens.c = Global.Score3.ToString().Substring(this.tensStart, 1);
                }
                else
                {
                    this.place_tens.c = "";
                }
                if (this.isHundreds == true)
                {
                    this.place_hundreds.c = Global.Score3.ToString().Substring(this.hunStart, 1);
                }
                else
                {
                    this.place_hundreds.c = "";
                }
                if (this.isThousands == true)
                {
                    this.place_thousands.c = Global.Score3.ToString().Substring(this.thouStart, 1);
                }
                else
                {
                    this.place_thousands.c = "";
                }
                if (this.isTenThousands == true)
                {
                    this.place_tenThousands.c = Global.Score3.ToString().Substring(this.tenThouStart, 1);
                }
                else
                {
                    this.place_tenThousands.c = "";
                }
                // For five or fewer characters this flag arrives here false from the reset before
                // the dispatch, so the slot is blanked.
                if (this.isHunThousands == true)
                {
                    this.place_hunThousands.c = Global.Score3.ToString().Substring(this.hunThouStart, 1);
                }
                else
                {
                    this.place_hunThousands.c = "";
                }
                if (this.isMillions == true)
                {
                    this.place_millions.c = Global.Score3.ToString().Substring(this.millStart, 1);
                }
                else
                {
                    this.place_millions.c = "";
                }
                if (this.isTenMillions == true)
                {
                    this.place_tenMillions.c = Global.Score3.ToString().Substring(this.tenMillStart, 1);
                }
                else
                {
                    this.place_tenMillions.c = "";
                }
                if (this.isHunMillions == true)
                {
                    this.place_hunMillions.c = Global.Score3.ToString().Substring(this.hunMillStart, 1);
                }
                else
                {
                    this.place_hunMillions.c = "";
                }
                if (this.isBillions == true)
                {
                    this.place_billions.c = Global.Score3.ToString().Substring(this.billStart, 1);
                }
                else
                {
                    this.place_billions.c = "";
                }
                if (this.isTenBillions == true)
                {
                    this.place_tenBillions.c = Global.Score3.ToString().Substring(this.tenBillStart, 1);
                }
                else
                {
                    this.place_tenBillions.c = "";
                }
                if (this.isHunBillions == true)
                {
                    this.place_hunBillions.c = Global.Score3.ToString().Substring(this.hunBillStart, 1);
                }
                else
                {
                    this.place_hunBillions.c = "";
                }
                if (this.isTrillions == true)
                {
                    this.place_trillions.c = Global.Score3.ToString().Substring(this.trillStart, 1);
                }
                else
                {
                    this.place_trillions.c = "";
                }
                if (this.isTenTrillions == true)
                {
                    this.place_tenTrillions.c = Global.Score3.ToString().Substring(this.tenTrillStart, 1);
                }
                else
                {
                    this.place_tenTrillions.c = "";
                }
                if (this.isHunTrillions == true)
                {
                    this.place_hunTrillions.c = Global.Score3.ToString().Substring(this.hunTrillStart, 1);
                }
                else
                {
                    this.place_hunTrillions.c = "";
                }
                // Stored only after every slot is written, so the next Update compares against
                // what is now on screen.
                this.holdingNumber = Global.Score3;
            }
        }

        /// <summary>
        /// Layout for one character: only the ones slot is visible, reading index 0, and all higher
        /// flags except isHunThousands are set false. Update clears isHunThousands before calling
        /// this.
        /// </summary>
        public void Units()
        {
            this.isUnit = true;
            this.unitsStart = 0;
           

            this.isTens = false;
           

            this.isHundreds = false;
            

            this.isThousands = false;
            

            this.isTenThousands = false;
            

            this.isMillions = false;
           

            this.isTenMillions = false;
            

            this.isHunMillions = false;

            this.isBillions = false;
            

            this.isTenBillions = false;
            

            this.isHunBillions = false;
            

            this.isTrillions = false;
          

            this.isTenTrillions = false;
            

            this.isHunTrillions = false;
        }

        #endregion Methods

        /// <summary>
        /// Two characters: tens reads index 0 and ones reads index 1. Every higher place is hidden
        /// except isHunThousands, which is left to the reset in Update.
        /// </summary>
        public void Tens()
        {
            this.isUnit = true;
            this.unitsStart = 1;
            

            this.isTens = true;
            this.tensStart = 0;
           

            this.isHundreds = false;
            

            this.isThousands = false;
            

            this.isTenThousands = false;
            

            this.isMillions = false;
            

            this.isTenMillions = false;
            

            this.isHunMillions = false;

            this.isBillions = false;
           

            this.isTenBillions = false;
            

            this.isHunBillions = false;
            

            this.isTrillions = false;
           

            this.isTenTrillions = false;
            

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Three characters. For "705", hundreds reads index 0 ("7"), tens reads 1 ("0") and ones
        /// reads 2 ("5").
        /// </summary>
        public void Hundreds()
        {
            this.isUnit = true;
            this.unitsStart = 2;
            

            this.isTens = true;
            this.tensStart = 1;
            

            this.isHundreds = true;
            this.hunStart = 0;
            

            this.isThousands = false;
           

            this.isTenThousands = false;
            

            this.isMillions = false;
           

            this.isTenMillions = false;
            

            this.isHunMillions = false;

            this.isBillions = false;
           

            this.isTenBillions = false;
            

            this.isHunBillions = false;
            

            this.isTrillions = false;
            

            this.isTenTrillions = false;
            

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Four characters: indices run 0 to 3, from thousands down to ones.
        /// </summary>
        public void Thousands()
        {
            this.isUnit = true;
            this.unitsStart = 3;
            

            this.isTens = true;
            this.tensStart = 2;
            

            this.isHundreds = true;
            this.hunStart = 1;
            

            this.isThousands = true;
            this.thouStart = 0;
            

            this.isTenThousands = false;
            

            this.isMillions = false;
            

            this.isTenMillions = false;
           

            this.isHunMillions = false;

            this.isBillions = false;
            

            this.isTenBillions = false;
           

            this.isHunBillions = false;
           

            this.isTrillions = false;
            

            this.isTenTrillions = false;
           

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Five characters: ten-thousands reads index 0 and ones reads 4. This is the last layout
        /// that does not assign isHunThousands, so it still relies on the reset in Update.
        /// </summary>
        public void TenThousands()
        {
            this.isUnit = true;
            this.unitsStart = 4;
           

            this.isTens = true;
            this.tensStart = 3;
           

            this.isHundreds = true;
            this.hunStart = 2;
            

            this.isThousands = true;
            this.thouStart = 1;
            

            this.isTenThousands = true;
            this.tenThouStart = 0;
           

            this.isMillions = false;
            

            this.isTenMillions = false;
            

            this.isHunMillions = false;

            this.isBillions = false;
            

            this.isTenBillions = false;
            

            this.isHunBillions = false;
            

            this.isTrillions = false;
            

            this.isTenTrillions = false;
            

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Six characters: the first layout that shows the hundred-thousands slot, at index 0. From
        /// this layout upward, every method sets all fifteen flags itself.
        /// </summary>
        public void HunThousands()
        {
            this.isUnit = true;
            this.unitsStart = 5;
          

            this.isTens = true;
            this.tensStart = 4;
           

            this.isHundreds = true;
            this.hunStart = 3;
          

            this.isThousands = true;
            this.thouStart = 2;
            

            this.isTenThousands = true;
            this.tenThouStart = 1;
           

            this.isHunThousands = true;
            this.hunThouStart = 0;

            this.isMillions = false;
            

            this.isTenMillions = false;
            

            this.isHunMillions = false;

            this.isBillions = false;
           

            this.isTenBillions = false;
           

            this.isHunBillions = false;
            

            this.isTrillions = false;
           

            this.isTenTrillions = false;
           

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Seven characters: millions reads index 0 and ones reads 6; the eight higher places are
        /// hidden.
        /// </summary>
        public void Millions()
        {
            this.isUnit = true;
            this.unitsStart = 6;
           

            this.isTens = true;
            this.tensStart = 5;
           

            this.isHundreds = true;
            this.hunStart = 4;
           

            this.isThousands = true;
            this.thouStart = 3;
           

            this.isTenThousands = true;
            this.tenThouStart = 2;
            

            this.isHunThousands = true;
            this.hunThouStart = 1;
            

            this.isMillions = true;
            this.millStart = 0;
           

            this.isTenMillions = false;
            

            this.isHunMillions = false;

            this.isBillions = false;
            

            this.isTenBillions = false;
           

            this.isHunBillions = false;
           

            this.isTrillions = false;
           

            this.isTenTrillions = false;
            

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Eight characters: each place reads index 7 minus its distance from the ones place, so
        /// ten-millions reads 0 and ones reads 7.
        /// </summary>
        public void TenMillions()
        {
            this.isUnit = true;
            this.unitsStart = 7;
            

            this.isTens = true;
            this.tensStart = 6;
            

            this.isHundreds = true;
            this.hunStart = 5;
            

            this.isThousands = true;
            this.thouStart = 4;
            

            this.isTenThousands = true;
            this.tenThouStart = 3;
            

            this.isHunThousands = true;
            this.hunThouStart = 2;
            

            this.isMillions = true;
            this.millStart = 1;
            

            this.isTenMillions = true;
            this.tenMillStart = 0;
            

            this.isHunMillions = false;

            this.isBillions = false;
            

            this.isTenBillions = false;
            

            this.isHunBillions = false;
           

            this.isTrillions = false;
           

            this.isTenTrillions = false;
          

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Nine characters: hundred-millions reads index 0 and ones reads 8. All six places from
        /// billions upward are hidden.
        /// </summary>
        public void HunMillions()
        {
            this.isUnit = true;
            this.unitsStart = 8;
           

            this.isTens = true;
            this.tensStart = 7;
           

            this.isHundreds = true;
            this.hunStart = 6;
            

            this.isThousands = true;
            this.thouStart = 5;
          

            this.isTenThousands = true;
            this.tenThouStart = 4;
          

            this.isHunThousands = true;
            this.hunThouStart = 3;
            

            this.isMillions = true;
            this.millStart = 2;
            

            this.isTenMillions = true;
            this.tenMillStart = 1;
            

            this.isHunMillions = true;
            this.hunMillStart = 0;

            this.isBillions = false;
          

            this.isTenBillions = false;
           

            this.isHunBillions = false;
          

            this.isTrillions = false;
           

            this.isTenTrillions = false;
           

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Ten characters: billions reads index 0 and ones reads 9; the five places above billions
        /// are hidden.
        /// </summary>
        public void Billions()
        {
            this.isUnit = true;
            this.unitsStart = 9;


            this.isTens = true;
            this.tensStart = 8;

            this.isHundreds = true;
            this.hunStart = 7;

            this.isThousands = true;
            this.thouStart = 6;

            this.isTenThousands = true;
            this.tenThouStart = 5;

            this.isHunThousands = true;
            this.hunThouStart = 4;

            this.isMillions = true;
            this.millStart = 3;

            this.isTenMillions = true;
            this.tenMillStart = 2;

            this.isHunMillions = true;
            this.hunMillStart = 1;

            this.isBillions = true;
            this.billStart = 0;

            this.isTenBillions = false;

            this.isHunBillions = false;

            this.isTrillions = false;

            this.isTenTrillions = false;

            this.isHunTrillions = false;
        }

        /// <summary>
        /// Eleven characters: ten-billions reads index 0 and ones reads 10.
        /// </summary>
        public void TenBillions()
        {
            this.isUnit = true;
            this.unitsStart = 10;


            this.isTens = true;
            this.tensStart = 9;

            this.isHundreds = true;
            this.hunStart = 8;

            this.isThousands = true;
            this.thouStart = 7;

            this.isTenThousands = true;
            this.tenThouStart = 6;

            this.isHunThousands = true;
            this.hunThouStart = 5;

            this.isMillions = true;
            this.millStart = 4;

            this.isTenMillions = true;
            this.tenMillStart = 3;

            this.isHunMillions = true;
            this.hunMillStart = 2;

            this.isBillions = true;
            this.billStart = 1;

            this.isTenBillions = true;
            this.tenBillStart = 0;

            this.isHunBillions = false;

            this.isTrillions = false;

            this.isTenTrillions = false;

            this.isHunTrillions = false;
        }
        /// <summary>
        /// Twelve characters: hundred-billions reads index 0 and ones reads 11; only the three
        /// trillion places are hidden.
        /// </summary>
        public void HunBillions()
        {
            this.isUnit = true;
            this.unitsStart = 11;


            this.isTens = true;
            this.tensStart = 10;

            this.isHundreds = true;
            this.hunStart = 9;

            this.isThousands = true;
            this.thouStart = 8;

            this.isTenThousands = true;
            this.tenThouStart = 7;

            this.isHunThousands = true;
            this.hunThouStart = 6;

            this.isMillions = true;
            this.millStart = 5;

            this.isTenMillions = true;
            this.tenMillStart = 4;

            this.isHunMillions = true;
            this.hunMillStart = 3;

            this.isBillions = true;
            this.billStart = 2;

            this.isTenBillions = true;
            this.tenBillStart = 1;

            this.isHunBillions = true;
            this.hunBillStart = 0;

            this.isTrillions = false;

            this.isTenTrillions = false;

            this.isHunTrillions = false;



        }

        /// <summary>
        /// Thirteen characters: trillions reads index 0 and ones reads 12. Only the two highest
        /// slots stay hidden.
        /// </summary>
        public void Trillions()
        {
            this.isUnit = true;
            this.unitsStart = 12;


            this.isTens = true;
            this.tensStart = 11;

            this.isHundreds = true;
            this.hunStart = 10;

            this.isThousands = true;
            this.thouStart = 9;

            this.isTenThousands = true;
            this.tenThouStart = 8;

            this.isHunThousands = true;
            this.hunThouStart = 7;

            this.isMillions = true;
            this.millStart = 6;

            this.isTenMillions = true;
            this.tenMillStart = 5;

            this.isHunMillions = true;
            this.hunMillStart = 4;

            this.isBillions = true;
            this.billStart = 3;

            this.isTenBillions = true;
            this.tenBillStart = 2;

            this.isHunBillions = true;
            this.hunBillStart = 1;

            this.isTrillions = true;
            this.trillStart = 0;

            this.isTenTrillions = false;

            this.isHunTrillions = false;


        }

        /// <summary>
        /// Fourteen characters: ten-trillions reads index 0. Only the hundred-trillions slot is
        /// hidden, and it is set false here, so a drop from fifteen characters clears it.
        /// </summary>
        public void TenTrillions()
        {
            this.isUnit = true;
            this.unitsStart = 13;


            this.isTens = true;
            this.tensStart = 12;

            this.isHundreds = true;
            this.hunStart = 11;

            this.isThousands = true;
            this.thouStart = 10;

            this.isTenThousands = true;
            this.tenThouStart = 9;

            this.isHunThousands = true;
            this.hunThouStart = 8;

            this.isMillions = true;
            this.millStart = 7;

            this.isTenMillions = true;
            this.tenMillStart = 6;

            this.isHunMillions = true;
            this.hunMillStart = 5;

            this.isBillions = true;
            this.billStart = 4;

            this.isTenBillions = true;
            this.tenBillStart = 3;

            this.isHunBillions = true;
            this.hunBillStart = 2;

            this.isTrillions = true;
            this.trillStart = 1;

            this.isTenTrillions = true;
            this.tenTrillStart = 0;

            this.isHunTrillions = false;

        }

        /// <summary>
        /// Fifteen characters, the longest length any layout handles. Every slot is visible:
        /// hundred-trillions reads index 0 and ones reads 14. A value such as 123456789012345 fills
        /// the row, and so does a fourteen-digit negative value, whose minus sign lands in the
        /// leftmost slot.
        /// </summary>
        public void HunTrillions()
        {
            this.isUnit = true;
            this.unitsStart = 14;


            this.isTens = true;
            this.tensStart = 13;

            this.isHundreds = true;
            this.hunStart = 12;

            this.isThousands = true;
            this.thouStart = 11;

            this.isTenThousands = true;
            this.tenThouStart = 10;

            this.isHunThousands = true;
            this.hunThouStart = 9;

            this.isMillions = true;
            this.millStart = 8;

            this.isTenMillions = true;
            this.tenMillStart = 7;

            this.isHunMillions = true;
            this.hunMillStart = 6;

            this.isBillions = true;
            this.billStart = 5;

            this.isTenBillions = true;
            this.tenBillStart = 4;

            this.isHunBillions = true;
            this.hunBillStart = 3;

            this.isTrillions = true;
            this.trillStart = 2;

            this.isTenTrillions = true;
            this.tenTrillStart = 1;

            this.isHunTrillions = true;
            // The leftmost slot, at offset 0 in Added, takes the first character of the text.
            this.hunTrillStart = 0;
        }
    }
}
