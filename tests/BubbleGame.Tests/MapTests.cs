using System.Linq;
using BubbleGame.entities;
using Otter;
using Xunit;

namespace BubbleGame.Tests
{
    public class MapTests
    {
        [Fact]
        public void EveryLevelAndTheIntroOpenFromTheirMapsAndThePlayerStandsOnTheFloor()
        {
            string[] scenes = { "IntroScreen", "LevelOne", "LevelTwo", "LevelThree", "LevelFour", "LevelFive", "LevelSix", "LevelSeven", "LevelEight",
                "LevelNine", "LevelTen", "LevelEleven", "LevelTwelve", "LevelThirteen", "LevelFourteen", "LevelFifteen", "LevelOneHundred" };
            Harness.NewGame();
            for (int level = 0; level <= 16; level++)
            {
                Global.LoadLevel(level, true, false, false, false, true);
                Harness.Run("wait 20\n");
                Assert.Equal(scenes[level], Global.GAME.Scene.GetType().Name);
                if (level > 0)
                {
                    Player player = Global.GAME.Scene.GetEntity<Player>();
                    Assert.Equal(464, player.Y + player.Collider.Y + player.Collider.Height);
                }
            }
        }

        [Fact]
        public void ALevelsSolidGridHoldsTheWallsOfItsMap()
        {
            Harness.NewGame();
            Global.LoadLevel(1, true, false, false, false, true);
            Harness.Run("wait 1\n");
            Entity probe = Global.GAME.Scene.Add(new Entity(0, 0, null, new BoxCollider(1, 1)));
            Harness.Run("wait 1\n");
            Collider grid = Global.GAME.Scene.GetEntities<Entity>().Single(e => e.Collider is GridCollider && e.Collider.Tags.Contains(9)).Collider;

            Assert.Same(grid, probe.Collide(4, 240, 9));
            Assert.Same(grid, probe.Collide(100, 180, 9));
            Assert.Same(grid, probe.Collide(300, 470, 9));
            Assert.Null(probe.Collide(100, 170, 9));
            Assert.Null(probe.Collide(360, 240, 9));
        }
    }
}
