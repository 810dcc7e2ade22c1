using System.Linq;
using System.Text;
using BubbleGame.entities.Enemies;
using BubbleGame.scenes;
using BubbleGame.scenes.Levels;
using Xunit;

namespace BubbleGame.Tests
{
    public class MenuTests
    {
        static string Presses(string key, int times)
        {
            // Every press gets two frames to take effect.
            return string.Concat(Enumerable.Repeat("press " + key + "\nwait 2\n", times));
        }

        // On the menu: the password row, the five letters, then the continue row of that many players, chosen twice (the round shows, then starts).
        static string PasswordAndContinue(string password, int players)
        {
            // Eight S presses reach the password row.
            StringBuilder script = new StringBuilder(Presses("S", 8) + "press Return\nwait 5\n");
            foreach (char letter in password)
            {
                script.Append(Presses("S", letter - 'A')).Append(Presses("D", 1));
            }
            // 3 + players S presses: 4 for one player, as in the continue later on.
            return script.Append("press Return\nwait 5\n").Append(Presses("S", 3 + players)).Append(Presses("Return", 2)).Append("wait 20\n").ToString();
        }

        [Fact]
        public void ContinueAfterAGameOverStartsTheRoundWithTwoLivesAndAPlayerWhoMoves()
        {
            Harness.NewGame();
            Harness.Run("wait 2\n" + PasswordAndContinue("BABBI", 1), new MenuScreen());
            Assert.IsType<LevelThree>(Global.GAME.Scene);
            Assert.Equal(2, Global.PlayerLives);

            // The last life goes to a chomper: game over, the board, back to the menu and "1P CONTINUE" twice.
            // (No score to enter on the board, even if a falling item scored.)
            Global.PlayerLives = 0;
            Global.GAME.Scene.Add(new Chomper(Global.player.X, 441, Global.player.X, 441, "chomperOnThePlayer"));
            Harness.Run("wait 700\n");
            Assert.IsType<LoseScreen>(Global.GAME.Scene);
            // With no score, the board asks for no name.
            Global.Score = 0;
            // Two Returns leave the lose screen and the board. Four S presses reach "1P CONTINUE".
            Harness.Run("press Return\nwait 20\npress Return\nwait 20\n" + Presses("S", 4) + Presses("Return", 2) + "wait 20\n");

            Assert.IsType<LevelThree>(Global.GAME.Scene);
            Assert.Equal(2, Global.PlayerLives);
            float startX = Global.player.X;
            Harness.Run("down D\nwait 30\nup D\n");
            Assert.True(Global.player.X > startX + 10, "walked right to " + Global.player.X);
        }
    }
}
