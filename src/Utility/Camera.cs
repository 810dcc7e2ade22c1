/*
 * Keeps the scene camera on the player without showing space outside the map. adjustToPlayer snaps
 * the camera so the player is centred, then clamps it to the map edges. followPlayer instead
 * shifts the camera by one speed step per call whenever the player enters a margin near a screen
 * edge. Both write Scene.CameraX and CameraY directly, so whichever runs last in a frame decides
 * the view.
 */
using Otter;

namespace BubbleGame.Utility
{
    class Camera : Entity
    {
        /// <summary>
        /// Added to every edge margin in followPlayer, so a larger offset starts scrolling earlier.
        /// </summary>
        private float _cameraOffset;
        private float _cameraSpeed;

        private float newCameraX;
        private float newCameraY;

        public Camera(float cameraOffset, float cameraSpeed) : base(0,0)
        {
            this._cameraOffset = cameraOffset;
            this._cameraSpeed = cameraSpeed;
        }

        /// <summary>
        /// Adjust the cameraposition to match the players position.
        /// </summary>
        /// <param name="mapWidth">The width of the world.</param>
        /// <param name="mapHeight">The height of the world.</param>
        public void adjustToPlayer(int mapWidth, int mapHeight, float playerX, float playerY)
        {
            Scene.CenterCamera(playerX, playerY);

            // Top-left corner that centres the player; for example, a 640-wide game with the
            // player at x=100 gives -220, which the check below clamps to 0.
            newCameraX = playerX - Global.GAME.Width/2;
            newCameraY = playerY - Global.GAME.Height/2;

            //Boundary cases
            if (newCameraX < 0)
                newCameraX = 0;
            if (newCameraY < 0)
                newCameraY = 0;
            if (newCameraX > mapWidth - Global.GAME.Width)
                newCameraX = mapWidth - Global.GAME.Width;
            if (newCameraY > mapHeight - Global.GAME.Height)
                newCameraY = mapHeight - Global.GAME.Height;

            Scene.CameraX = System.Math.Abs(newCameraX);
            Scene.CameraY =System.Math.Abs(newCameraY);
        }

        /// <summary>
        /// Updates the camera to make it follow the player.
        /// </summary>
        /// <param name="mapWidth">The width of the world.</param>
        /// <param name="mapHeight">The height of the world.</param>
        public void followPlayer(int mapWidth, int mapHeight, float playerX, float playerY, float playerSpeed)
        {
            // The camera adopts the player's speed so each scroll step matches one player step.
            if(_cameraSpeed!= playerSpeed)
            {
                _cameraSpeed = playerSpeed;
            }

            // Margins shrink as speed grows, and each axis moves in at most one direction per
            // call.
            if (playerX - Scene.CameraX < 320 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraX > 0)
                    Scene.CameraX -= _cameraSpeed;
            }
            else if (Scene.CameraX + Global.GAME.Width - playerX < 200 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraX + Global.GAME.Width < mapWidth)
                    Scene.CameraX += _cameraSpeed;
            }
            
            // Vertical following mirrors the horizontal logic, using its own margin constants.
            if (playerY - 180 - Scene.CameraY < 10 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraY > 0)
                    Scene.CameraY -= _cameraSpeed;
            }
            else if (Scene.CameraY + Global.GAME.Height - playerY < 90 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraY + Global.GAME.Height < mapHeight)
                   Scene.CameraY += _cameraSpeed;
            }
        }
    }
}
