/*
 * Checks that each level map loads into the right scene and that its solid grid, the collider
 * tagged 9, is shaped for play. The tests cover players standing on the floor, walls where probes
 * hit, an open top over the middle, enemies landing clear of tiles, and wrap-around through
 * openings. Each test starts from Harness.NewGame, loads a level with Global.LoadLevel, advances
 * frames with Harness.Run scripts of wait, press, down and up lines, then reads positions from the
 * live scene. Loops that wait for an event run one frame per call and poll state, with a frame cap
 * so a miss fails instead of hanging. Bare entities with box colliders act as probes, and
 * EnemyTests.Trap and EnemyTests.Enemies supply trapped enemies and the enemy list.
 */
using System.Linq;
using System.Reflection;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.items;
using BubbleGame.scenes;
using Otter;
using Xunit;

namespace BubbleGame.Tests
{
    public class MapTests
    {
        [Fact]
        public void EveryLevelAndTheIntroOpenFromTheirMapsAndThePlayerStandsOnTheFloor()
        {
            // Indexed by level number: 0 is the intro, 1 to 15 the numbered levels, and 16 the
            // boss level, whose scene is LevelOneHundred; the loop runs 0 through 16, so all 17
            // names are checked.
            string[] scenes = { "IntroScreen", "LevelOne", "LevelTwo", "LevelThree", "LevelFour", "LevelFive", "LevelSix", "LevelSeven", "LevelEight",
                "LevelNine", "LevelTen", "LevelEleven", "LevelTwelve", "LevelThirteen", "LevelFourteen", "LevelFifteen", "LevelOneHundred" };
            Harness.NewGame();
            for (int level = 0; level <= 16; level++)
            {
                // The four flags after the level pick one to four players, as the other tests pass
                // them; here it is a one-player game.
                Global.LoadLevel(level, true, false, false, false, true);
                // Twenty frames let the new scene take over and the player settle before anything
                // is read.
                Harness.Run("wait 20\n");
                Assert.Equal(scenes[level], Global.GAME.Scene.GetType().Name);
                if (level > 0)
                {
                    Player player = Global.GAME.Scene.GetEntity<Player>();
                    // The bottom of the hitbox is Y plus the collider's offset and height; the
                    // floor tiles start at 464, so a player at Y 441 with offset 9 and height 14
                    // gives 441 + 9 + 14 = 464.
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
            // A 1x1 box samples single points, because Collide(x, y, tag) tests the collider as if
            // the entity stood at x, y.
            Entity probe = Global.GAME.Scene.Add(new Entity(0, 0, null, new BoxCollider(1, 1)));
            // One frame passes after Add so the probe is in the scene before it is used.
            Harness.Run("wait 1\n");
            // Single fails unless exactly one entity carries a grid collider tagged 9; that grid
            // is what every Collide(..., 9) below tests against.
            Collider grid = Global.GAME.Scene.GetEntities<Entity>().Single(e => e.Collider is GridCollider && e.Collider.Tags.Contains(9)).Collider;

            // Three points are solid: the left wall, a platform whose top lies between y 170 and
            // 180, and the floor rows. The last two points are open: just above that platform, and
            // the middle of the room.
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
            // He starts with no lightning bubbles, so the flag turning true later comes from the
            // bottle.
            Assert.False(Player.BlowLightningBubbles);

            // Up the ledges over the start, one jump each, to the ledge under the girl and the bottle (y 80).
            for (int i = 0; i < 12 && player.Y + 23 > 80; i++) Harness.Run("press X\nwait 60\n");
            Assert.Equal(80, player.Y + player.Collider.Y + player.Collider.Height);
            Harness.Run("down D\n");
            // Holding D walks him right into the bottle, and he is checked each frame for up to
            // 150 frames.
            for (int i = 0; i < 150 && !Player.BlowLightningBubbles; i++) Harness.Run("wait 1\n");
            Harness.Run("up D\n");

            Assert.True(Player.BlowLightningBubbles, "the bottle gives player 1 lightning bubbles");
            // The taken bottle switches its spritemap to the hide animation.
            Assert.Equal("hide", ((Spritemap<string>)bottle.Graphic).CurrentAnim);
        }

        [Fact]
        public void OnLevelThreeATrappedEnemyHeldAtTheTopIsPoppedByPlayerOneJumpingFromThePlatformBelow()
        {
            Harness.NewGame();
            Global.LoadLevel(3, isOnePlayer: true, isFromMenuScreen: true);
            // 180 frames let the enemies drop in and take their places before one is trapped.
            Harness.Run("wait 180\n");
            // Player 1 blows a bubble at the enemy in mid-air, then lands on the top platform (y 176).
            Chomper trapped = Global.GAME.Scene.GetEntity<Chomper>();
            EnemyTests.Trap(trapped);
            Harness.Run("wait 50\n");
            Assert.True(trapped.IsTrapped);
            // Polled one frame at a time, for up to 400 frames, until the bubble has been carried
            // up to y 4 or above.
            for (int i = 0; i < 400 && trapped.Y > 4; i++) Harness.Run("wait 1\n");
            Assert.True(trapped.Y <= 4, "the air holds the trapped enemy at the top");

            // Under it, then up the platforms 48 px apart, and one more jump pops it.
            Harness.Run("down D\n");
            // He walks right until he is at x 345 or beyond, under the held enemy.
            for (int i = 0; i < 200 && Global.player.X < 345; i++) Harness.Run("wait 1\n");
            // Two jumps of 60 frames each take him from the y 176 platform up two platforms: 176 -
            // 48 - 48 = 80, which the next line checks.
            Harness.Run("up D\npress X\nwait 60\npress X\nwait 60\n");
            Assert.Equal(80, Global.player.Y + Global.player.Collider.Y + Global.player.Collider.Height);
            // One more jump from the y 80 platform reaches the bubble at the top.
            Harness.Run("press X\nwait 40\n");

            // A popped enemy is gone from both the scene and the Global.Chompers list of IDs.
            Assert.DoesNotContain(trapped, Global.GAME.Scene.GetEntities<Chomper>());
            Assert.DoesNotContain(trapped.ID, Global.Chompers);
        }

        [Fact]
        public void InEveryLevelTheTopIsOpenOverTheMiddleAndClosedInTheCornersAndWhatDropsThroughAFloorOpeningLandsOnATile()
        {
            // One new game serves all 15 levels; each LoadLevel replaces the scene.
            Harness.NewGame();
            for (int level = 1; level <= 15; level++)
            {
                Global.LoadLevel(level, true, false, false, false, true);
                Harness.Run("wait 1\n");
                // The probes are an 8x8 cell for the two top rows, an 8x16 block for the two floor
                // rows below y 464, and an 8x464 column from y 0 down to the floor.
                Entity cell = Global.GAME.Scene.Add(new Entity(0, 0, null, new BoxCollider(8, 8)));
                Entity floor = Global.GAME.Scene.Add(new Entity(0, 0, null, new BoxCollider(8, 16)));
                Entity run = Global.GAME.Scene.Add(new Entity(0, 0, null, new BoxCollider(8, 464)));
                Harness.Run("wait 1\n");

                // Enemies, ores and fruit come in from above the top edge over x 64-671, and the air holds trapped enemies there;
                // in the corners, rows 0-1 are solid from each side wall in, so that no whale flies out over a wall.
                for (int x = 16; x < 704; x += 8)
                {
                    // For x 16 to 696 in steps of 8, and for rows y 0 and 8, the top is solid
                    // exactly when x < 64 or x >= 672; so x 56 is solid and x 64 is open.
                    for (int y = 0; y < 16; y += 8) Assert.True((cell.Collide(x, y, 9) != null) == (x < 64 || x >= 672), "level " + level + ": the top at x " + x + ", y " + y);
                }
                // Something falling through the floor comes back at the top, over the same opening.
                for (int x = 16; x < 704; x += 8)
                {
                    // Where both floor rows are open at x, the column from y 0 down to 464 at that
                    // x must hold some tile, so a body that re-enters at the top has something to
                    // land on.
                    if (floor.Collide(x, 464, 9) == null) Assert.True(run.Collide(x, 0, 9) != null, "level " + level + ": nothing to land on over the floor at x " + x);
                }
            }
        }

        [Fact]
        public void InEveryLevelAndForOneToFourPlayersNoEnemyStopsInsideATileWhereItDropsIn()
        {
            // Each level's code drops its enemies from above the top to places of its own and switches their collisions on there.
            string overlaps = "";
            for (int level = 1; level <= 15; level++)
            {
                for (int players = 1; players <= 4; players++)
                {
                    // Each of the 60 level and player-count pairs starts a fresh game, so no enemy
                    // list or lives carry over from the run before.
                    Harness.NewGame();
                    Harness.Run("wait 1\n", new MenuScreen());
                    Global.LoadLevel(level, players == 1, players == 2, players == 3, players == 4, true);
                    Harness.Run("wait 1\n");
                    Entity[] enemies = EnemyTests.Enemies();
                    Assert.NotEmpty(enemies);
                    var placed = new System.Collections.Generic.HashSet<Entity>();
                    // The loop runs for at most 600 frames and stops early once every enemy has
                    // reached its place.
                    for (int frame = 0; frame < 600 && placed.Count < enemies.Length; frame++)
                    {
                        Harness.Run("wait 1\n");
                        // An enemy is checked once, on the first frame its position flag turns
                        // true, at the position it holds on that frame.
                        foreach (Entity enemy in enemies.Where(e => !placed.Contains(e) && InPosition(e)))
                        {
                            placed.Add(enemy);
                            // Overlaps are collected rather than asserted, so one run reports
                            // every bad level and player count together.
                            if (enemy.Collide(enemy.X, enemy.Y, 9) != null) overlaps += " level " + level + ", " + players + "P: " + enemy.GetType().Name + " at " + enemy.X + ", " + enemy.Y + ";";
                        }
                    }
                    // Any enemy still not in position after the frame cap is listed by type and
                    // coordinates.
                    Assert.True(enemies.Length == placed.Count, "level " + level + ", " + players + "P: " + string.Join(" ", enemies.Where(e => !placed.Contains(e)).Select(e => e.GetType().Name + " " + e.X + "," + e.Y)));
                }
            }
            Assert.True(overlaps == "", overlaps);
        }

        /// <summary>
        /// Reads the private _amIInPosition flag by reflection. GetField with these flags does not
        /// find private fields declared in a base class, so each enemy type must declare the field
        /// itself, or GetValue is called on null.
        /// </summary>
        static bool InPosition(Entity enemy)
        {
            return (bool)enemy.GetType().GetField("_amIInPosition", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemy);
        }

        [Fact]
        public void OnLevelOnePlayerOneDroppingThroughTheFloorInTheColumnLandsAboveItAndWalksOff()
        {
            Harness.NewGame();
            Global.LoadLevel(1, isOnePlayer: true, isFromMenuScreen: true);
            Harness.Run("wait 20\n");
            Player player = Global.player;
            Harness.Run("down D\n");
            // He walks right to x 337 or beyond, over the floor's opening.
            for (int i = 0; i < 300 && player.X < 337; i++) Harness.Run("wait 1\n");
            Harness.Run("up D\n");

            bool wrapped = false;
            // The loop ends once he has wrapped and stands at Y 57, whose feet give 57 + 23 = 80,
            // the platform checked below.
            for (int i = 0; i < 120 && !(wrapped && player.Y == 57); i++)
            {
                Harness.Run("wait 1\n");
                // A negative Y means he has come back in above the top edge.
                wrapped |= player.Y < 0;
            }
            Assert.True(wrapped, "he falls through the floor's opening and comes back at the top");
            Assert.Equal(80, player.Y + player.Collider.Y + player.Collider.Height);
            // He walks right for 90 frames, then 30 more frames let him drop, so he ends past x
            // 440 and below y 100.
            Harness.Run("down D\nwait 90\nup D\nwait 30\n");
            Assert.True(player.X > 440 && player.Y > 100, "and walks off the platform to one below");
        }

        [Fact]
        public void OnLevelOneATrappedEnemyWrappingUpTheColumnIsPoppedByPlayerOneStandingInIt()
        {
            Harness.NewGame();
            Global.LoadLevel(1, isOnePlayer: true, isFromMenuScreen: true);
            // 180 frames let the enemies land before one is trapped.
            Harness.Run("wait 180\n");
            Chomper trapped = Global.GAME.Scene.GetEntity<Chomper>();
            EnemyTests.Trap(trapped);
            // The others stand still as a clock holds them.
            foreach (Chomper other in Global.GAME.Scene.GetEntities<Chomper>()) other.IsClock = other != trapped;
            // On the y 80 platform, across the column where the air takes it up past the top and back in at the bottom.
            Global.player.X = 337;
            Global.player.Y = 57;

            bool wrapped = false;
            // The loop runs until the trapped enemy leaves the scene, or for at most 700 frames.
            for (int i = 0; i < 700 && trapped.Scene != null; i++)
            {
                float lastY = trapped.Y;
                Harness.Run("wait 1\n");
                // A wrap shows as a jump in one frame from above y 20 to below y 400.
                wrapped |= lastY < 20 && trapped.Y > 400;
            }
            Assert.True(wrapped, "the trapped enemy wraps from the top to the bottom");
            Assert.DoesNotContain(trapped.ID, Global.Chompers);
            // His Y is still 57, so he stayed on the platform while the enemy popped against him.
            Assert.Equal(57, Global.player.Y);
        }
    }
}
