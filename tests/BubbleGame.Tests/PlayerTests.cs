/*
 * Checks players walking, jumping, bubbling, dying and being rescued on level one, and the
 * controls of two to four players, all driven by key scripts. StartLevelOne runs one menu frame,
 * then loads level one with the flag for the player count. The buttons, in player order, are D to
 * walk right for player one, Numpad1, Left and V to walk left for players two to four, X,
 * Multiply, RShift and Period to jump, and Z, Subtract, Slash and Comma to fire. Results are read
 * from Global's player references, lives and counters.
 */
using System;
using System.Linq;
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.scenes;
using BubbleGame.scenes.Levels;
using Otter;
using Xunit;

namespace BubbleGame.Tests
{
    public class PlayerTests
    {
        // The hitbox (Y + 9, 14 high) rests on the floor tiles at y 464.
        const float OnTheFloor = 441;
        // ... or on the lowest platforms of level 1, 48 px higher.
        const float OnTheLowestPlatform = 393;

        static void StartLevelOne(int players)
        {
            Harness.NewGame();
            Harness.Run("wait 1\n", new MenuScreen());
            Global.LoadLevel(1, players == 1, players == 2, players == 3, players == 4, true);
            Harness.Run("wait 10\n");
        }

        static string Anim(Entity player)
        {
            // The cast throws if the player's graphic is not a Spritemap<string>.
            return ((Spritemap<string>) player.Graphic).CurrentAnim;
        }

        [Fact]
        public void PlayerOneWalksJumpsAndBlowsABubbleThatTurnsGreen()
        {
            StartLevelOne(1);
            Player player = Global.player;
            Assert.Equal(OnTheFloor, player.Y);
            Assert.Equal("standRight", Anim(player));

            Harness.Run("press X\nwait 15\n");
            // Fifteen frames into a jump he is more than 30 px above the floor; 60 more frames
            // bring him back down.
            Assert.True(player.Y < OnTheFloor - 30, "jumped to " + player.Y);
            Harness.Run("wait 60\n");
            Assert.Equal(OnTheFloor, player.Y);

            // D is held for 30 frames; 5 frames after release he has stopped.
            Harness.Run("down D\nwait 30\nup D\nwait 5\n");
            float walkedTo = player.X;
            Assert.True(walkedTo > 50, "walked right to " + walkedTo);
            Harness.Run("press X\nwait 80\n");
            // From there a jump lands him on the lowest platform, 48 px up: 441 - 48 = 393.
            Assert.Equal(OnTheLowestPlatform, player.Y);
            Harness.Run("down A\nwait 10\nup A\nwait 5\n");
            Assert.True(player.X < walkedTo);
            Assert.Equal("standLeft", Anim(player));

            Harness.Run("press Z\n");
            Assert.Single(Global.GAME.Scene.GetEntities<FiredBubble>());
            Assert.Empty(Global.GAME.Scene.GetEntities<GreenBubble>());
            // Within 40 frames the fired bubble turns into a green one: one removed, one added.
            Harness.Run("wait 40\n");
            Assert.Empty(Global.GAME.Scene.GetEntities<FiredBubble>());
            Assert.Single(Global.GAME.Scene.GetEntities<GreenBubble>());
        }

        [Fact]
        public void HoldingJumpPlayerOneBouncesOffABubbleAboveAFloorJumpsReachAndLetGoHePopsIt()
        {
            StartLevelOne(1);
            Player player = Global.player;
            // The popped-bubble counter is read first, so the later check needs exactly one more
            // pop.
            int popped = Global.emptyBubblesPopped;
            // A bubble rises under him as he comes down from a jump.
            Harness.Run("down X\nwait 20\n");
            // The bubble is placed 8 px right of him and 40 px below his Y, so it rises into him
            // as he comes down.
            GreenBubble bubble = new GreenBubble(player.X + 8, player.Y + 40);
            Global.GAME.Scene.Add(bubble);
            // The smallest Y over 60 frames is his highest point.
            float highest = OnTheFloor;
            for (int i = 0; i < 60; i++)
            {
                Harness.Run("wait 1\n");
                highest = Math.Min(highest, player.Y);
            }
            // A jump from the floor tops out at 389.
            Assert.True(highest < 380, "bounced up to " + highest);
            // While jump is held, the bubble stays in the scene.
            Assert.Same(Global.GAME.Scene, bubble.Scene);

            // Letting go of X pops the bubble within 60 frames and adds one to the counter.
            Harness.Run("up X\nwait 60\n");
            Assert.Null(bubble.Scene);
            Assert.Equal(popped + 1, Global.emptyBubblesPopped);
            Harness.Run("wait 120\n");
            Assert.Equal(OnTheFloor, player.Y);
        }

