/*
 * A flame that moves under platforming physics, burns any enemy it touches and passes the firing
 * player's flag on to that enemy. The constructor sets up a PlatformingMovement with a locked WASD
 * axis and a button with no keys added, so only gravity and collision with SOLID tiles and
 * GREENBUBBLE entities move it. Each update lets the components step, removes the flame on its
 * first wall overlap, and makes it drop straight down once nothing is below it. It then checks
 * eight enemy tags and marks, counts and destroys each enemy it touches. The flame is also removed
 * when it leaves the bounds or when its Timer reaches 1000.
 */
using Otter;
using BubbleGame.entities.Enemies;
namespace BubbleGame.entities.effects
{
	class Fire : Entity
	{
		private Spritemap<string> _spriteMap;
		PlatformingMovement movement;
		Button button;
		public bool isPlayerOnePopped = false;
		public bool isPlayerTwoPopped = false;
		public bool isPlayerThreePopped = false;
		public bool isPlayerFourPopped = false;
		private bool _isLeft;
		/// <summary>
		/// Makes sure the wall-overlap removal in Update runs only once.
		/// </summary>
		private bool _first;
		public Fire(float x, float y, bool isLeft, string whichPlayer)
		{
			movement = new PlatformingMovement(100, 10000, 100);
			button = new Button();
			_first = true;
			X = x;
			Y = y;
			_isLeft = isLeft;
			SetHitbox(8, 8, (int)Global.Type.FIRE);
			// Shifts the 8 by 8 box 4 pixels in on both axes, which centres it inside the 16 by 16
			// sprite cell.
			Collider.X = Collider.Y = 4;
			_spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
			_spriteMap.Add("main", new[] { 41, 42, 41, 40, 56 }, new[] { 2f, 2f });
			_spriteMap.Play("main", true);
			Graphic = _spriteMap;
			Layer = 1;
			// The axis is locked further down, so keyboard input never steers the flame.
			Axis axis = Axis.CreateWASD();
			movement.Axis = axis;
			movement.Collider = Collider;
			movement.JumpButton = button;
			movement.JumpStrength = 200;
			movement.VariableJumpHeight = false;
			movement.JumpsMax = 1;
			movement.SpeedScale = 100;
			// Registers SOLID tiles and GREENBUBBLE entities as things the movement collides with.
			movement.AddCollision((int)Global.Type.SOLID);
			movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE);

			AddComponents(axis, movement, button);
			// These accelerations are set after AddComponents, and Update overwrites them with 0
			// as soon as the flame is off the ground.
			movement.Acceleration[AccelType.Air] = 25;
			movement.Acceleration[AccelType.Ground] = 65;
			movement.Axis.Locked = true;
			// Exactly one flag is set for the four recognised strings; any other value leaves all
			// four false.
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
			// Overlapping a SOLID tile at the current position removes the flame, and _first stops
			// Destroy from being called a second time. Destroy does not return from Update, so the
			// remaining checks still run this frame.
			if (AmICollidingWithWalls(Collider) && _first == true)
			{
				_first = false;
				Destroy();
			}
			// Probes one pixel below the flame. When nothing is there, sideways speed and both
			// accelerations drop to 0 and gravity is set to 20, so the flame falls straight down.
			// These values are not restored when it lands.
			if (!AmICollidingDown(1, Collider))
			{
				movement.Acceleration[AccelType.Air] = 0;
				movement.Speed.X = 0;
				movement.Gravity = 20;
				movement.Acceleration[AccelType.Ground] = 0;
			}

