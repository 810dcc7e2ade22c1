/*
 * Shows one randomly tinted 16x16 tile from the bubble sprite sheet, drawn at a fixed offset from
 * the camera. The constructor registers one-frame animations named "48" to "56" plus a "main"
 * starting frame. On random frames, Update switches the tile to another of those named frames.
 */
using Otter;
using System;

namespace BubbleGame.entities.extend {
    class ExtendBubbleBackground : Entity {
        private Spritemap<string> _spriteMap;
        private float _x;
        private float _y;

        public ExtendBubbleBackground(float x, float y, int whatSprite = 48) : base() {
            X = x;
            Y = y;

            // The constructor position is kept separately because Update overwrites X and Y every
            // frame with the camera position plus this offset.
            _x = x;
            _y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new int[] { whatSprite }, new float[] { 1, 1 });
            _spriteMap.Add("48", new int[] { 48 }, new float[] { 1, 1 });
            _spriteMap.Add("49", new int[] { 49 }, new float[] { 1, 1 });
            _spriteMap.Add("50", new int[] { 50 }, new float[] { 1, 1 });
            _spriteMap.Add("51", new int[] { 51 }, new float[] { 1, 1 });
            _spriteMap.Add("52", new int[] { 52 }, new float[] { 1, 1 });
            _spriteMap.Add("53", new int[] { 53 }, new float[] { 1, 1 });
            _spriteMap.Add("54", new int[] { 54 }, new float[] { 1, 1 });
            _spriteMap.Add("55", new int[] { 55 }, new float[] { 1, 1 });
            _spriteMap.Add("56", new int[] { 56 }, new float[] { 1, 1 });

            Graphic = _spriteMap;
            _spriteMap.Play("main");

            _spriteMap.Color = Color.Random;

            Layer = 1;
        }

        public override void Update() {
            base.Update();
            X = Scene.CameraX + _x;
            Y = Scene.CameraY + _y;

            // A new divisor is drawn every frame, so the spacing between frame changes varies
            // instead of following a fixed period.
            int randNum = Rand.Int(8, 16);

            if (Timer % randNum == 0) {
                int whichSprite = Rand.Int(48, 56);
                // Frame 54 is registered but never picked here.
                if (whichSprite != 54) {
                    ChangeAnimTo(whichSprite.ToString());
                }
            }
        }

        public void ChangeAnimTo(string desiredAnimation) {
            // Play is only called when the name differs, so a draw that matches the current frame
            // leaves the animation running as it is.
            if (_spriteMap.CurrentAnim != desiredAnimation) {
                _spriteMap.Play(desiredAnimation);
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
