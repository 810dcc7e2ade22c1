/*
 * Runs one enemy's per-frame behaviour in three regimes. First it drops straight down, through
 * platforms, until it reaches destinY. Then it roams: it repeatedly picks a move code toward the
 * nearest player still in play and walks, climbs or falls for a random number of frames. If a
 * fired bubble of one of four colours touches it, it becomes trapped. Update picks the regime each
 * frame and then wraps the position past the edges. ScanAllTargets and GetDirection write the move
 * code into the shared field rand, which the walking switch reads. While trapped,
 * RunBubbleMovementCode drifts the bubble and counts it down to a self-pop, which frees the enemy
 * angry, or to a player pop, which ends in Destroy dropping a Fruit.
 */
using System;
using Otter;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.fruit;

namespace BubbleGame.entities.Enemies
{
    /// <summary>
    /// Otter entity with two movement components: movement handles platforming, gravity and solid
    /// collisions, while Movement handles basic axis movement used for bubble drift. Each frame
    /// Update chooses which one is frozen and which is driven.
    /// </summary>
    internal class Grumpy : Entity
    {
        /// <summary>
        /// The order matches the integer move codes that GetDirection and GetRandomNumber return
        /// and that the switch in Update reads: up=1, right=2, left=3, downLeft=4, downRight=5,
        /// falling=6, with nothing as 0. The switch compares plain ints, not these members.
        /// </summary>
        private enum Move
        {
            nothing,
            up,
            right,
            left,
            downLeft,
            downRight,
            falling
        }

        /// <summary>
        /// Set when a fired bubble touches the enemy and cleared by SelfPop. While it is true,
        /// Update skips all roaming logic and runs only bubble drift and the bubble countdown.
        /// </summary>
        public bool IsTrapped;
        /// <summary>
        /// Only one colour flag is true after a hit, because each colour check in Update clears the
        /// other three. RunBubbleMovementCode reads them to pick the trapped animation unless
        /// IsAngry overrides it.
        /// </summary>
        public bool IsGreenTrapped;
        public bool IsCyanTrapped;
        public bool IsPurpleTrapped;
        public bool IsOrangeTrapped;

        /// <summary>
        /// Halves SpeedScale (40 instead of 80), shortens walk and climb timers, lowers
        /// JumpStrength to 125 and picks the angry animation set. SelfPop sets it, so an enemy that
        /// escapes a bubble stays angry.
        /// </summary>
        public bool IsAngry;

        /// <summary>
        /// Item state flags. IsClock and IsFlashingHeart freeze roaming in Update. IsFlashingHeart,
        /// IsLightningBolt and IsFire choose the Fruit item for a player pop in Destroy. IsBomb
        /// through IsBouncy choose the item when no player popped it.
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
        /// Passed on to Shared.CheckIfImNextToAnother when a player-popped bubble reaches its death
        /// animation.
        /// </summary>
        public bool isLeft;

        /// <summary>
        /// Copied into _jumpingTimer each frame a walking step finds no solid ground just ahead,
        /// which opens a jump window.
        /// </summary>
        private readonly int _jumpingTimerMax;
        /// <summary>
        /// Normal collider shape, restored at the start of each move whenever the collider width is
        /// not 14. The trapped state shrinks it to 10x12 at offset (3,2).
        /// </summary>
        private readonly int _cH;
        private readonly int _cOffsetX;
        private readonly int _cOffsetY;
        private readonly int _cW;
        /// <summary>
        /// Stays false until Y reaches destinY during the entry descent. Until then none of the
        /// roaming code runs.
        /// </summary>
        private bool _amIInPosition;
        /// <summary>
        /// Facing flags. Every writer sets one true and the other false, so at most one is true at
        /// a time. The walk cases move and probe walls on the side these name.
        /// </summary>
        private bool _amIMovingLeft;
        private bool _amIMovingRight;

        /// <summary>
        /// Guard that lets Destroy add a Fruit and remove the entity only once, even when it is
        /// called again.
        /// </summary>
        private bool _areYouDeadYet;

        /// <summary>
        /// Angle from the current target to this enemy, written by GetDirection and kept in the
        /// range 0 to 2π.
        /// </summary>
        private double angleInRadians;

        /// <summary>
        /// Collider that counts as collidable only while the enemy is trapped. The bubble checks at
        /// the end of Update use a local variable with the same name, not this field.
        /// </summary>
        private Collider bubbledEnemy;

        /// <summary>
        /// Armed by SelfPop. When bubbleLife reaches 0 it lets the red stage start once, then stays
        /// false until the next SelfPop.
        /// </summary>
        private bool bubble;

        /// <summary>
        /// Frame countdowns for the three bubble stages: plain trapped, red, and dying. SelfPop
        /// sets each one to 100.
        /// </summary>
        private int bubbleLife;

        private int bubbleRed;

        /// <summary>
        /// When it runs out it is reloaded with 1000 to 2000 frames, and a fresh overlap test
        /// against other bubbles runs.
        /// </summary>
        private int bubbleTimer;
        /// <summary>
        /// Frames until the next random push angle is drawn while this bubble overlaps another.
        /// </summary>
        private int firstTimer;

