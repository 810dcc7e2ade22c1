/*
 * Shows the global score as a right-aligned row of up to fifteen digit entities. When added to a
 * scene, it creates one Numbers entity per decimal place, 8 pixels apart, with units at the right.
 * Each Update compares Global.Score with the value it last drew, and only when they differ does it
 * measure the digit count and call the matching place method. That method sets which places are in
 * use and which string index each one reads, and Update then writes one character to each used
 * place and an empty string to the rest. The place methods only set shared flags and indices, so
 * they must run before the per-place writes in the same Update.
 */
using Otter;

namespace BubbleGame.ui {
class Score : Entity {

	// Values
	public long holdingNumber = 0;

	// Visual
	public int size;
	/// <summary>
	/// Left edge of the row, replaced by the constructor argument; the vertical position stays at
	/// 5.
	/// </summary>
	int startingPositionX = 16;
	int startingPositionY = 5;

	// Places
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

	// Bools
	public bool isUnit = false;
	public bool isTens = false;
	public bool isHundreds = false;
	public bool isThousands = false;
	public bool isTenThousands = false;
	public bool isHunThousands = false;
	public bool isMillions = false;
	public bool isTenMillions = false;
	public bool isHunMillions = false;
	public bool isBillions = false;
	public bool isTenBillions = false;
	public bool isHunBillions = false;
	public bool isTrillions = false;
	public bool isTenTrillions = false;
	public bool isHunTrillions = false;

	// Other
	int unitsStart;
	int tensStart;
	int hunStart;
	int thouStart;
	int tenThouStart;
	int hunThouStart;
	int millStart;
	int tenMillStart;
	int hunMillStart;
	int billStart;
	int tenBillStart;
	int hunBillStart;
	int trillStart;
	int tenTrillStart;
	int hunTrillStart;

	/// <summary>
	/// spx shifts the whole row horizontally; the units digit ends up at spx + 112.
	/// </summary>
	public Score(int spx) {

		startingPositionX = spx;

	}

