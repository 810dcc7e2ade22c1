/*
 * Entry point: creates the game sized Global.MW by Global.MH, sets up controls and a sound
 * manager, then starts on the title screen.
 */
using BubbleGame.scenes;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame
{
    internal partial class Program
    {
        private static void Main (string[] args)
        {
            Global.GAME = new Game("BubbleGame", Global.MW, Global.MH);
            OtterAssembler.InitializeBasicControlSetup();
            new SoundManager();
            Global.GAME.Start(new TitleScreen());
        }
    }
}