        /// <summary>
        /// Set to 1 at the start of every move. It is the magnitude passed to ForceStateX and the
        /// base of the probe distances: 1+1=2 px for walls, 1+8=9 px for the ground ahead.
        /// </summary>
        private float forcedSpeed;
        /// <summary>
        /// Jump window. While _jumping is set and the timer runs, horizontal speed is kept in the
        /// air. When the timer expires, _limitMovement blocks walking until the enemy lands.
        /// </summary>
        private int _jumpingTimer;
        private bool _limitMovement;
        private bool _jumping;

        /// <summary>
        /// Bubble stage flags. Exactly one of red, almost-dead and dead turns on as each countdown
        /// reaches zero.
        /// </summary>
        private bool isBubbleAlmostDead;

        private int bubbleDying;
        private bool isBubbleDead;

        private bool isBubbleRed;

        /// <summary>
        /// Nearest-player search state. It is reset to null and 2650 only when a stand ends, so a
        /// player farther than 2650 away is never picked and the enemy picks a random move instead.
        /// </summary>
        private float closestDistanceItem;
        private Entity closestItem;

        public string ID;
        /// <summary>
        /// Counts consecutive grounded up moves toward a target above. The third such request
        /// returns a horizontal move instead and resets the count.
        /// </summary>
        private int _numUps = 0;

        /// <summary>
        /// Set when a stand ends and consumed by the next frame's move setup, so a new target scan
        /// happens once per walk.
        /// </summary>
        private bool isTimeToMove;
        /// <summary>
        /// Frames left in the current climb burst. It is reloaded with 10 (angry) or 20 frames
        /// whenever it reaches zero during an up move.
        /// </summary>
        private int movingUpTimer;
        /// <summary>
        /// One-shot latches that let the red, dying and pop animations be requested only on the
        /// frame their stage begins.
        /// </summary>
        private bool one;
        /// <summary>
        /// Per-player pop flags. Any of them makes the trapped enemy play "death", notify
        /// neighbours through Shared and be destroyed with that player's Fruit.
        /// </summary>
        public bool isPlayerOnePopped;

        public bool isPlayerTwoPopped;

        public bool isPlayerThreePopped;

        public bool isPlayerFourPopped;

        /// <summary>
        /// Basic movement, used to force bubble drift along air currents. It is frozen whenever the
        /// enemy roams or is frozen by an item.
        /// </summary>
        private BasicMovement Movement;
        /// <summary>
        /// Platforming movement that carries gravity, acceleration, jumping and the SOLID collision
        /// set that the code adds and removes.
        /// </summary>
        private PlatformingMovement movement;
        private Button button;

        /// <summary>
        /// Stand phase between walks. With standTimer set to 1 it starts and ends in the same frame
        /// (see the stand checks in Update).
        /// </summary>
        private bool stand;
        /// <summary>
        /// Sprite map whose current animation name drives ChangeAnimTo and the pop and death checks
        /// in RunBubbleMovementCode.
        /// </summary>
        private Spritemap<string> _spriteMap;

        /// <summary>
        /// Move code chosen by ScanAllTargets at the start of each move and read by the switch in
        /// Update.
        /// </summary>
        private int rand;

        private int standTimer;

        private bool three;

        private bool two;

        /// <summary>
        /// Written by GetAngle as the input angle plus 180 degrees, in radians.
        /// </summary>
        private double reverseAngleInRadians;

        /// <summary>
        /// Frames left in the current move. The up case takes off two per frame, and
        /// GetRandomNumber can shorten it to 5.
        /// </summary>
        private int walkTimer;

        /// <summary>
        /// Entry target. While Y is below destinY the enemy is pushed straight down at speed 100.
        /// </summary>
        private float destinX;
        private float destinY;

        /// <summary>
        /// Whether this bubble currently overlaps another bubble, according to
        /// Shared.AmICollidingWithOtherBubbles.
        /// </summary>
        private bool _amICollidingWithBubbles;

        /// <summary>
        /// Magnitude used both for the overlap push (times 7) and for forcing the bubble along air
        /// current tiles.
        /// </summary>
        private float _forcedBubbleSpeed;
        /// <summary>
        /// Direction opposite to the one in which overlapping bubbles are pushed, redrawn at random
        /// every 100 to 200 frames while they still overlap.
        /// </summary>
        private double bubbleAngleInRadians;

