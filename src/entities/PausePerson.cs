/*
 * Reads the pause-session controller on each update to toggle the game's paused state and to play
 * menu sounds while paused. An escape press is ignored while PauseMenuBubble reports it is
 * changing escape. Otherwise the press either pauses group 0 and the music and adds the pause menu
 * background and bubble, or resumes group 0 and the music. In both cases the shared
 * Global.IsGamePaused flag is then flipped. While paused, each direction, fire or jump press plays
 * a blip, and start plays a tone.
 */
using BubbleGame.ui.PauseMenu;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.entities
{
    class PausePerson : Entity
    {
        public static bool IsJoystickAxisActive;
        public PausePerson()
        {
            // Group 100 keeps this entity out of group 0, so PauseGroup(0) does not stop its own
            // Update and it can still read the press that unpauses.
            Group = 100;
        }

        public override void Update()
        {
            base.Update();

            Controller currentPlayerController = Global.PausePersonSession.Controller;

            //Scene Pausing
            if (!PauseMenuBubble.IsChangingEscape && currentPlayerController.Button("PPEscape").Pressed)
            {
                if (!Global.IsGamePaused)
                {
                    Scene.PauseGroup(0);
                    Global.music.Pause();
                    Scene.Add(new PauseMenuBackground(100, 100));
                    Scene.Add(new PauseMenuBubble(255, 188));
                    SoundManager.PlayRequestedSound("_open");
                }
                else
                {
                    Scene.ResumeGroup(0);
                    Global.music.Play();
                    SoundManager.PlayRequestedSound("_close");
                }
                // The flag is flipped only after the branch, so each branch sees the state from
                // before this press.
                Global.IsGamePaused = !Global.IsGamePaused;
            }

            // This reads the flag after the toggle, so the same update that pauses also plays
            // sounds for any other buttons pressed in it.
            if (Global.IsGamePaused)
            {
                //Blip and Tone sounds
                if (currentPlayerController.Button("PPUp").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip");
                }

                if (currentPlayerController.Button("PPDown").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip");
                }

                if (currentPlayerController.Button("PPLeft").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip");
                }

                if (currentPlayerController.Button("PPRight").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip");
                }

                if (currentPlayerController.Button("PPFire").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip");
                }

                if (currentPlayerController.Button("PPJump").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip");
                }

                if (currentPlayerController.Button("PPStart").Pressed)
                {
                    SoundManager.PlayRequestedSound("_tone");
                }
            }
        }
    }
}
