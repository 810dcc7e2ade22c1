/*
 * Drives an enemy that drops into place, patrols platforms firing lasers, can be caught in
 * coloured bubbles, and becomes a pickup when it dies. Each Update first picks a mode from the
 * flags: trapped, still descending to destinY, held by clock or flashing heart, or normal patrol.
 * It then caps fall speed, wraps the position around the screen edges, and finally tests for
 * overlap with fired bubbles. Trapped mode hands control to RunBubbleMovementCode, which floats
 * the bubble and runs its timed life stages. Those stages end either in SelfPop, which frees the
 * enemy, or, once a player pop flag is set, in Destroy, which spawns one Fruit and acts only once.
 * The collision helpers probe the collider at offsets against SOLID or air-current types and are
 * shared by both movement modes.
 */
using System;
using Otter;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.fruit;

namespace BubbleGame.entities.Enemies
{
    /// <summary>
    /// Most state lives in public flags such as IsTrapped, IsAngry, the isPlayer...Popped set and
    /// the item flags. Update and Destroy read them again on every call, so code holding this
    /// entity can switch its mode just by setting them.
    /// </summary>
    internal class Invader : Entity
    {
        #region Movement
        private Spritemap<string> _spriteMap;
        private PlatformingMovement movement;
        private float destinX;
        /// <summary>
        /// Target height for the entry descent: the enemy moves straight down until Y reaches it.
        /// </summary>
        private float destinY;

        /// <summary>
        /// Patrol fire countdown: a Laser is spawned whenever it is at or below zero, then it is
        /// reset to 67.
        /// </summary>
        int _fireTimer;
        /// <summary>
        /// Stays false until the entry descent reaches destinY; while it is false the patrol and
        /// clock code do not run.
        /// </summary>
        bool _amIInPosition;

        /// <summary>
        /// Facing flags, flipped together on each patrol turn. When neither is set, the enemy
        /// stands still with only gravity acting on it.
        /// </summary>
        private bool _amIMovingLeft;
        private bool _amIMovingRight;

        private Button button;

        /// <summary>
        /// When true, patrol stops forcing horizontal speed even while the enemy is on the ground.
        /// </summary>
        private bool _limitMovement;
        /// <summary>
        /// Free-walking collider size and offset, restored by patrol after trapped mode has shrunk
        /// the collider to 10 by 12.
        /// </summary>
        private readonly int _cW;
        private readonly int _cH;
        private readonly int _cOffsetX;
        private readonly int _cOffsetY;

        public string ID;