        public override void Update()
        {
            base.Update();

            // Set every frame, so a change to IsAngry takes effect at once, including right after
            // SelfPop.
            if (IsAngry)
            {
                movement.SpeedScale = 40;
            }
            else
            {
                movement.SpeedScale = 80;
            }

            // Trapped regime. The platforming physics is stilled and solids are removed, then all
            // motion comes from RunBubbleMovementCode acting on Movement and on X/Y directly.
            if (IsTrapped)
            {
                // Makes the bubble body hittable by other entities only while it is trapped. The
                // free branch switches it off again.
                bubbledEnemy.Collidable = true;

                // Shrinks the hitbox to 10x12 at (3,2) once. The width test stops this from
                // repeating every frame, and the move setup later restores the normal shape.
                if (Collider.Width != 10)
                {
                    Collider.X = 3;
                    Collider.Y = 2;
                    Collider.Width = 10;
                    Collider.Height = 12;
                }

                // Zeroes platforming speed so the only motion comes from Movement, which is
                // unfrozen here because its axis is forced by the air current checks.
                movement.Speed.X = 0;
                movement.Speed.Y = 0;
                Movement.Freeze = false;

                // Removes solid collision so the bubble can drift through walls and platforms. The
                // Contains test keeps the removal from running more than once.
                if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                }

                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;

                RunBubbleMovementCode();
            }
            else
            {
                // Entry descent: while above destinY, solids are off, gravity and horizontal
                // motion are zeroed, and a fixed downward speed of 100 moves it through any
                // platforms in the way.
                if (!_amIInPosition)
                {
                    if (Y < destinY)
                    {
                        if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                        }

                        movement.Speed.X = 0;
                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Gravity = 0;
                        movement.Speed.Y = 100;
                    }

                    // This is not an else, so on the frame Y first reaches destinY the enemy is
                    // marked in position and gets solid collision back at once.
                    if (Y >= destinY)
                    {
                        _amIInPosition = true;

                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                        }
                    }
                }
                else
                {
                    if (!IsTrapped)
                    {
                        // While free, the bubble collider is switched off so nothing treats the
                        // enemy as a bubble.
                        bubbledEnemy.Collidable = false;

                        // Item freeze: speed, acceleration and walkTimer are zeroed and roaming is
                        // skipped entirely. The clock case hangs in place with gravity 0, while
                        // the heart case keeps gravity 10 and solids so it drops to the floor and
                        // shows a blue facing animation.
                        if (IsClock || IsFlashingHeart)
                        {
                            Movement.Freeze = true;
                            movement.Speed.X = 0f;
                            movement.Speed.Y = 0f;
                            X = X + 0f;
                            Y = Y + 0f;
                            walkTimer = 0;
                            movement.Acceleration[AccelType.Air] = 0;
                            movement.Acceleration[AccelType.Ground] = 0;

                            if (IsFlashingHeart)
                            {
                                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                }

                                movement.Gravity = 10f;
                            }
                            else
                            {
                                movement.Gravity = 0;
                            }

                            if (IsFlashingHeart)
                            {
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
                            // Start of a new move. The walk length and jump strength are set
                            // first: angry gets 50 to 75 frames and 125, calm gets 100 to 150
                            // frames and 200. The scan runs after that, so a walkTimer of 5 set by
                            // GetRandomNumber replaces these lengths.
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
                                // ScanAllTargets returns the move code and may also set the facing
                                // flags and animation, which the walk cases rely on.
                                rand = ScanAllTargets();

                                // Restores the normal hitbox after a bubble episode. The
                                // comparison is with 14, the width of the normal shape.
                                if (Collider.Width != 14)
                                {
                                    Collider.X = _cOffsetX;
                                    Collider.Y = _cOffsetY;
                                    Collider.Width = _cW;
                                    Collider.Height = _cH;
                                }
                            }

                            // Walking phase. Movement is frozen so only the platforming component
                            // moves the enemy. The switch then sets up gravity and collisions for
                            // the chosen move code on every frame of it.
                            if (walkTimer > 0)
                            {
                                walkTimer--;

                                movement.ExtraSpeed = new Speed(300);

                                Movement.Freeze = true;

                                switch (rand)
                                {
                                    // Climb: solids and gravity are off, horizontal speed is
                                    // zeroed and the enemy rises at speed 50 during each burst.
                                    // Because walkTimer also drops here, it falls by two per
                                    // frame; for example, a walkTimer of 100 gives about 50 frames
                                    // of rising.
                                    case 1: //up
                                        if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Acceleration[AccelType.Air] = 0;
                                        movement.Acceleration[AccelType.Ground] = 0;
                                        movement.Gravity = 0;
                                        movement.Speed.X = 0;

                                        if (movingUpTimer <= 0)
                                        {
                                            if (IsAngry)
                                            {
                                                movingUpTimer = 10;
                                            }
                                            else
                                            {
                                                movingUpTimer = 20;
                                            }
                                        }

                                        if (movingUpTimer > 0)
                                        {
                                            movement.Speed.Y = -50;
                                            movingUpTimer--;
                                            walkTimer--;
                                        }

                                        break;

                                    // Walk: solid collision is turned on, but removed again if the
                                    // enemy is already overlapping a wall so it can move out.
                                    // Which way it goes comes from the facing flags, not from the
                                    // case number, so cases 2 and 3 act the same way.
                                    case 2: //right

                                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        if (AmICollidingWithWalls(Collider))
                                        {
                                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Acceleration[AccelType.Air] = 50;
                                        movement.Acceleration[AccelType.Ground] = 65;
                                        movement.Gravity = 10;

                                        // Turns around when there is solid within forcedSpeed+1 px
                                        // on the facing side while standing. With forcedSpeed 1
                                        // the probe is 2 px, and the animation switches to match
                                        // the new facing.
                                        if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingRight)
                                        {
                                            _amIMovingRight = false;
                                            _amIMovingLeft = true;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryLeft");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("left");
                                            }
                                        }

                                        if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingLeft)
                                        {
                                            _amIMovingRight = true;
                                            _amIMovingLeft = false;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryRight");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("right");
                                            }
                                        }

                                        // Walks on the ground unless a jump window has expired.
                                        // When AmINearARightHole finds no solid 9 px ahead and 4
                                        // px down (a ledge), the jump window opens so horizontal
                                        // speed is kept over the gap.
                                        if (_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(forcedSpeed);

                                            if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), Collider))
                                            {
                                                _jumpingTimer = _jumpingTimerMax;
                                                _jumping = true;
                                            }
                                        }
                                        else
                                        {
                                            // Runs when this side's condition fails, including
                                            // every frame the enemy faces the other way. Air
                                            // acceleration is cut, and horizontal speed is zeroed
                                            // unless a jump window is open.
                                            movement.Acceleration[AccelType.Air] = 0;
                                            if (!_jumping)
                                            {
                                                movement.Speed.X = 0;
                                            }
                                        }

                                        if (_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(-forcedSpeed);
                                            if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), Collider))
                                            {
                                                _jumpingTimer = _jumpingTimerMax;
                                                _jumping = true;
                                            }
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                            if (!_jumping)
                                                movement.Speed.X = 0;
                                        }

                                        break;

                                    // Same steps as case 2 with the two wall checks in the
                                    // opposite order. The result depends only on the facing flags.
                                    case 3: //left
                                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        if (AmICollidingWithWalls(Collider))
                                        {
                                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Acceleration[AccelType.Air] = 50;
                                        movement.Acceleration[AccelType.Ground] = 65;
                                        movement.Gravity = 10;

                                        if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingLeft)
                                        {
                                            _amIMovingLeft = false;
                                            _amIMovingRight = true;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryRight");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("right");
                                            }
                                        }

                                        if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingRight)
                                        {
                                            _amIMovingRight = false;
                                            _amIMovingLeft = true;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryLeft");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("left");
                                            }
                                        }

                                        if (_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(forcedSpeed);

                                            if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), Collider))
                                            {
                                                _jumpingTimer = _jumpingTimerMax;
                                                _jumping = true;
                                            }
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                            if (!_jumping)
                                            {
                                                movement.Speed.X = 0;
                                            }
                                        }

                                        if (_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(-forcedSpeed);
                                            if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), Collider))
                                            {
                                                _jumpingTimer = _jumpingTimerMax;
                                                _jumping = true;
                                            }
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                            if (!_jumping)
                                                movement.Speed.X = 0f;
                                        }

                                        break;

                                    // Diagonal descent: the same wall turning and grounded walking
                                    // as case 2, but with no ledge probe and no jump window, and
                                    // horizontal speed is never zeroed. The enemy therefore walks
                                    // off edges and falls toward a target below.
                                    case 4: //downleft
                                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        if (AmICollidingWithWalls(Collider))
                                        {
                                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Acceleration[AccelType.Air] = 50;
                                        movement.Acceleration[AccelType.Ground] = 65;
                                        movement.Gravity = 10;

                                        if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingLeft)
                                        {
                                            _amIMovingLeft = false;
                                            _amIMovingRight = true;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryRight");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("right");
                                            }
                                        }

                                        if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingRight)
                                        {
                                            _amIMovingRight = false;
                                            _amIMovingLeft = true;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryLeft");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("left");
                                            }
                                        }

                                        if (_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(forcedSpeed);
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                        }

                                        if (_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(-forcedSpeed);
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                        }

                                        break;

                                    // Mirror of case 4, also with no ledge probe, so the enemy
                                    // steps off platforms toward a target lower down.
                                    case 5: //downright
                                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        if (AmICollidingWithWalls(Collider))
                                        {
                                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Acceleration[AccelType.Ground] = 65;
                                        movement.Acceleration[AccelType.Air] = 50;
                                        movement.Gravity = 10;

                                        if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingRight)
                                        {
                                            _amIMovingRight = false;
                                            _amIMovingLeft = true;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryLeft");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("left");
                                            }
                                        }

                                        if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1),
                                                Collider) &&
                                            AmICollidingDown(1, Collider) &&
                                            _amIMovingLeft)
                                        {
                                            _amIMovingRight = true;
                                            _amIMovingLeft = false;

                                            if (IsAngry)
                                            {
                                                ChangeAnimTo("angryRight");
                                            }
                                            else
                                            {
                                                ChangeAnimTo("right");
                                            }
                                        }

                                        if (_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(forcedSpeed);
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                        }

                                        if (_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                                        {
                                            movement.Axis.ForceStateX(-forcedSpeed);
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                        }

                                        break;

                                    // Pure fall: gravity 10 with no horizontal speed or
                                    // acceleration. GetDirection returns this when the target is
                                    // above but the enemy is not standing on solid.
                                    case 6: //falling
                                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        if (AmICollidingWithWalls(Collider))
                                        {
                                            movement.RemoveCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Acceleration[AccelType.Air] = 0;
                                        movement.Speed.X = 0;
                                        movement.Gravity = 10;
                                        movement.Acceleration[AccelType.Ground] = 0;

                                        break;

                                    // Reached for any code other than 1 to 6. It only restores
                                    // solids and gravity and zeroes horizontal motion while
                                    // movement is limited.
                                    default:
                                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                        {
                                            movement.AddCollision(new[] { (int)Global.Type.SOLID });
                                        }

                                        movement.Gravity = 10f;

                                        if (!_limitMovement)
                                        {
                                            Console.WriteLine("movement.Axis.ForceStateX(-forcedSpeed);");
                                        }
                                        else
                                        {
                                            movement.Acceleration[AccelType.Air] = 0;
                                            movement.Speed.X = 0f;
                                        }

                                        break;
                                }
                            }

                            // The walk has ended: the axis is released and a stand begins. If
                            // Rand.Int(1, 4) returns 1 and the enemy is standing on solid, it
                            // fires a Fireball facing its current direction, with IsAngry passed
                            // on.
                            if (!stand &&
                                walkTimer <= 0)
                            {
                                stand = true;
                                movement.Axis.ReleaseState();
                                standTimer = 1;

                                if (Rand.Int(1, 4) == 1)
                                {
                                    if (AmICollidingDown(1, Collider))
                                        Scene.Add(new Fireball(X, Y, _amIMovingLeft, 6, true, IsAngry));
                                }
                            }

                            // standTimer starts at 1, so on the frame the stand begins it drops to
                            // 0 here and the next check ends the stand at once. The enemy then
                            // picks a new move on the following frame.
                            if (stand &&
                                standTimer > 0)
                            {
                                standTimer--;
                            }

                            if (stand &&
                                standTimer <= 0)
                            {
                                stand = false;

                                // Clears the target memory so the next scan starts fresh with a
                                // 2650 distance cutoff.
                                closestItem = null;
                                closestDistanceItem = 2650f;
                                isTimeToMove = true;
                            }

                            // Caps falling speed: whenever the summed vertical speed reaches 100
                            // or more, the base speed is set back to 100.
                            if (movement.SumSpeedY >= 100f)
                            {
                                movement.Speed.Y = 100f;
                            }

                            //check jumping timer
                            if (!_limitMovement && _jumpingTimer > 0 && _jumping)
                            {
                                _jumpingTimer--;
                            }

                            //once timer is over, stop movement
                            if (!_limitMovement && _jumpingTimer <= 0 && _jumping)
                            {
                                // With _limitMovement set, the walking cases stop forcing the axis
                                // and zero horizontal speed until AmICollidingDown finds ground
                                // again.
                                _jumping = false;
                                _limitMovement = true;
                            }

                            //start powering up again
                            if (_limitMovement && AmICollidingDown(1, Collider))
                            {
                                _limitMovement = false;
                            }
                        }
                    }
                }
            }

            // Wrap-around. X below -24 becomes 711 and X above 711 becomes -24. Y at or below -24
            // becomes 471, and Y above 471 becomes -23, one pixel past the top threshold so the
            // next frame does not send it straight back.
            int border = 24;

            if (X < -border)
            {
                X = 800 - 89;
            }
            else if (X > 800 - 89)
            {
                X = -border;
            }

            if (Y <= -border)
            {
                Y = 600 - 129;
            }
            else if (Y > 600 - 129)
            {
                Y = -border + 1;
            }

            // A trapped bubble above Y=-2 keeps moving 5 px a frame, up when
            // Global.IsAirAtTopGoingUp is set and down otherwise. Moving up ends when the top wrap
            // sends it to 471.
            if (IsTrapped && Y < -2 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (IsTrapped && Y < -2)
            {
                Y += 5;
            }

            // Bubble hits are tested in the order green, cyan, purple, orange at the current
            // position. Each hit bubble is destroyed through its own type. If several hit in one
            // frame, the last colour tested sets the flags.
            if (!IsTrapped)
            {
                var bubbledEnemy = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEGREEN);
                
                if (bubbledEnemy != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = true;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;

                    ((FiredBubble)bubbledEnemy.Entity).Destroy();
                }

                bubbledEnemy = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLECYAN);

                if (bubbledEnemy != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = true;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;

                    ((FiredBubble2)bubbledEnemy.Entity).Destroy();
                }

                bubbledEnemy = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEPURPLE);

                if (bubbledEnemy != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = true;
                    IsOrangeTrapped = false;

                    ((FiredBubble3)bubbledEnemy.Entity).Destroy();
                }

                bubbledEnemy = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEORANGE);

                if (bubbledEnemy != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = true;

                    ((FiredBubble4)bubbledEnemy.Entity).Destroy();
                }
            }
        }

        /// <summary>
        /// Bubble-state logic for one frame while trapped. In order it handles the overlap push,
        /// drift along air currents, the countdown from trapped to red to dying to pop (or to death
        /// when a player popped it), picking a new push angle, and an edge wrap that runs before
        /// the one in Update.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            // When the long timer runs out, it is reloaded and the overlap test is run even if the
            // bubbles were not overlapping before.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);

                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            // Once overlapping, the test repeats every frame so the push stops as soon as the
            // bubbles separate.
            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Pushes 7 × _forcedBubbleSpeed against bubbleAngleInRadians. For example, with
                // speed 1 and angle 0, X drops by 7 and Y is unchanged.
                float pushDistance = _forcedBubbleSpeed * 7;

                float num = pushDistance;
                X -= num * (float)Math.Cos(bubbleAngleInRadians);
                Y -= num * (float)Math.Sin(bubbleAngleInRadians);
            }

            // Air current tiles are checked in the order left, right, up, down, and only the first
            // match forces the axis. With no match, the forced state from an earlier frame stays
            // as it was.
            if (AmICollidingWithAirLeft(Collider))
            {
                Movement.Axis.ForceState(-_forcedBubbleSpeed, 0f);
            }
            else if (AmICollidingWithAirRight(Collider))
            {
                Movement.Axis.ForceState(_forcedBubbleSpeed, 0f);
            }
            else if (AmICollidingWithAirUp(Collider))
            {
                Movement.Axis.ForceState(0f, -_forcedBubbleSpeed);
            }
            else if (AmICollidingWithAirDown(Collider))
            {
                Movement.Axis.ForceState(0f, _forcedBubbleSpeed);
            }

            // During the plain trapped stage an animation is requested every frame. The angry
            // animation takes priority over the colour, and ChangeAnimTo keeps it from restarting.
            if (bubbleLife > 0)
            {
                bubbleLife--;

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

            // The bubble flag lets this transition fire only once after SelfPop. With all three
            // counters at 100, a re-trapped enemy goes through about 100 frames of each stage
            // before popping.
            if (bubbleLife <= 0 && bubble)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            if (bubbleRed > 0 && isBubbleRed)
            {
                bubbleRed--;
            }

            if (bubbleRed <= 0 && isBubbleRed)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;
                two = true;
            }

            if (bubbleDying > 0 && isBubbleAlmostDead)
            {
                bubbleDying--;
            }

            if (bubbleDying <= 0 && isBubbleAlmostDead)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;
                three = true;
            }

            // The one-shot latches start the red and dying animations only on their first frame.
            // The pop or death branch has no latch for the player case, but ChangeAnimTo ignores a
            // request for the animation already playing.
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
            else if ((isBubbleDead && three) ||
                isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
            {
                // Freezes the drift so the bubble stays still while the pop or death animation
                // plays.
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

            // When the self-pop animation reaches frame index 1, the enemy is freed by SelfPop and
            // becomes angry.
            if (_spriteMap.CurrentAnim == "pop" &&
                _spriteMap.CurrentFrameIndex == 1)
            {
                SelfPop();
            }

            // A player pop: neighbours are checked through Shared using the pop flags, and then
            // Destroy, which has not run yet, drops that player's Fruit and removes the entity.
            if (_spriteMap.CurrentAnim == "death")
            {
                Shared.CheckIfImNextToAnother(
                    isPlayerOnePopped,
                    isPlayerTwoPopped,
                    isPlayerThreePopped,
                    isPlayerFourPopped,
                    Collider,
                    this,
                    isLeft,
                    Scene);

                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer--;
            }

            // While overlapping another bubble, a new random push angle from 0 to 359 degrees is
            // drawn every 100 to 200 frames.
            if (firstTimer <= 0 &&
                _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0f, 359f));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            // The same wrap as in Update except that the top test is strict and Y wraps to -24.
            // Update repeats its own wrap after this method returns.
            int border = 24;

            if (X < -border)
            {
                X = 800 - 89;
            }
            else if (X > 800 - 89)
            {
                X = -border;
            }

            if (Y < -border)
            {
                Y = 600 - 129;
            }
            else if (Y > 600 - 129)
            {
                Y = -border;
            }

            // A bubble above Y=-20 moves 5 px a frame, up or down depending on
            // Global.IsAirAtTopGoingUp.
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (Y < -20)
            {
                Y += 5;
            }
        }

        /// <summary>
        /// Finds the nearest player of each of the four player types that Global does not mark as
        /// death-bubbled. Because of the &lt;= comparison, a later player at an equal distance
        /// replaces an earlier one. The cutoff only narrows until a stand resets it, and with no
        /// target a random move code is returned.
        /// </summary>
        public int ScanAllTargets()
        {
            if (!Global.IsPlayerDeathBubbled)
            {
                foreach (Player item in GetEntities<Player>())
                {
                    float num = Util.Distance(this, item);

                    if (!(num <= closestDistanceItem))
                    {
                        continue;
                    }

                    closestDistanceItem = num;
                    closestItem = item;
                }
            }

            if (!Global.IsPlayer2DeathBubbled)
            {
                foreach (Player2 item in GetEntities<Player2>())
                {
                    float num = Util.Distance(this, item);

                    if (!(num <= closestDistanceItem))
                    {
                        continue;
                    }

                    closestDistanceItem = num;
                    closestItem = item;
                }
            }

            if (!Global.IsPlayer3DeathBubbled)
            {
                foreach (Player3 item in GetEntities<Player3>())
                {
                    float num = Util.Distance(this, item);

                    if (!(num <= closestDistanceItem))
                    {
                        continue;
                    }

                    closestDistanceItem = num;
                    closestItem = item;
                }
            }

            if (!Global.IsPlayer4DeathBubbled)
            {
                foreach (Player4 item in GetEntities<Player4>())
                {
                    float num = Util.Distance(this, item);

                    if (!(num <= closestDistanceItem))
                    {
                        continue;
                    }

                    closestDistanceItem = num;
                    closestItem = item;
                }
            }

            if (closestItem != null)
            {
                return GetDirection();
            }

            return GetRandomNumber();
        }

        /// <summary>
        /// Works out a move code from the angle of the vector from the target to this enemy,
        /// atan2(myY-targetY, myX-targetX), normalised to 0–360 degrees. On screen, 0 to 180 means
        /// the target is above and cos &gt; 0 means it is to the left. Facing flags and animations
        /// are set along the way.
        /// </summary>
        public int GetDirection()
        {
            if (closestItem != null)
            {
                Point targetPoint = new Point((int)closestItem.X, (int)closestItem.Y);
                int myX = (int)X;
                int myY = (int)Y;
                Point myPoint = new Point(myX, myY);
                angleInRadians = Math.Atan2(myPoint.Y - targetPoint.Y, myPoint.X - targetPoint.X);

                float angle = MathHelper.ToDegrees((float)angleInRadians);

                float xDif = closestItem.X - X;
                float yDif = Math.Abs(closestItem.Y - Y);

                if (angle < 0)
                {
                    angle += 360;
                    angleInRadians = MathHelper.ToRadians(angle);
                }

                // Same row (within 16 px vertically): angles above 270 or from 0 to 90 put the
                // target on the left and return 3, and every other angle returns 2. For example, a
                // target at (100,100) seen from (50,100) gives atan2(0,-50)=180, which returns 2
                // (right).
                if (yDif <= 16)
                {
                    if (angle >= 175 && angle <= 90)
                    {
                        _amIMovingRight = true;
                        _amIMovingLeft = false;
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryRight");
                        }
                        else
                        {
                            ChangeAnimTo("right");
                        }

                        return 2;
                    }

                    if (angle > 270 && angle <= 360)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryLeft");
                        }
                        else
                        {
                            ChangeAnimTo("left");
                        }

                        return 3;
                    }

                    if (angle >= 0 && angle <= 90)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryLeft");
                        }
                        else
                        {
                            ChangeAnimTo("left");
                        }

                        return 3;
                    }

                    _amIMovingLeft = false;
                    _amIMovingRight = true;
                    if (IsAngry)
                    {
                        ChangeAnimTo("angryRight");
                    }
                    else
                    {
                        ChangeAnimTo("right");
                    }

                    return 2;
                }

                // Target below: 185 to 270 means below and to the right, giving 5 (downRight), and
                // above 270 up to 355 means below and to the left, giving 4 (downLeft).
                if (angle > 185 && angle <= 355)
                {
                    if (angle >= 185 && angle <= 270)
                    {
                        _amIMovingRight = true;
                        _amIMovingLeft = false;
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryRight");
                        }
                        else
                        {
                            ChangeAnimTo("right");
                        }

                        return 5;
                    }

                    if (angle > 270 && angle <= 355)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryLeft");
                        }
                        else
                        {
                            ChangeAnimTo("left");
                        }

                        return 4;
                    }

                    _amIMovingLeft = true;
                    _amIMovingRight = false;
                    if (IsAngry)
                    {
                        ChangeAnimTo("angryLeft");
                    }
                    else
                    {
                        ChangeAnimTo("left");
                    }

                    return 3;
                }

                // Target above: the enemy faces it by the sign of xDif. On the ground, the first
                // two requests climb (1) and the third walks toward it horizontally. In the air it
                // returns 6 (fall).
                if (angle > 5 && angle < 175)
                {
                    if (xDif > 0)
                    {
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryRight");
                        }
                        else
                        {
                            ChangeAnimTo("right");
                        }
                    }
                    else
                    {
                        if (IsAngry)
                        {
                            ChangeAnimTo("angryLeft");
                        }
                        else
                        {
                            ChangeAnimTo("left");
                        }
                    }

                    if (AmICollidingDown(1, Collider))
                    {
                        _numUps++;

                        if (_numUps > 2)
                        {
                            _numUps = 0;

                            if (xDif > 0)
                            {
                                _amIMovingLeft = false;
                                _amIMovingRight = true;
                                return 2;
                            }
                            else
                            {
                                _amIMovingLeft = true;
                                _amIMovingRight = false;
                                return 3;
                            }
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 6;
                    }
                }

                // The remaining angles, within 5 degrees of horizontal but more than 16 px above
                // or below, move left.
                _amIMovingLeft = true;
                _amIMovingRight = false;
                if (IsAngry)
                {
                    ChangeAnimTo("angryLeft");
                }
                else
                {
                    ChangeAnimTo("left");
                }

                return 3;
            }

            return GetRandomNumber();
        }

        /// <summary>
        /// Starts the animation only when it differs from the current one, so calling this every
        /// frame does not keep restarting it at the first frame.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

        /// <summary>
        /// Random fallback. Code 1 also sets walkTimer to 5, which replaces the walk length Update
        /// set earlier, so the climb is short. Codes 2 and 3 set facing and the non-angry walk
        /// animation.
        /// </summary>
        public int GetRandomNumber()
        {
            int num = Rand.Int(1, 4);

            if (num == 1)
            {
                walkTimer = 5;
            }

            if (num == 2)
            {
                _amIMovingRight = true;
                _amIMovingLeft = false;
                ChangeAnimTo("right");
            }

            if (num == 3)
            {
                _amIMovingLeft = true;
                _amIMovingRight = false;
                ChangeAnimTo("left");
            }

            return num;
        }

        /// <summary>
        /// True when the collider overlaps a SOLID at the current position. The walk cases use it
        /// to drop solid collision so an enemy stuck inside a wall can move out.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The directional probes test for SOLID at the position offset by speed pixels in one
        /// direction, without moving the entity.
        /// </summary>
        public bool AmICollidingRight(int speed,
                                      Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingLeft(int speed,
                                     Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingUp(int speed,
                                   Collider c)
        {
            if (c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingDown(int speed,
                                     Collider c)
        {
            if (c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when solid ground exists speed px to the right and 4 px below. The walk
        /// cases open a jump window only when this is false, meaning no ground ahead.
        /// </summary>
        public bool AmINearARightHole(int speed,
                                      Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y + 4, (int)Global.Type.SOLID) != null)
            {

                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirror of the right probe: true when there is solid speed px to the left and 4 px below.
        /// </summary>
        public bool AmINearALeftHole(int speed,
                                     Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y + 4, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts degrees to radians and returns the result. As a side effect it stores the
        /// opposite direction, the angle plus 180 degrees, in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            float result = MathHelper.ToRadians(angle);
            double result2 = 0.0;
            result2 = MathHelper.ToRadians(angle + 180f);
            reverseAngleInRadians = result2;
            return result;
        }

        /// <summary>
        /// The air current probes test overlap at the exact float position against one AIR type
        /// each. RunBubbleMovementCode checks them in left, right, up, down order.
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
        /// Frees the enemy from its bubble. GetDirection is called only for its side effects of
        /// setting facing, animation and angle. The enemy is made angry and unfrozen, and all three
        /// stage counters are set back to 100 with the bubble flag armed, so a later trap runs the
        /// full countdown again.
        /// </summary>
        public void SelfPop()
        {
            GetDirection();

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

        /// <summary>
        /// Runs once per enemy. With disappear it removes the entity without a Fruit. Otherwise the
        /// first set player pop flag gives a Fruit tagged with that player's number (1–4), with the
        /// item chosen by IsFlashingHeart, IsLightningBolt or IsFire. Without a player pop, the
        /// first set item flag picks a player-0 Fruit whose item depends on IsTrapped.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            if (!_areYouDeadYet)
            {
                _areYouDeadYet = true;

                if (disappear)
                {
                    RemoveSelf();
                }
                else if (isPlayerOnePopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 1, "greenCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 1, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 1, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 1, "", true));
                    }
                }
                else if (isPlayerTwoPopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 2, "greenCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 2, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 2, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 2, "", true));
                    }
                }
                else if (isPlayerThreePopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 3, "greenCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 3, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 3, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 3, "", true));
                    }
                }
                else if (isPlayerFourPopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 4, "greenCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 4, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 4, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 4, "", true));
                    }
                }
                else if (IsBomb)
                {
                    // The bomb case is the only one that passes false as the last Fruit argument.
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "cherryPopsicle", false));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "pinkGem", false));
                    }
                }
                else if (IsLightning)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "greenSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "greenGem", true));
                    }
                }
                else if (IsApple)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "redMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "greenRupee", true));
                    }
                }
                else if (IsStar)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "pinkMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "redGem", true));
                    }
                }
                else if (IsFillWater)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "bluePopsicle", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "blueGem", true));
                    }
                }
                else if (IsFireball)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "redIceCream", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "redGem", true));
                    }
                }
                else if (IsBook)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "hamburger", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "pinkRupee", true));
                    }
                }
                else if (IsBouncy)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "blueSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "grumpy", 0, "bouncyBlueGem", true));
                    }
                }
                else
                {
                    Scene.Add(new Fruit(X, Y, "grumpy", 0, "", true));
                }

                // Removal happens after the Fruit is added, using X and Y as they were when
                // Destroy was called.
                RemoveSelf();
            }
        }

        /// <summary>
        /// Drawing adds nothing to the base entity's own Render.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
