/*
 * Shows the value of Global.PotionCountdownTimer as up to fifteen single-character Numbers
 * entities placed side by side, 8 pixels apart, with the ones place rightmost at startingPositionX
 * + 112. Added creates the fifteen entities and adds them to Global.GAME.Scene. The place_ fields
 * stay null until Added runs, and Update writes to them. Each Update compares the timer with
 * holdingNumber, and acts only when it has changed. It counts the characters of the timer's string
 * and calls the one sizing method for that count, which sets the is flags and string offsets. It
 * then gives every slot either its character or an empty string.
 */
using Otter;

namespace BubbleGame.ui.PotionScores
{
    /// <summary>
    /// An Otter Entity that sets no graphic of its own here; all visible output goes through the
    /// fifteen Numbers entities it creates.
    /// </summary>
    public class PotionCountDown : Entity
    {

        //STARTING POSITION
        int startingPositionX = 16;
        /// <summary>
        /// Together with the X value above, this is the anchor of the display, and the constructor
        /// overwrites both. The hundred-trillions slot sits exactly at X, and each lower place sits
        /// 8 pixels further right.
        /// </summary>
        int startingPositionY = 5;



        /// <summary>
        /// One Numbers entity per decimal place, from ones to hundred trillions. Each shows the
        /// string in its c field, and Update writes a single character or an empty string there.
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
        /// The timer value last drawn. It starts at 0, so if the timer is 0 at the first Update
        /// nothing is rewritten, and the slots keep the text set in Added ("0" in ones and tens).
        /// </summary>
        public long holdingNumber;
        /// <summary>
        /// Character count of the timer's string at the last change, which picks the sizing method.
        /// A minus sign would count as one character.
        /// </summary>
        public int size;

        //UNITS
        public bool isUnit;
        /// <summary>
        /// Each flag says whether its place falls inside the current number's length; a false flag
        /// makes Update blank that slot.
        /// </summary>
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
        /// Offsets into the timer's string, one per place. For a string of length n, the place k
        /// steps left of the ones slot reads offset n - 1 - k. An offset is only read while its
        /// flag is true, so values left over from a longer number are never used.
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
        /// Color for the ones, tens and hundreds slots and for every slot from hundred thousands
        /// up.
        /// </summary>
        private Color _color;
        /// <summary>
        /// Color for the thousands and ten-thousands slots. It equals _color unless v is passed as
        /// something other than a single space, in which case it is white.
        /// </summary>
        private Color _color2;
        /// <summary>
        /// Starting text for the ten-thousands slot (_v) and the thousands slot (_s). Update
        /// replaces both on the first timer change, with a digit or an empty string.
        /// </summary>
        private string _v;
        private string _s;

        /// <summary>
        /// spx and spy set the anchor, and color sets the default digit color. v and s default to a
        /// single space, which keeps _color2 equal to color and makes those two slots start blank.
        /// </summary>
        public PotionCountDown(int spx, int spy, Color color, string v = " ", string s = " ") : base()
        {
            startingPositionX = spx;
            startingPositionY = spy;
            _color = color;
            _color2 = color;
            _v = v;
            _s = s;
            // Only v is checked; passing a non-space s alone leaves the thousands slot in the
            // normal color.
            if (v != " ")
            {
                _color2 = Color.White;
            }
            // This sets only this entity's layer; the Numbers entities created in Added are
            // separate entities.
            this.Layer = -1;
        }

