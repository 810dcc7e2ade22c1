/*
 * Shows a rising score sprite where a bubble pops. For one kind of spawn it also turns a pop
 * counter into points and extend-bubble credits. The constructor picks a position offset and
 * lifetime from the two flags and registers every named animation on one sprite sheet. Only when
 * isBig is set and isBigFruit is not, it treats the score argument as a counter:
 * CalculateNumberOfExtendBubblesToSpawn reads it, CalculateComboBonusScore replaces it, and
 * AwardPlayerPoints adds the result to the player's total. The final value and the player number
 * then pick one animation by exact match, and Update raises the sprite each frame until
 * _deathTimer runs out and the entity removes itself.
 */
using System;
using Otter;


namespace BubbleGame.ui.FruitScores
{
		
	/// <summary>
	/// An Otter Entity whose work is done almost entirely in the constructor. Update only moves the
	/// sprite upward and removes it when its time is up. All shared effects go through static
	/// Global fields.
	/// </summary>
	public class FruitScore : Entity
	{
		/// <summary>
		/// Holds every animation, keyed by names of the form playerN_value, a trailing b for the
		/// big-mode set, plus noScore and empty. Only one animation is ever played, chosen at the
		/// end of the constructor, and this object then becomes the entity's Graphic.
		/// </summary>
		private Spritemap<string> _spriteMap;
		/// <summary>
		/// Copied from the isBig argument and read by Update to choose the rise speed. The argument
		/// itself also selects the b animations, the 1.1 scale and the scoring path.
		/// </summary>
		private Boolean _isBig;
		private Boolean _isBigFruit;

		/// <summary>
		/// Counts the Update calls left before removal. Plain scores keep 60, isBig raises it to
		/// 120 and isBigFruit to 200. Update decrements down to 0 and removes the entity only on
		/// the following call, so the sprite lasts the timer value plus one update, for example 61
		/// updates for a plain score.
		/// </summary>
		private int _deathTimer = 60;
		
