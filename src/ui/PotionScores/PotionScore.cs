using Otter;
namespace BubbleGame.ui.PotionScores
{
    /// <summary>
    /// Shows Global.PotionScore as up to fifteen digit glyphs, one Numbers entity per decimal place
    /// from units to hundred trillions. The number is right-aligned, and glyph text is rebuilt only
    /// on frames where the score differs from the last one drawn.
    /// </summary>
    public class PotionScore : Entity
    {
        /// <summary>
        /// Created in Added and held here so Update can change each glyph's text. They stay null
        /// until Added has run, and Update reads them on the first score change.
        /// </summary>
        public Numbers place_units, place_tens, place_hundreds, place_thousands, place_tenThousands, place_hunThousands, place_millions, place_tenMillions,
                        place_hunMillions, place_billions, place_tenBillions, place_hunBillions, place_trillions, place_tenTrillions, place_hunTrillions;

        /// <summary>
        /// Last score written to the glyphs. It starts at 0, so while Global.PotionScore is 0 no
        /// redraw happens and the display keeps the two zeros set in Added.
        /// </summary>
        public long holdingNumber;
        /// <summary>
        /// Number of characters in the score's text, e.g. 4096 gives 4. Only 1 to 15 pick a layout.
        /// </summary>
        public int size;

        /*
            This is what each place is able to store.
            Unit is the size of 1, Tens is the size of 
            10, etc. can go up all the way to Trillions.
        */
        public bool isUnit,
                    isTens,
                    isHundreds,
                    isThousands,
                    isTenThousands,
                    isHunThousands,
                    isMillions,
                    isTenMillions,
                    isHunMillions,
                    isBillions,
                    isTenBillions,
                    isHunBillions,
                    isTrillions,
                    isTenTrillions,
                    isHunTrillions;

        /*
            Similar to above, every place position has a specified
            location that it starts at. For example units will start
            at 0 (first number in the location order). Tens typically
            starts in line 1, etc.

            This allows us to use these location order numbers to 
            specify where we want to take off the top level and 
            output it to our screen.
        */
        private int unitsStart,
                    tensStart,
                    hunStart,
                    thouStart,
                    tenThouStart,
                    hunThouStart,
                    millStart,
                    tenMillStart,
                    hunMillStart,
                    billStart,
                    tenBillStart,
                    hunBillStart,
                    trillStart,
                    tenTrillStart,
                    hunTrillStart;


        /// <summary>
        /// Left edge of the hundred-trillions glyph and the row shared by every place. The units
        /// glyph lands 112 to the right, which is fourteen steps of 8.
        /// </summary>
        private int startingPositionX = 16, startingPositionY = 5;
        private Color _color;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="spx"></param>
        /// <param name="spy"></param>
        /// <param name="color"></param>
        /// <date>
        /// Updated: 6/12/2017
        /// </date>
        public PotionScore(int spx, int spy, Color color)
        {
            // Default
            startingPositionX = spx;
            startingPositionY = spy;

            // Our color
            this._color = color;
        }

