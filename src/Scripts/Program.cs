using BubbleGame.Scenes;

using Otter;

namespace BubbleGame
{
    internal partial class Program
    {
        private static Core _game;

        private static void Main (string[] args)
        {
            _game = new Core(1280, 720, "OtterBubble");
            OtterAssembler.InitializeBasicControlSetup();

            var sm = new SceneManager();
            sm.Add("Intro", new Intro());
            sm.Add("Gameplay", new TestScene());
            sm.Add("menu", new MainMenu());
            sm.Add("transition", new TransitionScene());
            _game.World = sm;
            _game.Run();
        }
    }
}