		/// <summary>
		/// The meaning of score depends on the flags. With isBig true and isBigFruit false it is a
		/// pop counter that becomes bonus points; otherwise it is the value to display, and nothing
		/// is awarded. player must be 1 to 4 for a real number sprite, and x and y are the pop
		/// position before the offsets below.
		/// </summary>
		public FruitScore(float x, float y, int player, Int64 score, Boolean isBig = false, Boolean isBigFruit = false)
		{

			_isBigFruit = isBigFruit;
			
			// because the 'presentational' bubble is bigger than just a "spawned" one
			// these offsets are necessary to get the scores to look right when a bubble pops
			if (isBigFruit == true)
			{
				// The isBigFruit branch is tested first, so it wins even when isBig is also true.
				// That combination takes these offsets and the 200-update lifetime, but it still
				// gets isBig's faster rise and its scaling later on.
				X = x - 8;
				Y = y + 23;
				_deathTimer = 200;
			}
			else if (isBig == true && isBigFruit == false)
			{
				// Reached only with isBig true and isBigFruit false, the same case that awards
				// points further down. The sprite moves 32 pixels left and 8 up, and it lives for
				// 120 updates because it rises quickly.
				X = x - 32;
				Y = y - 8;
				_deathTimer = 120;
			}
			else
			{
				// Plain display-only scores keep the 60-update default and only shift 32 pixels
				// left, keeping y as given.
				X = x - 32;
				Y = y;
			}


			#region Invalid Score Check

			// This check only logs, and construction goes on. In the counter path a zero or
			// negative value adds no extend bubbles and reaches the else in
			// CalculateComboBonusScore, which turns it into 1000 points. In the display-only path
			// it matches no animation and plays noScore.
			if (score <= 0)
			{
				System.Console.WriteLine("This score is LESS than or equal to 0: {0}", score);
			}

			#endregion Invalid Score Check


			// Stored after positioning, which reads the parameter directly. Update is the only
			// reader of this field.
			_isBig = isBig;


			// The sheet is cut into 48 by 16 pixel cells, and every Add below refers to cells by
			// index. The regular set uses cells 0 to 119 in blocks of 30 per player, and cells 120
			// to 127 are shared by all players. The big-fruit set starts at 132, with 24 cells set
			// aside per player.
			_spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESScoresPng.png", 48, 16);

			//  PLAYER 1
			_spriteMap.Add("player1_100", new[] {0}, 5f, 5f);
			// Player 1 uses cells 0 to 29 in this order: 100 to 900 in cells 0 to 8, 1000 to 9000
			// in cells 9 to 17, then the b variants in cells 18 to 29. Each later player repeats
			// the same order 30 cells further on.
			_spriteMap.Add("player1_200", new[] {1}, 5f, 5f);
			_spriteMap.Add("player1_300", new[] {2}, 5f, 5f);
			_spriteMap.Add("player1_400", new[] {3}, 5f, 5f);
			_spriteMap.Add("player1_500", new[] {4}, 5f, 5f);
			_spriteMap.Add("player1_600", new[] {5}, 5f, 5f);
			_spriteMap.Add("player1_700", new[] {6}, 5f, 5f);
			_spriteMap.Add("player1_800", new[] {7}, 5f, 5f);
			_spriteMap.Add("player1_900", new[] {8}, 5f, 5f);
			_spriteMap.Add("player1_1000", new[] {9}, 5f, 5f);
			_spriteMap.Add("player1_2000", new[] {10}, 5f, 5f);
			_spriteMap.Add("player1_3000", new[] {11}, 5f, 5f);
			_spriteMap.Add("player1_4000", new[] {12}, 5f, 5f);
			_spriteMap.Add("player1_5000", new[] {13}, 5f, 5f);
			_spriteMap.Add("player1_6000", new[] {14}, 5f, 5f);
			_spriteMap.Add("player1_7000", new[] {15}, 5f, 5f);
			_spriteMap.Add("player1_8000", new[] {16}, 5f, 5f);
			_spriteMap.Add("player1_9000", new[] {17}, 5f, 5f);
			// The b names are what the big-mode branches of the display chain play. b values not
			// listed here, such as 5000b, 7000b or 12000b, are registered in the big-fruit block
			// further down.
			_spriteMap.Add("player1_1000b", new[] {18}, 5f, 5f);
			_spriteMap.Add("player1_2000b", new[] {19}, 5f, 5f);
			_spriteMap.Add("player1_3000b", new[] {20}, 5f, 5f);
			_spriteMap.Add("player1_4000b", new[] {21}, 5f, 5f);
			_spriteMap.Add("player1_6000b", new[] {22}, 5f, 5f);
			_spriteMap.Add("player1_8000b", new[] {23}, 5f, 5f);
			_spriteMap.Add("player1_10000b", new[] {24}, 5f, 5f);
			_spriteMap.Add("player1_16000b", new[] {25}, 5f, 5f);
			_spriteMap.Add("player1_32000b", new[] {26}, 5f, 5f);
			_spriteMap.Add("player1_64000b", new[] {27}, 5f, 5f);
			_spriteMap.Add("player1_128000b", new[] {28}, 5f, 5f);
			_spriteMap.Add("player1_256000b", new[] {29}, 5f, 5f);
			//  PLAYER 2
			_spriteMap.Add("player2_100", new[] {30}, 5f, 5f);
			// Player 2 is player 1's layout shifted by 30 cells, so player2_100 is cell 30 and
			// player2_256000b is cell 59.
			_spriteMap.Add("player2_200", new[] {31}, 5f, 5f);
			_spriteMap.Add("player2_300", new[] {32}, 5f, 5f);
			_spriteMap.Add("player2_400", new[] {33}, 5f, 5f);
			_spriteMap.Add("player2_500", new[] {34}, 5f, 5f);
			_spriteMap.Add("player2_600", new[] {35}, 5f, 5f);
			_spriteMap.Add("player2_700", new[] {36}, 5f, 5f);
			_spriteMap.Add("player2_800", new[] {37}, 5f, 5f);
			_spriteMap.Add("player2_900", new[] {38}, 5f, 5f);
			_spriteMap.Add("player2_1000", new[] {39}, 5f, 5f);
			_spriteMap.Add("player2_2000", new[] {40}, 5f, 5f);
			_spriteMap.Add("player2_3000", new[] {41}, 5f, 5f);
			_spriteMap.Add("player2_4000", new[] {42}, 5f, 5f);
			_spriteMap.Add("player2_5000", new[] {43}, 5f, 5f);
			_spriteMap.Add("player2_6000", new[] {44}, 5f, 5f);
			_spriteMap.Add("player2_7000", new[] {45}, 5f, 5f);
			_spriteMap.Add("player2_8000", new[] {46}, 5f, 5f);
			_spriteMap.Add("player2_9000", new[] {47}, 5f, 5f);
			_spriteMap.Add("player2_1000b", new[] {48}, 5f, 5f);
			_spriteMap.Add("player2_2000b", new[] {49}, 5f, 5f);
			_spriteMap.Add("player2_3000b", new[] {50}, 5f, 5f);
			_spriteMap.Add("player2_4000b", new[] {51}, 5f, 5f);
			_spriteMap.Add("player2_6000b", new[] {52}, 5f, 5f);
			_spriteMap.Add("player2_8000b", new[] {53}, 5f, 5f);
			_spriteMap.Add("player2_10000b", new[] {54}, 5f, 5f);
			_spriteMap.Add("player2_16000b", new[] {55}, 5f, 5f);
			_spriteMap.Add("player2_32000b", new[] {56}, 5f, 5f);
			_spriteMap.Add("player2_64000b", new[] {57}, 5f, 5f);
			_spriteMap.Add("player2_128000b", new[] {58}, 5f, 5f);
			_spriteMap.Add("player2_256000b", new[] {59}, 5f, 5f);
			//  PLAYER 3
			_spriteMap.Add("player3_100", new[] {60}, 5f, 5f);
			// Player 3 uses the next 30 cells, 60 to 89, in the same order.
			_spriteMap.Add("player3_200", new[] {61}, 5f, 5f);
			_spriteMap.Add("player3_300", new[] {62}, 5f, 5f);
			_spriteMap.Add("player3_400", new[] {63}, 5f, 5f);
			_spriteMap.Add("player3_500", new[] {64}, 5f, 5f);
			_spriteMap.Add("player3_600", new[] {65}, 5f, 5f);
			_spriteMap.Add("player3_700", new[] {66}, 5f, 5f);
			_spriteMap.Add("player3_800", new[] {67}, 5f, 5f);
			_spriteMap.Add("player3_900", new[] {68}, 5f, 5f);
			_spriteMap.Add("player3_1000", new[] {69}, 5f, 5f);
			_spriteMap.Add("player3_2000", new[] {70}, 5f, 5f);
			_spriteMap.Add("player3_3000", new[] {71}, 5f, 5f);
			_spriteMap.Add("player3_4000", new[] {72}, 5f, 5f);
			_spriteMap.Add("player3_5000", new[] {73}, 5f, 5f);
			_spriteMap.Add("player3_6000", new[] {74}, 5f, 5f);
			_spriteMap.Add("player3_7000", new[] {75}, 5f, 5f);
			_spriteMap.Add("player3_8000", new[] {76}, 5f, 5f);
			_spriteMap.Add("player3_9000", new[] {77}, 5f, 5f);
			_spriteMap.Add("player3_1000b", new[] {78}, 5f, 5f);
			_spriteMap.Add("player3_2000b", new[] {79}, 5f, 5f);
			_spriteMap.Add("player3_3000b", new[] {80}, 5f, 5f);
			_spriteMap.Add("player3_4000b", new[] {81}, 5f, 5f);
			_spriteMap.Add("player3_6000b", new[] {82}, 5f, 5f);
			_spriteMap.Add("player3_8000b", new[] {83}, 5f, 5f);
			_spriteMap.Add("player3_10000b", new[] {84}, 5f, 5f);
			_spriteMap.Add("player3_16000b", new[] {85}, 5f, 5f);
			_spriteMap.Add("player3_32000b", new[] {86}, 5f, 5f);
			_spriteMap.Add("player3_64000b", new[] {87}, 5f, 5f);
			_spriteMap.Add("player3_128000b", new[] {88}, 5f, 5f);
			_spriteMap.Add("player3_256000b", new[] {89}, 5f, 5f);
			//  PLAYER 4
			_spriteMap.Add("player4_100", new[] {90}, 5f, 5f);
			// Player 4 ends the regular block at cell 119, and the shared cells follow straight
			// after.
			_spriteMap.Add("player4_200", new[] {91}, 5f, 5f);
			_spriteMap.Add("player4_300", new[] {92}, 5f, 5f);
			_spriteMap.Add("player4_400", new[] {93}, 5f, 5f);
			_spriteMap.Add("player4_500", new[] {94}, 5f, 5f);
			_spriteMap.Add("player4_600", new[] {95}, 5f, 5f);
			_spriteMap.Add("player4_700", new[] {96}, 5f, 5f);
			_spriteMap.Add("player4_800", new[] {97}, 5f, 5f);
			_spriteMap.Add("player4_900", new[] {98}, 5f, 5f);
			_spriteMap.Add("player4_1000", new[] {99}, 5f, 5f);
			_spriteMap.Add("player4_2000", new[] {100}, 5f, 5f);
			_spriteMap.Add("player4_3000", new[] {101}, 5f, 5f);
			_spriteMap.Add("player4_4000", new[] {102}, 5f, 5f);
			_spriteMap.Add("player4_5000", new[] {103}, 5f, 5f);
			_spriteMap.Add("player4_6000", new[] {104}, 5f, 5f);
			_spriteMap.Add("player4_7000", new[] {105}, 5f, 5f);
			_spriteMap.Add("player4_8000", new[] {106}, 5f, 5f);
			_spriteMap.Add("player4_9000", new[] {107}, 5f, 5f);
			_spriteMap.Add("player4_1000b", new[] {108}, 5f, 5f);
			_spriteMap.Add("player4_2000b", new[] {109}, 5f, 5f);
			_spriteMap.Add("player4_3000b", new[] {110}, 5f, 5f);
			_spriteMap.Add("player4_4000b", new[] {111}, 5f, 5f);
			_spriteMap.Add("player4_6000b", new[] {112}, 5f, 5f);
			_spriteMap.Add("player4_8000b", new[] {113}, 5f, 5f);
			_spriteMap.Add("player4_10000b", new[] {114}, 5f, 5f);
			_spriteMap.Add("player4_16000b", new[] {115}, 5f, 5f);
			_spriteMap.Add("player4_32000b", new[] {116}, 5f, 5f);
			_spriteMap.Add("player4_64000b", new[] {117}, 5f, 5f);
			_spriteMap.Add("player4_128000b", new[] {118}, 5f, 5f);
			_spriteMap.Add("player4_256000b", new[] {119}, 5f, 5f);
			//  NO SCORE IF IT'S ZERO OR TOO HIGH REGARDLESS OF THE PLAYER
			// index 120 to 126 for the countdown. 127 is empty.
			_spriteMap.Add("noScore", new[] { 120, 121, 122, 123, 124, 125, 126 }, 3f, 3f);
			// Played for a 1000 result in big mode. That result comes from a counter of 1, or from
			// the 1000 that CalculateComboBonusScore returns for a counter below 1, so those pops
			// award points without showing a number.
			_spriteMap.Add("empty", new[] { 127 }, 5f, 5f);
			

			// -------------------------------------------------------------------------------
            //  CRAZY BIG FRUIT SCORES
            // -------------------------------------------------------------------------------

            //  PLAYER 1
            _spriteMap.Add("player1_10000", new[] {132}, 5f, 5f);
            // Player 1's big-fruit cells start at 132: 10000 to 21000 sit in cells 132 to 143,
            // then nine more b variants in cells 144 to 152. Only the non-big branches play the
            // plain 10000 to 21000 names, and the b names here supply values the first block
            // lacks.
            _spriteMap.Add("player1_11000", new[] {133}, 5f, 5f);
            _spriteMap.Add("player1_12000", new[] {134}, 5f, 5f);
            _spriteMap.Add("player1_13000", new[] {135}, 5f, 5f);
            _spriteMap.Add("player1_14000", new[] {136}, 5f, 5f);
            _spriteMap.Add("player1_15000", new[] {137}, 5f, 5f);
            _spriteMap.Add("player1_16000", new[] {138}, 5f, 5f);
            _spriteMap.Add("player1_17000", new[] {139}, 5f, 5f);
            _spriteMap.Add("player1_18000", new[] {140}, 5f, 5f);
            _spriteMap.Add("player1_19000", new[] {141}, 5f, 5f);
            _spriteMap.Add("player1_20000", new[] {142}, 5f, 5f);
            _spriteMap.Add("player1_21000", new[] {143}, 5f, 5f);
            // Together with the b entries in the regular block, these cover every value
            // CalculateComboBonusScore can return from 2000 up to 256000. The 1000 result is
            // handled by empty instead.
            _spriteMap.Add("player1_5000b", new[] {144}, 5f, 5f);
            _spriteMap.Add("player1_7000b", new[] {145}, 5f, 5f);
            _spriteMap.Add("player1_9000b", new[] {146}, 5f, 5f);
            _spriteMap.Add("player1_12000b", new[] {147}, 5f, 5f);
            _spriteMap.Add("player1_20000b", new[] {148}, 5f, 5f);
            _spriteMap.Add("player1_25000b", new[] {149}, 5f, 5f);
            _spriteMap.Add("player1_40000b", new[] {150}, 5f, 5f);
            _spriteMap.Add("player1_50000b", new[] {151}, 5f, 5f);
            _spriteMap.Add("player1_150000b", new[] {152}, 5f, 5f);
            //  PLAYER 2
            _spriteMap.Add("player2_10000", new[] {156}, 5f, 5f);
            // Player 2's big-fruit cells start 24 after player 1's, at 156, in the same order.
            _spriteMap.Add("player2_11000", new[] {157}, 5f, 5f);
            _spriteMap.Add("player2_12000", new[] {158}, 5f, 5f);
            _spriteMap.Add("player2_13000", new[] {159}, 5f, 5f);
            _spriteMap.Add("player2_14000", new[] {160}, 5f, 5f);
            _spriteMap.Add("player2_15000", new[] {161}, 5f, 5f);
            _spriteMap.Add("player2_16000", new[] {162}, 5f, 5f);
            _spriteMap.Add("player2_17000", new[] {163}, 5f, 5f);
            _spriteMap.Add("player2_18000", new[] {164}, 5f, 5f);
            _spriteMap.Add("player2_19000", new[] {165}, 5f, 5f);
            _spriteMap.Add("player2_20000", new[] {166}, 5f, 5f);
            _spriteMap.Add("player2_21000", new[] {167}, 5f, 5f);
            _spriteMap.Add("player2_5000b", new[] {168}, 5f, 5f);
            _spriteMap.Add("player2_7000b", new[] {169}, 5f, 5f);
            _spriteMap.Add("player2_9000b", new[] {170}, 5f, 5f);
            _spriteMap.Add("player2_12000b", new[] {171}, 5f, 5f);
            _spriteMap.Add("player2_20000b", new[] {172}, 5f, 5f);
            _spriteMap.Add("player2_25000b", new[] {173}, 5f, 5f);
            _spriteMap.Add("player2_40000b", new[] {174}, 5f, 5f);
            _spriteMap.Add("player2_50000b", new[] {175}, 5f, 5f);
            _spriteMap.Add("player2_150000b", new[] {176}, 5f, 5f);
            //  PLAYER 3
            _spriteMap.Add("player3_10000", new[] {180}, 5f, 5f);
            // Player 3's big-fruit cells begin at 180, again 24 after the previous player.
            _spriteMap.Add("player3_11000", new[] {181}, 5f, 5f);
            _spriteMap.Add("player3_12000", new[] {182}, 5f, 5f);
            _spriteMap.Add("player3_13000", new[] {183}, 5f, 5f);
            _spriteMap.Add("player3_14000", new[] {184}, 5f, 5f);
            _spriteMap.Add("player3_15000", new[] {185}, 5f, 5f);
            _spriteMap.Add("player3_16000", new[] {186}, 5f, 5f);
            _spriteMap.Add("player3_17000", new[] {187}, 5f, 5f);
            _spriteMap.Add("player3_18000", new[] {188}, 5f, 5f);
            _spriteMap.Add("player3_19000", new[] {189}, 5f, 5f);
            _spriteMap.Add("player3_20000", new[] {190}, 5f, 5f);
            _spriteMap.Add("player3_21000", new[] {191}, 5f, 5f);
            _spriteMap.Add("player3_5000b", new[] {192}, 5f, 5f);
            _spriteMap.Add("player3_7000b", new[] {193}, 5f, 5f);
            _spriteMap.Add("player3_9000b", new[] {194}, 5f, 5f);
            _spriteMap.Add("player3_12000b", new[] {195}, 5f, 5f);
            _spriteMap.Add("player3_20000b", new[] {196}, 5f, 5f);
            _spriteMap.Add("player3_25000b", new[] {197}, 5f, 5f);
            _spriteMap.Add("player3_40000b", new[] {198}, 5f, 5f);
            _spriteMap.Add("player3_50000b", new[] {199}, 5f, 5f);
            _spriteMap.Add("player3_150000b", new[] {200}, 5f, 5f);
            //  PLAYER 4
            _spriteMap.Add("player4_10000", new[] {204}, 5f, 5f);
            // Player 4's big-fruit cells begin at 204 and end at 224.
            _spriteMap.Add("player4_11000", new[] {205}, 5f, 5f);
            _spriteMap.Add("player4_12000", new[] {206}, 5f, 5f);
            _spriteMap.Add("player4_13000", new[] {207}, 5f, 5f);
            _spriteMap.Add("player4_14000", new[] {208}, 5f, 5f);
            _spriteMap.Add("player4_15000", new[] {209}, 5f, 5f);
            _spriteMap.Add("player4_16000", new[] {210}, 5f, 5f);
            _spriteMap.Add("player4_17000", new[] {211}, 5f, 5f);
            _spriteMap.Add("player4_18000", new[] {212}, 5f, 5f);
            _spriteMap.Add("player4_19000", new[] {213}, 5f, 5f);
            _spriteMap.Add("player4_20000", new[] {214}, 5f, 5f);
            _spriteMap.Add("player4_21000", new[] {215}, 5f, 5f);
            _spriteMap.Add("player4_5000b", new[] {216}, 5f, 5f);
            _spriteMap.Add("player4_7000b", new[] {217}, 5f, 5f);
            _spriteMap.Add("player4_9000b", new[] {218}, 5f, 5f);
            _spriteMap.Add("player4_12000b", new[] {219}, 5f, 5f);
            _spriteMap.Add("player4_20000b", new[] {220}, 5f, 5f);
            _spriteMap.Add("player4_25000b", new[] {221}, 5f, 5f);
            _spriteMap.Add("player4_40000b", new[] {222}, 5f, 5f);
            _spriteMap.Add("player4_50000b", new[] {223}, 5f, 5f);
            _spriteMap.Add("player4_150000b", new[] {224}, 5f, 5f);


            #region Only Give Score If It's A Regular Spawn, NOT A Presentational Bubble
            
            // Only a pop-counter spawn touches the score globals. The extend-bubble step must see
            // the raw counter, because after CalculateComboBonusScore the value is at least 1000
            // and every pop would land in the counter >= 12 branch and add 9. For a counter of 6,
            // this order gives 3 extra extend bubbles and then 6000 points.
            if (isBig == true && isBigFruit == false)
            {
	           // calculate extend bubbles BEFORE calculating comboBonus score
	           CalculateNumberOfExtendBubblesToSpawn(score);
	           
				// The int result widens into the Int64 score, so from here on score holds points
				// rather than a counter. The display chain then matches these points against the b
				// names; for example, a counter of 12 becomes 16000 and plays playerN_16000b.
				score = CalculateComboBonusScore(score); // calculate bonus scores BEFORE award player points
				// The converted value is both added to the player's total and shown, so the number
				// on screen and the points awarded agree.
				AwardPlayerPoints(player, score);
            }
           
            #endregion Only Give Score If It's A Regular, NOT A Presentational Bubble
            
            


            #region Player 1 Scores

            // There is one exact-match chain per player, and the first equal value wins. Any value
            // that is not listed, such as 150 or 22000, ends in noScore. isBig splits the values
            // of 1000 and above between the plain names and the b names.
            if (player == 1)
			{

				//  PLAYER 1
				if (score == 100)
				{
					// The 100 to 900 checks ignore isBig. In the counter path score is already at
					// least 1000, so these branches are reached only by display-only sprites.
					_spriteMap.Play("player1_100", true);
				}
				else if (score == 200)
				{
					_spriteMap.Play("player1_200", true);
				}
				else if (score == 300)
				{
					_spriteMap.Play("player1_300", true);
				}
				else if (score == 400)
				{
					_spriteMap.Play("player1_400", true);
				}
				else if (score == 500)
				{
					_spriteMap.Play("player1_500", true);
				}
				else if (score == 600)
				{
					_spriteMap.Play("player1_600", true);
				}
				else if (score == 700)
				{
					_spriteMap.Play("player1_700", true);
				}
				else if (score == 800)
				{
					_spriteMap.Play("player1_800", true);
				}
				else if (score == 900)
				{
					_spriteMap.Play("player1_900", true);
				}
				else if (score == 1000 && isBig != true)
				{
					// The plain 1000 to 21000 names apply only when isBig is false. A big sprite
					// with the same value skips past these branches to the b branches further
					// down.
					_spriteMap.Play("player1_1000", true);
				}
				else if (score == 2000 && isBig != true)
				{
					_spriteMap.Play("player1_2000", true);
				}
				else if (score == 3000 && isBig != true)
				{
					_spriteMap.Play("player1_3000", true);
				}
				else if (score == 4000 && isBig != true)
				{
					_spriteMap.Play("player1_4000", true);
				}
				else if (score == 5000 && isBig != true)
				{
					_spriteMap.Play("player1_5000", true);
				}
				else if (score == 6000 && isBig != true)
				{
					_spriteMap.Play("player1_6000", true);
				}
				else if (score == 7000 && isBig != true)
				{
					_spriteMap.Play("player1_7000", true);
				}
				else if (score == 8000 && isBig != true)
				{
					_spriteMap.Play("player1_8000", true);
				}
				else if (score == 9000 && isBig != true)
				{
					_spriteMap.Play("player1_9000", true);
				}
				else if (score == 10000 && isBig != true)
				{
					_spriteMap.Play("player1_10000", true);
				}
				else if (score == 11000 && isBig != true)
				{
					_spriteMap.Play("player1_11000", true);
				}
				else if (score == 12000 && isBig != true)
				{
					_spriteMap.Play("player1_12000", true);
				}
				else if (score == 13000 && isBig != true)
				{
					_spriteMap.Play("player1_13000", true);
				}
				else if (score == 14000 && isBig != true)
				{
					_spriteMap.Play("player1_14000", true);
				}
				else if (score == 15000 && isBig != true)
				{
					_spriteMap.Play("player1_15000", true);
				}
				else if (score == 16000 && isBig != true)
				{
					_spriteMap.Play("player1_16000", true);
				}
				else if (score == 17000 && isBig != true)
				{
					_spriteMap.Play("player1_17000", true);
				}
				else if (score == 18000 && isBig != true)
				{
					_spriteMap.Play("player1_18000", true);
				}
				else if (score == 19000 && isBig != true)
				{
					_spriteMap.Play("player1_19000", true);
				}
				else if (score == 20000 && isBig != true)
				{
					_spriteMap.Play("player1_20000", true);
				}
				else if (score == 21000 && isBig != true)
				{
					_spriteMap.Play("player1_21000", true);
				}

				// second tier anything after cereal
				else if (score == 1000 && isBig == true)
				{
					// A 1000 result in big mode shows no number at all. The cases that produce it
					// are a counter of 1 and the fallback for counters below 1.
					_spriteMap.Play("empty", true);
				}
				else if (score == 2000 && isBig == true)
				{
					// Big-mode values are matched against exactly the set CalculateComboBonusScore
					// can produce. A big sprite given 11000 or 21000 therefore has no b branch and
					// plays noScore.
					_spriteMap.Play("player1_2000b", true);
				}
				else if (score == 3000 && isBig == true)
				{
					_spriteMap.Play("player1_3000b", true);
				}
				else if (score == 4000 && isBig == true)
				{
					_spriteMap.Play("player1_4000b", true);
				}
				else if (score == 5000 && isBig == true)
				{
					_spriteMap.Play("player1_5000b", true);
				}
				else if (score == 6000 && isBig == true)
				{
					_spriteMap.Play("player1_6000b", true);
				}
				else if (score == 7000 && isBig == true)
				{
					_spriteMap.Play("player1_7000b", true);
				}
				else if (score == 8000 && isBig == true)
				{
					_spriteMap.Play("player1_8000b", true);
				}
				else if (score == 9000 && isBig == true)
				{
					_spriteMap.Play("player1_9000b", true);
				}
				else if (score == 10000 && isBig == true)
				{
					_spriteMap.Play("player1_10000b", true);
				}
				else if (score == 12000 && isBig == true)
				{
					_spriteMap.Play("player1_12000b", true);
				}
				else if (score == 16000 && isBig == true)
				{
					_spriteMap.Play("player1_16000b", true);
				}
				else if (score == 20000 && isBig == true)
				{
					_spriteMap.Play("player1_20000b", true);
				}
				else if (score == 25000 && isBig == true)
				{
					_spriteMap.Play("player1_25000b", true);
				}
				else if (score == 32000 && isBig == true)
				{
					_spriteMap.Play("player1_32000b", true);
				}
				else if (score == 40000 && isBig == true)
				{
					_spriteMap.Play("player1_40000b", true);
				}
				else if (score == 50000 && isBig == true)
				{
					_spriteMap.Play("player1_50000b", true);
				}
				else if (score == 64000 && isBig == true)
				{
					_spriteMap.Play("player1_64000b", true);
				}
				else if (score == 128000 && isBig == true)
				{
					_spriteMap.Play("player1_128000b", true);
				}
				else if (score == 150000 && isBig == true)
				{
					_spriteMap.Play("player1_150000b", true);
				}
				else if (score == 256000 && isBig == true)
				{
					_spriteMap.Play("player1_256000b", true);
				}
				else
				{
					// Reached for any value outside both lists, including zero or negative scores
					// on display-only sprites.
					_spriteMap.Play("noScore", true);
				}


			}

			#endregion Player 1 Scores


			#region Player 2 Scores

			else if (player == 2)
			{
				//  PLAYER 2
				if (score == 100)
				{
					// Players 2 to 4 repeat player 1's chain with only the name prefix changed. A
					// new score value must be added to all four chains and to the matching four
					// groups of Add calls.
					_spriteMap.Play("player2_100", true);
				}
				else if (score == 200)
				{
					_spriteMap.Play("player2_200", true);
				}
				else if (score == 300)
				{
					_spriteMap.Play("player2_300", true);
				}
				else if (score == 400)
				{
					_spriteMap.Play("player2_400", true);
				}
				else if (score == 500)
				{
					_spriteMap.Play("player2_500", true);
				}
				else if (score == 600)
				{
					_spriteMap.Play("player2_600", true);
				}
				else if (score == 700)
				{
					_spriteMap.Play("player2_700", true);
				}
				else if (score == 800)
				{
					_spriteMap.Play("player2_800", true);
				}
				else if (score == 900)
				{
					_spriteMap.Play("player2_900", true);
				}
				else if (score == 1000 && isBig != true)
				{
					_spriteMap.Play("player2_1000", true);
				}
				else if (score == 2000 && isBig != true)
				{
					_spriteMap.Play("player2_2000", true);
				}
				else if (score == 3000 && isBig != true)
				{
					_spriteMap.Play("player2_3000", true);
				}
				else if (score == 4000 && isBig != true)
				{
					_spriteMap.Play("player2_4000", true);
				}
				else if (score == 5000 && isBig != true)
				{
					_spriteMap.Play("player2_5000", true);
				}
				else if (score == 6000 && isBig != true)
				{
					_spriteMap.Play("player2_6000", true);
				}
				else if (score == 7000 && isBig != true)
				{
					_spriteMap.Play("player2_7000", true);
				}
				else if (score == 8000 && isBig != true)
				{
					_spriteMap.Play("player2_8000", true);
				}
				else if (score == 9000 && isBig != true)
				{
					_spriteMap.Play("player2_9000", true);
				}
				else if (score == 10000 && isBig != true)
				{
					_spriteMap.Play("player2_10000", true);
				}
				else if (score == 11000 && isBig != true)
				{
					_spriteMap.Play("player2_11000", true);
				}
				else if (score == 12000 && isBig != true)
				{
					_spriteMap.Play("player2_12000", true);
				}
				else if (score == 13000 && isBig != true)
				{
					_spriteMap.Play("player2_13000", true);
				}
				else if (score == 14000 && isBig != true)
				{
					_spriteMap.Play("player2_14000", true);
				}
				else if (score == 15000 && isBig != true)
				{
					_spriteMap.Play("player2_15000", true);
				}
				else if (score == 16000 && isBig != true)
				{
					_spriteMap.Play("player2_16000", true);
				}
				else if (score == 17000 && isBig != true)
				{
					_spriteMap.Play("player2_17000", true);
				}
				else if (score == 18000 && isBig != true)
				{
					_spriteMap.Play("player2_18000", true);
				}
				else if (score == 19000 && isBig != true)
				{
					_spriteMap.Play("player2_19000", true);
				}
				else if (score == 20000 && isBig != true)
				{
					_spriteMap.Play("player2_20000", true);
				}
				else if (score == 21000 && isBig != true)
				{
					_spriteMap.Play("player2_21000", true);
				}
				// second tier anything after cereal
				else if (score == 1000 && isBig == true)
				{
					_spriteMap.Play("empty", true);
				}
				else if (score == 2000 && isBig == true)
				{
					_spriteMap.Play("player2_2000b", true);
				}
				else if (score == 3000 && isBig == true)
				{
					_spriteMap.Play("player2_3000b", true);
				}
				else if (score == 4000 && isBig == true)
				{
					_spriteMap.Play("player2_4000b", true);
				}
				else if (score == 5000 && isBig == true)
				{
					_spriteMap.Play("player2_5000b", true);
				}
				else if (score == 6000 && isBig == true)
				{
					_spriteMap.Play("player2_6000b", true);
				}
				else if (score == 7000 && isBig == true)
				{
					_spriteMap.Play("player2_7000b", true);
				}
				else if (score == 8000 && isBig == true)
				{
					_spriteMap.Play("player2_8000b", true);
				}
				else if (score == 9000 && isBig == true)
				{
					_spriteMap.Play("player2_9000b", true);
				}
				else if (score == 10000 && isBig == true)
				{
					_spriteMap.Play("player2_10000b", true);
				}
				else if (score == 12000 && isBig == true)
				{
					_spriteMap.Play("player2_12000b", true);
				}
				else if (score == 16000 && isBig == true)
				{
					_spriteMap.Play("player2_16000b", true);
				}
				else if (score == 20000 && isBig == true)
				{
					_spriteMap.Play("player2_20000b", true);
				}
				else if (score == 25000 && isBig == true)
				{
					_spriteMap.Play("player2_25000b", true);
				}
				else if (score == 32000 && isBig == true)
				{
					_spriteMap.Play("player2_32000b", true);
				}
				else if (score == 40000 && isBig == true)
				{
					_spriteMap.Play("player2_40000b", true);
				}
				else if (score == 50000 && isBig == true)
				{
					_spriteMap.Play("player2_50000b", true);
				}
				else if (score == 64000 && isBig == true)
				{
					_spriteMap.Play("player2_64000b", true);
				}
				else if (score == 128000 && isBig == true)
				{
					_spriteMap.Play("player2_128000b", true);
				}
				else if (score == 150000 && isBig == true)
				{
					_spriteMap.Play("player2_150000b", true);
				}
				else if (score == 256000 && isBig == true)
				{
					_spriteMap.Play("player2_256000b", true);
				}
				else
				{
					_spriteMap.Play("noScore", true);
				}

			}

			#endregion Player 2 Scores


			#region Player 3 Scores

			else if (player == 3)
			{
				//  PLAYER 3
				if (score == 100)
				{
					_spriteMap.Play("player3_100", true);
				}
				else if (score == 200)
				{
					_spriteMap.Play("player3_200", true);
				}
				else if (score == 300)
				{
					_spriteMap.Play("player3_300", true);
				}
				else if (score == 400)
				{
					_spriteMap.Play("player3_400", true);
				}
				else if (score == 500)
				{
					_spriteMap.Play("player3_500", true);
				}
				else if (score == 600)
				{
					_spriteMap.Play("player3_600", true);
				}
				else if (score == 700)
				{
					_spriteMap.Play("player3_700", true);
				}
				else if (score == 800)
				{
					_spriteMap.Play("player3_800", true);
				}
				else if (score == 900)
				{
					_spriteMap.Play("player3_900", true);
				}
				else if (score == 1000 && isBig != true)
				{
					_spriteMap.Play("player3_1000", true);
				}
				else if (score == 2000 && isBig != true)
				{
					_spriteMap.Play("player3_2000", true);
				}
				else if (score == 3000 && isBig != true)
				{
					_spriteMap.Play("player3_3000", true);
				}
				else if (score == 4000 && isBig != true)
				{
					_spriteMap.Play("player3_4000", true);
				}
				else if (score == 5000 && isBig != true)
				{
					_spriteMap.Play("player3_5000", true);
				}
				else if (score == 6000 && isBig != true)
				{
					_spriteMap.Play("player3_6000", true);
				}
				else if (score == 7000 && isBig != true)
				{
					_spriteMap.Play("player3_7000", true);
				}
				else if (score == 8000 && isBig != true)
				{
					_spriteMap.Play("player3_8000", true);
				}
				else if (score == 9000 && isBig != true)
				{
					_spriteMap.Play("player3_9000", true);
				}
				else if (score == 10000 && isBig != true)
				{
					_spriteMap.Play("player3_10000", true);
				}
				else if (score == 11000 && isBig != true)
				{
					_spriteMap.Play("player3_11000", true);
				}
				else if (score == 12000 && isBig != true)
				{
					_spriteMap.Play("player3_12000", true);
				}
				else if (score == 13000 && isBig != true)
				{
					_spriteMap.Play("player3_13000", true);
				}
				else if (score == 14000 && isBig != true)
				{
					_spriteMap.Play("player3_14000", true);
				}
				else if (score == 15000 && isBig != true)
				{
					_spriteMap.Play("player3_15000", true);
				}
				else if (score == 16000 && isBig != true)
				{
					_spriteMap.Play("player3_16000", true);
				}
				else if (score == 17000 && isBig != true)
				{
					_spriteMap.Play("player3_17000", true);
				}
				else if (score == 18000 && isBig != true)
				{
					_spriteMap.Play("player3_18000", true);
				}
				else if (score == 19000 && isBig != true)
				{
					_spriteMap.Play("player3_19000", true);
				}
				else if (score == 20000 && isBig != true)
				{
					_spriteMap.Play("player3_20000", true);
				}
				else if (score == 21000 && isBig != true)
				{
					_spriteMap.Play("player3_21000", true);
				}
				// second tier anything after cereal

				else if (score == 1000 && isBig == true)
				{
					_spriteMap.Play("empty", true);
				}
				else if (score == 2000 && isBig == true)
				{
					_spriteMap.Play("player3_2000b", true);
				}
				else if (score == 3000 && isBig == true)
				{
					_spriteMap.Play("player3_3000b", true);
				}
				else if (score == 4000 && isBig == true)
				{
					_spriteMap.Play("player3_4000b", true);
				}
				else if (score == 5000 && isBig == true)
				{
					_spriteMap.Play("player3_5000b", true);
				}
				else if (score == 6000 && isBig == true)
				{
					_spriteMap.Play("player3_6000b", true);
				}
				else if (score == 7000 && isBig == true)
				{
					_spriteMap.Play("player3_7000b", true);
				}
				else if (score == 8000 && isBig == true)
				{
					_spriteMap.Play("player3_8000b", true);
				}
				else if (score == 9000 && isBig == true)
				{
					_spriteMap.Play("player3_9000b", true);
				}
				else if (score == 10000 && isBig == true)
				{
					_spriteMap.Play("player3_10000b", true);
				}
				else if (score == 12000 && isBig == true)
				{
					_spriteMap.Play("player3_12000b", true);
				}
				else if (score == 16000 && isBig == true)
				{
					_spriteMap.Play("player3_16000b", true);
				}
				else if (score == 20000 && isBig == true)
				{
					_spriteMap.Play("player3_20000b", true);
				}
				else if (score == 25000 && isBig == true)
				{
					_spriteMap.Play("player3_25000b", true);
				}
				else if (score == 32000 && isBig == true)
				{
					_spriteMap.Play("player3_32000b", true);
				}
				else if (score == 40000 && isBig == true)
				{
					_spriteMap.Play("player3_40000b", true);
				}
				else if (score == 50000 && isBig == true)
				{
					_spriteMap.Play("player3_50000b", true);
				}
				else if (score == 64000 && isBig == true)
				{
					_spriteMap.Play("player3_64000b", true);
				}
				else if (score == 128000 && isBig == true)
				{
					_spriteMap.Play("player3_128000b", true);
				}
				else if (score == 150000 && isBig == true)
				{
					_spriteMap.Play("player3_150000b", true);
				}
				else if (score == 256000 && isBig == true)
				{
					_spriteMap.Play("player3_256000b", true);
				}
				else
				{
					_spriteMap.Play("noScore", true);
				}

			}

			#endregion Player 3 Scores


			#region Player 4 Scores

			else if (player == 4)
			{
				//  PLAYER 4
				if (score == 100)
				{
					_spriteMap.Play("player4_100", true);
				}
				else if (score == 200)
				{
					_spriteMap.Play("player4_200", true);
				}
				else if (score == 300)
				{
					_spriteMap.Play("player4_300", true);
				}
				else if (score == 400)
				{
					_spriteMap.Play("player4_400", true);
				}
				else if (score == 500)
				{
					_spriteMap.Play("player4_500", true);
				}
				else if (score == 600)
				{
					_spriteMap.Play("player4_600", true);
				}
				else if (score == 700)
				{
					_spriteMap.Play("player4_700", true);
				}
				else if (score == 800)
				{
					_spriteMap.Play("player4_800", true);
				}
				else if (score == 900)
				{
					_spriteMap.Play("player4_900", true);
				}
				else if (score == 1000 && isBig != true)
				{
					_spriteMap.Play("player4_1000", true);
				}
				else if (score == 2000 && isBig != true)
				{
					_spriteMap.Play("player4_2000", true);
				}
				else if (score == 3000 && isBig != true)
				{
					_spriteMap.Play("player4_3000", true);
				}
				else if (score == 4000 && isBig != true)
				{
					_spriteMap.Play("player4_4000", true);
				}
				else if (score == 5000 && isBig != true)
				{
					_spriteMap.Play("player4_5000", true);
				}
				else if (score == 6000 && isBig != true)
				{
					_spriteMap.Play("player4_6000", true);
				}
				else if (score == 7000 && isBig != true)
				{
					_spriteMap.Play("player4_7000", true);
				}
				else if (score == 8000 && isBig != true)
				{
					_spriteMap.Play("player4_8000", true);
				}
				else if (score == 9000 && isBig != true)
				{
					_spriteMap.Play("player4_9000", true);
				}
				else if (score == 10000 && isBig != true)
				{
					_spriteMap.Play("player4_10000", true);
				}
				else if (score == 11000 && isBig != true)
				{
					_spriteMap.Play("player4_11000", true);
				}
				else if (score == 12000 && isBig != true)
				{
					_spriteMap.Play("player4_12000", true);
				}
				else if (score == 13000 && isBig != true)
				{
					_spriteMap.Play("player4_13000", true);
				}
				else if (score == 14000 && isBig != true)
				{
					_spriteMap.Play("player4_14000", true);
				}
				else if (score == 15000 && isBig != true)
				{
					_spriteMap.Play("player4_15000", true);
				}
				else if (score == 16000 && isBig != true)
				{
					_spriteMap.Play("player4_16000", true);
				}
				else if (score == 17000 && isBig != true)
				{
					_spriteMap.Play("player4_17000", true);
				}
				else if (score == 18000 && isBig != true)
				{
					_spriteMap.Play("player4_18000", true);
				}
				else if (score == 19000 && isBig != true)
				{
					_spriteMap.Play("player4_19000", true);
				}
				else if (score == 20000 && isBig != true)
				{
					_spriteMap.Play("player4_20000", true);
				}
				else if (score == 21000 && isBig != true)
				{
					_spriteMap.Play("player4_21000", true);
				}
				// second tier anything after cereal

				else if (score == 1000 && isBig == true)
				{
					_spriteMap.Play("empty", true);
				}
				else if (score == 2000 && isBig == true)
				{
					_spriteMap.Play("player4_2000b", true);
				}
				else if (score == 3000 && isBig == true)
				{
					_spriteMap.Play("player4_3000b", true);
				}
				else if (score == 4000 && isBig == true)
				{
					_spriteMap.Play("player4_4000b", true);
				}
				else if (score == 5000 && isBig == true)
				{
					_spriteMap.Play("player4_5000b", true);
				}
				else if (score == 6000 && isBig == true)
				{
					_spriteMap.Play("player4_6000b", true);
				}
				else if (score == 7000 && isBig == true)
				{
					_spriteMap.Play("player4_7000b", true);
				}
				else if (score == 8000 && isBig == true)
				{
					_spriteMap.Play("player4_8000b", true);
				}
				else if (score == 9000 && isBig == true)
				{
					_spriteMap.Play("player4_9000b", true);
				}
				else if (score == 10000 && isBig == true)
				{
					_spriteMap.Play("player4_10000b", true);
				}
				else if (score == 12000 && isBig == true)
				{
					_spriteMap.Play("player4_12000b", true);
				}
				else if (score == 16000 && isBig == true)
				{
					_spriteMap.Play("player4_16000b", true);
				}
				else if (score == 20000 && isBig == true)
				{
					_spriteMap.Play("player4_20000b", true);
				}
				else if (score == 25000 && isBig == true)
				{
					_spriteMap.Play("player4_25000b", true);
				}
				else if (score == 32000 && isBig == true)
				{
					_spriteMap.Play("player4_32000b", true);
				}
				else if (score == 40000 && isBig == true)
				{
					_spriteMap.Play("player4_40000b", true);
				}
				else if (score == 50000 && isBig == true)
				{
					_spriteMap.Play("player4_50000b", true);
				}
				else if (score == 64000 && isBig == true)
				{
					_spriteMap.Play("player4_64000b", true);
				}
				else if (score == 128000 && isBig == true)
				{
					_spriteMap.Play("player4_128000b", true);
				}
				else if (score == 150000 && isBig == true)
				{
					_spriteMap.Play("player4_150000b", true);
				}
				else if (score == 256000 && isBig == true)
				{
					_spriteMap.Play("player4_256000b", true);
				}
				else
				{
					_spriteMap.Play("noScore", true);
				}

			}

			#endregion Player 4 Scores

			else
			{
            	// A player number outside 1 to 4 always shows noScore. In the counter path,
            	// AwardPlayerPoints has already logged and dropped the points for that player.
            	_spriteMap.Play("noScore", true);
			}


			// Play has already been called on the sprite map, so the chosen animation is set when
			// the map becomes the entity's graphic.
			base.Graphic = _spriteMap;


			if (isBig == true)
			{
				// The 1.1 scale applies to every isBig sprite, including one that is also flagged
				// isBigFruit.
				base.Graphic.Scale = 1.1f;
			}

		} // fruit score constructor closing tag

		
		/// <summary>
		/// Adds extend-bubble credits from a pop counter to a running global total. It never resets
		/// the total, so credits from several pops accumulate. For counters 4 to 11 the increment
		/// is the counter minus 3; for example, 7 adds 4. Any counter of 12 or more adds 9.
		/// </summary>
		private void CalculateNumberOfExtendBubblesToSpawn(Int64 counter)
		{
			// The flag is only ever set to true here, never cleared. It uses the same threshold of
			// 4 as the increments below.
			if (counter >= 4) // four or more items in a round gives extend bubbles power
			{
				Global.ExtendBubblesPowerSpawn = true;
			}

			if (counter == 4)
			{
				// Counter 4 is the smallest that earns credits, and each counter above it adds one
				// more, up to 11 adding 8.
				Global.NumberOfExtendBubblesToSpawn += 1;
			}
			else if (counter == 5)
			{
				Global.NumberOfExtendBubblesToSpawn += 2;
			}
			else if (counter == 6)
			{
				Global.NumberOfExtendBubblesToSpawn += 3;
			}
			else if (counter == 7)
			{
				Global.NumberOfExtendBubblesToSpawn += 4;
			}
			else if (counter == 8)
			{
				Global.NumberOfExtendBubblesToSpawn += 5;
			}
			else if (counter == 9)
			{
				Global.NumberOfExtendBubblesToSpawn += 6;
			}
			else if (counter == 10)
			{
				Global.NumberOfExtendBubblesToSpawn += 7;
			}
			else if (counter == 11)
			{
				Global.NumberOfExtendBubblesToSpawn += 8;
			}
			else if (counter >= 12)
			{
				// Every counter of 12 and above adds the same 9.
				Global.NumberOfExtendBubblesToSpawn += 9;
			}
			else
			{
				// Counters 1 to 3, as well as zero or negative ones, add nothing and only log.
				System.Console.WriteLine("One, Two, Three. Nope, nope, and nope. Got to get 4 or more for those precious bubbles.");
			}
		}

