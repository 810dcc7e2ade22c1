/*
 * Draws a black box that stays at a fixed offset from the camera and flashes "NICE 1UP!" in new
 * random colours every ten frames. On its first redraw it gives one extra life to each active
 * player. Each redraw removes the letter entities overlapping the box, then adds a fresh set of
 * letters through WriteWord.
 */
using Otter;
using System;

namespace BubbleGame.entities.extend {
    class ExtendCongratsBox : Entity {
        private bool _onlyOneLife;
        private const int COLORCHANGERMAX = 10;
        private int colorChangerTimer;
        private readonly float _baseX;
        private readonly float _baseY;

        private readonly int startX = 305;
        private readonly int startY = 233;
        /// <summary>
        /// The letter spacing reuses the timer constant, so the letters start 10 pixels apart.
        /// </summary>
        private readonly int _letterSpacing = COLORCHANGERMAX;

        public ExtendCongratsBox(float x, float y, int sizeX, int sizeY) : base() {
            X = x;
            Y = y;
            _baseX = x;
            _baseY = y;

            SetHitbox(sizeX, sizeY, Global.Type.EXTENDCONGRATSBOX);

            AddGraphic(Image.CreateRectangle(sizeX, sizeY, Color.Black));

            Layer = 0;
        }

        public override void Update() {
            base.Update();
            X = Scene.CameraX + _baseX;
            Y = Scene.CameraY + _baseY;

            // The first Update redraws at once because the timer starts at 0. The timer is then
            // reset to 10 and counted down, including in the same frame, so the next redraw comes
            // ten frames later.
            if (colorChangerTimer <= 0) {
                colorChangerTimer = COLORCHANGERMAX;
                // This clears Numbers entities that overlap this hitbox before new ones are added,
                // so repeated redraws do not stack.
                foreach(Collider numberToRemove in Collider.CollideList(X, Y, (int)Global.Type.NUMBERS)) {
                    if (numberToRemove != null) {
                        ((BubbleGame.ui.Numbers)numberToRemove.Entity).RemoveSelf();
                    }
                }

                WriteWord(startX, startY, "N", Color.Random, 1, -10);
                WriteWord(startX + _letterSpacing, startY, "I", Color.Random, 1, -10);
                WriteWord(startX + _letterSpacing * 2, startY, "C", Color.Random, 1, -10);
                WriteWord(startX + _letterSpacing * 3, startY, "E", Color.Random, 1, -10);
                // The multiplier skips 4, which leaves a one-letter gap between "NICE" and "1UP!".
                WriteWord(startX + _letterSpacing * 5, startY, "1", Color.Random, 1, -10);
                WriteWord(startX + _letterSpacing * 6, startY, "U", Color.Random, 1, -10);
                WriteWord(startX + _letterSpacing * 7, startY, "P", Color.Random, 1, -10);
                WriteWord(startX + _letterSpacing * 8, startY, "!", Color.Random, 1, -10);

                // The flag limits the life award to a single redraw. A NumberOfPlayers value
                // outside 1 to 4 awards nothing and leaves the flag unset.
                if ((Global.NumberOfPlayers == 1) && !_onlyOneLife) {
                    _onlyOneLife = true;
                    Global.PlayerLives++;
                }
                else if ((Global.NumberOfPlayers == 2) && !_onlyOneLife) {
                    _onlyOneLife = true;
                    Global.PlayerLives++;
                    Global.Player2Lives++;
                }
                else if ((Global.NumberOfPlayers == 3) && !_onlyOneLife) {
                    _onlyOneLife = true;
                    Global.PlayerLives++;
                    Global.Player2Lives++;
                    Global.Player3Lives++;
                }
                else if ((Global.NumberOfPlayers == 4) && !_onlyOneLife) {
                    _onlyOneLife = true;
                    Global.PlayerLives++;
                    Global.Player2Lives++;
                    Global.Player3Lives++;
                    Global.Player4Lives++;
                }
            }

            if (colorChangerTimer > 0) {
                colorChangerTimer--;
            }
        }

        /// <summary>
        /// Each character becomes its own Numbers entity, placed 8 pixels to the right of the one
        /// before it. An empty word adds nothing.
        /// </summary>
        public void WriteWord(float x, float y, string word, Color color, float scale, int layer) {
            int charSize = 0;
            for (int i = 0; i < word.Length; i++) {
                Scene.Add(new BubbleGame.ui.Numbers(x + charSize, y, word[i].ToString(), color, scale, layer));
                charSize += 8;
            }
        }

        public void Destroy() {
            RemoveSelf();
        }

        public override void Render() {
            base.Render();
        }

    }

}
