/*
 * Runs a fire bubble each frame. It drifts on air-current tiles, is shoved away from overlapping
 * bubbles, wraps around the screen edges, and steps through red, dying and death animations that
 * are tracked in flags. Outside code sets one of the four public popped flags. Update then drops
 * the bubble's tag and plays pop, and on pop's second frame it lets Shared check neighbouring
 * bubbles. Destroy then counts the pop, may drop fruit, and spawns falling fire for the popping
 * player.
 */
using System;
using BubbleGame.entities.effects;
using BubbleGame.ui.ExtendScores;
using BubbleGame.ui.FruitScores;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.entities.bubbles
{
	class FireBubble : Entity
	{
		private Spritemap<string> _spriteMap;

		private int bubbleLife = 20;
		private int bubbleRed = 30;
		private bool isBubbleRed = false;
		private bool isBubbleAlmostDead = false;
		private int bubbleDying = 40;

		public bool isBubbleDead = false;
		private bool bubble = true;
		public bool one = false;
		public bool two = false;
		public bool three = false;

		private bool _amICollidingWithBubbles = false;

		public BasicMovement Movement;
		/// <summary>
		/// 0.609077 × 15 is about 9.14, which is the push given by air tiles; the shove off other
		/// bubbles uses seven times that, about 63.95 per frame.
		/// </summary>
		private float forcedSpeed = 0.609077f * 15;

		private double angleInRadians;
		private double reverseAngleInRadians;
		private int firstTimer = 0;
        
		private int bubbleTimer = 0;

		private string _whichPlayer;
		public bool isPlayerOnePopped = false;
		public bool isPlayerTwoPopped = false;
		public bool isPlayerThreePopped = false;
		public bool isPlayerFourPopped = false;
        
		public bool isLeft = false;


		public override void Update()
		{
			base.Update();
			if (bubbleTimer <= 0)
			{
				bubbleTimer = Rand.Int(100, 1000);
				_amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
			}

			if (_amICollidingWithBubbles)
				_amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

			// The shove goes against angleInRadians. With the starting angle 0, cos is 1 and sin
			// is 0, so X drops by about 63.95 and Y stays the same.
			if (_amICollidingWithBubbles)
			{
				var _forcedSpeed = forcedSpeed * 7;
				X -= _forcedSpeed * (float) Math.Cos(angleInRadians);
				Y -= _forcedSpeed * (float) Math.Sin(angleInRadians);
			}

			// Only the first matching air tile, checked in the order left, right, up, down, forces
			// the axis, so overlapping currents resolve to the earlier one.
			if (AmICollidingWithAirLeft(Collider))
				Movement.Axis.ForceState(-forcedSpeed, 0);
			else if (AmICollidingWithAirRight(Collider))
				Movement.Axis.ForceState(forcedSpeed, 0);
			else if (AmICollidingWithAirUp(Collider))
				Movement.Axis.ForceState(0, -forcedSpeed);
			else if (AmICollidingWithAirDown(Collider))
				Movement.Axis.ForceState(0, forcedSpeed);

			if (bubbleLife <= 0 && bubble)
			{
				bubble = false;
				one = true;
				isBubbleRed = true;
			}

			if (bubbleRed > 0 && isBubbleRed)
				bubbleRed--;
			if (bubbleRed <= 0 && isBubbleRed)
			{
				isBubbleRed = false;
				isBubbleAlmostDead = true;
				two = true;
			}

			if (bubbleDying > 0 && isBubbleAlmostDead)
				bubbleDying--;
			if (bubbleDying <= 0 && isBubbleAlmostDead)
			{
				isBubbleAlmostDead = false;
				isBubbleDead = true;
				three = true;
			}

			if (isBubbleRed && one)
			{
				one = false;
				_spriteMap.Play("red");
			}
			else if (isBubbleAlmostDead && two)
			{
				two = false;
				_spriteMap.Play("dying");
			}
			else if ((isBubbleDead && three) || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped ||
			        isPlayerFourPopped)
			{
				Collider.RemoveTag((int) Global.Type.FIREBUBBLE);
				if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
				{
					// Pop is started only if it isn't already running, so it is not restarted on
					// every frame that a popped flag stays set.
					if (_spriteMap.CurrentAnim != "pop")
						_spriteMap.Play("pop");
				}
				else
				{
					three = false;
					_spriteMap.Play("death");
				}
			}

			// Removal waits until the animation reaches index 1. A timeout death just removes the
			// entity, while a pop goes through the neighbour check and Destroy.
			if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
			{
				RemoveSelf();
			}
			else if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
			{
				Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped,
					Collider, this, isLeft, Scene);
				Destroy();
			}

			if (firstTimer > 0)
				firstTimer--;
			if (firstTimer <= 0 && _amICollidingWithBubbles == true)
			{
				angleInRadians = GetAngle(Rand.Float(0, 359));
				firstTimer = Rand.Int(100, 200);
			}

			if (bubbleTimer > 0)
				bubbleTimer--;
            
			var offScreenOffset = 24;
			if (X < -offScreenOffset)
				X = (800 - 89);
			else if (X > (800 - 89))
				X = -offScreenOffset;

			// A bubble below 471 reappears at −23, one unit inside the top limit, so the < −24
			// test does not send it straight back down.
			if (Y < -offScreenOffset)
				Y = (500 - 29);
			else if (Y > (500 - 29))
				Y = -offScreenOffset + 1;

			if (Y <= -2 && Global.IsAirAtTopGoingUp)
				Y -= 5;
			else if (Y <= -2)
				Y += 7;
		}

		public double GetAngle(float angle)
		{
			var angleInRadians = MathHelper.ToRadians(angle);
			reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

			return angleInRadians;
		}

		public bool AmICollidingWithAirUp(Collider c)
		{
            
			if (c.Collide(X, Y, (int) Global.Type.AIRUP) != null)
				return true;

			return false;
		}

		public bool AmICollidingWithAirRight(Collider c)
		{
			if (c.Collide(X, Y, (int) Global.Type.AIRRIGHT) != null)
				return true;

			return false;
		}

		public bool AmICollidingWithAirLeft(Collider c)
		{
			if (c.Collide(X, Y, (int) Global.Type.AIRLEFT) != null)
				return true;

			return false;
		}

		public bool AmICollidingWithAirDown(Collider c)
		{
			if (c.Collide(X, Y, (int) Global.Type.AIRDOWN) != null)
				return true;

			return false;
		}

		/// <summary>
		/// Counts the pop and, when fruit drops are on, adds the current fruit 30 right and 2 below
		/// the bubble. With disappear set it only removes itself; otherwise it first spawns falling
		/// fire facing by isLeft and owned by the popping player.
		/// </summary>
		public void Destroy(bool disappear = false)
		{
			Global.FBubblesPopped++;
			if (Global.isFruitDrop)
			{
				Scene.Add(new Item(X + 30, Y + 2, Global.FruitNumber, Global.FruitScore));
			}
            
			if (disappear)
			{
				RemoveSelf();
				return;
			}
			Scene.Add(new FallingFire(X, Y, isLeft, GrabPlayer()));
			RemoveSelf();
		}

		/// <summary>
		/// Returns the first set popped flag in player order one to four. With none set it falls
		/// through to "player4".
		/// </summary>
		public string GrabPlayer()
		{
			if(isPlayerOnePopped)
				return "player";
			if (isPlayerTwoPopped)
				return "player2";
			if (isPlayerThreePopped)
				return "player3";
			return "player4";
		}

		public override void Render()
		{
			base.Render();
		}
	}
}