		/// <summary>
		/// Runs once per game update. It moves the sprite first and then counts the timer down,
		/// removing the entity once the timer has already reached zero.
		/// </summary>
		public override void Update()
		{
			base.Update();

			if (_isBig == true)
			{
				// Y decreases by 2.2 per update for big sprites, about 266 pixels over the 121
				// updates of the counter case. Plain sprites move 0.5 per update, about 30 pixels
				// over 61 updates.
				Y -= 2.2f;
			}
			else
			{
				Y -= 0.5f;
			}
			
			// Removal happens on the update after the timer reaches zero. Because movement is
			// applied first, that last update still moves the sprite.
			if (_deathTimer <= 0)
			{
				RemoveSelf();
			}
			else if (_deathTimer > 0)
			{
				_deathTimer--;
			}

		} // update closing tag


		/// <summary>
		/// Maps a pop counter to bonus points. Counters 1 to 10 give the counter times 1000, and 11
		/// to 21 follow a steeper table ending at 256000. Anything above 21 stays at 256000, and
		/// anything below 1 falls to the else and gives 1000. Every result fits in the int return
		/// type.
		/// </summary>
		private int CalculateComboBonusScore (Int64 counter)
		{
			if (counter == 1)
			{
				// A single pop in this path still earns 1000, the same amount the fallback below
				// awards.
				return(1000);
			}
			else if (counter == 2 )
			{
				return(2000);
			}
			else if (counter == 3)
			{
				return(3000);
			}
			else if (counter == 4)
			{
				return (4000);
			}
			else if (counter == 5)
			{
				return(5000);
			}
			else if (counter == 6)
			{
				return(6000);
			}
			else if (counter == 7)
			{
				return(7000);
			}
			else if (counter == 8)
			{
				return(8000);
			}
			else if (counter == 9)
			{
				return(9000);
			}
			else if (counter == 10)
			{
				return(10000);
			}
			else if (counter == 11)
			{
				// From 11 on, the steps grow unevenly: 11 gives 12000, 12 gives 16000 and 15 gives
				// 32000. Each of these values has a matching b animation.
				return(12000);
			}
			else if (counter == 12)
			{
				return(16000);
			}
			else if (counter == 13)
			{
				return(20000);
			}
			else if (counter == 14)
			{
				return(25000);
			}
			else if (counter == 15)
			{
				return(32000);
			}
			else if (counter == 16)
			{
				return(40000);
			}
			else if (counter == 17)
			{
				return(50000);
			}
			else if (counter == 18)
			{
				return(64000);
			}
			else if (counter == 19)
			{
				return(128000);
			}
			else if (counter == 20)
			{
				return(150000);
			}
			else if (counter == 21)
			{
				return(256000);
			}
			else if (counter > 21)
			{
				// Counters over 21 share the result for 21, so the bonus never goes above 256000.
				return(256000);
			}
			else
			{
				System.Console.WriteLine("hey, why is there no score here. i mean there is, but it's not accounted for!");
				// This branch covers zero and negative counters, which the constructor's check has
				// already logged. In big mode this 1000 is displayed with the empty animation.
				return(1000); // awards 1,000 points for no collision gets
			}
		}


		/// <summary>
		/// Adds points to one of four global running totals chosen by player number. Player 1's
		/// total is Global.Score, with no suffix.
		/// </summary>
		private void AwardPlayerPoints(int player, Int64 score)
		{
			if (player == 1)
			{
				Global.Score += score;
			}
			else if (player == 2)
			{
				Global.Score2 += score;
			}
			else if (player == 3)
			{
				Global.Score3 += score;
			}
			else if (player == 4)
			{
				Global.Score4 += score;
			}
			else
			{
				// For any other player number the points are not added anywhere, and only this
				// message is written.
				System.Console.WriteLine("how did someone not in the game score?");
			}
		}
	}
}
