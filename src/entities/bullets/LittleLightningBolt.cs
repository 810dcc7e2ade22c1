/*
 * A horizontal projectile that moves 3 pixels per update, destroys any untrapped enemy it touches
 * and passes the firing player's flag on to that enemy. The constructor records the firing player
 * as one of four flags. Each update moves the bolt, then probes eight enemy tags at its new
 * position. For each untrapped enemy it hits, it sets IsLightningBolt, increments
 * Global.zappedEnemies, copies the player flags and calls Destroy(false), then has
 * Shared.AreAllEnemiesDead inspect the scene. Hits do not remove the bolt; it is removed once X
 * leaves 0 to 720, or when Destroy is called.
 */
using Otter;
using BubbleGame.entities.Enemies;

namespace BubbleGame.entities.bullets
{
	class LittleLightningBolt : Entity
	{
		private Spritemap<string> _spriteMap;
		/// <summary>
		/// Records which player fired the bolt. Exactly one flag is set when whichPlayer is
		/// "player", "player2", "player3" or "player4"; any other string leaves all four false, and
		/// hit enemies then receive no player flag.
		/// </summary>
		public bool isPlayerOnePopped = false;
		public bool isPlayerTwoPopped = false;
		public bool isPlayerThreePopped = false;
		public bool isPlayerFourPopped = false;
		/// <summary>
		/// Sets the direction of travel once, at construction: true lowers X by 3 on every update,
		/// and false raises it by 3.
		/// </summary>
		private bool _isLeft;
		public LittleLightningBolt(float x, float y, bool isLeft, string whichPlayer)
		{
			X = x;
			Y = y;
			_isLeft = isLeft;
			// The 16 by 16 box matches the sprite cell, and the LITTLELIGHTNINGBOLT tag is what
			// collision queries use to find the bolt.
			SetHitbox(16, 16, (int)Global.Type.LITTLELIGHTNINGBOLT);

			_spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
			_spriteMap.Add("main", new[] { 36 }, new[] { 10f, 10f }); // Lightning Bolt
			// The sprite is mirrored only when the bolt travels right, so one frame serves both
			// directions.
			if (!isLeft)
			{
				_spriteMap.FlippedX = true;
			}
			Graphic = _spriteMap;
			_spriteMap.Play("main", true);
			if (whichPlayer == "player")
			{
				isPlayerOnePopped = true;
			}
			if (whichPlayer == "player2")
			{
				isPlayerTwoPopped = true;
			}
			if (whichPlayer == "player3")
			{
				isPlayerThreePopped = true;
			}
			if (whichPlayer == "player4")
			{
				isPlayerFourPopped = true;
			}
		}//end constructor

		public override void Update()
		{
			
			base.Update();
			if (_isLeft)
			{
				X -= 3;
			}
			else
			{
				X += 3;
			}

			// Collision is tested after the move, at the new position. Collide returns at most one
			// collider per tag, so each of the eight checks handles at most one enemy per update.
			Collider side = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
			if (side != null)
			{
				// The cast assumes every ENEMY-tagged entity is a Chomper, and another class with
				// that tag would throw InvalidCastException. The same assumption holds for each
				// tag and class below.
				Chomper barn = (Chomper)side.Entity;
				// Called before the trapped test, so a trapped enemy touched by the bolt still
				// goes through the last-enemy check even though it is not destroyed here.
				Global.CheckIfYouAreLastChomper(barn);
				// Trapped enemies are left alone. For any other enemy, the IsLightningBolt flag,
				// the global counter and the firing player's flag are all set before
				// Destroy(false), so they are already in place when the enemy handles its own
				// removal.
				if (!barn.IsTrapped)
				{
					barn.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						barn.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						barn.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						barn.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						barn.isPlayerFourPopped = true;
					}
					barn.Destroy(false);
				}
			}//end if barn

			Collider side2 = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
			if (side2 != null)
			{
				Ghost shed = (Ghost)side2.Entity;
				Global.CheckIfYouAreLastGhost(shed);
				if (!shed.IsTrapped)
				{
					shed.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						shed.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						shed.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						shed.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						shed.isPlayerFourPopped = true;
					}
					shed.Destroy(false);
				}//end if not trapped
			}//end if shed

			Collider side3 = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
			if (side3 != null)
			{
				Springy tree = (Springy)side3.Entity;
				Global.CheckIfYouAreLastSpringy(tree);
				if (!tree.IsTrapped)
				{
					tree.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						tree.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						tree.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						tree.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						tree.isPlayerFourPopped = true;
					}
					tree.Destroy(false);
				}//end if not trapped
			}//end if tree

			Collider side4 = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
			if (side4 != null)
			{
				Grumpy trunk = (Grumpy)side4.Entity;
				Global.CheckIfYouAreLastGrumpy(trunk);
				if (!trunk.IsTrapped)
				{
					trunk.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						trunk.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						trunk.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						trunk.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						trunk.isPlayerFourPopped = true;
					}
					trunk.Destroy(false);
				}//end if not trapped
			}//end if trunk

			Collider side5 = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
			if (side5 != null)
			{
				Pulpul house = (Pulpul)side5.Entity;
				Global.CheckIfYouAreLastPulpul(house);
				if (!house.IsTrapped)
				{
					house.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						house.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						house.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						house.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						house.isPlayerFourPopped = true;
					}
					house.Destroy(false);
				}//end if not trapped
			}//end if house

			Collider side6 = Collide((int)X, (int)Y, (int)Global.Type.WHALE);
			if (side6 != null)
			{
				Whale elephant = (Whale)side6.Entity;
				Global.CheckIfYouAreLastWhale(elephant);
				if (!elephant.IsTrapped)
				{
					elephant.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						elephant.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						elephant.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						elephant.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						elephant.isPlayerFourPopped = true;
					}
					elephant.Destroy(false);
				}//end if not trapped
			}//end if elephant

			Collider side7 = Collide((int)X, (int)Y, (int)Global.Type.INVADER);
			if (side7 != null)
			{
				Invader human = (Invader)side7.Entity;
				Global.CheckIfYouAreLastInvader(human);
				if (!human.IsTrapped)
				{
					human.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						human.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						human.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						human.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						human.isPlayerFourPopped = true;
					}
					human.Destroy(false);
				}//end if not trapped
			}//end if human

			Collider side8 = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
			if (side8 != null)
			{
				Drunk engineer = (Drunk)side8.Entity;
				Global.CheckIfYouAreLastDrunk(engineer);
				if (!engineer.IsTrapped)
				{
					engineer.IsLightningBolt = true;
					Global.zappedEnemies++;
					if (isPlayerOnePopped)
					{
						engineer.isPlayerOnePopped = true;
					}
					if (isPlayerTwoPopped)
					{
						engineer.isPlayerTwoPopped = true;
					}
					if (isPlayerThreePopped)
					{
						engineer.isPlayerThreePopped = true;
					}
					if (isPlayerFourPopped)
					{
						engineer.isPlayerFourPopped = true;
					}
					engineer.Destroy(false);
				}//end if not trapped
			}//end if engineer
			// Runs on every update, hit or not, after all eight checks, so it sees any kills made
			// this frame.
			Shared.AreAllEnemiesDead(Scene);
			// A hit never removes the bolt, so a single bolt can destroy several enemies along its
			// path before it crosses either edge.
			if (X < 0 || X > 720)
			{
				RemoveSelf();
			}

			
		}//end update

		/// <summary>
		/// Lets other code remove the bolt; it does nothing beyond calling RemoveSelf.
		/// </summary>
		public void Destroy()
		{
			RemoveSelf();
		}//end destroy
	}//end class
}//end namespace
