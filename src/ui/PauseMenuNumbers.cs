/*
 * Draws one character of bitmap text as an Otter entity, using a sheet of 10×10 cells where each
 * cell is registered as a one-frame animation named after its frame index. The character is kept
 * as a string in the public field c, which callers can reassign at any time. Every Update matches
 * c against a fixed table and plays the matching frame. The constructor registers the frames
 * through addSprites before its first Play and starts on frame 12, the same frame used for an
 * empty string or a space.
 */
using Otter;

namespace BubbleGame.ui {
public class PauseMenuNumbers : Entity {

	/// <summary>
	/// Keyed by string; the keys are the decimal frame indices added in addSprites, so Play("13")
	/// shows cell 13 of the sheet.
	/// </summary>
	Spritemap<string> sprite;

	float x_;

	/// <summary>
	/// Character to show. Single characters are matched as written, and a few words such as "cc",
	/// "backslash" and "quote" are accepted as keys too; a value the table in Update does not list
	/// leaves the last chosen frame playing.
	/// </summary>
	public string c = "";

	public PauseMenuNumbers(float x, float y, string charToDisplay, Color color, float scale = 1f, int layer = 1) {

		X = x;
		Y = y;

		c = charToDisplay;

		x_ = x;

		SetHitbox(16, 16, (int)Global.Type.PAUSEMENUNUMBERS);

		sprite = new Spritemap<string>("assets/gfx/ui/WhiteNumbers.png", 10, 10);
		// The animations are registered here, before the Play call below names one of them.
		addSprites();

		sprite.Play("12", true);

		// Tint and scale come straight from the constructor arguments.
		sprite.Color = new Color(color);
		sprite.Scale = scale;

		Graphic = sprite;

		Layer = layer;
		Group = 100;

	}

