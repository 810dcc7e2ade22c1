/*
 * Drives a level directly through Harness and Global, then inspects Global fields, scene entities
 * and dump text. The score test sets the four global scores and reads each display's digits back
 * from a dump with Shown. The potion tests first collect a greenPotion item, which sets
 * IsGreenPotion and places Clover items. They then end the potion round, either by running out its
 * timer or by removing every Clover, and AssertRoundClears checks that the round is then won and
 * LevelTwo follows.
 */
using System.Globalization;
using System.Linq;
using BubbleGame.entities.items;
using BubbleGame.ui.FruitScores;
using BubbleGame.ui.PotionScores;
using Xunit;

namespace BubbleGame.Tests
{
    public class UiTests
    {
        // The digits a score display at x shows in a dump: the Numbers on the top line from x to x + 112.
        static string Shown(string dump, int x)
        {
            // Each dump line is split on spaces. Words must be Numbers, then x, then 5, then
            // anim=N. For example, "Numbers 20 5 anim=7" yields "7" at x 20, and sorting by x puts
            // the digits in reading order.
            return string.Concat(dump.Split('\n')
                .Select(line => line.Split(' '))
                .Where(w => w[0] == "Numbers" && w[2] == "5" && X(w) >= x && X(w) <= x + 112 && w[3] != "anim=12")
                .OrderBy(X)
                .Select(w => w[3].Substring(5)));
        }

        static float X(string[] words)
        {
            return float.Parse(words[1], CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FourPlayerGameShowsFourScoresThatFollowTheGlobalScores()
        {
            Harness.NewGame();
            Global.LoadLevel(1, isFourPlayer: true, isFromMenuScreen: true);
            Harness.Run("wait 2\n");

            Global.Score = 10;
            Global.Score2 = 2500;
            Global.Score3 = 31000;
            Global.Score4 = 4000070;
            string dump = Harness.Run("wait 2\ndump\n");
            // Each display's left x is passed in, and Shown takes Numbers up to 112 to its right,
            // so all seven digits of 4000070 must fit within that span.
            Assert.Equal(new[] { "10", "2500", "31000", "4000070" }, new[] { Shown(dump, 16), Shown(dump, 180), Shown(dump, 416), Shown(dump, 580) });
        }

        static void CollectGreenPotion()
        {
            Harness.NewGame();
            Global.LoadLevel(1, isOnePlayer: true, isFromMenuScreen: true);
            Harness.Run("wait 5\n");
            Global.GAME.Scene.Add(new SpecialItem(Global.player.X + 32, Global.player.Y, "greenPotion"));
            Harness.Run("wait 5\n");
            Assert.True(Global.IsGreenPotion);
            Assert.NotEmpty(Global.GAME.Scene.GetEntities<Clover>());
        }

        static void AssertRoundClears()
        {
            Assert.False(Global.IsGreenPotion);
            Assert.Empty(Global.GAME.Scene.GetEntities<Clover>());
            Assert.Empty(Global.GAME.Scene.GetEntities<PotionBackground>());
            // After the potion ends, 205 frames must pass before IsRoundWon is true, and 300 more
            // before the LevelTwo scene is printed.
            Harness.Run("wait 205\n");
            Assert.True(Global.IsRoundWon);
            Assert.Contains("scene LevelTwo", Harness.Run("wait 300\n"));
        }

        [Fact]
        public void PotionRoundEndsWhenItsTimeRunsOut()
        {
            CollectGreenPotion();
            // At this point the potion is still active after about 2860 frames. After 150 more
            // frames the timer has reached 0, which bounds when it expires.
            Harness.Run("wait 2850\n");
            Assert.True(Global.IsGreenPotion);

            Harness.Run("wait 150\n");
            Assert.Equal(0, Global.PotionCountdownTimer);
            AssertRoundClears();
        }

        [Fact]
        public void PotionRoundEndsWhenEveryItemIsEaten()
        {
            CollectGreenPotion();
            // Only the floor row up to the opening in its middle is in the player's reach; the other items go as if eaten.
            foreach (Clover clover in Global.GAME.Scene.GetEntities<Clover>().Where(c => c.Y < 440 || c.X > 330)) clover.Destroy();

            // D is held while single frames run, for at most 600 frames or until no Clover is
            // left, and is then released.
            Harness.Run("down D\n");
            for (int i = 0; i < 600 && Global.GAME.Scene.GetEntities<Clover>().Count > 0; i++) Harness.Run("wait 1\n");
            Harness.Run("up D\nwait 1\n");
            // A timer still above 0 shows the round ended because the items were gone, not because
            // time ran out.
            Assert.True(Global.PotionCountdownTimer > 0);
            AssertRoundClears();
        }
    }
}
