using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.scenes;
using Xunit;

namespace BubbleGame.Tests
{
    public class EngineTests
    {
        [Fact]
        public void APlayerLandsOnTheFloorOfLevelOneAndTheLeftWallStopsHim()
        {
            Harness.NewGame();
            Global.LoadLevel(1, true, false, false, false, true);
            Harness.Run("wait 60\n");
            Player player = Global.GAME.Scene.GetEntity<Player>();
            Assert.Equal(464, player.Y + player.Collider.Y + player.Collider.Height);
            Assert.Equal(16, player.X);

            Harness.Run("down A\nwait 30\nup A\nwait 30\n");

            Assert.Equal(16, player.X + player.Collider.X);
            Assert.Equal(464, player.Y + player.Collider.Y + player.Collider.Height);
        }

        [Fact]
        public void TheMenuCursorMovesWithSAndWAndReturnStartsTheGameItPointsAt()
        {
            Harness.NewGame();

            string printed = Harness.Run("press S\nwait 1\npress S\nwait 1\npress W\nwait 1\ndump\npress Return\nwait 2\n", new MenuScreen());

            Assert.Contains("MenuBubble 226 121", printed);
            Assert.Contains("scene IntroScreen", printed);
            Assert.Equal(2, Global.NumberOfPlayers);
        }

        [Fact]
        public void AKeyReboundInThePauseMenuStaysBoundAfterARestart()
        {
            Harness.NewGame();
            Harness.Run("press Escape\npress S\npress Return\nwait 1\npress Return\nwait 10\npress I\nwait 5\npress Escape\nwait 1\n", new MenuScreen());
            Assert.False(Global.IsGamePaused);

            Harness.Restart();
            Harness.Run("press I\nwait 1\n", new MenuScreen());

            Assert.Equal(296, Global.GAME.Scene.GetEntity<MenuBubble>().Y);
        }
    }
}