        [Fact]
        public void PlayerOneLosesALifeWalkingIntoAnEnemyAndComesBackAtTheStart()
        {
            StartLevelOne(1);
            // The chomper stands on the floor at x 80, in his path walking right from the start.
            Global.GAME.Scene.Add(new Chomper(80, OnTheFloor, 80, OnTheFloor, "chomperOnTheFloor"));

            Harness.Run("down D\nwait 60\nup D\nwait 60\n");

            Assert.Equal(1, Global.PlayerLives);
            // After the death he is back at the starting X, not bubbled.
            Assert.Equal(Global.PlayerStartingLocationX, Global.player.X);
            Assert.False(Global.IsPlayerDeathBubbled);
        }

        [Fact]
        public void PlayerOneOutOfLivesIsPoppedOutOfHisDeathBubbleByPlayerTwoAndJumpsAgain()
        {
            StartLevelOne(2);
            Player player = Global.player;
            // With no lives left in a two-player game, the next death puts him in a death bubble.
            Global.PlayerLives = 0;
            Global.GAME.Scene.Add(new Chomper(80, OnTheFloor, 80, OnTheFloor, "chomperOnTheFloor"));
            Harness.Run("down D\nwait 60\nup D\n");
            // The loop waits, for at most 600 frames, until he is bubbled and has risen above y
            // 420.
            for (int i = 0; i < 600 && !(Global.IsPlayerDeathBubbled && player.Y < 420); i++) Harness.Run("wait 1\n");
            Assert.True(Global.IsPlayerDeathBubbled);

            // Player two jumps into the bubble from the floor under it.
            foreach (Chomper chomper in Global.GAME.Scene.GetEntities<Chomper>()) chomper.RemoveSelf();
            Harness.Run("wait 1\n");
            // Player two is put right under the bubble; one frame of Multiply is his jump.
            Global.player2.X = player.X;
            Harness.Run("down Multiply\nwait 1\nup Multiply\nwait 150\n");
            Assert.False(Global.IsPlayerDeathBubbled);
            // Released, player one falls back to the floor.
            Assert.Equal(OnTheFloor, player.Y);

            Harness.Run("press X\nwait 15\n");
            Assert.True(player.Y < OnTheFloor - 30, "jumped to " + player.Y);
        }

        [Fact]
        public void TheThreePlayerGameStartsFromTheMenuAndPlayerThreeWalksJumpsAndFires()
        {
            Harness.NewGame();
            // Two presses of S move to the three-player row and Return starts the game; 600 frames
            // cover the intro, whose scene name the game prints, and the load of level one.
            string printed = Harness.Run("wait 2\npress S\nwait 2\npress S\nwait 2\npress Return\nwait 600\n", new MenuScreen());

            Assert.Contains("scene IntroScreen", printed);
            Assert.IsType<LevelOne>(Global.GAME.Scene);
            Assert.Equal(3, Global.NumberOfPlayers);
            Assert.Equal(new[] { OnTheFloor, OnTheFloor, OnTheFloor }, new[] { Global.player.Y, Global.player2.Y, Global.player3.Y });
            Assert.Empty(Global.GAME.Scene.GetEntities<Player4>());

            Player3 player3 = Global.player3;
            float startX = player3.X;
            Harness.Run("down Left\nwait 20\nup Left\npress RShift\nwait 15\n");
            Assert.True(player3.X < startX - 10, "walked left to " + player3.X);
            Assert.True(player3.Y < OnTheFloor - 30, "jumped to " + player3.Y);
            Harness.Run("wait 60\npress Slash\n");
            // Landing from the jump, he may be on the floor or on the lowest platform, depending
            // on where his walk left him.
            Assert.Contains(player3.Y, new[] { OnTheFloor, OnTheLowestPlatform });
            Assert.Single(Global.GAME.Scene.GetEntities<FiredBubble3>());
            // Player one has not moved, so player three's keys drive only player three.
            Assert.Equal(Global.PlayerStartingLocationX, Global.player.X);
        }

