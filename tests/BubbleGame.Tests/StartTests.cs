/*
 * Runs the game's Main through Harness with a newline-separated script of commands, then checks
 * the printed trace of frame numbers and scene names. One test presses Return on the title screen
 * and expects the menu. The other leaves the game idle and expects the title screen, the four
 * leaderboards in order, and then the title screen again.
 */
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
            // The dump after wait 300 shows the title screen, so this line shows the menu appeared
            // only after Return was pressed.
            Assert.Contains("frame 301: scene MenuScreen", printed);
            Assert.IsType<MenuScreen>(Global.GAME.Scene);
        }

        [Fact]
        public void LeftIdleTheTitleShowsTheFourBoardsThenComesBack()
        {
            string printed = Harness.RunMain("wait 23000\n");

            int title = printed.IndexOf("scene TitleScreen");
            int one = printed.IndexOf("scene OnePlayerLeaderboards");
            int two = printed.IndexOf("scene TwoPlayerLeaderboards");
            int three = printed.IndexOf("scene ThreePlayerLeaderboards");
            int four = printed.IndexOf("scene FourPlayerLeaderboards");
            // IndexOf gives -1 for a scene never printed, so a missing board breaks this ordering
            // too; the trace is passed as the failure message.
            Assert.True(title < one && one < two && two < three && three < four, printed);
            Assert.Contains("scene TitleScreen", printed.Substring(four));
        }
    }
}
