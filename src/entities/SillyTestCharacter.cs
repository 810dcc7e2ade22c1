/*
 * Runs a player-controlled platforming entity each frame. Update reads button edges from a shared
 * session controller to pick animations, derives falling and jumping flags from the platforming
 * movement component, and then sets gravity, air acceleration and whether solid tiles block it.
 * After movement it shoves overlapping bubbles and death-bubbled players sideways and probes just
 * above and below to pop bubbles and trapped enemies for points. It then wraps the position around
 * the screen edges and settles walk and fire clips into standing ones. All probes share the
 * canPlayerCollide gate and jumpingCollider, whose shape CheckDoubleUpBlockLeftAndRight briefly
 * changes and then restores.
 */
using System;
using System.Collections;
using static System.Math;
using BubbleGame.Utility;
using Otter;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.ui.FruitScores;

namespace BubbleGame.entities
{
    /// <summary>
    /// Its state is a set of flags rewritten in a fixed order on every Update, so each later step
    /// sees the values the earlier steps set in the same frame. Changing the order of those steps
    /// changes which flag wins.
    /// </summary>
    class SillyTestCharacter : Entity
    {
        /// <summary>
        /// Set to 32 on every jumping frame and on the frame a jump starts. While it stays above 0,
        /// a fall keeps the vertical speed it already has instead of being forced to 100.
        /// </summary>
        public int JumpTimer { get; private set; }
	    /// <summary>
	    /// Clips are registered by name in AddNewSprites. ChangeAnimTo calls Play only when the
	    /// requested name differs from CurrentAnim.
	    /// </summary>
	    Spritemap<string> _spriteMap;
        /// <summary>
        /// Update reads OnGround, JustJumped, SumSpeedX and SumSpeedY from this component. It
        /// writes Speed, Gravity, the per-state Acceleration entries and the list of collision
        /// types that count as solid.
        /// </summary>
        PlatformingMovement movement;
        /// <summary>
        /// Used for every directional, wall and bubble probe. Its resting shape is 14 wide at
        /// offset 9; CheckDoubleUpBlockLeftAndRight narrows it and then puts those values back.
        /// </summary>
        Collider jumpingCollider;
	    BasicMovement bubbleMovement;

        /// <summary>
        /// Both flags are recomputed on every Update from the movement state. When both are false
        /// the character is treated as standing, so gravity and air acceleration are zeroed.
        /// </summary>
        bool _falling;
        bool _jumping;

        /// <summary>
        /// These three fields throttle the jump sound. _soundReset means the sound may play,
        /// _soundPlayed means it was just used, and _soundResetTimer counts the frames until it is
        /// allowed again.
        /// </summary>
        bool _soundPlayed;
        bool _soundReset;
        int _soundResetTimer;

        /// <summary>
        /// Set in the jumping branch when a ceiling or an upper corner blocks the rise. The wall
        /// check then restores air acceleration only if the side wall no longer touches the
        /// narrowed collider.
        /// </summary>
        bool _isDoubleUp;

        /// <summary>
        /// StopWalkingAnimations swaps walk clips for stand clips only when both of these are
        /// false.
        /// </summary>
        bool _hMove;
        bool _vMove;

        /// <summary>
        /// Facing flag that is copied into every popped bubble's isLeft. Together with _isRight it
        /// picks which wall test applies in CheckDoubleUpBlockLeftAndRight.
        /// </summary>
        bool _isLeft;

        //Hacky way to handle when player collides with enemies while an enemy is in death state
        bool canPlayerCollide;

        /// <summary>
        /// Cooldown for the zap sound. Touching a bolt plays the sound only when this is 0 or less,
        /// and then sets it to 20.
        /// </summary>
        int _zapTimer;

        /// <summary>
        /// Facing-right counterpart of _isLeft. The wall checks test it after the left cases, so if
        /// both flags were set, the left branch would run first and return.
        /// </summary>
        bool _isRight;