        /// <summary>
        /// Runs once per frame, and the order matters. The mode branches set speeds first, then the
        /// Y speed cap and edge wrapping act on the result. Bubble hits are checked last, so a
        /// newly trapped enemy only switches to trapped mode on the following update.
        /// </summary>
        public override void Update()
        {
            base.Update();

            #region Decider
            // Angry enemies get half the speed scale of calm ones, 50 against 100. It is set every
            // update, so a change to IsAngry takes effect at once.
            if (IsAngry)
            {
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            if(IsTrapped)
            {
                // While trapped, the separate bubbledEnemy collider is switched on; the free modes
                // below switch it off again.
                bubbledEnemy.Collidable = true;

                // The width test makes the resize happen once on entering the trap instead of
                // every update.
                if(Collider.Width != 10)
                {
                    Collider.X = 3;
                    Collider.Y = 2;
                    Collider.Width = 10;
                    Collider.Height = 12;
                }

                // A bubble carries no momentum of its own: speeds, air acceleration and gravity
                // are zeroed and SOLID collision is dropped. It therefore floats through walls and
                // moves only by the forced shifts in RunBubbleMovementCode.
                movement.Speed.X = 0;
                movement.Speed.Y = 0;
                Movement.Freeze = false;

                if(movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.RemoveCollision((int)Global.Type.SOLID);
                }

                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;

                RunBubbleMovementCode();
            }
            else if(!_amIInPosition)
            {
                // Entry descent: while above destinY the enemy falls straight down at a fixed
                // speed of 100 with walls ignored, so it passes through platforms on its way in.
                if(Y < destinY)
                {
                    if(movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.RemoveCollision((int)Global.Type.SOLID);
                    }

                    movement.Speed.X = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;
                    movement.Speed.Y = 100;
                }
                // This is a separate test rather than an else, so on the same update that Y
                // reaches destinY the enemy is marked in position and regains SOLID collision. For
                // example, with destinY 200, a Y of 205 ends the descent.
                if(Y >= destinY)
                {
                    _amIInPosition = true;
                    if(!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.AddCollision((int)Global.Type.SOLID);
                    }
                }
            }
            else if(!IsTrapped)
            {
                // Free modes: the trapped-only collider is switched off.
                bubbledEnemy.Collidable = false;

                // Clock or flashing heart freezes the enemy and zeroes its speeds. Under the
                // flashing heart it keeps SOLID collision and gravity 10, so it settles onto a
                // platform; under the clock, gravity 0 leaves it hanging where it is.
                if(IsClock || IsFlashingHeart)
                {
                    Movement.Freeze = true;
                    movement.Speed.X = 0;
                    movement.Speed.Y = 0;
                    X += 0;
                    Y += 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Acceleration[AccelType.Ground] = 0;
                    if(IsFlashingHeart)
                    {
                        if(!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }
                        movement.Gravity = 10;
                    }
                    else
                    {
                        movement.Gravity = 0;
                    }

                    // Under the flashing heart only the blue animation is shown, chosen from the
                    // last facing.
                    if(IsFlashingHeart)
                    {
                        if(_amIMovingRight)
                        {
                            ChangeAnimTo("blueRight");
                        }
                        else
                        {
                            ChangeAnimTo("blueLeft");
                        }
                    }
                }
                else
                {
                    // Fires on the update when the timer is at or below zero, then counts down
                    // from 67, so one Laser appears every 67 patrol updates. The Laser is given
                    // the facing and the angry state.
                    if(_fireTimer <= 0)
                    {
                        _fireTimer = 67;
                        Scene.Add(new Laser(X, Y, _amIMovingLeft, true, IsAngry));
                    }

                    if(_fireTimer > 0)
                    {
                        _fireTimer--;
                    }

                    // Patrol walks at a forced horizontal state of 1. The wall probes look 2
                    // pixels ahead, from the absolute value of forcedSpeed plus one.
                    forcedSpeed = 1;

                    // Restores the stored collider after a trap; the width 14 test skips this once
                    // the collider is back to that size.
                    if(Collider.Width != 14)
                    {
                        Collider.X = _cOffsetX;
                        Collider.Y = _cOffsetY;
                        Collider.Width = _cW;
                        Collider.Height = _cH;
                    }

                    movement.ExtraSpeed = new Speed(300);
                    Movement.Freeze = true;

                    // Left-facing patrol adds SOLID collision, but removes it again if the
                    // collider already overlaps a wall. This lets an enemy that ended up inside a
                    // platform move out instead of staying stuck.
                    if(_amIMovingLeft)
                    {
                        if(!movement.CollisionsSolid.Contains((int)Global.Type.SOLID)) //if can't go through walls
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }

                        if(AmICollidingWithWalls(Collider))
                        {
                            movement.RemoveCollision((int)Global.Type.SOLID);
                        }

                        movement.Acceleration[AccelType.Air] = 50;
                        movement.Acceleration[AccelType.Ground] = 65;
                        movement.Gravity = 10;

                        // Turns around only when a wall is 2 pixels ahead and the enemy stands on
                        // ground, so walls met in mid-air do not flip it. The animation follows
                        // the new facing and the angry state.
                        if(AmICollidingLeft((int)Math.Abs(forcedSpeed + 1f), Collider) && AmICollidingDown(1, Collider) && _amIMovingLeft)
                        {
                            _amIMovingLeft = false;
                            _amIMovingRight = true;

                            if(IsAngry)
                            {
                                ChangeAnimTo("angryRight");
                            }
                            else
                            {
                                ChangeAnimTo("right");
                            }
                        }

                        // Both turn tests run in sequence, so the second one sees the facing left
                        // by the first.
                        if(AmICollidingRight((int)Math.Abs(forcedSpeed + 1f), Collider) && AmICollidingDown(1, Collider) && _amIMovingRight)
                        {
                            _amIMovingRight = false;
                            _amIMovingLeft = true;

                            if(IsAngry)
                            {
                                ChangeAnimTo("angryLeft");
                            }
                            else
                            {
                                ChangeAnimTo("left");
                            }
                        }

                        // Horizontal motion is forced only while grounded and not limited;
                        // otherwise air acceleration is zeroed so the enemy gets no sideways push
                        // in the air.
                        if(_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                        {
                            movement.Axis.ForceStateX(forcedSpeed);
                        }
                        else
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                        }

                        if(_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                        {
                            movement.Axis.ForceStateX(-forcedSpeed);
                        }
                        else
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                        }
                    }
                    else if(_amIMovingRight)
                    {
                        // Right-facing patrol mirrors the left-facing branch, with the right-wall
                        // turn tested first.
                        if(!movement.CollisionsSolid.Contains((int)Global.Type.SOLID)) //if can't go through walls
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }

                        if(AmICollidingWithWalls(Collider))
                        {
                            movement.RemoveCollision((int)Global.Type.SOLID);
                        }

                        movement.Acceleration[AccelType.Ground] = 65;
                        movement.Acceleration[AccelType.Air] = 50;
                        movement.Gravity = 10;

                        if(AmICollidingRight((int)Math.Abs(forcedSpeed + 1f), Collider) && AmICollidingDown(1, Collider) && _amIMovingRight)
                        {
                            _amIMovingRight = false;
                            _amIMovingLeft = true;

                            if(IsAngry)
                            {
                                ChangeAnimTo("angryLeft");
                            }
                            else
                            {
                                ChangeAnimTo("left");
                            }
                        }

                        if(AmICollidingLeft((int)Math.Abs(forcedSpeed + 1f), Collider) && AmICollidingDown(1, Collider) && _amIMovingLeft)
                        {
                            _amIMovingRight = true;
                            _amIMovingLeft = false;

                            if(IsAngry)
                            {
                                ChangeAnimTo("angryRight");
                            }
                            else
                            {
                                ChangeAnimTo("right");
                            }
                        }

                        if(_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                        {
                            movement.Axis.ForceStateX(forcedSpeed);
                        }
                        else
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                        }

                        if(_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                        {
                            movement.Axis.ForceStateX(-forcedSpeed);
                        }
                        else
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                        }
                    }
                    else
                    {
                        // Neither facing is set: the enemy keeps gravity 10 and can fall, but has
                        // no horizontal speed or ground acceleration.
                        if(!movement.CollisionsSolid.Contains((int)Global.Type.SOLID)) //if can't go through walls
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }

                        if(AmICollidingWithWalls(Collider))
                        {
                            movement.RemoveCollision((int)Global.Type.SOLID);
                        }

                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Speed.X = 0;
                        movement.Gravity = 10;
                        movement.Acceleration[AccelType.Ground] = 0;
                    }
                }
            }
            #endregion