	/// <summary>
	/// Builds the fifteen place entities into Global.GAME.Scene, with x stepping down by 8 from spx
	/// + 112 for units to spx for the hundred-trillions place, all green, scale 1 and layer 1.
	/// Units and tens start as "0" and the rest as a space.
	/// </summary>
	public override void Added() {

		base.Added();

		Global.GAME.Scene.Add(place_units = new Numbers(startingPositionX + 112, startingPositionY, "0", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_tens = new Numbers(startingPositionX + 104, startingPositionY, "0", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_hundreds = new Numbers(startingPositionX + 96, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_thousands = new Numbers(startingPositionX + 88, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_tenThousands = new Numbers(startingPositionX + 80, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_hunThousands = new Numbers(startingPositionX + 72, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_millions = new Numbers(startingPositionX + 64, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_tenMillions = new Numbers(startingPositionX + 56, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_hunMillions = new Numbers(startingPositionX + 48, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_billions = new Numbers(startingPositionX + 40, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_tenBillions = new Numbers(startingPositionX + 32, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_hunBillions = new Numbers(startingPositionX + 24, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_trillions = new Numbers(startingPositionX + 16, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_tenTrillions = new Numbers(startingPositionX + 8, startingPositionY, " ", Color.Green, 1f, 1));
		Global.GAME.Scene.Add(place_hunTrillions = new Numbers(startingPositionX, startingPositionY, " ", Color.Green, 1f, 1));

	}

	/// <summary>
	/// Redraws the digits on an update only when Global.Score differs from the last drawn value.
	/// </summary>
	public override void Update() {

		base.Update();

		// For performance purposes
		if (holdingNumber != Global.Score) {
			// Determine the size of the score
			size = Global.Score.ToString().Length;
			if (size == 1) {
				Units();
			}
			if (size == 2) {
				Tens();
			}
			if (size == 3) {
				Hundreds();
			}
			if (size == 4) {
				Thousands();
			}
			if (size == 5) {
				TenThousands();
			}
			if (size == 6) {
				HunThousands();
			}
			if (size == 7) {
				Millions();
			}
			if (size == 8) {
				TenMillions();
			}
			if (size == 9) {
				HunMillions();
			}
			if (size == 10) {
				Billions();
			}
			if (size == 11) {
				TenBillions();
			}
			if (size == 12) {
				HunBillions();
			}
			if (size == 13) {
				Trillions();
			}
			if (size == 14) {
				TenTrillions();
			}
			if (size == 15) {
				HunTrillions();
			}

			// Update place values

			// Units
			if (isUnit) {
				place_units.c = Global.Score.ToString().Substring(unitsStart, 1);
			} else {
				place_units.c = "";
			}
			// Tens
			if (isTens) {
				place_tens.c = Global.Score.ToString().Substring(tensStart, 1);
			} else {
				place_tens.c = "";
			}
			// Hundreds
			if (isHundreds) {
				place_hundreds.c = Global.Score.ToString().Substring(hunStart, 1);
			} else {
				place_hundreds.c = "";
			}
			// Thousands
			if (isThousands) {
				place_thousands.c = Global.Score.ToString().Substring(thouStart, 1);
			} else {
				place_thousands.c = "";
			}
			// Ten Thousands
			if (isTenThousands) {
				place_tenThousands.c = Global.Score.ToString().Substring(tenThouStart, 1);
			} else {
				place_tenThousands.c = "";
			}
			// Hundred Thousands
			if (isHunThousands) {
				place_hunThousands.c = Global.Score.ToString().Substring(hunThouStart, 1);
			} else {
				place_hunThousands.c = "";
			}
			// Millions
			if (isMillions) {
				place_millions.c = Global.Score.ToString().Substring(millStart, 1);
			} else {
				place_millions.c = "";
			}
			// Ten Millions
			if (isTenMillions) {
				place_tenMillions.c = Global.Score.ToString().Substring(tenMillStart, 1);
			} else {
				place_tenMillions.c = "";
			}
			// Hundred Millions
			if (isHunMillions) {
				place_hunMillions.c = Global.Score.ToString().Substring(hunMillStart, 1);
			} else {
				place_hunMillions.c = "";
			}
			// Billions
			if(isBillions) {
				place_billions.c = Global.Score.ToString().Substring(billStart, 1);
			} else {
				place_billions.c = "";
			}
			// Ten Billions
			if (isTenBillions) {
				place_tenBillions.c = Global.Score.ToString().Substring(tenBillStart, 1);
			} else {
				place_tenBillions.c = "";
			}
			// Hundred Billions
			if(isHunBillions) {
				place_hunBillions.c = Global.Score.ToString().Substring(hunBillStart, 1);
			} else {
				place_hunBillions.c = "";
			}
			// Trillions
			if(isTrillions) {
				place_trillions.c = Global.Score.ToString().Substring(trillStart, 1);
			} else {
				place_trillions.c = "";
			}
			// Ten Trillions
			if (isTenTrillions) {
				place_tenTrillions.c = Global.Score.ToString().Substring(tenTrillStart, 1);
			} else {
				place_tenTrillions.c = "";
			}
			// Hundred Trillions
			if(isHunTrillions) {
				place_hunTrillions.c = Global.Score.ToString().Substring(hunTrillStart, 1);
			} else {
				place_hunTrillions.c = "";
			}

			// Set holding number
			holdingNumber = Global.Score;
		}

	}

	/// <summary>
	/// Each place method below handles one digit count. It turns on the places from units up to its
	/// own, gives the highest of them index 0 and units the last index, and turns off every place
	/// above. Units covers a one-digit score such as 7, which reads index 0.
	/// </summary>
	public void Units() {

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
	/// Two digits, such as 42: tens reads "4" at index 0 and units reads "2" at index 1.
	/// </summary>
	public void Tens() {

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

	public void Hundreds() {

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
	/// Four digits, such as 4096: thousands reads index 0 and units reads index 3.
	/// </summary>
	public void Thousands() {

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

	public void TenThousands() {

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

	public void HunThousands() {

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
	/// Seven digits, such as 1234567: millions reads index 0 and units reads index 6.
	/// </summary>
	public void Millions() {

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

	public void TenMillions() {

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

	public void HunMillions() {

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
	/// Ten digits: billions reads index 0 and units reads index 9, and the five places above are
	/// switched off.
	/// </summary>
	public void Billions() {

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

	public void TenBillions() {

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

	public void HunBillions() {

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
	/// Thirteen digits: trillions reads index 0 and units reads index 12, and only the two highest
	/// places stay off.
	/// </summary>
	public void Trillions() {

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

	public void TenTrillions() {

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
	/// Fifteen digits, the most this row has places for: every place is on, hundred trillions reads
	/// index 0 and units reads index 14, and no place is left above to turn off.
	/// </summary>
	public void HunTrillions() {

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