        int _joyId;
        /// <summary>
        /// The steps run in this order: choose a clip from button edges, derive the flags, apply
        /// physics for the current state, push and pop bubbles, wrap the position, then clean up
        /// animations. Later steps depend on the movement values that earlier steps wrote in the
        /// same frame.
        /// </summary>
        public override void Update()
        {
            base.Update();

            int joystickIndex = 0;

            // int.Parse throws if the stored setting is missing or is not a whole number. The
            // session data must hold a numeric string under this key before the first Update.
            joystickIndex = int.Parse(Global.PausePersonSession.Data.GetString("PPJoystickNumber"));

            // Every button read below goes through this one controller, so all the PP-prefixed
            // button names must be registered on it.
            var controller = Global.PausePersonSession.Controller;

            if (controller.Button("PPTesting").Pressed)
            {
            }

            if (controller.Button("PPTesting2").Pressed)
            {
                // Test input: adds a water bubble 4 pixels right of and 4 pixels below the
                // entity's position.
                Scene.Add(new WaterBubble(X + 4, Y + 4, "default"));
            }

            // Pressed is true only on the frame a button goes down, so each clip here is chosen
            // once per press. If several buttons go down on the same frame, left wins over right
            // and right wins over jump.
            if (controller.Button("PPLeft").Pressed)
            {
                _spriteMap.Play("walkLeft");
            }
            else if (controller.Button("PPRight").Pressed)
            {
                _spriteMap.Play("walkRight");
            }
            else if (controller.Button("PPJump").Pressed)
            {
                _spriteMap.Play("jumpRight");
            }

            // When one direction is released, the clip falls back to whatever is still held. A
            // held jump shows that side's jump clip; otherwise the opposite direction's walk clip
            // plays.
            if (controller.Button("PPLeft").Released)
            {
                if (controller.Button("PPJump").Down)
                {
                    _spriteMap.Play("jumpLeft");
                }
                else if (controller.Button("PPRight").Down)
                {
                    _spriteMap.Play("walkRight");
                }
            }
            if (controller.Button("PPRight").Released)
            {
                if (controller.Button("PPJump").Down)
                {
                    _spriteMap.Play("jumpRight");
                }
                else if (controller.Button("PPLeft").Down)
                {
                    _spriteMap.Play("walkLeft");
                }
            }

            // Releasing jump shows a fall clip facing the held direction. With no direction held
            // it defaults to facing left.
            if (controller.Button("PPJump").Released)
            {
                if (controller.Button("PPRight").Down)
                {
                    _spriteMap.Play("fallRight");
                }
                else if (controller.Button("PPLeft").Down)
                {
                    _spriteMap.Play("fallLeft");
                }
                else
                {
                    _spriteMap.Play("fallLeft");
                }
            }
            // Reapplied on every frame, so ground acceleration returns to 65 even after
            // PlayerNoMove has set it to 0.
            movement.Acceleration[AccelType.Ground] = 65;

            // Abs(...) <= 0 holds only when SumSpeedY is exactly 0. An airborne frame with no
            // vertical speed, such as the top of an arc or stepping off a ledge, therefore counts
            // as falling.
            if (movement.OnGround == false && Abs(movement.SumSpeedY) <= 0)
            {
                _falling = true;
                _jumping = false;
            }

            // This runs after the check above, so a jump that starts from zero vertical speed ends
            // the frame marked jumping rather than falling.
            if (movement.JustJumped)
            {
                _falling = false;
                _jumping = true;
            }

            // The sound and the optional 500-point bonus need both a fresh jump and the throttle
            // to be armed. Further JustJumped frames inside the cooldown stay silent and add no
            // bonus.
            if (movement.JustJumped && _soundReset == true)
            {
                _soundPlayed = true;
                _soundReset = false;

                SoundManager.PlayRequestedSound("_jump", .5f);

                if(Global.DoesPlayerGetPointsWhileJumping == true)
                {
                    Global.Score += 500;
                }


            }

            // Example: with the timer at 5, a jump on frame 1 counts it down to 4. Frames 2 to 5
            // bring it to 0, and the next block then re-arms the sound on that same fifth frame
            // and refills the timer to 5.
            if(_soundResetTimer > 0 && _soundPlayed == true)
            {
                _soundResetTimer--;
            }

            // If the timer is already 0 when the sound plays, this block runs in the same frame
            // and re-arms the sound at once.
            if (_soundResetTimer <= 0 && _soundPlayed == true)
            {
                _soundReset = true;
                _soundPlayed = false;
                _soundResetTimer = 5;
            }

            // Ground contact clears falling. The next test sets it again on any airborne frame
            // that is not part of a jump.
            if (movement.OnGround)
            {
                _falling = false;
            }

            if(movement.OnGround == false && _jumping != true)
            {
                _falling = true;
            }

            // A vertical speed above 100 in either direction marks jumping even without
            // JustJumped, but only while the character is not falling. Falling frames force
            // Speed.Y to exactly 100, which is not above 100, so they do not trigger this.
            if (Abs(movement.SumSpeedY) > 100 && _falling == false)
            {
                _jumping = true;
            }

            if (_falling)
            {
                // The fixed fall speed of 100 is applied only once JumpTimer has run out. While
                // the timer is still positive, the fall keeps its current speed.
                if (JumpTimer <= 0)
                {
                    movement.Speed.Y = 100;
                }

                // Horizontal speed is cleared on every airborne frame, so sideways drift in the
                // air depends on the air acceleration chosen by the wall checks.
                movement.Gravity = 10;

                movement.Speed.X = 0;

                // The wall check runs before solids are re-enabled. A character still overlapping
                // a wall has SOLID removed there and so passes through it instead of being pushed
                // out.
                CheckDoubleUpBlockLeftAndRight(controller);

                //Second check prevents collisions being added multiple times which would throw
                //an error
                if (AmICollidingWithWalls(jumpingCollider) == false && movement.CollisionsSolid.Contains((int)Global.Type.SOLID) == false)
                {
                    movement.AddCollision((int)Global.Type.SOLID);
                }

            }

            // Solids are removed while rising so the character passes up through platforms. The
            // falling branch adds them back once it is clear.
            if (_jumping)
            {
                JumpTimer = 32;
                movement.Speed.X = 0;
                movement.Gravity = 10;
                
                movement.RemoveCollision((int)Global.Type.SOLID);

                // && binds tighter than ||, so this reads as (solid up-right and solid right, with
                // right held) or (solid up-left and solid left, with left held). The side distance
                // is Abs(SumSpeedX + 8): 8 at a speed of 0, 2 at -10, 12 at -20.
                if (AmICollidingRightUp(Abs(8), (int)Abs(movement.SumSpeedX + 8), jumpingCollider) && AmICollidingRight((int)Abs(movement.SumSpeedX + 8), jumpingCollider) 
                    && controller.Button("PPRight").Down || AmICollidingLeftUp(Abs(8), (int)Abs(movement.SumSpeedX + 8), jumpingCollider) 
                    && AmICollidingLeft((int)Abs(movement.SumSpeedX + 8), jumpingCollider) && controller.Button("PPLeft").Down)
                {
                    movement.Acceleration[AccelType.Air] = 0;

                    _isDoubleUp = true;
                }
                else if (AmICollidingUp(Abs(1), jumpingCollider) && AmICollidingUp((Abs(9)), jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 0;

                    _isDoubleUp = true;
                }
                else
                {
                    // No blocking corner and no ceiling, so normal air control at 50.
                    movement.Acceleration[AccelType.Air] = 50;

                    _isDoubleUp = false;
                }

                // This runs after the choice above and may overwrite Acceleration[Air] again, so
                // the wall check has the final say for the frame.
                CheckDoubleUpBlockLeftAndRight(controller);


            }
            else if (_falling == false)
            {
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;
            }

            // Pushing tests the entity's own Collider at its current position, not
            // jumpingCollider.
            CheckRightLeftBubbleCollisions(controller);

            //Bubbles going down
            if (controller.Button("PPJump").Down == false)
            {
                SetCollidingBubble(Abs(4), jumpingCollider);
            }
            //Bubbles going up
            SetCollidingBubble(Abs(8), jumpingCollider, isCharacterGoingUp: true);

            // On the frame a jump starts, the timer refill and the removal of solids are applied
            // again after the bubble checks.
            if (movement.JustJumped)
            {
                JumpTimer = 32;
                
                movement.RemoveCollision((int)Global.Type.SOLID);
            }

            // Screen wrap with a margin of 24. X = -25 becomes 711 and X = 712 becomes -24. Y
            // wraps between -24 and 471 in the same way, and dropping past the bottom edge also
            // increments Global.b2t.
            int off = 24;

            if (X < -off)
                X = 711;
            else if (X > 711)
                X = -off;

            if (Y < -off)
                Y = 471;
            else if (Y > 471)
            {
                Y = -off;
                Global.b2t++;
            }

            // Runs last so it sees the clip choices made earlier in this frame.
            StopWalkingAnimations();
        }

        /// <summary>
        /// Sets speed, both accelerations and gravity to 0. On its next run Update restores ground
        /// acceleration to 65, but air acceleration and gravity come back only through its state
        /// branches.
        /// </summary>
        void PlayerNoMove()
        {
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;
        }

        /// <summary>
        /// Calling this on every frame with the same name leaves the running clip alone instead of
        /// calling Play again.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Each left-facing clip uses the right-facing frame index plus 11, for example 3→14, 9→20
        /// and 10→21. Both death clips end on frames 25 and 26, and "pop" plays those two frames in
        /// reverse.
        /// </summary>
        public void AddNewSprites()
        {
            // Timing value shared by the idle, walk, jump and fall clips. The fire clips use 7 or
            // 10, and the death, stunned, deathBubble and pop clips use 10.
            int idleWalkTime = 14;
            _spriteMap.Add("bubbleAnimation", new int[] { 0, 1 }, idleWalkTime, idleWalkTime);
            // Alternates frames 1 and 2 four times at timing 4, faster than the two-frame bubble
            // loop above.
            _spriteMap.Add("bubbleAnimationBreak", new int[] { 1, 2, 1, 2, 1, 2, 1, 2 }, 4, 4);

            _spriteMap.Add("standRight", new int[] { 3, 4 }, idleWalkTime, idleWalkTime);
            _spriteMap.Add("standLeft", new int[] { 14, 15 }, idleWalkTime, idleWalkTime);

            _spriteMap.Add("walkRight", new int[] { 5, 4, 3 }, idleWalkTime, idleWalkTime);
            _spriteMap.Add("walkLeft", new int[] { 16, 15, 14 }, idleWalkTime, idleWalkTime);

            _spriteMap.Add("jumpRight", new int[] { 6 }, idleWalkTime, idleWalkTime);
            _spriteMap.Add("jumpLeft", new int[] { 17 }, idleWalkTime, idleWalkTime);

            _spriteMap.Add("fallRight", new int[] { 7, 8 }, idleWalkTime, idleWalkTime);
            _spriteMap.Add("fallLeft", new int[] { 18, 19 }, idleWalkTime, idleWalkTime);

            _spriteMap.Add("fireFastRight", new int[] { 9, 3 }, 7, 7);
            _spriteMap.Add("fireFastLeft", new int[] { 20, 14 }, 7, 7);

            _spriteMap.Add("fireRight", new int[] { 9 }, 10, 10);
            _spriteMap.Add("fireLeft", new int[] { 20 }, 10, 10);

            _spriteMap.Add("deathRight", new int[] { 10, 11, 12, 13, 10, 11, 12, 13, 25, 26 }, 10, 10);
            _spriteMap.Add("deathLeft", new int[] { 21, 22, 23, 24, 21, 22, 23, 24, 25, 26 }, 10, 10);

            _spriteMap.Add("stunnedRight", new int[] { 10 }, 10, 10);
            _spriteMap.Add("stunnedLeft", new int[] { 21 }, 10, 10);

            _spriteMap.Add("deathBubble", new int[] { 27, 28 }, 10, 10);
            _spriteMap.Add("pop", new int[] { 26, 25 }, 10, 10);
        }

        /// <summary>
        /// Converts clips that should not outlast the input which started them into stand clips.
        /// </summary>
        public void StopWalkingAnimations()
        {
            // A stand clip replaces a walk clip only when neither movement flag is set. While the
            // player is death-bubbled, no swap happens here at all.
            if (_hMove == false && _vMove == false && Global.IsPlayerDeathBubbled == false)
            {
                switch (_spriteMap.CurrentAnim)
                {
                    case "walkLeft":
                        _spriteMap.Play("standLeft");
                        break;

                    case "walkRight":
                        _spriteMap.Play("standRight");
                        break;

                    case "walkUp":
                        _spriteMap.Play("standUp");
                        break;
                }
            }
            // The fireFast clips have two frames, and index 1 is the stand frame (3 or 14).
            // Switching at that point ends the shot on a standing pose instead of looping back to
            // the firing frame.
            if (_spriteMap.CurrentAnim == "fireFastRight" && _spriteMap.CurrentFrameIndex == 1)
            {
                _spriteMap.Play("standRight");
            }

            if (_spriteMap.CurrentAnim == "fireFastLeft" && _spriteMap.CurrentFrameIndex == 1)
            {
                _spriteMap.Play("standLeft");
            }
        }

        /// <summary>
        /// For each bubble or enemy type the entity overlaps, moves that entity 5 pixels in the
        /// held direction; right wins when both directions are held. Each Collide call returns a
        /// single collider, so at most one entity of each type is moved per frame.
        /// </summary>
        void CheckRightLeftBubbleCollisions(Controller cn)
        {
            Collider c1 = Collider.Collide((int)X, (int)Y, (int)Global.Type.D);
            if (c1 != null)
            {
                // The cast assumes every collider tagged with this type belongs to a D. A collider
                // with any other owner would throw InvalidCastException; the same holds for each
                // cast below.
                var pon = (D)(c1.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c2 = Collider.Collide((int)X, (int)Y, (int)Global.Type.N);
            if (c2 != null)
            {
                var pon = (N)(c2.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c3 = Collider.Collide((int)X, (int)Y, (int)Global.Type.EGREEN);
            if (c3 != null)
            {
                var pon = (Egreen)(c3.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c4 = Collider.Collide((int)X, (int)Y, (int)Global.Type.T);
            if (c4 != null)
            {
                var pon = (T)(c4.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c5 = Collider.Collide((int)X, (int)Y, (int)Global.Type.X);
            if (c5 != null)
            {
                var pon = (X)(c5.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c6 = Collider.Collide((int)X, (int)Y, (int)Global.Type.ERED);
            if (c6 != null)
            {
                var pon = (Ered)(c6.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c7 = Collider.Collide((int)X, (int)Y, (int)Global.Type.GREENBUBBLE);
            if (c7 != null)
            {
                var pon = (GreenBubble)(c7.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c8 = Collider.Collide((int)X, (int)Y, (int)Global.Type.CYANBUBBLE);
            if (c8 != null)
            {
                var pon = (CyanBubble)(c8.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c9 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PURPLEBUBBLE);
            if (c9 != null)
            {
                var pon = (PurpleBubble)(c9.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c10 = Collider.Collide((int)X, (int)Y, (int)Global.Type.ORANGEBUBBLE);
            if (c10 != null)
            {
                var pon = (OrangeBubble)(c10.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c11 = Collider.Collide((int)X, (int)Y, (int)Global.Type.LIGHTNINGBUBBLE);
            if (c11 != null)
            {
                var pon = (LightningBubble)(c11.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c12 = Collider.Collide((int)X, (int)Y, (int)Global.Type.WATERBUBBLE);
            if (c12 != null)
            {
                var pon = (WaterBubble)(c12.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }
            Collider c13 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREBUBBLE);
            if (c13 != null)
            {
                var pon = (FireBubble)(c13.Entity);
                if (cn.Button("PPRight").Down == true)
                {
                    pon.X += 5;
                }
                else if (cn.Button("PPLeft").Down == true)
                {
                    pon.X -= 5;
                }
            }

            // Other players are pushed only while their death-bubble flag is set. A live player
            // overlapping here is left where it is.
            Collider c24 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2);

            if (c24 != null)
            {
                var pon = (Player2)(c24.Entity);
                if (Global.IsPlayer2DeathBubbled == true)
                {
                    if (cn.Button("PPRight").Down == true)
                    {
                        pon.X += 5;
                    }
                    else if (cn.Button("PPLeft").Down == true)
                    {
                        pon.X -= 5;
                    }
                }
            }

            Collider c25 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3);

            if (c25 != null)
            {
                var pon = (Player3)(c25.Entity);
                if (Global.IsPlayer3DeathBubbled == true)
                {
                    if (cn.Button("PPRight").Down == true)
                    {
                        pon.X += 5;
                    }
                    else if (cn.Button("PPLeft").Down == true)
                    {
                        pon.X -= 5;
                    }
                }
            }

            Collider c26 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4);

            if (c26 != null)
            {
                var pon = (Player4)(c26.Entity);
                if (Global.IsPlayer4DeathBubbled == true)
                {
                    if (cn.Button("PPRight").Down == true)
                    {
                        pon.X += 5;
                    }
                    else if (cn.Button("PPLeft").Down == true)
                    {
                        pon.X -= 5;
                    }
                }
            }
        }

        /// <summary>
        /// Sets air acceleration from nearby walls. The checks run in order, the first match
        /// returns, and when nothing matches it falls through to the default of 50.
        /// </summary>
        void CheckDoubleUpBlockLeftAndRight(Controller cn)
        {
            // When overlapping a wall while facing left, solids are dropped so the wall cannot
            // push the character, and the side test uses a narrowed collider.
            if (AmICollidingWithWalls(jumpingCollider) == true && _isLeft == true)
            {
                movement.RemoveCollision((int)Global.Type.SOLID);

                // Narrows the collider to a 4-wide strip at offset 15 for the 7-pixel side test,
                // then restores 14 at 9. The restore must happen before the return because every
                // other probe uses this collider.
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;

                //Second condition for 1 time bug
                if (_isDoubleUp == true && AmICollidingLeft(7, jumpingCollider) == false)
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }

                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;

                return;
            }
            // Mirror of the left case: the same narrowing and restore, testing 7 pixels to the
            // right.
            if (AmICollidingWithWalls(jumpingCollider) && _isRight == true)
            {
                movement.RemoveCollision((int)Global.Type.SOLID);

                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;

                if (_isDoubleUp == true && AmICollidingRight(7, jumpingCollider) == false)
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }

                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;

                return;
            }
            // The probe distance is Abs(SumSpeedX + 2): a speed of 3 gives 5 and a speed of -5
            // gives 3. A solid that close on the facing side stops air acceleration.
            if (AmICollidingRight((int)Abs(movement.SumSpeedX + 2), jumpingCollider) && _isRight == true)
            {
                movement.Acceleration[AccelType.Air] = 0;

                return;
            }
            if (AmICollidingLeft((int)Abs(movement.SumSpeedX + 2), jumpingCollider) && _isLeft == true)
            {
                movement.Acceleration[AccelType.Air] = 0;

                return;
            }

            // No wall case matched, so normal air control is restored.
            movement.Acceleration[AccelType.Air] = 50;
        }

        /// <summary>
        /// Probes speed pixels above or below with collider c. For each bubble type found, it marks
        /// the bubble popped by player one, copies the facing into isLeft and adds 10 points.
        /// Enemies count only when trapped or flashing a heart. Nothing happens while
        /// canPlayerCollide is false.
        /// </summary>
        public void SetCollidingBubble(int speed, Collider c, bool isCharacterGoingUp = false)
        {
            if (canPlayerCollide == true)
            {
                // Y grows downward on screen, so the upward probe subtracts speed and the downward
                // probe adds it; every block below uses the same pattern.
                Collider c1;
                if (isCharacterGoingUp)
                    c1 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.D);
                else
                    c1 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.D);
                if (c1 != null)
                {
                    var pon = (D)(c1.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c2;
                if (isCharacterGoingUp)
                    c2 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.N);
                else
                    c2 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.N);
                if (c2 != null)
                {
                    var pon = (N)(c2.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c3;
                if (isCharacterGoingUp)
                    c3 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.EGREEN);
                else
                    c3 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.EGREEN);
                if (c3 != null)
                {
                    var pon = (Egreen)(c3.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c4;
                if (isCharacterGoingUp)
                    c4 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.T);
                else
                    c4 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.T);
                if (c4 != null)
                {
                    var pon = (T)(c4.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c5;
                if (isCharacterGoingUp)
                    c5 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.X);
                else
                    c5 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.X);
                if (c5 != null)
                {
                    var pon = (X)(c5.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c6;
                if (isCharacterGoingUp)
                    c6 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ERED);
                else
                    c6 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ERED);
                if (c6 != null)
                {
                    var pon = (Ered)(c6.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c7;
                if (isCharacterGoingUp)
                    c7 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.GREENBUBBLE);
                else
                    c7 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.GREENBUBBLE);
                if (c7 != null)
                {
                    var pon = (GreenBubble)(c7.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c8;
                if (isCharacterGoingUp)
                    c8 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.CYANBUBBLE);
                else
                    c8 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.CYANBUBBLE);
                if (c8 != null)
                {
                    var pon = (CyanBubble)(c8.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c9;
                if (isCharacterGoingUp)
                    c9 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PURPLEBUBBLE);
                else
                    c9 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PURPLEBUBBLE);
                if (c9 != null)
                {
                    var pon = (PurpleBubble)(c9.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c10;
                if (isCharacterGoingUp)
                    c10 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ORANGEBUBBLE);
                else
                    c10 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ORANGEBUBBLE);
                if (c10 != null)
                {
                    var pon = (OrangeBubble)(c10.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c11;
                if (isCharacterGoingUp)
                    c11 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.LIGHTNINGBUBBLE);
                else
                    c11 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.LIGHTNINGBUBBLE);
                if (c11 != null)
                {
                    var pon = (LightningBubble)(c11.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c22;
                if (isCharacterGoingUp)
                    c22 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.LITTLELIGHTNINGBOLT);
                else
                    c22 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.LITTLELIGHTNINGBOLT);
                // Bolts are not popped. Touching one only plays the zap sound, rate-limited by
                // _zapTimer.
                if (c22 != null)
                {
                    if (_zapTimer <= 0)
                    {
                        _zapTimer = 20;
                        SoundManager.PlayRequestedSound("_zap", .7f);
                    }
                }

                Collider c12;
                if (isCharacterGoingUp)
                    c12 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.WATERBUBBLE);
                else
                    c12 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.WATERBUBBLE);
                if (c12 != null)
                {
                    var pon = (WaterBubble)(c12.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c13;
                if (isCharacterGoingUp)
                    c13 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.FIREBUBBLE);
                else
                    c13 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.FIREBUBBLE);
                if (c13 != null)
                {
                    var pon = (FireBubble)(c13.Entity);
                    pon.isPlayerOnePopped = true;
                    pon.isLeft = _isLeft;
                    Global.Score += 10;
                }

                Collider c14;
                if (isCharacterGoingUp)
                    c14 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ENEMY);
                else
                    c14 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ENEMY);
                // An enemy is popped only when it is trapped or flashing a heart. Otherwise its
                // popped flag is cleared, so touching a free enemy never scores.
                if (c14 != null)
                {
                    var pon = (Chomper)(c14.Entity);

                    if (pon.IsTrapped == true)
                    {
                        // The last-enemy check and AreAllEnemiesDead run before Destroy, while
                        // this enemy is still in the scene.
                        Global.CheckIfYouAreLastChomper(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        // Stores the player's position at the moment of the pop in globals that
                        // other code can read.
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastChomper(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c15;
                if (isCharacterGoingUp)
                    c15 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ENEMYGHOST);
                else
                    c15 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ENEMYGHOST);
                if (c15 != null)
                {
                    var pon = (Ghost)(c15.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastGhost(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastGhost(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c16;
                if (isCharacterGoingUp)
                    c16 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SPRINGY);
                else
                    c16 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SPRINGY);
                if (c16 != null)
                {
                    var pon = (Springy)(c16.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastSpringy(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastSpringy(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c17;
                if (isCharacterGoingUp)
                    c17 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.GRUMPY);
                else
                    c17 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.GRUMPY);
                if (c17 != null)
                {
                    var pon = (Grumpy)(c17.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastGrumpy(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastGrumpy(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c18;
                if (isCharacterGoingUp)
                    c18 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PULPUL);
                else
                    c18 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PULPUL);
                if (c18 != null)
                {
                    var pon = (Pulpul)(c18.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastPulpul(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastPulpul(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c19;
                if (isCharacterGoingUp)
                    c19 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.WHALE);
                else
                    c19 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.WHALE);
                if (c19 != null)
                {
                    var pon = (Whale)(c19.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastWhale(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastWhale(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c20;
                if (isCharacterGoingUp)
                    c20 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.INVADER);
                else
                    c20 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.INVADER);
                if (c20 != null)
                {
                    var pon = (Invader)(c20.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastInvader(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastInvader(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

                Collider c21;
                if (isCharacterGoingUp)
                    c21 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.DRUNK);
                else
                    c21 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.DRUNK);
                if (c21 != null)
                {
                    var pon = (Drunk)(c21.Entity);

                    if (pon.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastDrunk(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pon.IsFlashingHeart == true)
                    {
                        Global.CheckIfYouAreLastDrunk(pon);
                        Shared.AreAllEnemiesDead(Scene);

                        pon.isPlayerOnePopped = true;
                        pon.Destroy(false);
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pon.isPlayerOnePopped = false;
                    }
                }

            }
        }

        /// <summary>
        /// Static coroutine that does not depend on this instance. Once the frame count has passed,
        /// it adds a FruitScore for the given player and score at x, y. It must be run through
        /// Otter's coroutine system for the wait to take effect.
        /// </summary>
        public static IEnumerator Wait(int frames, Scene scene, float x, float y, int player, int score)
        {
            yield return Coroutine.Instance.WaitForFrames(frames);
            scene.Add(new FruitScore(x, y, player, score));
        }

        /// <summary>
        /// Overlap test at the current position against solids. Unlike the directional probes, it
        /// ignores canPlayerCollide.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            Collider c1 = c.Collide((int)X, (int)Y, (int)Global.Type.SOLID);
            if (c1 != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shifts the collider speed pixels to the right and tests for solids. It returns false
        /// while canPlayerCollide is false, which also turns off every wall-based acceleration test
        /// that depends on it.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                Collider c1 = c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID);
                if (c1 != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Same as AmICollidingRight, but shifted speed pixels to the left.
        /// </summary>
        public bool AmICollidingLeft(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                Collider c1 = c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID);
                if (c1 != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Shifted speed pixels upward; Update uses distances of 1 and 9 to detect a ceiling.
        /// </summary>
        public bool AmICollidingUp(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                Collider c1 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID);
                if (c1 != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Shifted speed pixels downward, with the same canPlayerCollide gate as the other probes.
        /// </summary>
        public bool AmICollidingDown(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                Collider c1 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID);
                if (c1 != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// One diagonal test, shifting xspeed pixels right and yspeed pixels up together; Update
        /// passes 8 for the upward part.
        /// </summary>
        public bool AmICollidingRightUp(int yspeed, int xspeed, Collider c)
        {
            if (canPlayerCollide)
            {
                Collider c1 = c.Collide((int)X + xspeed, (int)Y - yspeed, (int)Global.Type.SOLID);
                if (c1 != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Diagonal mirror of AmICollidingRightUp, shifting left and up.
        /// </summary>
        public bool AmICollidingLeftUp(int yspeed, int xspeed, Collider c)
        {
            if (canPlayerCollide)
            {
                Collider c1 = c.Collide((int)X - xspeed, (int)Y - yspeed, (int)Global.Type.SOLID);
                if (c1 != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        public override void Render()
        {
            base.Render();
        }

        /// <summary>
        /// Removes this entity from its scene through RemoveSelf.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
