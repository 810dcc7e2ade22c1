/*
 * Holds default input bindings for four players and a pause-menu user as static tables that map
 * action names to input strings, and turns those strings into Otter's integer input codes. The
 * constructor fills all five tables. Callers look up an action such as "P1Fire" to get a string
 * like "Key.Z", then pass that string to TranslateInputKeysForInts to get the number the input
 * layer checks. The tables are static and filled with Dictionary.Add, so building a second
 * instance in the same process throws on the first repeated key.
 */
using Otter;
using System.Collections.Generic;

namespace BubbleGame.entities.Controllers
{
	/// <summary>
	/// Instances carry no state of their own; constructing one only fills the shared static tables,
	/// and all bindings are read through the static fields.
	/// </summary>
	class Controllers
	{
		/// <summary>
		/// Each Add call uses a prefixed key that is unique within its table, so the order of these
		/// calls does not affect lookups. Running the constructor a second time throws
		/// ArgumentException from Dictionary.Add on the first key already present, such as "P1Up".
		/// </summary>
		public Controllers()
		{
			AddPlayerOneKeys();
			AddPlayerTwoKeys();
			AddPlayerThreeKeys();
			AddPlayerFourKeys();
			AddPausePersonKeys();
		}//end constructor
		/// <summary>
		/// Maps action names to input strings for player one; for example "P1Fire" maps to "Key.Z".
		/// Each value is spelled exactly as the translator's switch expects, except the
		/// joystick-number entry, which holds a plain digit string.
		/// </summary>
		public static Dictionary<string, string> PlayerOneKeys = new Dictionary<string, string>();

		public static Dictionary<string, string> PlayerTwoKeys = new Dictionary<string, string>();

		public static Dictionary<string, string> PlayerThreeKeys = new Dictionary<string, string>();

		public static Dictionary<string, string> PlayerFourKeys = new Dictionary<string, string>();

		public static Dictionary<string, string> PausePersonKeys = new Dictionary<string, string>();