            // Caps downward speed: once the summed Y speed reaches 100, the base Y speed is set to
            // 100, the same speed used by the entry descent.
            if(movement.SumSpeedY >= 100)
            {
                movement.Speed.Y = 100;
            }

            #region Horizontal Wrapping
            // Screen wrap with a 24 pixel margin. For example, X -25 jumps to 711 and X 712 jumps
            // to -24; Y -24 jumps to 471 and Y 472 to -23.
            int r = 24;
            if(X < -r)
            {
                X = 711;
            }
            else if(X > 711)
            {
                X = -r;
            }
            if(Y <= -r)
            {
                Y = 471;
            }
            else if(Y > 471)
            {
                Y = -r + 1;
            }
            #endregion

            // A trapped bubble with Y below -2 keeps moving 5 pixels per update. It moves up when
            // Global.IsAirAtTopGoingUp is set, so it wraps to the bottom, and down otherwise, so
            // it comes back into view.
            if(IsTrapped)
            {
                if(Y < -2 && Global.IsAirAtTopGoingUp)
                {
                    Y -= 5f;
                }
                else if(Y < -2)
                {
                    Y += 5f;
                }
            }

            #region Bubbled Code

            // Only a free enemy can be caught. Each of the four fired bubble types is tested in
            // turn, and each bubble hit is destroyed. Every hit sets its own colour flag and
            // clears the rest, so if several overlap in one update the last one tested, orange,
            // decides the colour.
            if(!IsTrapped)
            {
                Collider bubble1 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEGREEN);

                if(bubble1 != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = true;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    ((bubbles.FiredBubble)bubble1.Entity).Destroy();
                }

