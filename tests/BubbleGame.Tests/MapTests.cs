using System.Linq;
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.items;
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

        [Fact]
        public void OnTheBossLevelPlayerOneClimbsTheLedgesToHisLightningBottleAndTakesIt()
        {
            Harness.NewGame();
            Global.LoadLevel(16, isOnePlayer: true, isFromMenuScreen: true);
            Harness.Run("wait 20\n");
            Player player = Global.player;
            LightningBottle bottle = Global.GAME.Scene.GetEntity<LightningBottle>();
            // The boss stands still as a clock holds it, and throws nothing at him on the way.
            Global.GAME.Scene.GetEntity<Boss>().IsClock = true;
            Assert.False(Player.BlowLightningBubbles);

            // Up the ledges over the start, one jump each, to the ledge under the girl and the bottle (y 80).
            for (int i = 0; i < 12 && player.Y + 23 > 80; i++) Harness.Run("press X\nwait 60\n");
            Assert.Equal(80, player.Y + player.Collider.Y + player.Collider.Height);
            Harness.Run("down D\n");
            for (int i = 0; i < 150 && !Player.BlowLightningBubbles; i++) Harness.Run("wait 1\n");
            Harness.Run("up D\n");

            Assert.True(Player.BlowLightningBubbles, "the bottle gives player 1 lightning bubbles");
            Assert.Equal("hide", ((Spritemap<string>)bottle.Graphic).CurrentAnim);
        }

        [Fact]
        public void OnLevelThreeATrappedEnemyHeldAtTheTopIsPoppedByPlayerOneJumpingFromThePlatformBelow()
        {
            Harness.NewGame();
            Global.LoadLevel(3, isOnePlayer: true, isFromMenuScreen: true);
            Harness.Run("wait 180\n");
            // Player 1 blows a bubble at the enemy in mid-air, then lands on the top platform (y 176).
            Chomper trapped = Global.GAME.Scene.GetEntity<Chomper>();
            EnemyTests.Trap(trapped);
            Harness.Run("wait 50\n");
            Assert.True(trapped.IsTrapped);
            for (int i = 0; i < 400 && trapped.Y > 4; i++) Harness.Run("wait 1\n");
            Assert.True(trapped.Y <= 4, "the air holds the trapped enemy at the top");

            // Under it, then up the platforms 48 px apart, and one more jump pops it.
            Harness.Run("down D\n");
            for (int i = 0; i < 200 && Global.player.X < 345; i++) Harness.Run("wait 1\n");
            Harness.Run("up D\npress X\nwait 60\npress X\nwait 60\n");
            Assert.Equal(80, Global.player.Y + Global.player.Collider.Y + Global.player.Collider.Height);
            Harness.Run("press X\nwait 40\n");

            Assert.DoesNotContain(trapped, Global.GAME.Scene.GetEntities<Chomper>());
            Assert.DoesNotContain(trapped.ID, Global.Chompers);
        }

        [Fact]
        public void OnLevelOneABubbleRisingInTheColumnWrapsThroughTheOpeningsAndNeverEntersASolidTile()
        {
            Harness.NewGame();
            Global.LoadLevel(1, isOnePlayer: true, isFromMenuScreen: true);
            Harness.Run("wait 1\n");
            // In the column (x 344-375) where the air at the top gathers bubbles and trapped enemies.
            GreenBubble bubble = Global.GAME.Scene.Add(new GreenBubble(352, 100));
            bool wrapped = false;
            for (int frame = 0; frame < 360; frame++)
            {
                float lastY = bubble.Y;
                Harness.Run("wait 1\n");
                wrapped |= lastY < 0 && bubble.Y > 400;
                Assert.Null(bubble.Collide(bubble.X, bubble.Y, 9));
            }
            Assert.True(wrapped, "the bubble wraps from the top to the bottom");
            Assert.True(bubble.Y < 300, "and rises on from the bottom");
        }
    }
}
