/*
 * Runs a walking enemy that chases the nearest living player, can be caught in a fired bubble, and
 * leaves a Fruit when destroyed. Each Update picks one of three modes: trapped, where
 * RunBubbleMovementCode floats the bubble; dropping to its start height; or free, where a walk
 * timer runs a move chosen by ScanAllTargets and GetDirection, and a stand phase between walks may
 * spawn a Bottle. Two movement components share the body: the platforming one walks and jumps
 * while the basic one is frozen, and the roles swap while trapped. When the bubble's stage
 * counters run out, SelfPop frees the enemy angry, while a player pop flag leads to Destroy, which
 * (unless told to disappear) adds a Fruit chosen from the player number and power-up flags.
 */
using Otter;
using System;
using BubbleGame.entities.fruit;
using BubbleGame.entities.bubbles;

namespace BubbleGame.entities.Enemies
{
    /// <summary>
    /// All behaviour runs from Update and the methods it calls; the public flags (trap colours,
    /// player pops, power-ups, bottle wait) are the only way the rest of the game changes what a
    /// given tick does.
    /// </summary>
    class Drunk : Entity
    {
        /// <summary>
        /// Nearest player picked by ScanAllTargets and aimed at by GetDirection; set back to null
        /// at the end of each stand phase so every new move starts from a fresh scan.
        /// </summary>
        private Entity closestItem;

        public String ID;

        /// <summary>
        /// Animations change only through ChangeAnimTo; RunBubbleMovementCode also reads the
        /// current animation name and frame to detect the pop and death moments.
        /// </summary>
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Walks, jumps and falls while free; trapped mode zeroes its speed, gravity and air
        /// acceleration and removes its solid collision so only the bubble logic moves the body.
        /// </summary>
        private PlatformingMovement movement;

        /// <summary>
        /// The values double as the int codes returned by ScanAllTargets, GetDirection and
        /// GetRandomNumber and switched on in Update, so reordering them changes what every
        /// returned number means.
        /// </summary>
        private enum Move { nothing, up, right, left, downLeft, downRight, falling }
        /// <summary>
        /// Set when a stand phase ends; the next free Update consumes it to roll a walk length and
        /// choose a move.
        /// </summary>
        private bool isTimeToMove;
        /// <summary>
        /// True from the end of a walk until the next move decision.
        /// </summary>
        private bool stand;
        private float destinX;
        /// <summary>
        /// At spawn, Update drops the enemy straight down until Y reaches this value.
        /// </summary>
        private float destinY;
        /// <summary>
        /// Move code for the current walk, switched on every tick while walkTimer is positive.
        /// </summary>
        private int rand;
        /// <summary>
        /// Ticks left in the current move; Move.up uses up two per tick.
        /// </summary>
        private int walkTimer;
        private int standTimer;
        /// <summary>
        /// Length of one rising burst during Move.up: 10 ticks when angry, 20 otherwise, refilled
        /// whenever it runs out.
        /// </summary>
        private int movingUpTimer;
        /// <summary>
        /// Becomes true once the spawn drop reaches destinY; until then the free behaviour never
        /// runs.
        /// </summary>
        private bool _amIInPosition;
        /// <summary>
        /// GetDirection and GetRandomNumber set these as an opposite pair; they choose the forced X
        /// direction and which wall check turns the enemy round.
        /// </summary>
        private bool _amIMovingLeft;
        private bool _amIMovingRight;

        private Button button;

        /// <summary>
        /// Axis value forced while walking; each move decision sets it to 1, so wall probes look 2
        /// pixels ahead and edge probes 9.
        /// </summary>
        private float forcedSpeed;

        /// <summary>
        /// Upper bound for the player search: reset to 2650 at each stand end, and only a player at
        /// or within the current value can become the target.
        /// </summary>
        private float closestDistanceItem;

        /// <summary>
        /// Angle from target to enemy computed by GetDirection, kept in the 0 to 2π range after
        /// normalising.
        /// </summary>
        private double angleInRadians;

        /// <summary>
        /// Makes Destroy take effect once.
        /// </summary>
        private bool _areYouDeadYet;

        /// <summary>
        /// After a ledge jump _jumpingTimer counts down from _jumpingTimerMax; when it expires,
        /// _limitMovement blocks horizontal forcing until the enemy touches ground again.
        /// </summary>
        readonly int _jumpingTimerMax;
        int _jumpingTimer;
        bool _limitMovement;

        /// <summary>
        /// Counts grounded decisions that returned up; every third one becomes a horizontal walk
        /// toward the target instead.
        /// </summary>
        int _numUps;
        bool _jumping;

        /// <summary>
        /// Full-size collider offset and size, restored when the enemy is free; trapped mode
        /// shrinks the collider to 10 by 12 at offset 3, 2.
        /// </summary>
        readonly int _cW;
        readonly int _cH;
        readonly int _cOffsetX;
        readonly int _cOffsetY;