        /// <summary>
        /// Sets every index to a number. By default, this will put the score 
        /// to 0.
        /// </summary>
        /// <date>
        /// Updated: 6/12/2017
        /// </date>
        public override void Added()
        {
            base.Added();

            // Sets every position to a blank. We have to do it this way
            // so that we can keep track of all the places that are changing.
            Global.GAME.Scene.Add(place_units = new Numbers(startingPositionX + 112, startingPositionY, "0", _color, 1, 1));
            Global.GAME.Scene.Add(place_tens = new Numbers(startingPositionX + 104, startingPositionY, "0", _color, 1, 1));
            Global.GAME.Scene.Add(place_hundreds = new Numbers(startingPositionX + 96, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_thousands = new Numbers(startingPositionX + 88, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_tenThousands = new Numbers(startingPositionX + 80, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_hunThousands = new Numbers(startingPositionX + 72, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_millions = new Numbers(startingPositionX + 64, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_tenMillions = new Numbers(startingPositionX + 56, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_hunMillions = new Numbers(startingPositionX + 48, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_billions = new Numbers(startingPositionX + 40, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_tenBillions = new Numbers(startingPositionX + 32, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_hunBillions = new Numbers(startingPositionX + 24, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_trillions = new Numbers(startingPositionX + 16, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_tenTrillions = new Numbers(startingPositionX + 8, startingPositionY, " ", _color, 1, 1));
            Global.GAME.Scene.Add(place_hunTrillions = new Numbers(startingPositionX, startingPositionY, " ", _color, 1, 1));
        }

        /// <summary>
        /// It takes the number that we want, which in this case would be
        /// the score. We take that number and then change the size of each
        /// one.
        /// </summary>
        /// <date>
        /// Updated: 6/13/2017
        /// </date>
        public override void Update()
        {
            base.Update();
            // Redrawing only when the score changes avoids rebuilding fifteen strings every frame.
            // Because holdingNumber starts at 0, nothing below runs until the score first becomes
            // nonzero.
            if (holdingNumber != Global.PotionScore)
            {
                size = Global.PotionScore.ToString().Length;
                // At most one branch matches. Each one turns on the lowest n places for an n-digit
                // score and turns the rest off, with place k above the units reading character
                // n-1-k. For 4096, Thousands() maps thousands to index 0 ('4'), hundreds to 1
                // ('0'), tens to 2 ('9') and units to 3 ('6'). A length above 15 matches nothing,
                // so the flags and indices from the previous change stay in effect.
                if (size == 1)
                    Units();
                if (size == 2)
                    Tens();
                if (size == 3)
                    Hundreds();
                if (size == 4)
                    Thousands();
                if (size == 5)
                    TenThousands();
                if (size == 6)
                    HunThousands();
                if (size == 7)
                    Millions();
                if (size == 8)
                    TenMillions();
                if (size == 9)
                    HunMillions();
                if (size == 10)
                    Billions();
                if (size == 11)
                    TenBillions();
                if (size == 12)
                    HunBillions();
                if (size == 13)
                    Trillions();
                if (size == 14)
                    TenTrillions();
                if (size == 15)
                    HunTrillions();



                //UNIT
                if (isUnit)
                    place_units.c = Global.PotionScore.ToString().Substring(unitsStart, 1);
                else
                    place_units.c = "";

                //TENS
                if (isTens)
                    place_tens.c = Global.PotionScore.ToString().Substring(tensStart, 1);
                else
                    place_tens.c = "";

                //HUNDREDS
                if (isHundreds)
                    place_hundreds.c = Global.PotionScore.ToString().Substring(hunStart, 1);
                else
                    place_hundreds.c = "";

                //THOUSANDS
                if (isThousands)
                    place_thousands.c = Global.PotionScore.ToString().Substring(thouStart, 1);
                else
                    place_thousands.c = "";


                //TEN THOUSANDS
                if (isTenThousands)
                    place_tenThousands.c = Global.PotionScore.ToString().Substring(tenThouStart, 1);
                else
                    place_tenThousands.c = "";

                //HUNDRED THOUSANDS
                if (isHunThousands)
                    place_hunThousands.c = Global.PotionScore.ToString().Substring(hunThouStart, 1);
                else
                    place_hunThousands.c = "";

                //MILLIONS
                if (isMillions)
                    place_millions.c = Global.PotionScore.ToString().Substring(millStart, 1);
                else
                    place_millions.c = "";

                //TEN MILLIONS
                if (isTenMillions)
                    place_tenMillions.c = Global.PotionScore.ToString().Substring(tenMillStart, 1);
                else
                    place_tenMillions.c = "";

                //HUNDRED MILLIONS
                if (isHunMillions)
                    place_hunMillions.c = Global.PotionScore.ToString().Substring(hunMillStart, 1);
                else
                    place_hunMillions.c = "";

                //BILLIONS
                if (isBillions)
                    place_billions.c = Global.PotionScore.ToString().Substring(billStart, 1);
                else
                    place_billions.c = "";

                //TEN BILLIONS
                if (isTenBillions)
                    place_tenBillions.c = Global.PotionScore.ToString().Substring(tenBillStart, 1);
                else
                    place_tenBillions.c = "";

                //HUNDRED BILLIONS
                if (isHunBillions)
                    place_hunBillions.c = Global.PotionScore.ToString().Substring(hunBillStart, 1);
                else
                    place_hunBillions.c = "";

                //TRILLIONS
                if (isTrillions)
                    place_trillions.c = Global.PotionScore.ToString().Substring(trillStart, 1);
                else
                    place_trillions.c = "";

                //TEN TRILLIONS
                if (isTenTrillions)
                    place_tenTrillions.c = Global.PotionScore.ToString().Substring(tenTrillStart, 1);
                else
                    place_tenTrillions.c = "";

                //HUNDRED TRILLIONS
                if (isHunTrillions)
                    place_hunTrillions.c = Global.PotionScore.ToString().Substring(hunTrillStart, 1);
                else
                    place_hunTrillions.c = "";
                // Stored only after every place is written. Places whose flag is off were given an
                // empty string above, so when the score gets shorter no digit from the longer one
                // stays on screen.
                holdingNumber = Global.PotionScore;
            }
        }

        /*********************************************************
                                ORDER METHODS
        *********************************************************/

        /// <summary>
        /// Starts the unit at 0.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Units()
        {
            // Every order method writes all fifteen flags, so the layout never depends on which
            // method ran before. Start indices are only set for enabled places. Disabled places
            // keep old values, which Update never reads because each Substring is guarded by its
            // flag. With one digit, units reads index 0.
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
        /// Starts the tens at 0 and units at 1.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Tens()
        {
            // Two digits: for 42, tens reads index 0 ('4') and units reads index 1 ('2').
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
        /// Starts the hundreds at 0, the tens at 1, and the units
        /// at 2.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Hundreds()
        {
            // Three digits: for 305, hundreds reads '3', tens '0' and units '5'. An enabled place
            // shows its digit even when that digit is 0, so inner zeros are never blanked.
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
        /// Starts the thousands at 0, the hundreds at 1, the tens at
        /// 2, and the units at 3.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Thousands()
        {
            // Four digits: units moves to index 3 and thousands takes index 0.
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
        /// Starts the ten thousands at 0, the thousands at 1, the
        /// hundreds at 2, the tens at 3, and the units at 4.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void TenThousands()
        {
            // Five digits: for 12345, ten thousands reads index 0 ('1') and units reads index 4
            // ('5').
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
        /// Starts the hundred thousands at 0, the ten thousands at
        /// 1, the thousands at 2, hundreds at 3, the tens at 4, and
        /// the units at 5.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void HunThousands()
        {
            // Six digits: every start is one more than in TenThousands, with hundred thousands at
            // index 0.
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
        /// Starts the millions at 0, the hundred thousands at 1, the ten
        /// thousands at 2, the thousands at 3, the hundreds at 4, the tens
        /// at 5, and the units at 6.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Millions()
        {
            // Seven digits: for 1000000, millions reads '1' and the six places below read '0'.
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
        /// Starts the ten millions at 0, the millions at 1, the hundred
        /// thousands at 2, the ten thousands at 3,  the thousands at 4, 
        /// the hundreds at 5, the tens at 6, and the units at 7.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void TenMillions()
        {
            // Eight digits: units reads index 7, and every place from hundred millions up is off.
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
        /// Starts the hundred millions at 0, the ten millions at 1, the
        /// millions at 2, the hundferd thousands at 3, the ten thsousands
        /// at 4, the thousands at 5, the hundreds at 6, the tens at 7, and
        /// the units at 8.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void HunMillions()
        {
            // Nine digits, up to 999999999: units reads index 8 and hundred millions reads index
            // 0.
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
        /// Starts the billions at 0, the hundred millions at 1, the ten millions
        /// at 2, the millions at 3, the hundred thousands at 4, the ten thousands
        /// at 5, the thousands at 6, the hundreds at 7, the tens at 8, and the 
        /// units at 9.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Billions()
        {
            // Ten digits: for 1000000000, billions reads '1' at index 0 and units reads '0' at
            // index 9.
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
        /// Starts the ten billions at 0, the billions at 1,  the hundred millions
        /// at 2, the ten millions at 3, the millions at 4, the hundred thousands 
        /// at 5,  the ten thousands at 6, the thousands at 7, the hundreds at 8, 
        /// the tens at 9, and the units at 10.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void TenBillions()
        {
            // Eleven digits: units reads index 10 and ten billions reads index 0.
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
        /// Starts the hundred billions at 0, the ten billions at 1 , the billions
        /// at 2, the hundred millions at 3, the ten millions at 4, the millions at
        /// 5,  the hundred thousands at 6, the ten thousands at 7, 
        /// the thousands at 8, the hundreds at 9, the tens at 10, 
        /// and the units at 11.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void HunBillions()
        {
            // Twelve digits: units reads index 11 and hundred billions reads index 0.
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
        /// Starts the trillions at 0, the hundred billions at 1 ,the ten 
        /// billions at 2, the billions at 3, the hundred millions
        /// at 4, the ten millions at 5, the millions at 6,  the hundred 
        /// thousands at 7, the ten thousands at 8, the thousands at 9, the 
        /// hundreds at 10, the tens at 11 and the units at 12.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void Trillions()
        {
            // Thirteen digits: units reads index 12 and trillions reads index 0. Only ten and
            // hundred trillions stay off.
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
        /// Starts the ten trillions at 0, the trillions at 1, the hundred 
        /// billions at 2, the ten billions at 3 ,the billions at 4, the hundred 
        /// millions at 5  the ten millions at 6, the millions at 7, 
        /// the hundred thousands at 8, the ten thousands at 9, the thousands
        /// at 10, the hundreds at 11, the tens at 12, and the units at 13.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void TenTrillions()
        {
            // Fourteen digits: only hundred trillions stays off, and units reads index 13.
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
        /// Starts the hundred trillions at 0, the ten trillions at 1, the trillions
        /// at 2, the hundred billions at 3 ,the ten billions at 4, the billions at
        /// 5, the hundred millions at 6, the ten millions at 7,  the millions 
        /// at 8, the hundred thousands at 9, the ten thousands at 10, 
        /// the thousands at 11, the hundreds at 12, the tens at 13, and the
        /// units at 14.
        /// </summary>
        /// <date>
        /// Updated: 6/14/2017
        /// </date>
        public void HunTrillions()
        {
            // Fifteen digits is the widest layout and matches the last glyph created in Added.
            // Every place is on and none is cleared. Units reads index 14 and hundred trillions
            // reads index 0.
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