		/// <summary>
		/// Matches the input string exactly and case-sensitively. Keyboard and mouse names return
		/// Otter's enum value cast to int, joystick buttons return 0 to 15, joystick axes return
		/// 100 to 115, and "Key.Any" returns 1000. Any string with no case, including null, returns
		/// -1. The number alone does not say whether it is a key, a mouse button or a joystick
		/// input; only the string's prefix tells them apart.
		/// </summary>
		public static int TranslateInputKeysForInts(string key)
		{
			switch (key)
			{
				
				// Mouse names return the MouseButton enum value cast to int, so a mouse code can
				// share a number with a keyboard or joystick code, and the caller must route by
				// the string.
				case "MouseButton.Left":
					{
						return (int)MouseButton.Left;
					}
				case "MouseButton.Right":
					{
						return (int)MouseButton.Right;
					}
				case "MouseButton.Middle":
					{
						return (int)MouseButton.Middle;
					}
				case "MouseButton.XButton1":
					{
						return (int)MouseButton.XButton1;
					}
				case "MouseButton.XButton2":
					{
						return (int)MouseButton.XButton2;
					}
				case "MouseButton.ButtonCount":
					{
						return (int)MouseButton.ButtonCount;
					}
				
				// Returns -1, the same value as the fall-through at the end, so a caller cannot
				// tell "Key.Unknown" apart from an unrecognised string.
				case "Key.Unknown":
					{
						return (int)-1;
					}
				
				// Letters, digits, modifiers, punctuation, navigation, numpad and function keys
				// all follow one pattern: the string is the enum member's name with "Key." in
				// front, and the result is that member cast to int. For example, "Key.W", player
				// one's up binding, returns (int)Key.W.
				case "Key.A":
					{
						return (int)Key.A;
					}
				case "Key.B":
					{
						return (int)Key.B;
					}
				case "Key.C":
					{
						return (int)Key.C;
					}
				case "Key.D":
					{
						return (int)Key.D;
					}
				case "Key.E":
					{
						return (int)Key.E;
					}
				case "Key.F":
					{
						return (int)Key.F;
					}
				case "Key.G":
					{
						return (int)Key.G;
					}
				case "Key.H":
					{
						return (int)Key.H;
					}
				case "Key.I":
					{
						return (int)Key.I;
					}
				case "Key.J":
					{
						return (int)Key.J;
					}
				case "Key.K":
					{
						return (int)Key.K;
					}
				case "Key.L":
					{
						return (int)Key.L;
					}
				case "Key.M":
					{
						return (int)Key.M;
					}
				case "Key.N":
					{
						return (int)Key.N;
					}
				case "Key.O":
					{
						return (int)Key.O;
					}
				case "Key.P":
					{
						return (int)Key.P;
					}
				case "Key.Q":
					{
						return (int)Key.Q;
					}
				case "Key.R":
					{
						return (int)Key.R;
					}
				case "Key.S":
					{
						return (int)Key.S;
					}
				case "Key.T":
					{
						return (int)Key.T;
					}
				case "Key.U":
					{
						return (int)Key.U;
					}
				case "Key.V":
					{
						return (int)Key.V;
					}
				case "Key.W":
					{
						return (int)Key.W;
					}
				case "Key.X":
					{
						return (int)Key.X;
					}
				case "Key.Y":
					{
						return (int)Key.Y;
					}
				case "Key.Z":
					{
						return (int)Key.Z;
					}
				case "Key.Num0":
					{
						return (int)Key.Num0;
					}
				case "Key.Num1":
					{
						return (int)Key.Num1;
					}
				case "Key.Num2":
					{
						return (int)Key.Num2;
					}
				case "Key.Num3":
					{
						return (int)Key.Num3;
					}
				case "Key.Num4":
					{
						return (int)Key.Num4;
					}
				case "Key.Num5":
					{
						return (int)Key.Num5;
					}
				case "Key.Num6":
					{
						return (int)Key.Num6;
					}
				case "Key.Num7":
					{
						return (int)Key.Num7;
					}
				case "Key.Num8":
					{
						return (int)Key.Num8;
					}
				case "Key.Num9":
					{
						return (int)Key.Num9;
					}
				case "Key.Escape":
					{
						return (int)Key.Escape;
					}
				case "Key.LControl":
					{
						return (int)Key.LControl;
					}
				case "Key.LShift":
					{
						return (int)Key.LShift;
					}
				case "Key.LAlt":
					{
						return (int)Key.LAlt;
					}
				case "Key.LSystem":
					{
						return (int)Key.LSystem;
					}
				case "Key.RControl":
					{
						return (int)Key.RControl;
					}
				case "Key.RShift":
					{
						return (int)Key.RShift;
					}
				case "Key.RAlt":
					{
						return (int)Key.RAlt;
					}
				case "Key.RSystem":
					{
						return (int)Key.RSystem;
					}
				case "Key.Menu":
					{
						return (int)Key.Menu;
					}
				case "Key.LBracket":
					{
						return (int)Key.LBracket;
					}
				case "Key.RBracket":
					{
						return (int)Key.RBracket;
					}
				case "Key.SemiColon":
					{
						return (int)Key.SemiColon;
					}
				case "Key.Comma":
					{
						return (int)Key.Comma;
					}
				case "Key.Period":
					{
						return (int)Key.Period;
					}
				case "Key.Quote":
					{
						return (int)Key.Quote;
					}
				case "Key.Slash":
					{
						return (int)Key.Slash;
					}
				case "Key.BackSlash":
					{
						return (int)Key.BackSlash;
					}
				case "Key.Tilde":
					{
						return (int)Key.Tilde;
					}
				case "Key.Equal":
					{
						return (int)Key.Equal;
					}
				case "Key.Dash":
					{
						return (int)Key.Dash;
					}
				case "Key.Space":
					{
						return (int)Key.Space;
					}
				case "Key.Return":
					{
						return (int)Key.Return;
					}
				case "Key.Back":
					{
						return (int)Key.Back;
					}
				case "Key.Tab":
					{
						return (int)Key.Tab;
					}
				case "Key.PageUp":
					{
						return (int)Key.PageUp;
					}
				case "Key.PageDown":
					{
						return (int)Key.PageDown;
					}
				case "Key.End":
					{
						return (int)Key.End;
					}
				case "Key.Home":
					{
						return (int)Key.Home;
					}
				case "Key.Insert":
					{
						return (int)Key.Insert;
					}
				case "Key.Delete":
					{
						return (int)Key.Delete;
					}
				case "Key.Add":
					{
						return (int)Key.Add;
					}
				case "Key.Subtract":
					{
						return (int)Key.Subtract;
					}
				case "Key.Multiply":
					{
						return (int)Key.Multiply;
					}
				case "Key.Divide":
					{
						return (int)Key.Divide;
					}
				case "Key.Left":
					{
						return (int)Key.Left;
					}
				case "Key.Right":
					{
						return (int)Key.Right;
					}
				case "Key.Up":
					{
						return (int)Key.Up;
					}
				case "Key.Down":
					{
						return (int)Key.Down;
					}
				case "Key.Numpad0":
					{
						return (int)Key.Numpad0;
					}
				case "Key.Numpad1":
					{
						return (int)Key.Numpad1;
					}
				case "Key.Numpad2":
					{
						return (int)Key.Numpad2;
					}
				case "Key.Numpad3":
					{
						return (int)Key.Numpad3;
					}
				case "Key.Numpad4":
					{
						return (int)Key.Numpad4;
					}
				case "Key.Numpad5":
					{
						return (int)Key.Numpad5;
					}
				case "Key.Numpad6":
					{
						return (int)Key.Numpad6;
					}
				case "Key.Numpad7":
					{
						return (int)Key.Numpad7;
					}
				case "Key.Numpad8":
					{
						return (int)Key.Numpad8;
					}
				case "Key.Numpad9":
					{
						return (int)Key.Numpad9;
					}
				case "Key.F1":
					{
						return (int)Key.F1;
					}
				case "Key.F2":
					{
						return (int)Key.F2;
					}
				case "Key.F3":
					{
						return (int)Key.F3;
					}
				case "Key.F4":
					{
						return (int)Key.F4;
					}
				case "Key.F5":
					{
						return (int)Key.F5;
					}
				case "Key.F6":
					{
						return (int)Key.F6;
					}
				case "Key.F7":
					{
						return (int)Key.F7;
					}
				case "Key.F8":
					{
						return (int)Key.F8;
					}
				case "Key.F9":
					{
						return (int)Key.F9;
					}
				case "Key.F10":
					{
						return (int)Key.F10;
					}
				case "Key.F11":
					{
						return (int)Key.F11;
					}
				case "Key.F12":
					{
						return (int)Key.F12;
					}
				// "Key.F13" has no case between F12 and F14, so it falls through and returns -1.
				case "Key.F14":
					{
						return (int)Key.F14;
					}
				case "Key.F15":
					{
						return (int)Key.F15;
					}
				case "Key.Pause":
					{
						return (int)Key.Pause;
					}
				case "Key.KeyCount":
					{
						return (int)Key.KeyCount;
					}
				// Joystick buttons use fixed numbers rather than an enum. A through RSC take 0 to
				// 9 in the order listed, and JoyButton10 to JoyButton15 take their own number, so
				// "JoyButtonStart" returns 7.
				case "JoyButtonA":
					{
						return (int)0;
					}
				case "JoyButtonB":
					{
						return (int)1;
					}
				case "JoyButtonX":
					{
						return (int)2;
					}
				case "JoyButtonY":
					{
						return (int)3;
					}
				case "JoyButtonLB":
					{
						return (int)4;
					}
				case "JoyButtonRB":
					{
						return (int)5;
					}
				case "JoyButtonBack":
					{
						return (int)6;
					}
				case "JoyButtonStart":
					{
						return (int)7;
					}
				case "JoyButtonLSC":
					{
						return (int)8;
					}
				case "JoyButtonRSC":
					{
						return (int)9;
					}
				case "JoyButton10":
					{
						return (int)10;
					}
				case "JoyButton11":
					{
						return (int)11;
					}
				case "JoyButton12":
					{
						return (int)12;
					}
				case "JoyButton13":
					{
						return (int)13;
					}
				case "JoyButton14":
					{
						return (int)14;
					}
				case "JoyButton15":
					{
						return (int)15;
					}
				// Axes are offset by 100 so they stay clear of the button numbers 0 to 15;
				// "JoyAxis3" returns 100 + 3 = 103.
				case "JoyAxis0":
					{
						return (int)100;
					}
				case "JoyAxis1":
					{
						return (int)101;
					}
				case "JoyAxis2":
					{
						return (int)102;
					}
				case "JoyAxis3":
					{
						return (int)103;
					}
				case "JoyAxis4":
					{
						return (int)104;
					}
				case "JoyAxis5":
					{
						return (int)105;
					}
				case "JoyAxis6":
					{
						return (int)106;
					}
				case "JoyAxis7":
					{
						return (int)107;
					}
				case "JoyAxis8":
					{
						return (int)108;
					}
				case "JoyAxis9":
					{
						return (int)109;
					}
				case "JoyAxis10":
					{
						return (int)110;
					}
				case "JoyAxis11":
					{
						return (int)111;
					}
				case "JoyAxis12":
					{
						return (int)112;
					}
				case "JoyAxis13":
					{
						return (int)113;
					}
				case "JoyAxis14":
					{
						return (int)114;
					}
				case "JoyAxis15":
					{
						return (int)115;
					}
				// Returns 1000, which lies above the 100 to 115 axis range.
				case "Key.Any":
					{
						return (int)1000;
					}
			}//end switch
			
			// Unknown or misspelled strings end up here; for example, a lower-case "key.w" matches
			// no case and returns -1.
			return (int)-1; //Key.Unknown;
		} //end method
		/// <summary>
		/// Player one's defaults are WASD to move, Z to fire, X to jump, Return to start, M to
		/// mute, R and Q for the two testing actions, Escape, and joystick 0. The "P1" prefix keeps
		/// these names distinct from the other tables' names.
		/// </summary>
		public static void AddPlayerOneKeys()
		{
			PlayerOneKeys.Add("P1Up", "Key.W"); // W Key
			PlayerOneKeys.Add("P1Down", "Key.S"); // S Key
			PlayerOneKeys.Add("P1Left", "Key.A"); // A Key
			PlayerOneKeys.Add("P1Right", "Key.D"); // D Key
			PlayerOneKeys.Add("P1Fire", "Key.Z");  // Z Key
			PlayerOneKeys.Add("P1Jump", "Key.X"); // X Key
			PlayerOneKeys.Add("P1Start", "Key.Return"); // Return Key
			PlayerOneKeys.Add("P1Mute", "Key.M"); // M Key
			PlayerOneKeys.Add("P1Testing", "Key.R");	//R
			PlayerOneKeys.Add("P1Testing2", "Key.Q");	//Q
			PlayerOneKeys.Add("P1Escape", "Key.Escape"); // Escape Key
			// If this value were passed to TranslateInputKeysForInts, "0" would match no case and
			// return -1, so this entry has to be parsed as a number instead.
			PlayerOneKeys.Add("P1JoystickNumber", "0"); // first joystick/gamepad
		}//end method AddPlayerOneKeys
		/// <summary>
		/// Player two uses the numeric keypad: 5 for up, 2 for down, 1 for left and 3 for right,
		/// with keypad minus and asterisk to fire and jump, and joystick 1. The table holds only
		/// movement, fire, jump and joystick entries, with no start, mute or escape names.
		/// </summary>
		public static void AddPlayerTwoKeys()
		{
			PlayerTwoKeys.Add("P2Up", "Key.Numpad5"); // Numpad5 key
			PlayerTwoKeys.Add("P2Down", "Key.Numpad2"); // Numpad2 key
			PlayerTwoKeys.Add("P2Left", "Key.Numpad1"); // Numpad1 key
			PlayerTwoKeys.Add("P2Right", "Key.Numpad3"); // Numpad3 key
			PlayerTwoKeys.Add("P2Fire", "Key.Subtract");  // Subtract Key
			PlayerTwoKeys.Add("P2Jump", "Key.Multiply"); // Multiply Key
			PlayerTwoKeys.Add("P2JoystickNumber", "1"); // second joystick/gamepad
		}//end method AddPlayerTwoKeys
		/// <summary>
		/// Player three uses the arrow keys, slash to fire and right shift to jump, with joystick
		/// 2.
		/// </summary>
		public static void AddPlayerThreeKeys()
		{
			PlayerThreeKeys.Add("P3Up", "Key.Up"); // Up arrow key
			PlayerThreeKeys.Add("P3Down", "Key.Down"); // Down arrow key
			PlayerThreeKeys.Add("P3Left", "Key.Left"); // Left arrow key
			PlayerThreeKeys.Add("P3Right", "Key.Right"); // right arrow key
			PlayerThreeKeys.Add("P3Fire", "Key.Slash");  // Forwardslash (slash) Key
			PlayerThreeKeys.Add("P3Jump", "Key.RShift"); // RightShift Key
			PlayerThreeKeys.Add("P3JoystickNumber", "2"); // Third Joystick/Gamepad
		}//end method AddPlayerThreeKeys
		/// <summary>
		/// Player four moves with G, V, B and N laid out as an inverted T, fires with comma and
		/// jumps with period, with joystick 3.
		/// </summary>
		public static void AddPlayerFourKeys()
		{
			PlayerFourKeys.Add("P4Up", "Key.G"); // G key
			PlayerFourKeys.Add("P4Down", "Key.B"); // B Key
			PlayerFourKeys.Add("P4Left", "Key.V"); // V key
			PlayerFourKeys.Add("P4Right", "Key.N"); // N Key
			PlayerFourKeys.Add("P4Fire", "Key.Comma");  // comma Key
			PlayerFourKeys.Add("P4Jump", "Key.Period"); // Period key
			PlayerFourKeys.Add("P4JoystickNumber", "3"); // Fourth Joystick/Gamepad
		}//end method AddPlayerFourKeys
		/// <summary>
		/// Uses the same keys and joystick as player one under "PP" names. Because this is a
		/// separate dictionary, the shared key strings cause no duplicate-key conflict.
		/// </summary>
		public static void AddPausePersonKeys()
		{
			PausePersonKeys.Add("PPUp", "Key.W"); // W Key
			PausePersonKeys.Add("PPDown", "Key.S"); // S Key
			PausePersonKeys.Add("PPLeft", "Key.A"); // A Key
			PausePersonKeys.Add("PPRight", "Key.D"); // D Key
			PausePersonKeys.Add("PPFire", "Key.Z");  // Z Key
			PausePersonKeys.Add("PPJump", "Key.X"); // X Key
			PausePersonKeys.Add("PPStart", "Key.Return"); // Return Key
			PausePersonKeys.Add("PPMute", "Key.M"); // M Key
			PausePersonKeys.Add("PPTesting", "Key.R");	//R
			PausePersonKeys.Add("PPTesting2", "Key.Q");	//Q
			PausePersonKeys.Add("PPEscape", "Key.Escape"); // Escape Key
			PausePersonKeys.Add("PPJoystickNumber", "0"); // first joystick/gamepad
		}//end method AddPausePersonKeys
	}//end class
}//end namespace