			// Unlike the lightning bolt, this check skips the IsTrapped test. Any touched enemy is
			// marked IsFire before the last-enemy check, counted in Global.burnedEnemies, given
			// the firing player's flag and destroyed. The same sequence repeats for each of the
			// eight tags, and each cast assumes the tag belongs to the named class.
			Collider side = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
			if (side != null)
			{
				Chomper barn = (Chomper)side.Entity;
				barn.IsFire = true;
				Global.CheckIfYouAreLastChomper(barn);
				Global.burnedEnemies++;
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

			Collider side2 = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
			if (side2 != null)
			{
				Ghost shed = (Ghost)side2.Entity;
				shed.IsFire = true;
				Global.CheckIfYouAreLastGhost(shed);
				Global.burnedEnemies++;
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
			}

			Collider side3 = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
			if (side3 != null)
			{
				Springy tree = (Springy)side3.Entity;
				tree.IsFire = true;
				Global.CheckIfYouAreLastSpringy(tree);
				Global.burnedEnemies++;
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
			}

			Collider side4 = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
			if (side4 != null)
			{
				Grumpy trunk = (Grumpy)side4.Entity;
				trunk.IsFire = true;
				Global.CheckIfYouAreLastGrumpy(trunk);
				Global.burnedEnemies++;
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
			}

			Collider side5 = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
			if (side5 != null)
			{
				Pulpul house = (Pulpul)side5.Entity;
				house.IsFire = true;
				Global.CheckIfYouAreLastPulpul(house);
				Global.burnedEnemies++;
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
			}

			Collider side6 = Collide((int)X, (int)Y, (int)Global.Type.WHALE);
			if (side6 != null)
			{
				Whale elephant = (Whale)side6.Entity;
				elephant.IsFire = true;
				Global.CheckIfYouAreLastWhale(elephant);
				Global.burnedEnemies++;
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
			}

			Collider side7 = Collide((int)X, (int)Y, (int)Global.Type.INVADER);
			if (side7 != null)
			{
				Invader human = (Invader)side7.Entity;
				human.IsFire = true;
				Global.CheckIfYouAreLastInvader(human);
				Global.burnedEnemies++;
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
			}

			Collider side8 = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
			if (side8 != null)
			{
				Drunk engineer = (Drunk)side8.Entity;
				engineer.IsFire = true;
				Global.CheckIfYouAreLastDrunk(engineer);
				Global.burnedEnemies++;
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
			}
			// Runs on every update after all eight tags are checked, whether or not anything
			// burned.
			Shared.AreAllEnemiesDead(Scene);

			// The horizontal bounds match the bolt's 0 to 720, and dropping below Y 480 also
			// removes the flame.
			if (X < 0 || X > 720)
			{
				RemoveSelf();
			}
			if (Y > 480)
			{
				Destroy();
			}
			// Hits do not remove the flame, so this Timer limit applies even to a flame that has
			// already burned enemies.
			if (Timer >= 1000)
			{ // if nothing is hit for 1000 ticks it needs to destroy itself!
				Destroy();
			}
		}//end update
		/// <summary>
		/// Tests the given collider against SOLID tiles at the entity's current position. The
		/// directional variants below do the same with the position shifted by speed pixels; for
		/// example, AmICollidingDown(1, c) probes one pixel lower.
		/// </summary>
		public bool AmICollidingWithWalls(Collider c)
		{

			Collider side1 = c.Collide((int)X, (int)Y, (int)Global.Type.SOLID);
			if (side1 != null) { return true; }
			return false;
		}//end AmICOllidingWithMap
		public bool AmICollidingRight(int speed, Collider c)
		{
			Collider side1 = c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID);
			if (side1 != null) { return true; }
			return false;
		}//end AmICollidingRight
		public bool AmICollidingLeft(int speed, Collider c)
		{
			Collider side1 = c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID);
			if (side1 != null) { return true; }
			return false;
		}//end AmICollidingLeft
		public bool AmICollidingUp(int speed, Collider c)
		{
			Collider side1 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID);
			if (side1 != null) { return true; }
			return false;
		}//end AmICollidingUp
		public bool AmICollidingDown(int speed, Collider c)
		{
			Collider side1 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID);
			if (side1 != null) { return true; }
			return false;
		}//end AmICollidingDown
		/// <summary>
		/// Called by the wall, floor and timer checks; it only calls RemoveSelf.
		/// </summary>
		public void Destroy()
		{
			RemoveSelf();
		}//end destroy
		public override void Render()
		{
			base.Render();
		}
	}//end class
}//end namespace