        /// <summary>
        /// Runs when this entity joins a scene. Each slot is positioned by its own offset, from 112
        /// for ones down to 0 for hundred trillions, 8 pixels per place. The slots go into
        /// Global.GAME.Scene, which is not necessarily the scene this entity was added to.
        /// </summary>
        public override void Added()
        {
            base.Added();
            // Ones and tens start as "0", so a zero timer reads "00" before the first change. The
            // higher slots start blank, apart from the thousands and ten-thousands text.
            Global.GAME.Scene.Add(place_units = new Numbers(startingPositionX + 112, startingPositionY, "0", _color)); //UNIT
            Global.GAME.Scene.Add(place_tens = new Numbers(startingPositionX + 104, startingPositionY, "0", _color)); //TEN
            Global.GAME.Scene.Add(place_hundreds = new Numbers(startingPositionX + 96, startingPositionY, " ", _color)); //HUN
            // These two take the caller's s and v text and use _color2 instead of _color.
            Global.GAME.Scene.Add(place_thousands = new Numbers(startingPositionX + 88, startingPositionY, _s, _color2)); //THOU
            Global.GAME.Scene.Add(place_tenThousands = new Numbers(startingPositionX + 80, startingPositionY, _v, _color2)); //10THUO
            Global.GAME.Scene.Add(place_hunThousands = new Numbers(startingPositionX + 72, startingPositionY, " ", _color)); //HUN THUO
            Global.GAME.Scene.Add(place_millions = new Numbers(startingPositionX + 64, startingPositionY, " ", _color)); //MILS
            Global.GAME.Scene.Add(place_tenMillions = new Numbers(startingPositionX + 56, startingPositionY, " ", _color)); //10MIL
            Global.GAME.Scene.Add(place_hunMillions = new Numbers(startingPositionX + 48, startingPositionY, " ", _color)); //HUN MIL
            Global.GAME.Scene.Add(place_billions = new Numbers(startingPositionX + 40, startingPositionY, " ", _color)); //BIL
            Global.GAME.Scene.Add(place_tenBillions = new Numbers(startingPositionX + 32, startingPositionY, " ", _color)); //10Bil
            Global.GAME.Scene.Add(place_hunBillions = new Numbers(startingPositionX + 24, startingPositionY, " ", _color)); //HUN BIL
            Global.GAME.Scene.Add(place_trillions = new Numbers(startingPositionX + 16, startingPositionY, " ", _color)); //TRIL
            Global.GAME.Scene.Add(place_tenTrillions = new Numbers(startingPositionX + 8, startingPositionY, " ", _color)); //10TRIL
            // Offset 0 puts the highest place exactly at the anchor X.
            Global.GAME.Scene.Add(place_hunTrillions = new Numbers(startingPositionX, startingPositionY, " ", _color)); //HUN TRIL
        }



