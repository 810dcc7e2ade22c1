using Otter;
using System.Collections.Generic;

namespace BubbleGame.ui.PauseMenu
{
    /// <summary>
    /// Popup asking the player to press the new key for _keyBeingChanged. The border colour matches
    /// that player's column in the controls panel.
    /// </summary>
    class PressKeyMessage : Entity
    {
        private int _player;
        public static bool IsDestroy;
        private bool _one = true;
        private string _keyBeingChanged = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="player"></param>
        /// <param name="keyBeingChanged"></param>
        /// <date>
        /// Updated: 6/29/2017
        /// </date>
        public PressKeyMessage(int player, string keyBeingChanged)
        {
            this._player = player;
            this._keyBeingChanged = keyBeingChanged;
            // The coloured rectangle is added first and the black one after it, so the black
            // covers all but a 2-pixel margin. A player outside 1 to 4 gets no border at all.
            if (player == 1)
                AddGraphic(Image.CreateRectangle(402, 242, Color.Green));
            else if (player == 2)
                AddGraphic(Image.CreateRectangle(402, 242, Color.Cyan));
            else if (player == 3)
                AddGraphic(Image.CreateRectangle(402, 242, Color.Magenta));
            else if (player == 4)
                AddGraphic(Image.CreateRectangle(402, 242, Color.Orange));
            AddGraphic(Image.CreateRectangle(400, 240, Color.Black));
            Layer = -10;
            Group = 100;
        }

        /// <summary>
        /// Update method.
        /// </summary>
        /// <date>
        /// Updated: 6/29/2017
        /// </date>
        public override void Update()
        {
            base.Update();

            //Make sure the message box follows the camera.
            X = Scene.CameraX + 150;
            Y = Scene.CameraY + 100;

            //If not changing escape button and pressing escape, destroy this object.
            if (!PauseMenuBubble.IsChangingEscape)
            {
                if (Global.PausePersonSession.Controller.Button("PPEscape").Pressed || IsDestroy)
                    Destroy();
            }

            //This just writes onto the screen once.
            if (_one)
            {
                _one = false;
                // 25 characters at 8 pixels each span 200 pixels, from x = 250 to 450.
                WriteWord(250, 200, "Press any Key or Button: ", Color.White, 1, -10);
                // For a player outside 1 to 4, the name of the key is not written.
                if (_player == 1)
                {
                    WriteWord(300, 150, _keyBeingChanged, Color.Green, 1, -10);
                }
                else if (_player == 2)
                {
                    WriteWord(300, 150, _keyBeingChanged, Color.Cyan, 1, -10);
                }
                else if (_player == 3)
                {
                    WriteWord(300, 150, _keyBeingChanged, Color.Magenta, 1, -10);
                }
                else if (_player == 4)
                {
                    WriteWord(300, 150, _keyBeingChanged, Color.Orange, 1, -10);
                }
            }
        }

        /// <summary>
        /// Method to write a word individually as we keep moving on
        /// the x for every number we write.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="word"></param>
        /// <param name="color"></param>
        /// <param name="scale"></param>
        /// <param name="layer"></param>
        /// <date>
        /// Updated: 6/29/2017
        /// </date>
        public void WriteWord(float x, float y, string word, Color color, float scale, int layer)
        {
            int offset = 0;
            for (int i = 0; i < word.Length; i++)
            {
                // Characters are PressKeyNumbers, the type that Destroy below collects, so the
                // popup's text goes when the popup does.
                Scene.Add(new PressKeyNumbers(x + offset, y, word[i].ToString(), color, scale, layer));
                offset += 8;
            }
        }

        /// <summary>
        /// Destroys this object and then destroys every PressKeyNumbers object
        /// that exists.
        /// </summary>
        /// <date>
        /// Updated: 6/29/2017
        /// </date>
        public void Destroy()
        {
            IEnumerable<PressKeyNumbers> test = Scene.GetEntities<PressKeyNumbers>();
            foreach (PressKeyNumbers get in test)
                get.RemoveSelf();
            // The static flag is cleared first; left set, it would close the next popup as soon as
            // that popup updates.
            IsDestroy = false;
            RemoveSelf();
        }
    }
}