        /// <summary>
        /// Routes Update to the bubble logic; the capture checks at the end of Update set it
        /// together with exactly one colour flag.
        /// </summary>
        public bool IsTrapped;
        public bool IsGreenTrapped;
        public bool IsCyanTrapped;
        public bool IsPurpleTrapped;
        public bool IsOrangeTrapped;

        /// <summary>
        /// Halves SpeedScale, shortens walks and rising bursts, lowers jump strength and switches
        /// to the angry animations; SelfPop sets it.
        /// </summary>
        public bool IsAngry;

        /// <summary>
        /// Bubble lifecycle: bubbleLife, bubbleRed and bubbleDying are consecutive countdowns, the
        /// isBubble flags mark the current stage, and one, two and three are one-shot triggers so
        /// each stage animation starts only once.
        /// </summary>
        private int bubbleLife;
        private int bubbleRed;
        private bool isBubbleRed;
        private bool isBubbleAlmostDead;
        private int bubbleDying;
        private bool isBubbleDead;
        private bool bubble;
        private bool one;
        private bool two;
        private bool three;
        /// <summary>
        /// Whether this bubble overlaps another; while true it is rechecked every tick and the
        /// bubble is pushed apart.
        /// </summary>
        private bool _amICollidingWithBubbles;
        /// <summary>
        /// Moves the body while trapped; frozen during walks and waits so it doesn't act alongside
        /// the platforming movement.
        /// </summary>
        BasicMovement Movement;
        /// <summary>
        /// Axis value forced by air currents; seven times this value is the per-tick push away from
        /// an overlapping bubble.
        /// </summary>
        private float _forcedBubbleSpeed;
        /// <summary>
        /// Push direction while overlapping other bubbles, re-rolled by GetAngle every 100 to 200
        /// ticks.
        /// </summary>
        private double bubbleAngleInRadians;
        private double reverseAngleInRadians;
        /// <summary>
        /// firstTimer spaces out push-direction changes; bubbleTimer spaces out fresh overlap
        /// tests.
        /// </summary>
        private int firstTimer;
        private int bubbleTimer;

        /// <summary>
        /// Any of these sends RunBubbleMovementCode to the death animation, and Destroy passes the
        /// first one set, as 1 to 4, to the Fruit.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;

        /// <summary>
        /// Set when a Bottle is spawned; while true the enemy stands frozen and no new stand phase
        /// or move starts.
        /// </summary>
        public bool IsWaitingForBottle;

        /// <summary>
        /// IsClock and IsFlashingHeart freeze the free enemy; IsFlashingHeart, IsLightningBolt,
        /// IsFire and the item flags from IsBomb on select the Fruit type in Destroy.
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
        /// Passed through to Shared.CheckIfImNextToAnother when the death animation is reached.
        /// </summary>
        public bool isLeft;



        /// <summary>
        /// Extra collider that is made collidable only while the enemy is trapped.
        /// </summary>
        private Collider bubbledEnemy;

