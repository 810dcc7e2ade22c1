/*
 * Checks game state that menus, level loads, the lose screen and round clears must set: lives and
 * score on a new game, boss flags after the boss level, enemy ID registries, high-score saving and
 * the fruit drop. Each test starts a fresh game, sets the Global values it needs, drives a scene
 * or calls a Global method, then reads Global back.
 */
using System.Linq;
using BubbleGame.entities.Enemies;
using BubbleGame.scenes;
using BubbleGame.scenes.Levels;
using Xunit;

namespace BubbleGame.Tests
{
    public class SlipTests
    {
        [Fact]
        public void ANewGameFromTheMenuStartsWithTwoLivesAndNoScore()
        {
            Harness.NewGame();
            Global.PlayerLives = 0;
            // Lives and score are set to other values first, so the checks show that the menu
            // start resets them.
            Global.Score = 4200;

            Harness.Run("press Return\nwait 2\n", new MenuScreen());

            Assert.IsType<IntroScreen>(Global.GAME.Scene);
            Assert.Equal(1, Global.NumberOfPlayers);
            Assert.Equal(2, Global.PlayerLives);
            Assert.Equal(0, Global.Score);
        }

        [Fact]
        public void ALevelAfterTheBossLevelCanBeWonAgain()
        {
            Harness.NewGame();
            Harness.Run("wait 1\n", new MenuScreen());
            Global.LoadLevel(16, true, false, false, false, true);
            Harness.Run("wait 2\n");
            // The boss level sets IsBossLevel; the next load must clear it and IsBossDead.
            Assert.True(Global.IsBossLevel);

            Global.LoadLevel(1, true);
            Harness.Run("wait 2\n");

            Assert.IsType<LevelOne>(Global.GAME.Scene);
            Assert.False(Global.IsBossLevel);
            Assert.False(Global.IsBossDead);
            Assert.True(Global.areBossesEliminated);
        }

        [Fact]
        public void EveryEnemyOfAThreePlayerGameIsRegistered()
        {
            Harness.NewGame();
            Harness.Run("wait 1\n", new MenuScreen());

            Global.LoadLevel(3, false, false, true, false, true);
            Harness.Run("wait 1\n");
            // IDs are sorted on both sides, so only the set of IDs has to match, one registry
            // entry per chomper in the scene.
            Assert.Equal(Global.GAME.Scene.GetEntities<Chomper>().Select(c => c.ID).OrderBy(id => id), Global.Chompers.OrderBy(id => id));

            Global.LoadLevel(7, false, false, true);
            Harness.Run("wait 1\n");
            Assert.Equal(Global.GAME.Scene.GetEntities<Ghost>().Select(g => g.ID).OrderBy(id => id), Global.Ghosts.OrderBy(id => id));
        }

        [Fact]
        public void AScoreEqualToTheLowestOnTheBoardIsSavedWithItsName()
        {
            Harness.NewGame();
            Global.NumberOfPlayers = 1;
            // The score equals the board's twentieth entry, the edge case of a tie with the lowest
            // score.
            Global.Score = long.Parse(Global.LBD1.Data.GetString("LBD1ScorePosition20"));

            Harness.Run("press Return\nwait 2\npress Z\nwait 2\npress Z\nwait 80\n", new LoseScreen());

            // The board's data is imported again before it is read.
            Global.LBD1.Data.Import("", true);
            Assert.Equal(Global.Score.ToString(), Global.LBD1.Data.GetString("LBD1ScorePosition20"));
            Assert.Equal("A", Global.LBD1.Data.GetString("LBD1NamePosition20").Trim());
        }

        [Fact]
        public void TheOtherPlayersScoresDecideTheirFruitDrop()
        {
            Harness.NewGame();
            Harness.Run("wait 1\n", new MenuScreen());
            Global.LoadLevel(1, false, true, false, false, true);
            Harness.Run("wait 1\n");
            // In this two-player game player one leads 10 to 0, and AreEnemiesEliminated must set
            // the fruit drop from those scores.
            Global.Score = 10;
            Global.Score2 = 0;
            Global.isFruitDrop = false;

            Global.AreEnemiesEliminated(Global.GAME.Scene);

            Assert.True(Global.isFruitDrop);
        }
    }
}
