/*
 * Draws one 16 by 16 tile, frame 53 of the NES bubbles sheet. On each update it pins the tile to a
 * spot relative to the camera, so it holds still on screen while the view scrolls. The spot comes
 * from Global.NumberOfPlayers and from which player flag was passed. It is either a side slot at
 * the left or right edge or, with three or four players, a lower row for the middle players.
 * Destroy removes the entity from its scene.
 */
using Otter;

namespace BubbleGame.ui.ExtendScores
{
    class DDisplay : Entity
    {
        Spritemap<string> _spriteMap;

        bool _isPlayerOne;
        bool _isPlayerTwo;
        bool _isPlayerThree;
        bool _isPlayerFour;

        /// <summary>
        /// Stacking offset shared with the other letter displays (E 48, N 64, D 80), so the letters
        /// sit 16 pixels apart. Side slots add it to Y, giving CameraY + 420 here, and lower-row
        /// slots add it to X.
        /// </summary>
        int _letterOffset = 80;

        public DDisplay(bool isPlayerOne, bool isPlayerTwo, bool isPlayerThree, bool isPlayerFour)
        {
            _isPlayerOne = isPlayerOne;
            _isPlayerTwo = isPlayerTwo;
            _isPlayerThree = isPlayerThree;
            _isPlayerFour = isPlayerFour;

            SetHitbox(16, 16, new int[] { (int)Global.Type.DDISPLAY });

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("d", new int[] { 53 }, 1, 1);
            Graphic = _spriteMap;

            _spriteMap.Play("d", true);
        }

        public override void Update()
        {
            base.Update();

            // Each block sets X and Y only for a true flag, so with several flags set the last
            // matching block wins. A player count outside 1 to 4 leaves the position unchanged.
            if (Global.NumberOfPlayers == 1)
            {
                if (_isPlayerOne == true)
                {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            if (Global.NumberOfPlayers == 2)
            {
                if (_isPlayerOne == true)
                {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo == true)
                {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            if (Global.NumberOfPlayers == 3)
            {
                if (_isPlayerOne == true)
                {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo == true)
                {
                    // Lower-row slot for player two with three or four players: X = CameraX + 144
                    // + 80 = 224, Y = CameraY + 464.
                    X = Scene.CameraX + 144 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree == true)
                {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }

            if (Global.NumberOfPlayers == 4)
            {
                if (_isPlayerOne == true)
                {
                    X = Scene.CameraX + 0;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }

                if (_isPlayerTwo == true)
                {
                    X = Scene.CameraX + 144 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerThree == true)
                {
                    // Player three's lower-row slot with four players: X = CameraX + 368 + 80 =
                    // 448.
                    X = Scene.CameraX + 368 + _letterOffset;
                    Y = Scene.CameraY + 464;
                }

                if (_isPlayerFour == true)
                {
                    X = Scene.CameraX + 704;
                    Y = Scene.CameraY + 340 + _letterOffset;
                }
            }
        }


        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
