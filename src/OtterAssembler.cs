/*
 * Builds the input sessions for four players, a pause controller and four LBD sessions, binding
 * each named button from the session's saved data or else from the key table's default. AddSession
 * walks one key table, reads one joystick index from the entry whose name ends in
 * "JoystickNumber", and turns each text binding into a keyboard key, a mouse button or a pad
 * control. It then exports the resolved bindings, so defaults are written out as saved values.
 * PadButton maps a numeric code onto one of four ControllerXbox360 objects held in Global,
 * creating each one only on first use.
 */
using System.Collections.Generic;
using System.Linq;
using BubbleGame.entities.Controllers;
using Otter;

namespace BubbleGame
{
    static class OtterAssembler
    {
        public static void InitializeBasicControlSetup()
        {
            new Controllers();
            Global.PlayerSession = AddSession("Player1", Controllers.PlayerOneKeys);
            Global.Player2Session = AddSession("Player2", Controllers.PlayerTwoKeys);
            Global.Player3Session = AddSession("Player3", Controllers.PlayerThreeKeys);
            Global.Player4Session = AddSession("Player4", Controllers.PlayerFourKeys);
            Global.PausePersonSession = AddSession("PausePerson", Controllers.PausePersonKeys);
            // The LBD sessions get empty key tables, so they import and export their data but get
            // no buttons.
            Global.LBD1 = AddSession("LBD1", new Dictionary<string, string>());
            Global.LBD2 = AddSession("LBD2", new Dictionary<string, string>());
            Global.LBD3 = AddSession("LBD3", new Dictionary<string, string>());
            Global.LBD4 = AddSession("LBD4", new Dictionary<string, string>());
        }

        // adds the session, loads its data, binds each button to its saved key or else its default
        // (a pad's button or axis on the session's saved joystick) and writes the bound values out
        private static Session AddSession(string name, Dictionary<string, string> keys)
        {
            Session session = Global.GAME.AddSession(name);
            session.Data.Import("", true);
            // Only the first key ending in "JoystickNumber" counts. A table without one uses
            // joystick 0, and every "Joy" binding in the table uses this single index.
            string joystickKey = keys.Keys.FirstOrDefault(key => key.EndsWith("JoystickNumber"));
            int joystick = joystickKey == null ? 0 : int.Parse(session.Data.GetStringOrDefault(joystickKey, keys[joystickKey]));
            foreach (KeyValuePair<string, string> key in keys)
            {
                // The saved text wins over the default. Writing it back with SetData means the
                // export below also stores defaults for buttons that had no saved value.
                string input = session.Data.GetStringOrDefault(key.Key, key.Value);
                int value = Controllers.TranslateInputKeysForInts(input);
                session.Data.SetData(key.Key, input);
                session.Controller.AddButton(key.Key);
                // An input with none of the three prefixes still gets a button, but nothing is
                // bound to it.
                if (input.StartsWith("Key."))
                {
                    session.Controller.Button(key.Key).AddKey((Key)value);
                }
                else if (input.StartsWith("MouseButton."))
                {
                    session.Controller.Button(key.Key).AddMouseButton((MouseButton)value);
                }
                else if (input.StartsWith("Joy"))
                {
                    session.Controller.Button(key.Key).AddButton(PadButton(joystick, value));
                }
            }
            session.Data.Export("");
            return session;
        }

        // the pad's button (0-15) or axis (100-115), as the pause menu binds them
        private static Button PadButton(int joystick, int value)
        {
            // Indexes 0 to 2 get their own pad, and any other index, negative ones included,
            // shares the fourth. The ??= keeps one instance per slot across all sessions.
            ControllerXbox360 pad = joystick switch
            {
                0 => Global.xBoxController ??= new ControllerXbox360(0),
                1 => Global.xBoxController2 ??= new ControllerXbox360(1),
                2 => Global.xBoxController3 ??= new ControllerXbox360(2),
                _ => Global.xBoxController4 ??= new ControllerXbox360(3),
            };
            Button[] buttons = { pad.A, pad.B, pad.X, pad.Y, pad.LB, pad.RB, pad.Back, pad.Start, pad.LeftStickClick, pad.RightStickClick,
                pad.Button10, pad.Button11, pad.Button12, pad.Button13, pad.Button14, pad.Button15 };
            Button[] axes = { pad.RSRight, pad.RSLeft, pad.RSDown, pad.RSUp, pad.LT, pad.RT, pad.LSRight, pad.LSLeft,
                pad.LSDown, pad.LSUp, pad.Vlt, pad.Vrt, pad.PovRight, pad.PovLeft, pad.PovDown, pad.PovUp };
            // Codes below 100 index the buttons array and the rest index axes after subtracting
            // 100, so 4 gives pad.LB and 103 gives pad.RSUp. Codes must lie in 0-15 or 100-115 to
            // fall inside the arrays.
            return value < 100 ? buttons[value] : axes[value - 100];
        }
    }
}
