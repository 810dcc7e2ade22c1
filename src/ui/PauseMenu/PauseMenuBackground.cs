/*
 * Draws a black 350 by 240 pause panel that follows the camera and spells out the menu as one
 * PauseMenuNumbers entity per character, added on the first Update. The PPEscape button or the
 * static IsDestroy flag closes the panel and its letters together, except while
 * PauseMenuBubble.IsChangingEscape is set.
 */
using Otter;

namespace BubbleGame.ui.PauseMenu
{
    public class PauseMenuBackground : Entity
    {
        public PauseMenuBackground(float x, float y) 
            : base(0, 0, null, null, "")
        {
            AddGraphic(Otter.Image.CreateRectangle(350, 240, Otter.Color.Black));
            Layer = -10;
            Group = 100;
        }

        bool _one = true;
        public static bool IsDestroy = false;
        public override void Update()
        {
            base.Update();
            // Repositioned every frame so the panel keeps a fixed offset from the camera.
            X = Scene.CameraX + 150;
            Y = Scene.CameraY + 100;

            if (!PauseMenuBubble.IsChangingEscape)
            {
                if (Global.PausePersonSession.Controller.Button("PPEscape").Pressed || IsDestroy)
                {
                    Destroy();
                }
            }
            if (_one)
            {
                _one = false;
                WriteWord(325, 150, "Options: ", Color.White, 1, -10);
                WriteWord(275, 190, "Audio", Color.White, 1, -10);
                WriteWord(275, 210, "Controls", Color.White, 1, -10);
                WriteWord(275, 230, "Return To Game", Color.White, 1, -10);
                WriteWord(275, 250, "Shut this game down", Color.White, 1, -10);
                

            }
            
        }

        public void WriteWord(float x, float y, string word, Color color, float scale, int layer)
        {
            // Each character advances 8 pixels, so "Audio" at x 275 puts its letters at 275, 283,
            // 291, 299 and 307.
            int plus = 0;
            for (int i = 0; i < word.Length; i++)
            {
                Scene.Add(new PauseMenuNumbers(x + plus, y, word[i].ToString(), color, scale, layer));
                plus += 8;
            }
        }
        public void Destroy()
        {
            
            foreach (PauseMenuNumbers pi in Scene.GetEntities<PauseMenuNumbers>())
            {
                pi.RemoveSelf();
            }
            
            // IsDestroy is static and shared, so it is cleared here; otherwise the next pause
            // panel would close on its first Update.
            IsDestroy = false;
            RemoveSelf();
        }
       
    }
}