        /// <summary>
        /// Redraws only when the timer differs from holdingNumber, so a steady value costs one
        /// comparison per frame.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (holdingNumber != Global.PotionCountdownTimer)
            {
                #region Number sizer
                // Example: a timer of 345 gives "345", size 3, so Hundreds runs. A size above 15
                // matches no branch, and the flags and offsets from the previous change are
                // reused.
                size = Global.PotionCountdownTimer.ToString().Length;
                // The branches are separate ifs, but size holds one value, so at most one sizing
                // method runs per change.
                if (size == 1)
                {
                    Units();
                }
                if (size == 2)
                {
                    Tens();
                }
                if (size == 3)
                {
                    Hundreds();
                }
                if (size == 4)
                {
                    Thousands();
                }
                if (size == 5)
                {
                    TenThousands();
                }
                if (size == 6)
                {
                    HunThousands();
                }
                if (size == 7)
                {
                    Millions();
                }
                if (size == 8)
                {
                    TenMillions();
                }
                if (size == 9)
                {
                    HunMillions();
                }
                if (size == 10)
                {
                    Billions();
                }
                if (size == 11)
                {
                    TenBillions();
                }
                if (size == 12)
                {
                    HunBillions();
                }
                if (size == 13)
                {
                    Trillions();
                }
                if (size == 14)
                {
                    TenTrillions();
                }
                if (size == 15)
                {
                    HunTrillions();
                }
                #endregion

                
                // Each slot reads one character at its offset. With 345, ones reads offset 2 ("5")
                // at X+112, tens reads offset 1 ("4") at X+104, and hundreds reads offset 0 ("3")
                // at X+96. Every higher slot gets "". The string is rebuilt from the live timer
                // value for each slot.
                if (isUnit)
                {
                    place_units.c = Global.PotionCountdownTimer.ToString().Substring(unitsStart, 1);
                }
                else
                {
                    // An empty string, not a space, is written for places beyond the number's
                    // length.
                    place_units.c = "";
                }

                if (isTens)
                {
                    place_tens.c = Global.PotionCountdownTimer.ToString().Substring(tensStart, 1);
                }
                else
                {
                    place_tens.c = "";
                }

                if (isHundreds)
                {
                    place_hundreds.c = Global.PotionCountdownTimer.ToString().Substring(hunStart, 1);
                }
                else
                {
                    place_hundreds.c = "";
                }

                // The thousands and ten-thousands slots are blanked like the rest when out of
                // range. After any change, the s and v text from the constructor is replaced by
                // either a digit or an empty string.
                if (isThousands)
                {
                    place_thousands.c = Global.PotionCountdownTimer.ToString().Substring(thouStart, 1);
                }
                else
                {
                    place_thousands.c = "";
                }

                if (isTenThousands)
                {
                    place_tenThousands.c = Global.PotionCountdownTimer.ToString().Substring(tenThouStart, 1);
                }
                else
                {
                    place_tenThousands.c = "";
                }

                if (isHunThousands)
                {
                    place_hunThousands.c = Global.PotionCountdownTimer.ToString().Substring(hunThouStart, 1);
                }
                else
                {
                    place_hunThousands.c = "";
                }

                if (isMillions)
                {
                    place_millions.c = Global.PotionCountdownTimer.ToString().Substring(millStart, 1);
                }
                else
                {
                    place_millions.c = "";
                }

                if (isTenMillions)
                {
                    place_tenMillions.c = Global.PotionCountdownTimer.ToString().Substring(tenMillStart, 1);
                }
                else
                {
                    place_tenMillions.c = "";
                }

                if (isHunMillions)
                {
                    place_hunMillions.c = Global.PotionCountdownTimer.ToString().Substring(hunMillStart, 1);
                }
                else
                {
                    place_hunMillions.c = "";
                }

                if (isBillions)
                {
                    place_billions.c = Global.PotionCountdownTimer.ToString().Substring(billStart, 1);
                }
                else
                {
                    place_billions.c = "";
                }

                if (isTenBillions)
                {
                    place_tenBillions.c = Global.PotionCountdownTimer.ToString().Substring(tenBillStart, 1);
                }
                else
                {
                    place_tenBillions.c = "";
                }

                if (isHunBillions)
                {
                    place_hunBillions.c = Global.PotionCountdownTimer.ToString().Substring(hunBillStart, 1);
                }
                else
                {
                    place_hunBillions.c = "";
                }

                if (isTrillions)
                {
                    place_trillions.c = Global.PotionCountdownTimer.ToString().Substring(trillStart, 1);
                }
                else
                {
                    place_trillions.c = "";
                }

                if (isTenTrillions)
                {
                    place_tenTrillions.c = Global.PotionCountdownTimer.ToString().Substring(tenTrillStart, 1);
                }
                else
                {
                    place_tenTrillions.c = "";
                }

                if (isHunTrillions)
                {
                    place_hunTrillions.c = Global.PotionCountdownTimer.ToString().Substring(hunTrillStart, 1);
                }
                else
                {
                    place_hunTrillions.c = "";
                }
                // Recorded last, after all fifteen slots are written, so the next frames skip the
                // redraw until the timer moves again.
                holdingNumber = Global.PotionCountdownTimer;
            }
            
        }