        public override void Update()
        {
            base.Update();

            // Set every tick, so a change to IsAngry takes effect on the next Update; angry
            // enemies run at half the SpeedScale.
            if (IsAngry)
            {
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            // Trapped: enable the bubble collider and hand all movement to the bubble logic.
            if (IsTrapped)
            {
                bubbledEnemy.Collidable = true;

                // Shrinks the collider to bubble size once; the Width check stops it being
                // reassigned every tick, and the free branch later restores the full size.
                if (base.Collider.Width != 10)
                {
                    base.Collider.X = 3;
                    base.Collider.Y = 2;
                    base.Collider.Width = 10;
                    base.Collider.Height = 12;
                }

                // The platforming movement is stopped and the basic movement unfrozen; removing
                // solid collision lets the bubble pass through walls and platforms.
                movement.Speed.X = 0;
                movement.Speed.Y = 0;

                Movement.Freeze = false;

                if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.RemoveCollision((int)Global.Type.SOLID);
                }
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;
                RunBubbleMovementCode();
            }
            else if (!_amIInPosition)
            {
                //DROP UNTIL I AM IN POSITION
                if (Y < destinY)
                {
                    // Falls at a fixed Speed.Y of 100 with gravity, air acceleration and solid
                    // collision off, so platforms between the spawn point and destinY are passed
                    // through.
                    if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.RemoveCollision((int)Global.Type.SOLID);
                    }
                    movement.Speed.X = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;
                    movement.Speed.Y = 100;
                }
                //DROP STOP Y AND MAKE ME SOLID
                if (Y >= destinY)
                {
                    // Nothing in this class clears _amIInPosition, so the drop happens once; solid
                    // collision comes back so the enemy stands on the floor it reached.
                    _amIInPosition = true;
                    if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.AddCollision((int)Global.Type.SOLID);
                    }
                }
            }
            else if (!IsTrapped)
            {
                // Free: the bubble collider stays off.
                bubbledEnemy.Collidable = false;

                // Clock, flashing heart and bottle wait all stop the enemy where it is and reset
                // walkTimer, so the walk in progress is abandoned.
                if (IsClock || IsFlashingHeart || IsWaitingForBottle)
                {
                    Movement.Freeze = true;
                    movement.Speed.X = 0;
                    movement.Speed.Y = 0;
                    X += 0;
                    Y += 0;
                    walkTimer = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Acceleration[AccelType.Ground] = 0;
                    if (IsFlashingHeart)
                    {
                        // Under a flashing heart the enemy keeps solid collision and gravity so it
                        // settles on the floor; in the other freezes gravity is zeroed and it
                        // hangs in place.
                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }

                        movement.Gravity = 10;
                    }
                    else
                    {
                        movement.Gravity = 0;
                    }
                    if (IsFlashingHeart)
                    {
                        // The blue animation keeps the facing the enemy had when frozen.
                        if (_amIMovingRight)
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
                    // Start of a new move: the walk length and jump strength depend on anger, then
                    // the move is chosen. ScanAllTargets can overwrite walkTimer (a random up move
                    // sets 5), so it has to run after the roll.
                    if (isTimeToMove)
                    {
                        isTimeToMove = false;

                        if (IsAngry)
                        {
                            walkTimer = Rand.Int(50, 75);
                            movement.JumpStrength = 125;
                        }
                        else
                        {
                            walkTimer = Rand.Int(100, 150);
                            movement.JumpStrength = 200;
                        }
                        forcedSpeed = 1;
                        rand = ScanAllTargets();
                        // Restores the full collider if a bubble shrank it.
                        if (base.Collider.Width != 14)
                        {
                            base.Collider.X = _cOffsetX;
                            base.Collider.Y = _cOffsetY;
                            base.Collider.Width = _cW;
                            base.Collider.Height = _cH;
                        }
                    }

                    if (walkTimer > 0)
                    {
                        walkTimer -= 1;
                        // ExtraSpeed and the frozen basic movement are reapplied on every tick of
                        // the walk.
                        movement.ExtraSpeed = new Speed(300);
                        Movement.Freeze = true;

                        switch (rand)
                        {
                            // Rises through platforms at Speed.Y -50 with gravity off. The burst
                            // timer refills whenever it hits zero and walkTimer is decremented
                            // here as well as above, so the enemy rises for half its walk: a calm
                            // 120-tick walk rises for 60 ticks.
                            case (int)Move.up:
                                if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.RemoveCollision((int)Global.Type.SOLID);
                                }

                                movement.Acceleration[AccelType.Air] = 0;
                                movement.Acceleration[AccelType.Ground] = 0;
                                movement.Gravity = 0;
                                movement.Speed.X = 0;
                                if (movingUpTimer <= 0)
                                {
                                    if (IsAngry) { movingUpTimer = 10; } else { movingUpTimer = 20; };
                                }
                                if (movingUpTimer > 0)
                                {
                                    movement.Speed.Y = -50;
                                    movingUpTimer -= 1;
                                    walkTimer -= 1;
                                }
                                break;
                            // Solid collision is added back, then dropped again while the enemy
                            // already overlaps solid, so a body left inside a platform after
                            // rising can move out of it.
                            case (int)Move.right:
                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision((int)Global.Type.SOLID);
                                }

                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    movement.RemoveCollision((int)Global.Type.SOLID);
                                }

                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Gravity = 10;

                                // Turn round when solid lies within forcedSpeed + 1 (2 pixels) on
                                // the side being walked toward while standing on ground.
                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                                }

                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingRight = true;
                                    _amIMovingLeft = false;
                                    if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                                }

                                // Walks only while grounded and not locked after a jump.
                                // AmINearARightHole is true when solid lies 9 pixels ahead and 4
                                // below; false means the ground ends there, so the enemy jumps and
                                // starts the jump timer.
                                if (_amIMovingRight && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {


                                    movement.Axis.ForceStateX(forcedSpeed);

                                    if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
                                    {
                                        // Jumps by pressing the movement's jump button through a
                                        // coroutine started on Global.GAME.
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton));
                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                }
                                else
                                {
                                    // Both direction blocks run every tick, so the opposite
                                    // block's else runs too: while walking right, the left block
                                    // still zeroes air acceleration and, unless jumping, Speed.X.
                                    movement.Acceleration[AccelType.Air] = 0;
                                    if (!_jumping) { movement.Speed.X = 0; }
                                }

                                if (_amIMovingLeft && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(-forcedSpeed);

                                    if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton));
                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                    if (!_jumping) { movement.Speed.X = 0; }
                                }
                                break;

                            // Same steps as the right case with the two turn-round checks in the
                            // other order; the current facing, not the case, decides which way the
                            // enemy walks.
                            case (int)Move.left:
                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision((int)Global.Type.SOLID);
                                }

                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    movement.RemoveCollision((int)Global.Type.SOLID);
                                }

                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Gravity = 10;

                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingLeft = false;
                                    _amIMovingRight = true;
                                    if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                                }

                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                                }

                                if (_amIMovingRight && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {


                                    movement.Axis.ForceStateX(forcedSpeed);

                                    if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton));
                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                    if (!_jumping) { movement.Speed.X = 0; }
                                }

                                if (_amIMovingLeft && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(-forcedSpeed);

                                    if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton));
                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                    if (!_jumping) { movement.Speed.X = 0; }
                                }
                                break;

                            // Like right and left but with no ledge jump, so the enemy walks off
                            // edges and drops toward a lower target.
                            case (int)Move.downLeft:

                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision((int)Global.Type.SOLID);
                                }

                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    movement.RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Gravity = 10;

                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingLeft = false;
                                    _amIMovingRight = true;
                                    if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                                }

                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                                }

                                if (_amIMovingRight && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(forcedSpeed);
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                }

                                if (_amIMovingLeft && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(-forcedSpeed);
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                }
                                break;

                            // Mirror of downLeft with the same steps.
                            case (int)Move.downRight:
                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision((int)Global.Type.SOLID);
                                }

                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    movement.RemoveCollision((int)Global.Type.SOLID);
                                }

                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Gravity = 10;

                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                                }

                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingRight = true;
                                    _amIMovingLeft = false;
                                    if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                                }

                                if (_amIMovingRight && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(forcedSpeed);
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                }

                                if (_amIMovingLeft && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(-forcedSpeed);
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                }
                                break;

                            // Chosen when the target is higher but the enemy isn't grounded: no
                            // horizontal motion, only gravity until it lands.
                            case (int)Move.falling:

                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision((int)Global.Type.SOLID);
                                }

                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    movement.RemoveCollision((int)Global.Type.SOLID);
                                }

                                movement.Acceleration[AccelType.Air] = 0;
                                movement.Speed.X = 0;
                                movement.Gravity = 10;
                                movement.Acceleration[AccelType.Ground] = 0;

                                break;

                            // Handles Move.nothing and any other code: solid collision and gravity
                            // on, and horizontal motion stopped while locked after a jump.
                            default:
                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision((int)Global.Type.SOLID);
                                }
                                movement.Gravity = 10;

                                if (!_limitMovement)
                                {
                                    Console.WriteLine("movement.Axis.ForceStateX(-forcedSpeed);");
                                    
                                }
                                else
                                {
                                    movement.Acceleration[AccelType.Air] = 0;
                                    movement.Speed.X = 0;
                                }
                                break;
                        }
                    }

                    //SEARCHING FOR BOTTLE
                    if (!stand && walkTimer <= 0 && !IsWaitingForBottle)
                    {
                        // A walk has just ended: release the forced axis. When Rand.Int(1, 4)
                        // returns 1 and the enemy is grounded it spawns a Bottle and waits;
                        // otherwise it stands for one tick.
                        stand = true;
                        movement.Axis.ReleaseState();
                        int bottleTimer = Rand.Int(1, 4);
                        bool check = AmICollidingDown(1, base.Collider);
                        if (bottleTimer == 1 && check)
                        {
                            //START BOTTLE ANIMATION
                            this.Scene.Add(new Bottle(this.X, this.Y, _amIMovingLeft, IsAngry, this));
                            // The Bottle is given this enemy, and the flag keeps it frozen through
                            // the branch above until cleared.
                            IsWaitingForBottle = true;
                        }
                        else
                        {
                            standTimer = 1;
                        }

                    }
                   
                    // With standTimer at 1, this decrement and the reset below happen in the same
                    // Update, so a stand without a bottle ends at once and the next move is chosen
                    // on the following tick.
                    if (stand && standTimer > 0 && !IsWaitingForBottle)
                    {
                        standTimer -= 1;
                    }
                    if (stand && standTimer <= 0 && !IsWaitingForBottle)
                    {
                        // Forgets the old target and reopens the search radius to 2650 before the
                        // next ScanAllTargets.
                        stand = false;
                        closestItem = null;
                        closestDistanceItem = 2650;
                        isTimeToMove = true;
                    }

                    // Caps the downward speed at 100.
                    if (movement.SumSpeedY >= 100)
                    {
                        movement.Speed.Y = 100;
                    }

                    // Jump lock: _jumpingTimerMax ticks after a ledge jump, _jumping ends and
                    // _limitMovement stops horizontal forcing; the lock lifts on the first tick
                    // the enemy stands on solid.
                    if (!_limitMovement && _jumpingTimer > 0 && _jumping)
                    {
                        _jumpingTimer -= 1;
                    }
                    if (!_limitMovement && _jumpingTimer <= 0 && _jumping)
                    {
                        _jumping = false;
                        _limitMovement = true;
                    }

                    if (_limitMovement && AmICollidingDown(1, base.Collider))
                    {
                        _limitMovement = false;
                    }
                }
            }

            // Screen wrap: X below -24 jumps to 711 and above 711 to -24; Y at or above -24 jumps
            // to 471 and below 471 to -23, e.g. X = -25 becomes 711.
            int wrapOff = 24;
            //WRAP AROUND
            if (X < -wrapOff)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -wrapOff;
            }
            if (Y <= -wrapOff)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -wrapOff + 1;
            }

            // A trapped bubble above Y -2 drifts 5 pixels per tick: upward while
            // Global.IsAirAtTopGoingUp, so it wraps to the bottom, otherwise back down onto the
            // screen.
            if(IsTrapped && Y < -2 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }else if(IsTrapped && Y < -2)
            {
                Y += 5;
            }

            if (!IsTrapped)
            {
                // Capture: each fired bubble type touching the collider at the truncated position
                // traps the enemy, sets its colour and destroys that bubble. The checks run green,
                // cyan, purple, orange and each clears the other colours, so if two hit in one
                // tick the later colour wins.
                Collider collide = base.Collider.Collide((float)((int)this.X), (float)((int)this.Y), (int)Global.Type.FIREDBUBBLEGREEN);
                if (collide != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = true;
                    this.IsCyanTrapped = false;
                    this.IsPurpleTrapped = false;
                    this.IsOrangeTrapped = false;
                    ((FiredBubble)collide.Entity).Destroy();
                }

                Collider anotherCoolBubble = base.Collider.Collide((float)((int)this.X), (float)((int)this.Y), (int)Global.Type.FIREDBUBBLECYAN);
                if (anotherCoolBubble != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = false;
                    this.IsCyanTrapped = true;
                    this.IsPurpleTrapped = false;
                    this.IsOrangeTrapped = false;
                    ((FiredBubble2)anotherCoolBubble.Entity).Destroy();
                }

                Collider purpleBubbleCollider = base.Collider.Collide((float)((int)this.X), (float)((int)this.Y), (int)Global.Type.FIREDBUBBLEPURPLE);
                if (purpleBubbleCollider != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = false;
                    this.IsCyanTrapped = false;
                    this.IsPurpleTrapped = true;
                    this.IsOrangeTrapped = false;
                    ((FiredBubble3)purpleBubbleCollider.Entity).Destroy();
                }

                Collider orangeThing = base.Collider.Collide((float)((int)this.X), (float)((int)this.Y), (int)Global.Type.FIREDBUBBLEORANGE);
                if (orangeThing != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = false;
                    this.IsCyanTrapped = false;
                    this.IsPurpleTrapped = false;
                    this.IsOrangeTrapped = true;
                    ((FiredBubble4)orangeThing.Entity).Destroy();
                }
            }
        }

        /// <summary>
        /// One tick of bubble behaviour: separation from other bubbles, air currents, the life, red
        /// and dying countdowns, the pop or death animations, and screen wrap. Update calls it only
        /// while IsTrapped.
        /// </summary>
        void RunBubbleMovementCode()
        {
            // A fresh overlap test runs only every 1000 to 2000 ticks; once the bubbles overlap,
            // the test below repeats every tick until they separate.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(base.Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(base.Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Pushes against bubbleAngleInRadians at seven times the bubble speed; with
                // _forcedBubbleSpeed 1 and angle 0, X drops by 7 each tick, moving the bubble
                // left.
                float forcedBubbleSpeed = _forcedBubbleSpeed * 7;
                X -= forcedBubbleSpeed * (float)Math.Cos(bubbleAngleInRadians); //COS
                Y -= forcedBubbleSpeed * (float)Math.Sin(bubbleAngleInRadians); //SIN
            }
            // Air currents are tested left, right, up, down, and only the first match forces the
            // basic movement's axis.
            if (AmICollidingWithAirLeft(base.Collider))
            {
                Movement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }
            else if (AmICollidingWithAirRight(base.Collider))
            {
                Movement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }
            else if (AmICollidingWithAirUp(base.Collider))
            {
                Movement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }
            else if (AmICollidingWithAirDown(base.Collider))
            {
                Movement.Axis.ForceState(0, _forcedBubbleSpeed);
            }

            // While life remains, shows the trapped animation; anger takes priority over colour.
            if (bubbleLife > 0)
            {
                bubbleLife -= 1;

                if (IsAngry)
                {
                    ChangeAnimTo("angryTrapped");
                }
                else if (IsGreenTrapped)
                {
                    ChangeAnimTo("greenTrapped");
                }
                else if (IsCyanTrapped)
                {
                    ChangeAnimTo("cyanTrapped");
                }
                else if (IsPurpleTrapped)
                {
                    ChangeAnimTo("purpleTrapped");
                }
                else if (IsOrangeTrapped)
                {
                    ChangeAnimTo("orangeTrapped");
                }

            }

            // Stage chain: when bubbleLife runs out the bubble turns red, when bubbleRed runs out
            // it is almost dead, and when bubbleDying runs out it is dead. With the 100 each that
            // SelfPop sets, that is about 300 ticks from trapping to pop.
            if (bubbleLife <= 0 && bubble)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            if (bubbleRed > 0 && isBubbleRed)
            {
                bubbleRed -= 1;
            }
            if (bubbleRed <= 0 && isBubbleRed)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;
                two = true;
            }

            if (bubbleDying > 0 && isBubbleAlmostDead)
            {
                bubbleDying -= 1;
            }
            if (bubbleDying <= 0 && isBubbleAlmostDead)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;
                three = true;
            }

            // The one, two and three flags make each animation change fire once. Since && binds
            // tighter than ||, a player pop flag reaches the third branch on any tick where no
            // stage animation starts; it freezes the bubble and plays death, while the natural end
            // plays pop.
            if (isBubbleRed && one)
            {
                one = false;
                ChangeAnimTo("red");
            }
            else if (isBubbleAlmostDead && two)
            {
                two = false;
                ChangeAnimTo("dying");
            }
            else if (isBubbleDead && three || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
            {
                Movement.Freeze = true;
                if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
                {
                    ChangeAnimTo("death");
                }
                else
                {
                    three = false;
                    ChangeAnimTo("pop");
                }
            }

            // Frame 1 of the pop animation frees the enemy through SelfPop.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                SelfPop();
            }

            // Reaching the death animation passes the pop flags, collider, isLeft and scene to
            // Shared.CheckIfImNextToAnother, then Destroy drops the Fruit.
            if (_spriteMap.CurrentAnim == "death")
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, base.Collider, this, isLeft, base.Scene);
                Destroy();
            }

            // While overlapping, a new random push direction is chosen every 100 to 200 ticks.
            if (firstTimer > 0) { firstTimer -= 1; }
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer -= 1;
            }

            // Same wrap limits as Update, applied before Update's own wrap on the same tick.
            int wrapOff = 24;
            //WRAP AROUND
            if (X < -wrapOff)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -wrapOff;
            }
            if (Y < -wrapOff)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -wrapOff;
            }

            // Update adds its own 5-pixel push after this method returns, so above Y -20 a trapped
            // bubble moves 10 pixels per tick in the current air direction.
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (Y < -20)
            {
                Y += 5;
            }
        }

        //MOVE TO FOLLOW THE closestItem
        public int ScanAllTargets()
        {
            //FIND THE PLAYER WITH THE LOWEST DISTANCE AWAY
            if (!Global.IsPlayerDeathBubbled)
            {
                // Each player class is scanned only if its global death-bubbled flag is clear. The
                // <= test against the running closest distance, which starts at 2650 after a
                // stand, skips players farther than that and gives a tie to the player scanned
                // later.
                foreach (Player player in GetEntities<Player>())
                {
                    float tempDistance = Util.Distance(this, player);
                    if (tempDistance <= closestDistanceItem)
                    {
                        closestDistanceItem = tempDistance;
                        closestItem = player;
                    }
                }
            }

            if (!Global.IsPlayer2DeathBubbled)
            {
                foreach (Player2 player2 in GetEntities<Player2>())
                {
                    float tempDistance2 = Util.Distance(this, player2);
                    if (tempDistance2 <= closestDistanceItem)
                    {
                        closestDistanceItem = tempDistance2;
                        closestItem = player2;
                    }
                }
            }

            if (!Global.IsPlayer3DeathBubbled)
            {
                foreach (Player3 player3 in GetEntities<Player3>())
                {
                    float tempDistance3 = Util.Distance(this, player3);
                    if (tempDistance3 <= closestDistanceItem)
                    {
                        closestDistanceItem = tempDistance3;
                        closestItem = player3;
                    }
                }
            }

            if (!Global.IsPlayer4DeathBubbled)
            {
                foreach (Player4 player4 in GetEntities<Player4>())
                {
                    float tempDistance4 = Util.Distance(this, player4);
                    if (tempDistance4 <= closestDistanceItem)
                    {
                        closestDistanceItem = tempDistance4;
                        closestItem = player4;
                    }
                }
            }

            // No target in range gives a random move instead of a directed one.
            if (closestItem != null)
            {
                return GetDirection();
            }
            else
            {
                return GetRandomNumber();
            }
        }

        /// <summary>
        /// Turns the position of closestItem into a Move code and sets facing and walk animation to
        /// match. The angle runs from the target to this enemy in screen coordinates with Y down,
        /// normalised to 0–360: 180 means the target is straight right, 0 straight left, above 180
        /// it is lower and below 180 higher.
        /// </summary>
        public int GetDirection()
        {
            if (closestItem != null)
            {
                Point tgtPoint = new Point((int)closestItem.X, (int)closestItem.Y);
                Point mePoint = new Point((int)this.X, (int)this.Y);


                angleInRadians = Math.Atan2(mePoint.Y - tgtPoint.Y, mePoint.X - tgtPoint.X);

                float angleInDegrees = MathHelper.ToDegrees((float)angleInRadians);
                float xToPlayer = closestItem.X - this.X;
                float yDist = Math.Abs(closestItem.Y - this.Y);

                if (angleInDegrees < 0)
                {
                    angleInDegrees += 360;
                    angleInRadians = MathHelper.ToRadians(angleInDegrees);
                }

                // Within 16 pixels vertically the target counts as level: angles over 270 or from
                // 0 to 90 mean it lies left, anything else right; a target at (100, 50) seen from
                // (60, 50) gives 180 and Move.right.
                if (yDist <= 16)
                {
                    if (angleInDegrees >= 175 && angleInDegrees <= 90)
                    {
                        _amIMovingRight = true;
                        _amIMovingLeft = false;
                        if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                        return (int)Move.right;
                    }
                    if (angleInDegrees > 270 && angleInDegrees <= 360)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                        return (int)Move.left;
                    }
                    if (angleInDegrees >= 0 && angleInDegrees <= 90)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                        return (int)Move.left;
                    }
                    _amIMovingLeft = false;
                    _amIMovingRight = true;
                    if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                    return (int)Move.right;
                }

                // Target lower: 185 to 270 means lower and to the right, giving downRight; over
                // 270 up to 355 means lower and to the left, giving downLeft.
                if (angleInDegrees > 185 && angleInDegrees <= 355)
                {
                    if (angleInDegrees >= 185 && angleInDegrees <= 270)
                    {
                        _amIMovingRight = true;
                        _amIMovingLeft = false;
                        if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                        return (int)Move.downRight;
                    }
                    if (angleInDegrees > 270 && angleInDegrees <= 355)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                        return (int)Move.downLeft;
                    }
                    _amIMovingLeft = true;
                    _amIMovingRight = false;
                    if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                    return (int)Move.left;
                }
                // Target higher: face it by the sign of xToPlayer. When grounded, _numUps counts
                // these decisions, so counts 1 and 2 return up and count 3 walks right or left
                // toward the target and resets the count; when not grounded the result is falling.
                if (angleInDegrees > 5 && angleInDegrees < 175)
                {
                        if (xToPlayer > 0)
                        {
                            if (IsAngry) { ChangeAnimTo("angryRight"); } else { ChangeAnimTo("right"); };
                        }
                        else
                        {
                            if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                        }
                    if (AmICollidingDown(1, base.Collider))
                    {
                        _numUps += 1;
                        if (_numUps > 2)
                        {
                            _numUps = 0;


                            if (xToPlayer > 0)
                            {
                                _amIMovingLeft = false;
                                _amIMovingRight = true;
                                return (int)Move.right;
                            }
                            else
                            {
                                _amIMovingLeft = true;
                                _amIMovingRight = false;
                                return (int)Move.left;
                            }
                            
                        }
                        return (int)Move.up;
                    }
                    else
                    {
                        return (int)Move.falling;
                    }
                }

                // Remaining angles, within about 5 degrees of horizontal with the target more than
                // 16 pixels off vertically, return left.
                _amIMovingLeft = true;
                _amIMovingRight = false;
                if (IsAngry) { ChangeAnimTo("angryLeft"); } else { ChangeAnimTo("left"); };
                return (int)Move.left;
            }
            else
            {
                // Without a target, falls back to a random move.
                return GetRandomNumber();
            }
            
            
        }

        /// <summary>
        /// Plays only when the name differs, so calling this every tick with the same name leaves
        /// the running animation alone.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Random move when no target is known. The result is read as a Move code: 1 is up, cut to
        /// a 5-tick walk, 2 is right and 3 is left, each setting facing and the calm animation.
        /// Update reaches this through ScanAllTargets after rolling walkTimer, so the 5 replaces
        /// that roll.
        /// </summary>
        public int GetRandomNumber()
        {
            int randDirection = Rand.Int(1, 4);
            if (randDirection == 1)
            {
                walkTimer = 5;
            }
            if (randDirection == 2)
            {
                _amIMovingRight = true;
                _amIMovingLeft = false;
                ChangeAnimTo("right");
            }
            if (randDirection == 3)
            {
                _amIMovingLeft = true;
                _amIMovingRight = false;
                ChangeAnimTo("left");
            }
            return randDirection;
        }

        /// <summary>
        /// True while the collider overlaps solid at the truncated position; the walk cases use it
        /// to drop solid collision so a body already inside a platform isn't held there.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((float)(int)this.X, (float)(int)this.Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The directional probes test the collider shifted speed pixels from the truncated
        /// position against solid; callers pass 1 for the floor check and forcedSpeed + 1 for
        /// walls.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            if (c.Collide((float)((int)this.X + speed), (float)(int)this.Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            if (c.Collide((float)((int)this.X - speed), (float)(int)this.Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingUp(int speed, Collider c)
        {
            if (c.Collide((float)(int)this.X, (float)((int)this.Y - speed), (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// AmICollidingDown with 1 is the grounded test used throughout Update and GetDirection.
        /// </summary>
        public bool AmICollidingDown(int speed, Collider c)
        {
            if (c.Collide((float)(int)this.X, (float)((int)this.Y + speed), (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when solid lies speed pixels to the right and 4 pixels down, meaning the ground
        /// continues; false marks an edge, where Update makes the enemy jump.
        /// </summary>
        public bool AmINearARightHole(int speed, Collider c)
        {
            if (c.Collide((float)((int)this.X + speed), (float)((int)this.Y + 4), (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of AmINearARightHole on the left side.
        /// </summary>
        public bool AmINearALeftHole(int speed, Collider c)
        {
            if (c.Collide((float)((int)this.X - speed), (float)((int)this.Y + 4), (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts degrees to radians for the push direction and stores the opposite direction,
        /// angle + 180, in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            double goingAngle = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return goingAngle;
        }

        /// <summary>
        /// Air-current probes test the unrounded position against the AIR types;
        /// RunBubbleMovementCode checks them in the order left, right, up, down.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRUP) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRRIGHT) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRLEFT) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRDOWN) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Releases the enemy from its bubble, angry, after GetDirection updates facing, animation
        /// and _numUps. The bubble counters return to 100 and the stage flags clear, with bubble
        /// set, so the next trapping runs the full chain again.
        /// </summary>
        public void SelfPop()
        {
            int trueDirection = GetDirection();
            IsTrapped = false;
            IsAngry = true;
            // The basic movement is unfrozen here; the free branch freezes it again as soon as a
            // walk or freeze runs.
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

        /// <summary>
        /// Only the first call does anything. With disappear the enemy is removed with no drop.
        /// Otherwise a Fruit is added at its position: a player pop passes that player's number
        /// (checked one to four) and a type from IsFlashingHeart, IsLightningBolt or IsFire;
        /// failing that, the first item flag set picks a type, with another variant when still
        /// trapped, and player number 0.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            if (!_areYouDeadYet)
            {
                _areYouDeadYet = true;
                if (disappear)
                {
                    this.RemoveSelf();
                }else if (isPlayerOnePopped)
                {
                    if (IsFlashingHeart)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 1, "greenBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 1, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 1, "orangeOre", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 1, "", true));
                    }
                }
                else if (isPlayerTwoPopped)
                {
                    if (IsFlashingHeart)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 2, "greenBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 2, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 2, "orangeOre", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 2, "", true));
                    }
                }
                else if (isPlayerThreePopped)
                {
                    if (IsFlashingHeart)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 3, "greenBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 3, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 3, "orangeOre", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 3, "", true));
                    }
                }
                else if (isPlayerFourPopped)
                {
                    if (IsFlashingHeart)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 4, "greenBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 4, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 4, "orangeOre", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 4, "", true));
                    }
                }
                else if (IsBomb)
                {
                    // The bomb drop is the only one that passes false as the last Fruit argument.
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "cherryPopsicle", false));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "pinkGem", false));
                    }
                }
                else if (IsLightning)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "greenSlice", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "greenGem", true));
                    }
                }
                else if (IsApple)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "redMedallion", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "greenRupee", true));
                    }
                }
                else if (IsStar)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "pinkMedallion", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "redGem", true));
                    }
                }
                else if (IsFillWater)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "bluePopsicle", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "blueGem", true));
                    }
                }
                else if (IsFireball)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "redIceCream", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "redGem", true));
                    }
                }
                else if (IsBook)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "hamburger", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "pinkRupee", true));
                    }
                }
                else if (IsBouncy)
                {
                    if (IsTrapped)
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "blueSlice", true));
                    }
                    else
                    {
                        this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "bouncyBlueGem", true));
                    }
                }
                else
                {
                    // No item flag set: a Fruit with an empty type.
                    this.Scene.Add(new Fruit(this.X, this.Y, "drunk", 0, "", true));
                }

                    
                // Every path except disappear drops a Fruit before removal.
                this.RemoveSelf();
            }
        }

        /// <summary>
        /// Drawing is left entirely to the base entity.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }

    }
}
