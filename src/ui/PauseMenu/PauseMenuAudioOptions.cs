using Otter;
using System.Collections.Generic;

namespace BubbleGame.ui.PauseMenu
{
    /// <summary>
    /// Audio options panel of the pause menu. Its text is drawn as one PauseMenuNumbers entity per
    /// character, added to the scene alongside this entity.
    /// </summary>
    public class PauseMenuAudioOptions : Entity
    {
        /// <summary>
        /// Static, so setting it closes whichever audio panel is open. Destroy sets it back to
        /// false so the next panel does not close on its first frame.
        /// </summary>
        public static bool IsDestroy;
        private bool _one = true;

        /// <summary>
        /// Constructor. Adds the large black background graphic.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <date>
        /// Updated: 6/28/2017
        /// </date>
        public PauseMenuAudioOptions(float x, float y)
        {
            AddGraphic(Image.CreateRectangle(350, 240, Color.Black));
            // The text entities are also created on layer -10 by the WriteWord calls below.
            Layer = -10;
            Group = 100;
        }

        /// <summary>
        /// Update method. 
        /// </summary>
        /// <date>
        /// Updated: 6/28/2017
        /// </date>
        public override void Update()
        {
            base.Update();

            //Make sure the options are 
            X = Scene.CameraX + 150;
            // Recomputed every frame so the background stays at the same screen spot (150, 100)
            // while the camera moves.
            Y = Scene.CameraY + 100;

            //If we are done changing controls and then press the escape key/button, we 
            //should destroy our tool tool so we can return to our normal game.
            if (Global.PausePersonSession.Controller.Button("PPEscape").Pressed || IsDestroy)
                Destroy();


            //And finally, since this is just loop through the files many times, 
            //we can just use an illogical bit of code to keep track if it's ran 
            //once.
            if (_one)
            {
                // Cleared before writing. Without this, every frame would add another full set of
                // character entities.
                _one = false;

                //Write the main menu header. Writing is just constantly adding 8 onto x because
                //every character is 8 pixels wide.
                WriteWord(325, 150, "Audio Options: ", Color.White, 1, -10);
                WriteWord(275, 190, "Mute Sound           I I", Color.White, 1, -10);
                WriteWord(275, 210, "Mute Music           I I", Color.White, 1, -10);
                WriteWord(275, 230, "Go Back", Color.White, 1, -10);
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
        /// Updated: 6/28/2017
        /// </date>
        public void WriteWord(float x, float y, string word, Color color, float scale, int layer)
        {
            // Example: "Go Back" at x = 275 places its 7 characters at 275, 283, and so on up to
            // 323.
            int offset = 0;
            for (int i = 0; i < word.Length; i++)
            {
                Scene.Add(new PauseMenuNumbers(x + offset, y, word[i].ToString(), color, scale, layer));
                offset += 8;
            }
        }

        /// <summary>
        /// Destroys this object and then destroys every PauseMenuNumber object
        /// that exists.
        /// </summary>
        /// <date>
        /// Updated: 6/28/2017
        /// </date>
        public void Destroy()
        {
            // Removes every PauseMenuNumbers in the scene, not only the ones this panel added.
            IEnumerable<PauseMenuNumbers> test = Scene.GetEntities<PauseMenuNumbers>();
            foreach (PauseMenuNumbers get in test)
                get.RemoveSelf();
            // Reset before removal; otherwise the static flag would close the next panel at once.
            IsDestroy = false;
            RemoveSelf();
        }
    }
}