	/// <summary>
	/// Re-selects the frame from c on every update, so assigning a new character to c takes effect
	/// on the next frame with no other call. The checks are separate ifs, but the keys are
	/// distinct, so at most one of them matches.
	/// </summary>
	public override void Update() {

		base.Update();

		// Empty string and space both show frame 12, the frame the constructor starts on, so a
		// blank cell looks the same before and after its first update.
		if (c == "") {
			sprite.Play("12", true);
		}
		if (c == " ") {
			sprite.Play("12", true);
		}

		if (c == "0") {
			sprite.Play("0", true);
		}
		if (c == "1") {
			sprite.Play("1", true);
		}
		if (c == "2") {
			sprite.Play("2", true);
		}
		if (c == "3") {
			sprite.Play("3", true);
		}
		if (c == "4") {
			sprite.Play("4", true);
		}
		if (c == "5") {
			sprite.Play("5", true);
		}
		if (c == "6") {
			sprite.Play("6", true);
		}
		if (c == "7") {
			sprite.Play("7", true);
		}
		if (c == "8") {
			sprite.Play("8", true);
		}
		if (c == "9") {
			sprite.Play("9", true);
		}
		// Two keys share frame 10: the word "cc" and "&".
		if (c == "cc") {
			sprite.Play("10", true);
		}
		if (c == "&") {
			sprite.Play("10", true);
		}
		if (c == "!") {
			sprite.Play("11", true);
		}

		// Letters are case-insensitive: each lower- and upper-case pair plays the same frame, from
		// 13 for a up to 38 for z.
		if (c == "a") {
			sprite.Play("13", true);
		}
		if (c == "A") {
			sprite.Play("13", true);
		}
		if (c == "b") {
			sprite.Play("14", true);
		}
		if (c == "B") {
			sprite.Play("14", true);
		}
		if (c == "c") {
			sprite.Play("15", true);
		}
		if (c == "C") {
			sprite.Play("15", true);
		}
		if (c == "d") {
			sprite.Play("16", true);
		}
		if (c == "D") {
			sprite.Play("16", true);
		}
		if (c == "e") {
			sprite.Play("17", true);
		}
		if (c == "E") {
			sprite.Play("17", true);
		}
		if (c == "f") {
			sprite.Play("18", true);
		}
		if (c == "F") {
			sprite.Play("18", true);
		}
		if (c == "g") {
			sprite.Play("19", true);
		}
		if (c == "G") {
			sprite.Play("19", true);
		}
		if (c == "h") {
			sprite.Play("20", true);
		}
		if (c == "H") {
			sprite.Play("20", true);
		}
		if (c == "i") {
			sprite.Play("21", true);
		}
		if (c == "I") {
			sprite.Play("21", true);
		}
		if (c == "j") {
			sprite.Play("22", true);
		}
		if (c == "J") {
			sprite.Play("22", true);
		}
		if (c == "k") {
			sprite.Play("23", true);
		}
		if (c == "K") {
			sprite.Play("23", true);
		}
		if (c == "l") {
			sprite.Play("24", true);
		}
		if (c == "L") {
			sprite.Play("24", true);
		}
		if (c == "m") {
			sprite.Play("25", true);
		}
		if (c == "M") {
			sprite.Play("25", true);
		}
		if (c == "n") {
			sprite.Play("26", true);
		}
		if (c == "N") {
			sprite.Play("26", true);
		}
		if (c == "o") {
			sprite.Play("27", true);
		}
		if (c == "O") {
			sprite.Play("27", true);
		}
		if (c == "p") {
			sprite.Play("28", true);
		}
		if (c == "P") {
			sprite.Play("28", true);
		}
		if (c == "q") {
			sprite.Play("29", true);
		}
		if (c == "Q") {
			sprite.Play("29", true);
		}
		if (c == "r") {
			sprite.Play("30", true);
		}
		if (c == "R") {
			sprite.Play("30", true);
		}
		if (c == "s") {
			sprite.Play("31", true);
		}
		if (c == "S") {
			sprite.Play("31", true);
		}
		if (c == "t") {
			sprite.Play("32", true);
		}
		if (c == "T") {
			sprite.Play("32", true);
		}
		if (c == "u") {
			sprite.Play("33", true);
		}
		if (c == "U") {
			sprite.Play("33", true);
		}
		if (c == "v") {
			sprite.Play("34", true);
		}
		if (c == "V") {
			sprite.Play("34", true);
		}
		if (c == "w") {
			sprite.Play("35", true);
		}
		if (c == "W") {
			sprite.Play("35", true);
		}
		if (c == "x") {
			sprite.Play("36", true);
		}
		if (c == "X") {
			sprite.Play("36", true);
		}
		if (c == "y") {
			sprite.Play("37", true);
		}
		if (c == "Y") {
			sprite.Play("37", true);
		}
		if (c == "z") {
			sprite.Play("38", true);
		}
		if (c == "Z") {
			sprite.Play("38", true);
		}

		// Punctuation runs from frame 39 to 51; as with frame 10, two pairs of keys share a frame:
		// "backslash" and "%" on 46, and "quote" and "`" on 50.
		if (c == ".") {
			sprite.Play("39", true);
		}
		if (c == ",") {
			sprite.Play("40", true);
		}
		if (c == ":") {
			sprite.Play("41", true);
		}
		if (c == ";") {
			sprite.Play("42", true);
		}
		if (c == ">") {
			sprite.Play("43", true);
		}
		if (c == "<") {
			sprite.Play("44", true);
		}
		if (c == "/") {
			sprite.Play("45", true);
		}
		if (c == "backslash") {
			sprite.Play("46", true);
		}
		if (c == "%") {
			sprite.Play("46", true);
		}
		if (c == "-") {
			sprite.Play("47", true);
		}
		if (c == "=") {
			sprite.Play("48", true);
		}
		if (c == "'") {
			sprite.Play("49", true);
		}
		if (c == "quote") {
			sprite.Play("50", true);
		}
		if (c == "`") {
			sprite.Play("50", true);
		}
		if (c == "?") {
			sprite.Play("51", true);
		}

	}

	/// <summary>
	/// Registers frames 0 through 51, each as a one-frame animation named by its index as a string;
	/// Update uses 0–12, 13–38 and 39–51 for the three groups below.
	/// </summary>
	public void addSprites() {

		// Numbers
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

		// Letters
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

		// Other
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
	/// Only removes this entity from its scene.
	/// </summary>
	public void Destroy() {

		RemoveSelf();

	}



}

}
