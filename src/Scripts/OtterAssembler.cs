using System.Collections.Generic;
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
            Global.LBD1 = AddSession("LBD1", new Dictionary<string, string>());
            Global.LBD2 = AddSession("LBD2", new Dictionary<string, string>());
            Global.LBD3 = AddSession("LBD3", new Dictionary<string, string>());
            Global.LBD4 = AddSession("LBD4", new Dictionary<string, string>());
        }

        // adds the session, loads its data and binds each button to its saved key or else its default
        private static Session AddSession(string name, Dictionary<string, string> keys)
        {
            Session session = Global.GAME.AddSession(name);
            session.Data.Import("", true);
            foreach (KeyValuePair<string, string> key in keys)
            {
                string input = session.Data.GetStringOrDefault(key.Key, key.Value);
                int value = Controllers.TranslateInputKeysForInts(input);
                session.Controller.AddButton(key.Key);
                if (input.StartsWith("Key."))
                {
                    session.Controller.Button(key.Key).AddKey((Key)value);
                }
                else if (input.StartsWith("MouseButton."))
                {
                    session.Controller.Button(key.Key).AddMouseButton((MouseButton)value);
                }
            }
            return session;
        }
    }
}
