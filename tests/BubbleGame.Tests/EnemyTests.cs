/*
 * Drives the game headlessly to check enemy behaviour. Each test starts a fresh game and level
 * through StartLevel. It advances frames with Harness.Run scripts ("wait N", "press K"), moves
 * entities by setting X and Y directly, and asserts on scene entities and on Global and Shared
 * state. Trap and then Pop form the usual path from a live enemy to a popped one. Pop only works
 * on an enemy Trap has already bubbled.
 */
using System.Linq;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.fruit;
using BubbleGame.scenes;
using BubbleGame.scenes.Levels;
using BubbleGame.ui;
using Otter;
using Xunit;

namespace BubbleGame.Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Read afresh on every access, so after a level change it returns the new scene instead of
        /// a stale one.
        /// </summary>
        static Scene Scene
        {
            get { return Global.GAME.Scene; }
        }

        /// <summary>
        /// Starts a new game and runs one frame of the menu screen before the requested level is
        /// loaded.
        /// </summary>
        static void StartLevel(int level)
        {
            Harness.NewGame();
            Harness.Run("wait 1\n", new MenuScreen());
            Global.LoadLevel(level, true, false, false, false, true);
        }

        /// <summary>
        /// Counts only Chomper, Ghost and Whale, so a Springy or Boss in the scene is never
        /// returned or moved by Trap.
        /// </summary>
        internal static Entity[] Enemies()
        {
            return Scene.GetEntities<Entity>().Where(e => e is Chomper || e is Ghost || e is Whale).ToArray();
        }

        // The other enemies are sent apart out of the way; player 1 fires at the enemy in mid-air, where it can throw nothing back.
        internal static void Trap(Entity enemy)
        {
            // The others are lined up along Y 449, 50 pixels apart: with two others they sit at X
            // 420 and 470.
            Entity[] others = Enemies().Where(e => e != enemy).ToArray();
            for (int i = 0; i < others.Length; i++)
            {
                others[i].X = 420 + 50 * i;
                others[i].Y = 449;
            }
            // Thirty frames let the moved enemies settle before the shot.
            Harness.Run("wait 30\n");
            Global.player.X = 250;
            Global.player.Y = 100;
            // The target sits 40 pixels right of and 8 below player 1, where the Z shot is
            // expected to reach it within the 10 frames.
            enemy.X = 290;
            enemy.Y = 108;
            Harness.Run("press Z\nwait 10\n");
        }

        // Player 1 lands on it.
        static void Pop(Entity bubbled)
        {
            // Two frames are enough for the overlap at this offset to register.
            Global.player.X = bubbled.X - 4;
            Global.player.Y = bubbled.Y - 16;
            Harness.Run("wait 2\n");
        }

        [Fact]
        public void ChompersDropToTheirPlacesAndWalk()
        {
            StartLevel(1);

            // At frame 160 all three chompers are still stacked at X 120 and at or below Y 130.
            // Eighty frames later each has walked off that column.
            Harness.Run("wait 160\n");
            Assert.Equal(3, Scene.GetEntities<Chomper>().Count);
            Assert.All(Scene.GetEntities<Chomper>(), c => Assert.Equal(120, c.X));
            Assert.All(Scene.GetEntities<Chomper>(), c => Assert.True(c.Y >= 130));

            Harness.Run("wait 80\n");
            Assert.All(Scene.GetEntities<Chomper>(), c => Assert.NotEqual(120, c.X));
        }

        [Fact]
        public void TrappedChompersPopIntoFruitThatScoresAndPoppingTheLastClearsTheRound()
        {
            StartLevel(1);
            Harness.Run("wait 180\n");

            Chomper[] chompers = Scene.GetEntities<Chomper>().ToArray();
            foreach (Chomper chomper in chompers)
            {
                Trap(chomper);
            }
            // Every chomper is trapped before any is popped, so the pops below do not depend on
            // enemy movement.
            Assert.All(chompers, c => Assert.True(c.IsTrapped));

            Pop(chompers[0]);
            Assert.DoesNotContain(chompers[0], Scene.GetEntities<Chomper>());
            // Popping removes the chomper from the scene and also its ID from the Global.Chompers
            // registry.
            Assert.DoesNotContain(chompers[0].ID, Global.Chompers);
            Assert.Single(Scene.GetEntities<Fruit>());

            Pop(chompers[1]);
            Pop(chompers[2]);
            Assert.Empty(Scene.GetEntities<Chomper>());
            // Player 1 still has 2 lives, so no contact during trapping or popping cost a life.
            Assert.Equal(2, Global.PlayerLives);

            // A fruit still flying shows the chomper.
            Harness.Run("wait 700\n");
            // Picks a fruit whose animation is no longer "chomper". Touching it at an 8-pixel
            // offset must raise the score and remove that fruit.
            Fruit fruit = Scene.GetEntities<Fruit>().First(f => ((Spritemap<string>)f.Graphic).CurrentAnim != "chomper");
            long score = Global.Score;
            Global.player.X = fruit.X - 8;
            Global.player.Y = fruit.Y - 8;
            Harness.Run("wait 2\n");
            Assert.True(Global.Score > score);
            Assert.DoesNotContain(fruit, Scene.GetEntities<Fruit>());
            // Collecting one fruit does not win the round. It is won only after the further 420
            // frames.
            Assert.False(Global.IsRoundWon);

            Harness.Run("wait 420\n");
            Assert.True(Global.IsRoundWon);
            // Harness.Run returns text that, after the round is won, reports the switch to the
            // LevelTwo scene.
            Assert.Contains("scene LevelTwo", Harness.Run("wait 400\n"));
            Assert.Equal(2, Global.Level);
        }

        [Fact]
        public void ARoundClearedJustBeforeItsHurryUpTimeGetsNoHurryUpOrSkullsBeforeTheNextLevel()
        {
            StartLevel(1);
            Harness.Run("wait 180\n");
            Chomper[] chompers = Scene.GetEntities<Chomper>().ToArray();
            foreach (Chomper chomper in chompers)
            {
                Trap(chomper);
            }
            // The last chomper dies a few frames before the hurry-up time.
            Shared.HurryTimer = 10;
            foreach (Chomper chomper in chompers)
            {
                Pop(chomper);
            }
            Assert.Empty(Scene.GetEntities<Chomper>());

            // Steps one frame at a time, for at most 2500 frames, and stops as soon as the level
            // changes. No HurryUp or Skulls may appear in any of those frames.
            for (int i = 0; i < 2500 && Global.Level == 1; i++)
            {
                Harness.Run("wait 1\n");
                Assert.Empty(Scene.GetEntities<HurryUp>());
                Assert.Empty(Scene.GetEntities<Skulls>());
            }
            Assert.Equal(2, Global.Level);
            Assert.Equal(2, Global.PlayerLives);
        }

        [Theory]
        [InlineData(7)]
        [InlineData(12)]
        public void GhostsAndWhalesDropInAndAreTrappedAndPopped(int level)
        {
            StartLevel(level);
            Harness.Run("wait 180\n");
            Entity[] enemies = Enemies();
            // The scene's ghosts and whales must match the Global registries one for one, and
            // after popping both shrink by exactly one.
            int registered = Global.Ghosts.Count + Global.Whales.Count;
            Assert.Equal(registered, enemies.Length);
            // After 180 frames every enemy has dropped below Y 100.
            Assert.All(enemies, e => Assert.True(e.Y > 100));

            Trap(enemies[0]);
            Pop(enemies[0]);

            Assert.DoesNotContain(enemies[0], Enemies());
            Assert.Equal(registered - 1, Global.Ghosts.Count + Global.Whales.Count);
            Assert.Equal(2, Global.PlayerLives);
        }

        [Fact]
        public void AWhaleThatBreaksOutOfItsBubbleInAnAirCurrentFliesOnBetweenTheSideWalls()
        {
            StartLevel(12);
            Harness.Run("wait 180\n");
            Whale whale = Scene.GetEntities<Whale>().First();
            Trap(whale);
            Assert.True(whale.IsTrapped);

            // The top left's air carries the bubble right until the whale breaks out of it, angry.
            whale.X = 24;
            whale.Y = 24;
            // Player 1 is moved far away so it does not pop the bubble while it drifts. The loop
            // stops at the first angry frame, or fails after 400.
            Global.player.X = 600;
            Global.player.Y = 449;
            for (int frame = 0; frame < 400 && !whale.IsAngry; frame++) Harness.Run("wait 1\n");
            Assert.True(whale.IsAngry);

            // Let go beside the right wall, it bounces off the walls and never passes one.
            whale.X = 680;
            whale.Y = 300;
            // For 3000 frames after the whale is let go, X must stay within 0 to 704.
            for (int frame = 0; frame < 3000; frame++)
            {
                Harness.Run("wait 1\n");
                Assert.InRange(whale.X, 0, 704);
            }
        }

        [Fact]
        public void AWhaleThatBreaksOutOfItsBubbleOffCentreInTheColumnOfLevelThirteenFliesAway()
        {
            StartLevel(13);
            Harness.Run("wait 700\n");
            Whale whale = Scene.GetEntities<Whale>().First();
            // Every other whale gets IsClock set, so the test follows one whale alone.
            foreach (Whale other in Scene.GetEntities<Whale>()) other.IsClock = other != whale;
            Trap(whale);
            // Sets the private angleInRadians field by reflection to 135 degrees, which is 3π/4
            // radians.
            typeof(Whale).GetField("angleInRadians", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(whale, 135 * System.Math.PI / 180);
            Global.player.X = 100;
            Global.player.Y = 441;

            // Held in the column, pushed a little right of its middle, at the height of the platforms beside it.
            float x = 0, y = 0;
            int held = 0;
            for (int frame = 0; frame < 3000; frame++)
            {
                Harness.Run("wait 1\n");
                if (whale.IsTrapped)
                {
                    // While trapped, the whale is pinned at (370, 128) each frame. Checks begin
                    // once it breaks free.
                    whale.X = 370;
                    whale.Y = 128;
                    continue;
                }
                // Counts consecutive frames within 12 pixels of an anchor point. When the whale
                // moves further, the count resets to 0 and the anchor moves to the current
                // position. Five hundred frames near one spot fails the test.
                held = System.Math.Abs(whale.X - x) < 12 && System.Math.Abs(whale.Y - y) < 12 ? held + 1 : 0;
                if (held == 0) (x, y) = (whale.X, whale.Y);
                Assert.True(held < 500, "held at " + whale.X + ", " + whale.Y);
            }
        }

        // At the inner edge of a top corner's block (rows 0-1 from the side wall in), flying down at angle (degrees).
        [Theory]
        [InlineData(669, 45)]
        [InlineData(676, 135)]
        [InlineData(44, 45)]
        [InlineData(51, 135)]
        public void AWhaleComingDownOntoATopCornerIsSoonBackInThePlayfieldAndStaysInReach(int x, int angle)
        {
            StartLevel(13);
            Harness.Run("wait 700\n");
            Whale whale = Scene.GetEntities<Whale>().First();
            foreach (Whale other in Scene.GetEntities<Whale>()) other.IsClock = other != whale;
            typeof(Whale).GetField("angleInRadians", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(whale, angle * System.Math.PI / 180);
            // One frame just above the top sets it flying at the angle; then it is at the block's edge.
            whale.X = x;
            whale.Y = -20;
            Harness.Run("wait 1\n");
            whale.X = x;
            whale.Y = -24;

            // back is the first frame the whale is inside X 16 to 703 and Y 0 to 463, and -1 until
            // then. longest is the longest run of outside frames after that.
            int back = -1, outside = 0, longest = 0;
            for (int frame = 0; frame < 1600; frame++)
            {
                Harness.Run("wait 1\n");
                // A frame at X 704 counts as outside and increments the streak. Any inside frame
                // resets it to 0.
                outside = whale.X < 16 || whale.X > 703 || whale.Y < 0 || whale.Y > 463 ? outside + 1 : 0;
                if (back < 0 && outside == 0) back = frame;
                if (back >= 0) longest = System.Math.Max(longest, outside);
            }
            // The whale must first be inside by frame 600, and no later outside streak may reach
            // 300 frames.
            Assert.InRange(back, 0, 600);
            Assert.True(longest < 300, "outside the playfield for " + longest + " frames in a row");
        }

        // Nothing in the rounds places a Springy: it is added here as a level adds its enemies.
        [Fact]
        public void AFreedSpringyLandsOnAPlatformAndHopsAlongItAndATrappedOneRidesTheAir()
        {
            StartLevel(1);
            Harness.Run("wait 170\n");
            Springy springy = new Springy();
            // IsTrapped is cleared explicitly on the freed one. The second Springy is added with
            // the flag left as constructed.
            springy.IsTrapped = false;
            springy.X = 200;
            springy.Y = 100;
            Scene.Add(springy);
            Harness.Run("wait 60\n");
            // After 60 frames, a Springy dropped at (200, 100) rests at exactly Y 161. After 100
            // more it has hopped left of X 120.
            Assert.Equal(161, springy.Y);
            Harness.Run("wait 100\n");
            Assert.True(springy.X < 120);

            springy.RemoveSelf();
            Springy trapped = new Springy();
            trapped.X = 200;
            trapped.Y = 300;
            Scene.Add(trapped);
            Harness.Run("wait 400\n");
            // After 400 frames the trapped Springy has been carried from (200, 300) to the upper
            // right, past X 300 and above Y 60.
            Assert.True(trapped.X > 300 && trapped.Y < 60);
        }

        [Fact]
        public void TheBossLevelStartsWithItsBossWhichLightningHurts()
        {
            StartLevel(16);
            Harness.Run("wait 2\n");
            // Level 16 loads the LevelOneHundred scene, with one boss at (310, 190), registered in
            // Global.Bosses with health 60.
            Assert.IsType<LevelOneHundred>(Scene);
            Boss boss = Assert.Single(Scene.GetEntities<Boss>());
            Assert.Equal(310, boss.X);
            Assert.Equal(190, boss.Y);
            Assert.Contains(boss.ID, Global.Bosses);
            Assert.Equal(60, Global.BossHealth);

            // Player 1 takes the lightning bottle, then faces left and blows a lightning bubble; its bolt will fly right.
            Global.player.X = 128;
            Global.player.Y = 58;
            Harness.Run("wait 2\n");
            // Player 1 is moved to (600, 300), then A and Z are pressed in that order, and exactly
            // one LightningBubble must exist 100 frames later.
            Global.player.X = 600;
            Global.player.Y = 300;
            Harness.Run("press A\npress Z\nwait 100\n");
            LightningBubble lightning = Assert.Single(Scene.GetEntities<LightningBubble>());
            // The boss is placed 24 pixels right of and 40 above the bubble before it is popped.
            // Thirty frames later its health must be below 60.
            boss.X = lightning.X + 24;
            boss.Y = lightning.Y - 40;
            Pop(lightning);
            Harness.Run("wait 30\n");

            Assert.True(Global.BossHealth < 60);
        }
    }
}
