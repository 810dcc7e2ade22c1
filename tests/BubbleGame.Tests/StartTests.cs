using BubbleGame.scenes;
using Xunit;

namespace BubbleGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainShowsTheTitleScreenAndReturnOpensTheMenu()
        {
            string printed = Harness.RunMain("wait 300\ndump\npress Return\nwait 10\ndump\n");

            Assert.StartsWith("frame 0: scene TitleScreen", printed);
            Assert.Contains("scene TitleScreen\n", printed);
            Assert.Contains("Title 150 40", printed);
            Assert.Contains("frame 301: scene MenuScreen", printed);
            Assert.IsType<MenuScreen>(Global.GAME.Scene);
        }
    }
}