        /// <summary>
        /// Sizing for a one-character string: only the ones slot is shown, reading offset 0. Every
        /// sizing method sets all fifteen flags, so no flag left over from a longer previous number
        /// survives.
        /// </summary>
        public void Units()
        {
            isUnit = true;
            unitsStart = 0;
            isTens = false;
            isHundreds = false;
            isThousands = false;
            isTenThousands = false;
            isHunThousands = false;
            isMillions = false;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Two characters: ones reads offset 1 and tens reads offset 0. For example, "42" shows 2
        /// in the ones slot and 4 in tens.
        /// </summary>
        public void Tens()
        {
            isUnit = true;
            unitsStart = 1;

            isTens = true;
            tensStart = 0;
            isHundreds = false;
            isThousands = false;
            isTenThousands = false;
            isHunThousands = false;
            isMillions = false;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Three characters: ones, tens and hundreds read offsets 2, 1 and 0.
        /// </summary>
        public void Hundreds()
        {
            isUnit = true;
            unitsStart = 2;

            isTens = true;
            tensStart = 1;

            isHundreds = true;
            hunStart = 0;
            isThousands = false;
            isTenThousands = false;
            isHunThousands = false;
            isMillions = false;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Four characters: ones through thousands read offsets 3 down to 0. From here up, the
        /// thousands slot shows a digit in place of the s text.
        /// </summary>
        public void Thousands()
        {
            isUnit = true;
            unitsStart = 3;

            isTens = true;
            tensStart = 2;

            isHundreds = true;
            hunStart = 1;

            isThousands = true;
            thouStart = 0;
            isTenThousands = false;
            isHunThousands = false;
            isMillions = false;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Five characters: the ten-thousands slot now shows the leading digit in place of the v
        /// text, with offsets running from 4 down to 0.
        /// </summary>
        public void TenThousands()
        {
            isUnit = true;
            unitsStart = 4;

            isTens = true;
            tensStart = 3;

            isHundreds = true;
            hunStart = 2;

            isThousands = true;
            thouStart = 1;

            isTenThousands = true;
            tenThouStart = 0;
            isHunThousands = false;
            isMillions = false;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Six characters: ones through hundred thousands read offsets 5 down to 0.
        /// </summary>
        public void HunThousands()
        {
            isUnit = true;
            unitsStart = 5;

            isTens = true;
            tensStart = 4;

            isHundreds = true;
            hunStart = 3;

            isThousands = true;
            thouStart = 2;

            isTenThousands = true;
            tenThouStart = 1;

            isHunThousands = true;
            hunThouStart = 0;
            isMillions = false;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Seven characters: offsets run from 6 down to 0, with the millions slot leading.
        /// </summary>
        public void Millions()
        {
            isUnit = true;
            unitsStart = 6;

            isTens = true;
            tensStart = 5;

            isHundreds = true;
            hunStart = 4;

            isThousands = true;
            thouStart = 3;

            isTenThousands = true;
            tenThouStart = 2;

            isHunThousands = true;
            hunThouStart = 1;

            isMillions = true;
            millStart = 0;
            isTenMillions = false;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Eight characters: ones reads offset 7 and ten millions reads offset 0.
        /// </summary>
        public void TenMillions()
        {
            isUnit = true;
            unitsStart = 7;

            isTens = true;
            tensStart = 6;

            isHundreds = true;
            hunStart = 5;

            isThousands = true;
            thouStart = 4;

            isTenThousands = true;
            tenThouStart = 3;

            isHunThousands = true;
            hunThouStart = 2;

            isMillions = true;
            millStart = 1;

            isTenMillions = true;
            tenMillStart = 0;
            isHunMillions = false;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Nine characters: ones reads offset 8 and hundred millions reads offset 0.
        /// </summary>
        public void HunMillions()
        {
            isUnit = true;
            unitsStart = 8;

            isTens = true;
            tensStart = 7;

            isHundreds = true;
            hunStart = 6;

            isThousands = true;
            thouStart = 5;

            isTenThousands = true;
            tenThouStart = 4;

            isHunThousands = true;
            hunThouStart = 3;
            isMillions = true;
            millStart = 2;

            isTenMillions = true;
            tenMillStart = 1;

            isHunMillions = true;
            hunMillStart = 0;
            isBillions = false;
            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Ten characters: ones reads offset 9 and billions reads offset 0.
        /// </summary>
        public void Billions()
        {
            isUnit = true;
            unitsStart = 9;

            isTens = true;
            tensStart = 8;

            isHundreds = true;
            hunStart = 7;

            isThousands = true;
            thouStart = 6;

            isTenThousands = true;
            tenThouStart = 5;

            isHunThousands = true;
            hunThouStart = 4;

            isMillions = true;
            millStart = 3;

            isTenMillions = true;
            tenMillStart = 2;

            isHunMillions = true;
            hunMillStart = 1;

            isBillions = true;
            billStart = 0;

            isTenBillions = false;
            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Eleven characters: ones reads offset 10 and ten billions reads offset 0.
        /// </summary>
        public void TenBillions()
        {
            isUnit = true;
            unitsStart = 10;

            isTens = true;
            tensStart = 9;

            isHundreds = true;
            hunStart = 8;

            isThousands = true;
            thouStart = 7;

            isTenThousands = true;
            tenThouStart = 6;

            isHunThousands = true;
            hunThouStart = 5;

            isMillions = true;
            millStart = 4;

            isTenMillions = true;
            tenMillStart = 3;

            isHunMillions = true;
            hunMillStart = 2;

            isBillions = true;
            billStart = 1;

            isTenBillions = true;
            tenBillStart = 0;

            isHunBillions = false;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Twelve characters: ones reads offset 11 and hundred billions reads offset 0.
        /// </summary>
        public void HunBillions()
        {
            isUnit = true;
            unitsStart = 11;

            isTens = true;
            tensStart = 10;

            isHundreds = true;
            hunStart = 9;

            isThousands = true;
            thouStart = 8;

            isTenThousands = true;
            tenThouStart = 7;

            isHunThousands = true;
            hunThouStart = 6;

            isMillions = true;
            millStart = 5;

            isTenMillions = true;
            tenMillStart = 4;

            isHunMillions = true;
            hunMillStart = 3;

            isBillions = true;
            billStart = 2;

            isTenBillions = true;
            tenBillStart = 1;

            isHunBillions = true;
            hunBillStart = 0;
            isTrillions = false;
            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Thirteen characters: ones reads offset 12 and trillions reads offset 0, leaving only the
        /// two highest slots blank.
        /// </summary>
        public void Trillions()
        {
            isUnit = true;
            unitsStart = 12;

            isTens = true;
            tensStart = 11;

            isHundreds = true;
            hunStart = 10;

            isThousands = true;
            thouStart = 9;

            isTenThousands = true;
            tenThouStart = 8;

            isHunThousands = true;
            hunThouStart = 7;

            isMillions = true;
            millStart = 6;

            isTenMillions = true;
            tenMillStart = 5;

            isHunMillions = true;
            hunMillStart = 4;

            isBillions = true;
            billStart = 3;

            isTenBillions = true;
            tenBillStart = 2;

            isHunBillions = true;
            hunBillStart = 1;

            isTrillions = true;
            trillStart = 0;

            isTenTrillions = false;
            isHunTrillions = false;
        }
        /// <summary>
        /// Fourteen characters: ones reads offset 13 and ten trillions reads offset 0; only the
        /// hundred-trillions slot stays blank.
        /// </summary>
        public void TenTrillions()
        {
            isUnit = true;
            unitsStart = 13;

            isTens = true;
            tensStart = 12;

            isHundreds = true;
            hunStart = 11;

            isThousands = true;
            thouStart = 10;

            isTenThousands = true;
            tenThouStart = 9;

            isHunThousands = true;
            hunThouStart = 8;

            isMillions = true;
            millStart = 7;

            isTenMillions = true;
            tenMillStart = 6;

            isHunMillions = true;
            hunMillStart = 5;

            isBillions = true;
            billStart = 4;

            isTenBillions = true;
            tenBillStart = 3;

            isHunBillions = true;
            hunBillStart = 2;

            isTrillions = true;
            trillStart = 1;

            isTenTrillions = true;
            tenTrillStart = 0;

            isHunTrillions = false;
        }
        /// <summary>
        /// Fifteen characters, the widest layout: every flag is true, and the hundred-trillions
        /// slot at the anchor X shows the leading character at offset 0. No flag is set to false,
        /// because no wider place remains.
        /// </summary>
        public void HunTrillions()
        {
            isUnit = true;
            unitsStart = 14;

            isTens = true;
            tensStart = 13;

            isHundreds = true;
            hunStart = 12;

            isThousands = true;
            thouStart = 11;

            isTenThousands = true;
            tenThouStart = 10;

            isHunThousands = true;
            hunThouStart = 9;

            isMillions = true;
            millStart = 8;

            isTenMillions = true;
            tenMillStart = 7;

            isHunMillions = true;
            hunMillStart = 6;

            isBillions = true;
            billStart = 5;

            isTenBillions = true;
            tenBillStart = 4;

            isHunBillions = true;
            hunBillStart = 3;

            isTrillions = true;
            trillStart = 2;

            isTenTrillions = true;
            tenTrillStart = 1;

            isHunTrillions = true;
            hunTrillStart = 0;
        }

    }
}