                Collider bubble2 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLECYAN);

                if(bubble2 != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = true;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    ((bubbles.FiredBubble2)bubble2.Entity).Destroy();
                }

                Collider bubble3 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEPURPLE);

                if(bubble3 != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = true;
                    IsOrangeTrapped = false;
                    ((bubbles.FiredBubble3)bubble3.Entity).Destroy();
                }

                Collider bubble4 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEORANGE);

                if(bubble4 != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = true;
                    ((bubbles.FiredBubble4)bubble4.Entity).Destroy();
                }
            }
            #endregion
        }
        #endregion

        #region Bubbled Code

        /// <summary>
        /// Bubble life counters, counted down in RunBubbleMovementCode: bubbleLife for the plain
        /// trapped stage, then bubbleRed, then bubbleDying. The bool beside each counter tells
        /// whether that stage is running.
        /// </summary>
        private int bubbleLife;
        private int bubbleRed;
        private bool isBubbleRed;
        private bool isBubbleAlmostDead;
        private int bubbleDying;
        private bool isBubbleDead;

        /// <summary>
        /// bubble marks a fresh trap. one, two and three are one-shot flags that start the red,
        /// dying and pop animations once at each stage change.
        /// </summary>
        private bool bubble;
        private bool one;
        private bool two;
        private bool three;

        private bool _amICollidingWithBubbles;
        /// <summary>
        /// The bubble hit tests in Update set one colour flag and clear the others; the flags then
        /// choose the trapped animation.
        /// </summary>
        public bool IsTrapped;
        public bool IsGreenTrapped;
        public bool IsCyanTrapped;
        public bool IsPurpleTrapped;
        public bool IsOrangeTrapped;

        /// <summary>
        /// Kept apart from movement. Its Freeze is toggled by each mode, and its Axis carries the
        /// forced bubble moves from air currents.
        /// </summary>
        private BasicMovement Movement;

        private float forcedSpeed;
        /// <summary>
        /// Step used by the air-current pushes and, multiplied by 7, by the push away from
        /// overlapping bubbles.
        /// </summary>
        private float _forcedBubbleSpeed;
        private double angleInRadians;
        /// <summary>
        /// Random direction chosen while overlapping other bubbles; the enemy is pushed opposite to
        /// it.
        /// </summary>
        private double bubbleAngleInRadians;
        private double reverseAngleInRadians;

        /// <summary>
        /// firstTimer spaces out direction re-rolls, 100 to 200 updates apart; bubbleTimer spaces
        /// out fresh overlap checks, 1000 to 2000 updates apart.
        /// </summary>
        private int firstTimer;
        private int bubbleTimer;

        public bool IsAngry;

        /// <summary>
        /// Any of these set while trapped makes the bubble show the death animation, and Destroy
        /// then awards that player's pickup.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;

        /// <summary>
        /// IsClock and IsFlashingHeart change movement in Update, and Destroy reads most of the
        /// other flags to choose the pickup.
        /// </summary>
        public bool IsClock;
        public bool IsFlashingHeart;
        public bool IsBomb;
        public bool IsFire;
        public bool IsBook;
        public bool IsApple;
        public bool IsStar;
        public bool IsBouncy;
        public bool IsLightning;
        public bool IsLightningBolt;
        public bool IsFireball;
        public bool IsPlayerLaser;
        public bool IsFillWater;

        /// <summary>
        /// Passed on to Shared.CheckIfImNextToAnother when a player pops the enemy.
        /// </summary>
        public bool isLeft;
        
        /// <summary>
        /// Extra collider that is switched on only while trapped.
        /// </summary>
        private Collider bubbledEnemy;

        /// <summary>
        /// Called each update while trapped, after Update has zeroed speeds. It shifts the bubble,
        /// advances its life stages, and ends in either a pop back to freedom or a Destroy.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            // A fresh overlap check is made every 1000 to 2000 updates. Once overlapping, the
            // check below repeats each update, so the push stops as soon as the bubbles part.
            if(bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if(_amICollidingWithBubbles)
            {
                // Pushes away from the other bubble. With _forcedBubbleSpeed 1 and angle 0, the
                // enemy moves 7 pixels left, against the chosen direction.
                float offsetByThisAmount = _forcedBubbleSpeed * 7;

                X -= offsetByThisAmount * (float)Math.Cos(bubbleAngleInRadians);
                Y -= offsetByThisAmount * (float)Math.Sin(bubbleAngleInRadians);
            }

            // Air currents force movement in one direction; only the first match in the order
            // left, right, up, down applies.
            if(AmICollidingWithAirLeft(Collider))
            {
                Movement.Axis.ForceState(-_forcedBubbleSpeed, 0f);
            }
            else if(AmICollidingWithAirRight(Collider))
            {
                Movement.Axis.ForceState(_forcedBubbleSpeed, 0f);
            }
            else if(AmICollidingWithAirUp(Collider))
            {
                Movement.Axis.ForceState(0f, -_forcedBubbleSpeed);
            }
            else if(AmICollidingWithAirDown(Collider))
            {
                Movement.Axis.ForceState(0f, _forcedBubbleSpeed);
            }

            // Plain trapped stage: counts down and shows the trapped animation, with angry taking
            // priority over the bubble colour.
            if(bubbleLife > 0)
            {
                bubbleLife--;

                if(IsAngry)
                {
                    ChangeAnimTo("angryTrapped");
                }
                else if(IsGreenTrapped)
                {
                    ChangeAnimTo("greenTrapped");
                }
                else if(IsCyanTrapped)
                {
                    ChangeAnimTo("cyanTrapped");
                }
                else if(IsPurpleTrapped)
                {
                    ChangeAnimTo("purpleTrapped");
                }
                else if(IsOrangeTrapped)
                {
                    ChangeAnimTo("orangeTrapped");
                }
            }

            // Stage changes: when bubbleLife runs out the red stage starts, when bubbleRed runs
            // out the dying stage starts, and when bubbleDying runs out the bubble is dead. The
            // bubble flag makes the red stage start once per trap. With all counters at 100 from
            // SelfPop, the cycle takes about 300 updates.
            if(bubbleLife <= 0 && bubble)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            if(bubbleRed > 0 && isBubbleRed)
            {
                bubbleRed--;
            }

            if(bubbleRed <= 0 && isBubbleRed)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;
                two = true;
            }

            if(bubbleDying > 0 && isBubbleAlmostDead)
            {
                bubbleDying--;
            }

            if(bubbleDying <= 0 && isBubbleAlmostDead)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;
                three = true;
            }

            // The one-shot flags switch the animation once per stage. Because && binds tighter
            // than ||, the last branch runs either for a dead bubble still waiting to pop or
            // whenever a player pop flag is set.
            if(isBubbleRed && one)
            {
                one = false;

                ChangeAnimTo("red");

            }
            else if(isBubbleAlmostDead && two)
            {
                two = false;
                ChangeAnimTo("dying");

            }
            else if(isBubbleDead && three || isPlayerOnePopped|| isPlayerTwoPopped|| isPlayerThreePopped|| isPlayerFourPopped)
            {
                // A player pop wins over the timed pop: it shows death, while the timed route
                // shows pop and clears three.
                Movement.Freeze = true;

                if(isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
                {
                    ChangeAnimTo("death");
                }
                else
                {
                    three = false;
                    ChangeAnimTo("pop");
                }

            }

            // Once the pop animation reaches its second frame, SelfPop frees the enemy, now angry.
            if(_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                SelfPop();
            }

            // Death goes on in the same update: Shared checks the neighbouring enemies, then
            // Destroy spawns the pickup.
            if (_spriteMap.CurrentAnim == "death")
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, Collider, this, isLeft, Scene);
                Destroy();
            }

            if(firstTimer > 0)
            {
                firstTimer--;
            }

            // While overlapping other bubbles, a new random push direction between 0 and 359
            // degrees is chosen every 100 to 200 updates.
            if(firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if(bubbleTimer > 0)
            {
                bubbleTimer--;
            }
            
            // Same wrap as in Update, except that Y above 471 goes to -24. Update then applies its
            // own wrap in the same frame.
            int r = 24;
            if(X < -r)
            {
                X = 711;
            }
            else if(X > 711)
            {
                X = -r;
            }
            if(Y < -r)
            {
                Y = 471;
            }
            else if(Y > 471)
            {
                Y = -r;
            }

            // With Y below -20, the bubble drifts 5 pixels per update, up or down by
            // Global.IsAirAtTopGoingUp. For example, Y -21 with the flag set becomes -26 here, and
            // Update then wraps it to 471.
            if(Y < -20 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5f;
                return;
            }

            if(Y < -20)
            {
                Y += 5f;
            }
        }

        /// <summary>
        /// Tests the collider against SOLID at the current position, rounded to whole pixels.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if(c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shifts the probe speed pixels right; patrol calls it with 2 as the look-ahead for
        /// turning.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            if(c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            if(c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingUp(int speed, Collider c)
        {
            if(c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called with 1 as the grounded test that gates both turning and walking in patrol.
        /// </summary>
        public bool AmICollidingDown(int speed, Collider c)
        {
            if(c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Probes speed pixels to the right and 4 pixels down, and returns true when a solid is
        /// found there.
        /// </summary>
        public bool AmINearARightHole(int speed, Collider c)
        {
            if(c.Collide((int)X + speed, (int)Y + 4, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmINearALeftHole(int speed, Collider c)
        {
            if(c.Collide((int)X - speed, (int)Y + 4, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts degrees to radians and also stores the opposite direction in
        /// reverseAngleInRadians. For example, 90 returns about 1.571 and stores 270 degrees, about
        /// 4.712.
        /// </summary>
        public double GetAngle(float angle)
        {
            float angleInRadians = MathHelper.ToRadians(angle);

            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

            return angleInRadians;
        }

        /// <summary>
        /// The air-current probes pass the float position, while the SOLID probes cast it to int
        /// first.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            if(c.Collide(X, Y, (int)Global.Type.AIRUP) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            if(c.Collide(X, Y, (int)Global.Type.AIRRIGHT) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            if(c.Collide(X, Y, (int)Global.Type.AIRLEFT) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            if(c.Collide(X, Y, (int)Global.Type.AIRDOWN) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Plays the animation only when it differs from the current one, so calling this every
        /// update does not restart it.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if(_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

        /// <summary>
        /// Ends a trap without a kill: the enemy comes out angry and unfrozen. All three stage
        /// counters go back to 100 and bubble is set, so the next trap runs the whole cycle.
        /// </summary>
        public void SelfPop()
        {
            IsTrapped = false;
            IsAngry = true;

            Movement.Freeze = false;

            bubbleLife = 100;
            bubbleRed = 100;
            isBubbleRed = false;
            isBubbleAlmostDead = false;
            bubbleDying = 100;
            isBubbleDead = false;

            bubble = true;
            one = false;
            two = false;
            three = false;
        }


        #endregion

        #region Destroying

        /// <summary>
        /// Acts once, since _areYouDeadYet makes later calls do nothing. disappear removes the
        /// enemy with no pickup. A player pop gives that player, 1 to 4, a Fruit: pinkBishop,
        /// purpleOre or orangeOre by the flashing heart, lightning bolt and fire flags, in that
        /// order, else an empty name.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            if(!_areYouDeadYet)
            {
                _areYouDeadYet = true;

                if(disappear)
                {
                    RemoveSelf();
                }
                else if(isPlayerOnePopped)
                {
                    if(IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 1, "pinkBishop", true));
                    }
                    else if(IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 1, "purpleOre", true));
                    }
                    else if(IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 1, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 1, string.Empty, true));
                    }
                }
                else if(isPlayerTwoPopped)
                {
                    if(IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 2, "pinkBishop", true));
                    }
                    else if(IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 2, "purpleOre", true));
                    }
                    else if(IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 2, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 2, string.Empty, true));
                    }
                }
                else if(isPlayerThreePopped)
                {
                    if(IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 3, "pinkBishop", true));
                    }
                    else if(IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 3, "purpleOre", true));
                    }
                    else if(IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 3, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 3, string.Empty, true));
                    }
                }
                else if(isPlayerFourPopped)
                {
                    if(IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 4, "pinkBishop", true));
                    }
                    else if(IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 4, "purpleOre", true));
                    }
                    else if(IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 4, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 4, string.Empty, true));
                    }
                }
                else if(IsBomb)
                {
                    // Without a player pop, the first item flag set picks a Fruit for player 0,
                    // with a different name when trapped. Only the two bomb pickups pass false as
                    // the last argument.
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "cherryPopsicle", false));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "pinkGem", false));
                    }
                }
                else if(IsLightning)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "greenSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "greenGem", true));
                    }
                }
                else if(IsApple)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "redMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "greenRupee", true));
                    }
                }
                else if(IsStar)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "pinkMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "redGem", true));
                    }
                }
                else if(IsFillWater)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "bluePopsicle", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "blueGem", true));
                    }
                }
                else if(IsFireball)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "redIceCream", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "redGem", true));
                    }
                }
                else if(IsBook)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "hamburger", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "pinkRupee", true));
                    }
                }
                else if(IsBouncy)
                {
                    if(IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "blueSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "invader", 0, "bouncyBlueGem", true));
                    }
                }
                else
                {
                    // With no player pop and no item flag, a plain Fruit with an empty name is
                    // spawned.
                    Scene.Add(new Fruit(X, Y, "invader", 0, string.Empty, true));
                }

                RemoveSelf();
            }
        }

        /// <summary>
        /// Set by the first Destroy call.
        /// </summary>
        private bool _areYouDeadYet = false;

        #endregion

        #region Render
        public override void Render()
        {
            base.Render();
        }
        #endregion

        private enum Move
        {
            nothing = 0,
            up = 1,
            right = 2,
            left = 3,
            downLeft = 4,
            downRight = 5,
            falling = 6
        }
    }
}
