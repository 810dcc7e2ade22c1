using System;
using System.Collections.Generic;
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.bullets;
using BubbleGame.entities.effects;
using BubbleGame.entities.Enemies;
using BubbleGame.ui.FruitScores;
using Xunit;

namespace BubbleGame.Tests
{
    public class BubbleTests
    {
        /// <summary>
        /// Each test begins from a fresh game (Harness.NewGame) so that score, lives and counters
        /// from earlier tests do not carry over.
        /// </summary>
        static void StartLevel(int level)
        {
            Harness.NewGame();
            Global.LoadLevel(level, isOnePlayer: true, isFromMenuScreen: true);
        }

        static List<T> All<T>()
        {
            return Global.GAME.Scene.GetEntities<T>();
        }

        /// <summary>
        /// Runs one frame at a time and stops as soon as done() is true; done() is checked before
        /// each frame, so no frame runs if it already holds. Running out of frames is not a
        /// failure, so callers assert the condition afterwards.
        /// </summary>
        static void RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++) Harness.Run("wait 1\n");
        }

        [Fact]
        public void FiredBubbleFloatsUpOnTheAirAndBurstsWhenItsLifeRunsOut()
        {
            StartLevel(1);
            // Z fires a bubble; 25 frames later it is the only bubble.
            Harness.Run("press Z\nwait 25\n");
            GreenBubble bubble = Assert.Single(All<GreenBubble>());
            float firstY = bubble.Y;

            // 300 more frames: the bubble must still be in the scene and more than 200 px above
            // where it was.
            Harness.Run("wait 300\n");
            Assert.Same(Global.GAME.Scene, bubble.Scene);
            Assert.True(bubble.Y < firstY - 200, "the air currents carry the bubble up");

            // At about 475 frames it has burst on its own, and bursting unpopped scores nothing.
            Harness.Run("wait 150\n");
            Assert.Null(bubble.Scene);
            Assert.Equal(0, Global.Score);
        }

        [Fact]
        public void ABubblePushedOffAnotherThatIsThenGoneFloatsOnTheAirAgain()
        {
            StartLevel(1);
            // Runs one frame so the level is in place before the test bubbles are added.
            Harness.Run("wait 1\n");
            GreenBubble bubble = new GreenBubble(300, 300), other = new GreenBubble(306, 300);
            Global.GAME.Scene.Add(bubble);
            Global.GAME.Scene.Add(other);
            // The scene takes in added entities only after a frame's update, so this frame brings
            // both bubbles in together, 6 px apart.
            Harness.Run("wait 1\n");
            other.RemoveSelf();
            Harness.Run("wait 1\n");
            float x = bubble.X, y = bubble.Y;

            Harness.Run("wait 30\n");

            // The air carries it a pixel a frame; the push off a bubble is 7.
            Assert.True(Math.Abs(bubble.X - x) + Math.Abs(bubble.Y - y) <= 30, "pushed on to " + bubble.X + ", " + bubble.Y);
        }

        [Fact]
        public void PlayerWalkingIntoAFloatingBubblePopsIt()
        {
            StartLevel(1);
            int popped = Global.emptyBubblesPopped;
            // Z fires, and holding D walks player 1 right into the bubble.
            Harness.Run("press Z\ndown D\nwait 25\n");
            Assert.Single(All<GreenBubble>());

            Harness.Run("wait 50\n");
            Assert.Empty(All<GreenBubble>());
            Assert.Equal(popped + 1, Global.emptyBubblesPopped);
            // Popping one empty bubble is worth 10 points here.
            Assert.Equal(10, Global.Score);
        }

        [Fact]
        public void PoppedWaterBubbleReleasesWaterThatCarriesTheEnemiesAway()
        {
            StartLevel(1);
            Harness.Run("wait 300\n");
            // The water runs along the floor and falls through the opening in its middle: it comes when the enemies are down,
            // on player 1 out of their way.
            Global.player.X = 300;
            // Waits until a chomper is below y 440, that is, down on the floor.
            RunUntil(() => All<Chomper>().Exists(c => c.Y > 440), 300);
            int drowned = Global.drownedEnemies;
            // The water levels drop these in from the top; this one comes down on the player's head.
            Global.GAME.Scene.Add(new WaterBubble(304, 440, "default"));

            // Within 15 frames the bubble has popped on the player and left water.
            Harness.Run("wait 15\n");
            Assert.Empty(All<WaterBubble>());
            Assert.NotEmpty(All<Water>());

            RunUntil(() => Global.drownedEnemies > drowned, 600);
            Assert.True(All<Chomper>().Count < 3);
            Assert.True(Global.drownedEnemies > drowned, "the water carries an enemy away");
        }

        [Fact]
        public void WaterStartedAFractionOfAPixelAbovePlatformRunsOffItsEnd()
        {
            StartLevel(5);
            Harness.Run("wait 1\n");
            // Level 5's platform at y 216 runs from x 472 to the right wall; this water's box ends 0.7 px above it.
            Water water = new Water(600.3f, 203.3f, false, "player");
            Global.GAME.Scene.Add(water);

            RunUntil(() => water.X < 440, 300);
            Assert.True(water.X < 440, "the water runs left along the platform and off its end");
            RunUntil(() => water.Scene == null, 300);
            Assert.True(water.Y > 480, "and falls on down through the floor");
        }

        [Fact]
        public void WaterRunningLeftIntoAFloorOpeningTakesThePlayerItCarriesThroughAndBackInAtTheTop()
        {
            StartLevel(5);
            Harness.Run("wait 1\n");
            // Level 5's floor is open at x 96-143; the player rides water running left along the floor toward it.
            Water water = new Water(200, 452, false, "player");
            Global.GAME.Scene.Add(water);
            // Puts player 1 on top of the water, 11 px above its y.
            Global.player.X = 200;
            Global.player.Y = 441;

            RunUntil(() => Global.player.Y < 0, 200);
            Assert.Null(water.Scene);
            Assert.True(Global.player.Y < 0, "he goes down through the opening with the water and comes back at the top");
            // He comes back in at the top within the opening's x range, 96 to 143.
            Assert.InRange(Global.player.X, 96, 143);
        }

        [Fact]
        public void PlayerWithBlowLightningBubblesBlowsLightningWhoseBoltZapsAnEnemy()
        {
            StartLevel(10);
            // This is a static flag, so it applies to every player created from here on.
            Player.BlowLightningBubbles = true;
            int zapped = Global.zappedEnemies;
            // Two chompers of level 10 land on the floor; the player blows against the left wall, so the bubble pops at once.
            Harness.Run("press A\nwait 450\npress Z\n");

            // The lightning bubble and then its bolt must each appear within 40 frames.
            RunUntil(() => All<LightningBubble>().Count > 0, 40);
            Assert.NotEmpty(All<LightningBubble>());
            RunUntil(() => All<LittleLightningBolt>().Count > 0, 40);
            Assert.NotEmpty(All<LittleLightningBolt>());

            RunUntil(() => Global.zappedEnemies > zapped, 200);
            Assert.True(Global.zappedEnemies > zapped, "the bolt hits an enemy");
            Assert.True(All<Chomper>().Count < 4);
        }

        [Fact]
        public void BlueBeadsScanTheHolesForExtendLettersThatThePlayerCollects()
        {
            StartLevel(11);
            // Level 11 has a hole in the floor next to the player; he drops through it and out at the top.
            Harness.Run("down D\n");
            RunUntil(() => Global.player.Y < 0, 200);
            Global.GAME.Scene.Add(new SpecialItem(Global.player.X + 32, Global.player.Y, "blueBeads"));

            RunUntil(() => Global.PlayerExtend.Count > 0, 60);
            Assert.NotEmpty(Global.PlayerExtend);
            // Every letter collected must be one of these six names.
            Assert.Subset(new HashSet<string> { "ered", "x", "t", "egreen", "n", "d" }, new HashSet<string>(Global.PlayerExtend));
        }
    }
}
