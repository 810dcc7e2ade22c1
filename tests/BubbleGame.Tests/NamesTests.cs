/*
 * Checks level six encounters and the player-two and player-four spawns. Each test loads a level
 * in a fresh game, adds a fire, fruit or a count of frames, then checks what is left in the scene.
 */
using System.Linq;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.effects;
using BubbleGame.entities.fruit;
using Otter;
using Xunit;

namespace BubbleGame.Tests
{
    public class NamesTests
    {
        /// <summary>
        /// The bottom of the hitbox: Y plus the collider's offset and height, compared against the
        /// floor top at 464.
        /// </summary>
        static float Feet(Entity e)
        {
            return e.Y + e.Collider.Y + e.Collider.Height;
        }

        static void StartLevelSix()
        {
            Harness.NewGame();
            Global.LoadLevel(6, true, false, false, false, true);
            // Thirty frames let level six's enemies, including chomper1 and ghost0, come into the
            // scene.
            Harness.Run("wait 30\n");
        }

        [Fact]
        public void PlayersTwoAndFourStandOnTheFloorOfALevel()
        {
            Harness.NewGame();
            Global.LoadLevel(1, false, false, false, true, true);
            Harness.Run("wait 120\n");

            Assert.Equal(464, Feet(Global.GAME.Scene.GetEntity<Player2>()));
            Assert.Equal(464, Feet(Global.GAME.Scene.GetEntity<Player4>()));
        }

        [Fact]
        public void FireBurnsAChomperIntoFruit()
        {
            StartLevelSix();
            // Single fails unless exactly one chomper carries the ID chomper1.
            Chomper chomper = Global.GAME.Scene.GetEntities<Chomper>().Single(c => c.ID == "chomper1");
            Global.GAME.Scene.Add(new Fire(chomper.X, chomper.Y, false, "player"));
            Harness.Run("wait 3\n");

            Assert.Null(chomper.Scene);
            // The burnt chomper leaves exactly one fruit behind.
            Assert.Single(Global.GAME.Scene.GetEntities<Fruit>());
        }

        [Fact]
        public void FallingFireBurnsAGhostIntoFruit()
        {
            StartLevelSix();
            Ghost ghost = Global.GAME.Scene.GetEntities<Ghost>().Single(g => g.ID == "ghost0");
            Global.GAME.Scene.Add(new FallingFire(ghost.X, ghost.Y, false, "player"));
            Harness.Run("wait 3\n");

            Assert.Null(ghost.Scene);
            Assert.Single(Global.GAME.Scene.GetEntities<Fruit>());
        }

        [Fact]
        public void APoppedEnemysFruitLeapsUpOffItsLedge()
        {
            StartLevelSix();
            // Fruit placed at y 300 must be above y 280 within 10 frames, more than 20 px up.
            Global.GAME.Scene.Add(new Fruit(300, 300, "chomper", 1));
            Harness.Run("wait 10\n");

            Assert.True(Global.GAME.Scene.GetEntity<Fruit>().Y < 280);
        }
    }
}