        [Fact]
        public void EachPlayerOfAFourPlayerGameWalksJumpsAndFiresWithItsOwnButtons()
        {
            StartLevelOne(4);
            Entity[] players = { Global.player, Global.player2, Global.player3, Global.player4 };
            float[] startX = players.Select(p => p.X).ToArray();
            Assert.All(players, p => Assert.Equal(OnTheFloor, p.Y));

            Harness.Run("down D\ndown Numpad1\ndown Right\ndown V\nwait 20\nup D\nup Numpad1\nup Right\nup V\nwait 5\n");
            Assert.True(players[0].X > startX[0] + 10 && players[2].X > startX[2] + 10, "P1, P3 walked right");
            // The same 20 frames move players one and three right and players two and four left.
            Assert.True(players[1].X < startX[1] - 10 && players[3].X < startX[3] - 10, "P2, P4 walked left");

            // The four jump buttons are held for one frame.
            Harness.Run("down X\ndown Multiply\ndown RShift\ndown Period\nwait 1\nup X\nup Multiply\nup RShift\nup Period\nwait 15\n");
            Assert.All(players, p => Assert.True(p.Y < OnTheFloor - 30, p.GetType().Name + " jumped to " + p.Y));
            Harness.Run("wait 60\npress Z\npress Subtract\npress Slash\npress Comma\n");
            // Each landed on the floor or the lowest platform before firing, and each fired
            // exactly one bubble of its own type.
            Assert.All(players, p => Assert.Contains(p.Y, new[] { OnTheFloor, OnTheLowestPlatform }));
            Scene scene = Global.GAME.Scene;
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { scene.GetEntities<FiredBubble>().Count, scene.GetEntities<FiredBubble2>().Count, scene.GetEntities<FiredBubble3>().Count, scene.GetEntities<FiredBubble4>().Count });
        }

        [Fact]
        public void TheRoundClearCarriesEachPlayerToItsStartSpotInTheNextLevel()
        {
            StartLevelOne(4);
            Entity[] levelOnePlayers = { Global.player, Global.player2, Global.player3, Global.player4 };
            Scene levelOne = Global.GAME.Scene;
            // Each player walks for 20 frames, so none is still on its start spot when the round
            // is cleared.
            Harness.Run("down D\ndown Numpad3\ndown Left\ndown N\nwait 20\nup D\nup Numpad3\nup Left\nup N\n");

            // The chompers are removed through the game's own calls rather than by being popped,
            // then the scene is checked for enemies left alive.
            foreach (Chomper chomper in levelOne.GetEntities<Chomper>())
            {
                Global.CheckIfYouAreLastChomper(chomper);
                chomper.Destroy(true);
            }
            Shared.AreAllEnemiesDead(levelOne);
            // Polled in 10-frame steps, for up to 2000 frames, until the scene is no longer level
            // one.
            for (int frames = 0; frames < 2000 && Global.GAME.Scene == levelOne; frames += 10)
            {
                Harness.Run("wait 10\n");
            }
            // Ten more frames after the switch let the new level place its players.
            Harness.Run("wait 10\n");

            float[] startX = { Global.PlayerStartingLocationX, Global.SecondStartingLocationX, Global.ThirdStartingLocationX, Global.FourthStartingLocationX };
            Assert.IsType<LevelTwo>(Global.GAME.Scene);
            // The level one player objects are also moved to the start spots, at
            // PlayerStartingLocationY.
            Assert.Equal(startX, levelOnePlayers.Select(p => p.X));
            Assert.All(levelOnePlayers, p => Assert.Equal(Global.PlayerStartingLocationY, p.Y));
            Entity[] levelTwoPlayers = { Global.player, Global.player2, Global.player3, Global.player4 };
            // The level two players stand on the same start X values, on the floor.
            Assert.Equal(startX, levelTwoPlayers.Select(p => p.X));
            Assert.All(levelTwoPlayers, p => Assert.Equal(OnTheFloor, p.Y));
        }
    }
}
