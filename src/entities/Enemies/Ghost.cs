/*
 * Drives one enemy that first descends to a spawn row and then repeats a cycle: it picks a move
 * toward the nearest player that is not death-bubbled, walks, climbs, drops or jumps gaps for a
 * timed stretch, pauses, and may throw a Redrock. Each Update chooses between that walking logic,
 * which runs on a PlatformingMovement, and the trapped state. In the trapped state
 * RunBubbleMovementCode floats the enemy on a BasicMovement through air currents and counts the
 * bubble down through red, dying and pop stages. A fired bubble overlapping the enemy sets the
 * trap flags, and a player pop flag set by other code leads to the death animation and Destroy.
 * Destroy spawns a fruit chosen from the pop and item flags, and both movement paths wrap the
 * position around the play-area edges.
 */
using System;
using System.Linq;
using Otter;

namespace BubbleGame.entities.Enemies
{
    /// <summary>
    /// An Otter entity whose behaviour all runs from its per-frame Update, so every timer in it is
    /// decremented once per Update call and counts frames, not seconds.
    /// </summary>
    class Ghost : Entity
    {
        /// <summary>
        /// Holds every animation of the enemy. ChangeAnimTo and the pop and death checks in
        /// RunBubbleMovementCode read its current animation name and frame index.
        /// </summary>
        Spritemap<string> _spriteMap;

        /// <summary>
        /// Move values are handled as plain ints. ScanAllTargets, GetDirection and GetRandomNumber
        /// return them, and the switch on rand in Update branches on them, so their order fixes the
        /// numbers, from nothing = 0 to falling = 6.
        /// </summary>
        enum Move
        {
            /// <summary>
            /// Has no case of its own in the Update switch, so a value of 0 would take the default
            /// branch.
            /// </summary>
            nothing,
            /// <summary>
            /// Rises straight up with solid collision removed and gravity off, passing through
            /// platforms.
            /// </summary>
            up,
            right,
            left,
            /// <summary>
            /// downLeft and downRight walk toward a target below without the gap-jump probe used by
            /// left and right.
            /// </summary>
            downLeft,
            downRight,
            /// <summary>
            /// Drops under gravity with no sideways speed. GetDirection returns it when the target
            /// is above but the enemy is not standing on anything.
            /// </summary>
            falling,
        }

        /// <summary>
        /// Walking body: it handles gravity, ground and air acceleration, and jumping through the
        /// shared button. It also owns the SOLID collision list that Update adds to and removes
        /// from to let the enemy pass through walls.
        /// </summary>
        PlatformingMovement movement;
        /// <summary>
        /// Set when a pause ends. The next Update consumes it to roll walkTimer and jump strength
        /// and to choose a new move.
        /// </summary>
        private Boolean isTimeToMove;
        /// <summary>
        /// True during the pause between moves. It is set when walkTimer runs out and cleared once
        /// standTimer reaches zero.
        /// </summary>
        private Boolean stand;
        private float destinX;
        private float destinY;
        /// <summary>
        /// Current Move as an int, chosen by ScanAllTargets and read by the switch every frame
        /// while walkTimer is positive.
        /// </summary>
        private int rand;
        /// <summary>
        /// Frames left in the current move. The up move spends two of them per frame.
        /// </summary>
        private int walkTimer;
        /// <summary>
        /// Pause length. It is set to 1, so in one Update the pause starts (stand true, standTimer
        /// 1), counts down to 0, and ends with isTimeToMove set, and the new move is chosen on the
        /// following frame.
        /// </summary>
        private int standTimer;
        /// <summary>
        /// Frames of upward push in the up move. It is refilled to 10 when angry or 20 otherwise
        /// whenever it reaches zero while the move lasts.
        /// </summary>
        private int movingUpTimer;
        /// <summary>
        /// False until the entry descent has reached destinY. None of the walking logic runs before
        /// then.
        /// </summary>
        private Boolean _amIInPosition;
        /// <summary>
        /// Facing flags. Every change sets one true and the other false. They are read by the
        /// walking cases, the Redrock throw and the blue freeze animation, and both start false.
        /// </summary>
        private Boolean _amIMovingLeft;
        private Boolean _amIMovingRight;

        /// <summary>
        /// Button shared with movement.JumpButton. The walking cases press it for one frame through
        /// a coroutine instead of from player input.
        /// </summary>
        Button button;
        /// <summary>
        /// Magnitude forced onto the walking axis. It is reset to 1 before each move, so the wall
        /// probe looks 2 pixels ahead (forcedSpeed + 1) and the gap probe 9 pixels ahead
        /// (forcedSpeed + 8).
        /// </summary>
        float forcedSpeed;

        /// <summary>
        /// Best distance found by ScanAllTargets. It is reset to 2650 at the end of each pause, so
        /// only a player within 2650 units of Util.Distance can be chosen as a target.
        /// </summary>
        float closestDistanceItem;
        /// <summary>
        /// Nearest player found by the last scan, or null when none qualified. It is cleared
        /// together with the distance before each scan.
        /// </summary>
        Entity closestItem;

        /// <summary>
        /// Angle from the target to this enemy in radians, written by GetDirection and normalised
        /// to 0–2π.
        /// </summary>
        double angleInRadians;

        /// <summary>
        /// Set by a fired-bubble collision and cleared by SelfPop. While it is true, Update runs
        /// RunBubbleMovementCode instead of the walking logic.
        /// </summary>
        public Boolean IsTrapped = false;
        /// <summary>
        /// Colour of the bubble that trapped the enemy. Each collision sets one of these four and
        /// clears the others, and RunBubbleMovementCode chooses the trapped animation from them.
        /// </summary>
        public Boolean IsGreenTrapped = false;
        public Boolean IsCyanTrapped = false;
        public Boolean IsPurpleTrapped = false;
        public Boolean IsOrangeTrapped = false;

        /// <summary>
        /// Angry mode, turned on by SelfPop. It gives shorter walks and climbs, a lower jump
        /// strength and speed scale, the angry animations, and is passed on to each Redrock.
        /// </summary>
        public Boolean IsAngry = false;

        /// <summary>
        /// Bubble stages in frames: 1500 normal, then 1125 red, then 1000 dying, about 3625 frames
        /// in all before the bubble pops by itself. SelfPop sets all three counters to 100.
        /// </summary>
        int bubbleLife = 1500;
        int bubbleRed = 1125;
        /// <summary>
        /// Stage flags. The red, almost-dead and dead stages each start only after the previous
        /// counter reaches zero, so they are active one after another.
        /// </summary>
        Boolean isBubbleRed = false;
        Boolean isBubbleAlmostDead = false;
        int bubbleDying = 1000;
        Boolean isBubbleDead = false;

        /// <summary>
        /// bubble arms the switch into the red stage. one, two and three make each stage's
        /// animation change happen only once instead of every frame.
        /// </summary>
        Boolean bubble = false;
        Boolean one = false;
        Boolean two = false;
        Boolean three = false;

        /// <summary>
        /// Cached result of the overlap test against other bubbles. While it is true the bubble is
        /// pushed apart every frame.
        /// </summary>
        Boolean _amICollidingWithBubbles = false;

        /// <summary>
        /// Floating body used while trapped. It is frozen in the walking paths so that only the
        /// walking body moves the enemy there.
        /// </summary>
        BasicMovement Movement;
        /// <summary>
        /// Axis value used for air currents. Multiplied by 7, it gives the 17.5 pixels per frame
        /// used to separate overlapping bubbles.
        /// </summary>
        float _forcedBubbleSpeed;
        /// <summary>
        /// Direction of that separation push. It starts at 0, so the first push is X − 17.5 × cos
        /// 0, which moves the bubble 17.5 pixels left.
        /// </summary>
        double bubbleAngleInRadians;
        /// <summary>
        /// Opposite direction of the last angle passed to GetAngle, 180 degrees further round.
        /// </summary>
        double reverseAngleInRadians;
        /// <summary>
        /// Frames before a new separation angle may be rolled. After each roll it is reset from
        /// Rand.Int(100, 200).
        /// </summary>
        int firstTimer = 200;

        /// <summary>
        /// Frames until the next overlap test with other bubbles. It starts at 500 and is reset
        /// from Rand.Int(1000, 2000) after each test.
        /// </summary>
        int bubbleTimer = 500;

        /// <summary>
        /// Which player popped the bubble, set by other code. Any of them sends a trapped enemy to
        /// the death animation, and Destroy turns the first one set, in order one to four, into the
        /// player number given to the fruit.
        /// </summary>
        public Boolean isPlayerOnePopped = false;
        public Boolean isPlayerTwoPopped = false;
        public Boolean isPlayerThreePopped = false;
        public Boolean isPlayerFourPopped = false;

        /// <summary>
        /// Item effects, set by other code. Clock and flashing heart freeze a walking enemy, and
        /// several of them select the fruit kind in Destroy.
        /// </summary>
        public Boolean IsClock = false;
        public Boolean IsFlashingHeart = false;
        public Boolean IsBomb = false;
        public Boolean IsFire = false;
        public Boolean IsBook = false;
        public Boolean IsApple = false;
        public Boolean IsStar = false;
        public Boolean IsBouncy = false;
        public Boolean IsLightning = false;
        public Boolean IsLightningBolt = false;
        public Boolean IsFireball = false;
        public Boolean IsPlayerLaser = false;
        public Boolean IsFillWater = false;
        /// <summary>
        /// Passed unchanged to Shared.CheckIfImNextToAnother when the enemy dies.
        /// </summary>
        public Boolean isLeft;

        /// <summary>
        /// 16×16 collider of type BUBBLEDENEMY. It is collidable only while trapped, so collision
        /// queries for that type find the enemy only when it is in a bubble.
        /// </summary>
        Collider bubbledEnemy;

        /// <summary>
        /// Frames a jump is allowed to keep forcing the axis. When they run out, horizontal forcing
        /// is suspended until the enemy is standing on a solid again.
        /// </summary>
        readonly int _jumpingTimerMax = 10;
        int _jumpingTimer;
        /// <summary>
        /// While set, the walking cases stop forcing the axis and zero sideways speed. It is set
        /// when _jumpingTimer runs out and cleared on touching ground.
        /// </summary>
        Boolean _limitMovement;
        /// <summary>
        /// Grounded up choices since the last reset. The third one sends the enemy sideways instead
        /// of up.
        /// </summary>
        int _numUps;
        /// <summary>
        /// True from the frame jump is pressed until _jumpingTimer runs out. While it is true the
        /// walking cases keep the sideways speed instead of zeroing it.
        /// </summary>
        Boolean _jumping;

        /// <summary>
        /// Normal 14×14 hitbox at offset (1, 1) inside the 16×16 sprite. The trapped state shrinks
        /// it to 10×12 at (3, 2), and these values restore it when the next move is chosen.
        /// </summary>
        readonly int _cW;
        readonly int _cH;

        readonly int _cOffsetX;
        readonly int _cOffsetY;

        public String ID;

        /// <summary>
        /// Guards Destroy so that only the first call spawns a fruit and removes the entity, and
        /// later calls do nothing.
        /// </summary>
        Boolean _areYouDeadYet;

        /// <summary>
        /// Places the enemy at (startX, startY). Until Y reaches destinationY the enemy only
        /// descends, then it starts choosing moves.
        /// </summary>
        public Ghost(float startX, float startY, float destinationX, float destinationY, String id) : base()
        {
            // Sheet cut into 16×16 frames. The int arrays below are indices into it.
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);

            _spriteMap.Add("right", new int[] { 20, 21 }, 15, true);
            _spriteMap.Add("left", new int[] { 22, 23 }, 15, true);
            _spriteMap.Add("angryRight", new int[] { 24, 25 }, 10, true);
            _spriteMap.Add("angryLeft", new int[] { 26, 27 }, 10, true);

            _spriteMap.Add("greenTrapped", new int[] { 28 }, 5, true);
            _spriteMap.Add("cyanTrapped", new int[] { 29 }, 5, true);
            _spriteMap.Add("purpleTrapped", new int[] { 30 }, 5, true);
            _spriteMap.Add("orangeTrapped", new int[] { 31 }, 5, true);
            _spriteMap.Add("angryTrapped", new int[] { 32 }, 5, true);

            // red, dying, pop and death share neighbouring frames of the sheet, so the trapped
            // stages appear as one continuous sequence.
            _spriteMap.Add("red", new int[] { 32, 33 }, 5, true);
            _spriteMap.Add("dying", new int[] { 33, 34 }, 10, true);
            // pop and death do not loop. RunBubbleMovementCode acts when pop reaches its second
            // frame and as soon as death is current.
            _spriteMap.Add("pop", new int[] { 34, 35 }, 15, false);
            _spriteMap.Add("death", new int[] { 36, 37, 38, 39 }, 10, false);
            _spriteMap.Add("blueRight", new int[] { 20 }, 5, true);
            _spriteMap.Add("blueLeft", new int[] { 22 }, 5, true);

            AddGraphic(_spriteMap);
            // Created here and added as a component below, so the walking body's jump can be
            // triggered by pressing it from code.
            button = new Button();

            _cW = 14;
            _cH = 14;
            _cOffsetX = 1;
            _cOffsetY = 1;

            // Enemy hitbox of type ENEMYGHOST. It is shifted by the offset so the 14×14 box sits
            // inside the 16×16 sprite.
            AddCollider(new BoxCollider(_cW, _cH, (int)Global.Type.ENEMYGHOST));
            Collider.X = _cOffsetX;
            Collider.Y = _cOffsetY;

            // Second collider, marking the enemy as a bubble when enabled. It starts disabled
            // because the enemy begins free.
            bubbledEnemy = new BoxCollider(16, 16, (int)Global.Type.BUBBLEDENEMY);
            AddCollider(bubbledEnemy);
            bubbledEnemy.Collidable = false;

            // Walking body. Its collider is the same hitbox the probe helpers test, so its solid
            // checks and theirs agree.
            movement = new PlatformingMovement(100, 200, 10);
            movement.Axis = new Axis();
            movement.JumpButton = button;
            movement.Collider = Collider;

            //Adding a movement
            Movement = new BasicMovement(100, 100, 10);
            // Floating body with its own axis. It starts frozen and is unfrozen only while
            // trapped.
            Movement.Axis = new Axis();
            Movement.Freeze = true;

            // Both axes, both movement bodies and the button are components, so they are updated
            // along with the entity.
            AddComponents(button, movement.Axis, Movement.Axis, Movement, movement);

            _forcedBubbleSpeed = 2.5f;
            // Arms the first change into the red stage for the first time the enemy is trapped.
            bubble = true;

            X = startX;
            Y = startY;
            destinX = destinationX;
            destinY = destinationY;
            ID = id;

            // Starts facing right with the normal walking animation.
            ChangeAnimTo("right");
        }

        /// <summary>
        /// Runs once per frame in a fixed order: speed scale, then the trapped or walking branch,
        /// then edge wrapping, then the fired-bubble checks. A bubble hit found at the end
        /// therefore takes effect on the next Update.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (IsAngry)
            {
                // Angry sets the walking speed scale to 50, and the normal value is 100.
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            if (IsTrapped)
            {
                // While trapped the BUBBLEDENEMY collider is on, so the enemy is found by that
                // type.
                bubbledEnemy.Collidable = true;

                // Shrinks the hitbox only once. The width test stops it being reset every frame,
                // and 10 is the trapped width while 14 is the normal one.
                if (Collider.Width != 10)
                {
                    Collider.X = 3;
                    Collider.Y = 2;
                    Collider.Width = 10;
                    Collider.Height = 12;
                }

                // Stops all walking motion and hands movement to the floating body, which
                // RunBubbleMovementCode steers.
                movement.Speed.X = 0;
                movement.Speed.Y = 0;
                Movement.Freeze = false;

                // Solids removed and gravity and air acceleration at zero, so a bubble drifts
                // through platforms without falling.
                if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.RemoveCollision((int)Global.Type.SOLID);
                }
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;

                RunBubbleMovementCode();
            }
            else
            {
                // Entry descent. The enemy falls from its start position until it reaches destinY.
                if (!_amIInPosition)
                {
                    // Moves straight down at speed 100 with solids removed, passing through any
                    // platform above the destination row.
                    if (Y < destinY)
                    {
                        if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.RemoveCollision((int)Global.Type.SOLID);
                        }
                        movement.Speed.X = 0;
                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Gravity = 0;
                        movement.Speed.Y = 100;
                    }

                    // On reaching or passing destinY the solid collision is restored and the enemy
                    // is marked in position, so walking begins on the next Update.
                    if (Y >= destinY)
                    {
                        _amIInPosition = true;
                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }
                    }
                }
                else
                {
                    if (!IsTrapped)
                    {
                        bubbledEnemy.Collidable = false;

                        // Clock or flashing heart halts the enemy. Zeroing walkTimer means that
                        // when the effect ends, the enemy goes straight into a pause and chooses a
                        // fresh move.
                        if (IsClock || IsFlashingHeart)
                        {
                            Movement.Freeze = true;
                            movement.Speed.X = 0;
                            movement.Speed.Y = 0;
                            X = X + 0;
                            Y = Y + 0;
                            walkTimer = 0;
                            movement.Acceleration[AccelType.Air] = 0;
                            movement.Acceleration[AccelType.Ground] = 0;

                            // With the heart the enemy keeps gravity and solids, so it falls onto
                            // a platform. With the clock gravity is 0 and it stays where it is.
                            if (IsFlashingHeart)
                            {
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

                            // The heart also swaps to a blue frame facing the last direction.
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
                            // First frame of a new move.
                            if (isTimeToMove)
                            {
                                isTimeToMove = false;
                                if (IsAngry)
                                {
                                    // Angry moves last 50–75 frames with jump strength 125. Normal
                                    // moves last 100–150 frames with jump strength 200.
                                    walkTimer = Rand.Int(50, 75);
                                    movement.JumpStrength = 125;
                                }
                                else
                                {
                                    walkTimer = Rand.Int(100, 150);
                                    movement.JumpStrength = 200;
                                }

                                forcedSpeed = 1;
                                // Runs after the walk length is rolled. If it falls back to
                                // GetRandomNumber and picks up, walkTimer is overwritten with 5,
                                // and because up spends two frames of it per frame, the climb
                                // lasts 3 frames (5→3→1→−1).
                                rand = ScanAllTargets();


                                // Restores the normal 14×14 hitbox left shrunk by a bubble.
                                if (Collider.Width != 14)
                                {
                                    Collider.X = _cOffsetX;
                                    Collider.Y = _cOffsetY;
                                    Collider.Width = _cW;
                                    Collider.Height = _cH;
                                }
                            }

                            if (walkTimer > 0)
                            {
                                walkTimer -= 1;
                                movement.ExtraSpeed = new Speed(300);
                                // Keeps the floating body frozen while walking, which matters
                                // after SelfPop has unfrozen it.
                                Movement.Freeze = true;
                                switch (rand)
                                {
                                    // Climbs straight up through platforms. Solids are removed and
                                    // gravity and sideways speed are zeroed.
                                    case (int)Move.up:
                                        {
                                            if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                            {
                                                movement.RemoveCollision((int)Global.Type.SOLID);
                                            }

                                            movement.Acceleration[AccelType.Air] = 0;
                                            movement.Acceleration[AccelType.Ground] = 0;
                                            movement.Gravity = 0;
                                            movement.Speed.X = 0;

                                            // Refills the climb push to 10 (angry) or 20 frames
                                            // whenever it runs out, so the upward speed of 50
                                            // continues for the whole move.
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
                                                movingUpTimer -= 1;
                                                // The second decrement of walkTimer this frame, so
                                                // an up move ends in half its rolled length. For
                                                // example, 120 frames become 60.
                                                walkTimer -=  1;
                                            }

                                            break;
                                        }
                                    // Right and left run the same steps. The direction comes from
                                    // the facing flags set when the move was chosen; the only
                                    // difference between the two cases is which wall test runs
                                    // first.
                                    case (int)Move.right:
                                        {
                                            // Solids are switched back on, but dropped again while
                                            // the hitbox already overlaps a solid. This keeps an
                                            // enemy that ended up inside a wall after climbing
                                            // from being held by it.
                                            if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                            {
                                                movement.AddCollision((int)Global.Type.SOLID);
                                            }

                                            if (AmICollidingWithWalls(Collider))
                                            {
                                                movement.RemoveCollision((int) Global.Type.SOLID);
                                            }

                                            // Ground walking settings: air acceleration 50, ground
                                            // acceleration 65 and gravity 10.
                                            movement.Acceleration[AccelType.Air] = 50;
                                            movement.Acceleration[AccelType.Ground] = 65;
                                            movement.Gravity = 10;

                                            // A solid 2 pixels ahead (forcedSpeed + 1) while
                                            // grounded and heading right turns the enemy left and
                                            // flips the animation.
                                            if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingRight)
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

                                            // The same wall test for the left side. Only the flag
                                            // for the current heading can trigger it, so one wall
                                            // turns the enemy once.
                                            if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingLeft)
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

                                            // While grounded and not limited, forces the axis
                                            // toward the heading. If no solid is found 9 pixels
                                            // ahead and 4 pixels down, jump is pressed for one
                                            // frame and the 10-frame jump timer starts.
                                            if (_amIMovingRight && AmICollidingDown(1, Collider) && !_limitMovement)
                                            {
                                                movement.Axis.ForceStateX(forcedSpeed);

                                                if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), Collider))
                                                {
                                                    Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));
                                                    _jumpingTimer = _jumpingTimerMax;
                                                    _jumping = true;
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise air acceleration is cut and sideways
                                                // speed is zeroed unless a jump is under way. The
                                                // direction whose flag is false lands in this branch
                                                // every frame as well.
                                                movement.Acceleration[AccelType.Air] = 0;
                                                if (!_jumping)
                                                {
                                                    movement.Speed.X = 0;
                                                }
                                            }

                                            // Mirror of the right-hand step, forcing a negative
                                            // axis value and probing for a gap on the left.
                                            if (_amIMovingLeft && AmICollidingDown(1, Collider) && !_limitMovement)
                                            {
                                                movement.Axis.ForceStateX(-forcedSpeed);

                                                if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), Collider))
                                                {
                                                    Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));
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

                                            break;
                                        }
                                    // Same steps as the right case, with the left wall test
                                    // checked before the right one.
                                    case (int)Move.left:
                                        {
                                            if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                            {
                                                movement.AddCollision((int)Global.Type.SOLID);
                                            }

                                            if (AmICollidingWithWalls(Collider))
                                            {
                                                movement.RemoveCollision((int)Global.Type.SOLID);
                                            }

                                            movement.Acceleration[AccelType.Air] = 50;
                                            movement.Acceleration[AccelType.Ground] = 65;
                                            movement.Gravity = 10;

                                            if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingLeft)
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

                                            if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingRight)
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
                                                    Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));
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
                                                    Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));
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
                                            break;
                                        }

                                    // Diagonal moves toward a target below. They walk along the
                                    // ground like left and right, but never probe for gaps or
                                    // press jump, so ledges are not jumped over.
                                    case (int)Move.downLeft: // terrorizing through walls
                                        {
                                            if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                            {
                                                movement.AddCollision((int)Global.Type.SOLID);
                                            }

                                            if (AmICollidingWithWalls(Collider))
                                            {
                                                movement.RemoveCollision((int)Global.Type.SOLID);
                                            }

                                            movement.Acceleration[AccelType.Air] = 50;
                                            movement.Acceleration[AccelType.Ground] = 65;
                                            movement.Gravity = 10;

                                            if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingLeft)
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

                                            if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingRight)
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

                                            // Forces the axis only while grounded and not limited.
                                            // Otherwise air acceleration is cut, but sideways
                                            // speed is left as it is.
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
                                        }

                                    // Same as downLeft, with the right wall test checked first.
                                    case (int)Move.downRight: // terrorizing through walls
                                        {
                                            if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                            {
                                                movement.AddCollision((int)Global.Type.SOLID);
                                            }

                                            if (AmICollidingWithWalls(Collider))
                                            {
                                                movement.RemoveCollision((int)Global.Type.SOLID);
                                            }

                                            movement.Acceleration[AccelType.Air] = 50;
                                            movement.Acceleration[AccelType.Ground] = 65;
                                            movement.Gravity = 10;

                                            if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingRight)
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

                                            if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), Collider) && AmICollidingDown(1, Collider) && _amIMovingLeft)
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
                                        }

                                    // Falls in place: gravity 10 with solids on, and no sideways
                                    // speed or acceleration.
                                    case (int)Move.falling:
                                        {
                                            if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                                            {
                                                movement.AddCollision((int)Global.Type.SOLID);
                                            }

                                            if (AmICollidingWithWalls(Collider))
                                            {
                                                movement.RemoveCollision((int)Global.Type.SOLID);
                                            }

                                            movement.Acceleration[AccelType.Air] = 0;
                                            movement.Speed.X = 0;
                                            movement.Gravity = 10;

                                            movement.Acceleration[AccelType.Ground] = 0;
                                            break;
                                        }

                                    // Any other move value: solids on and gravity 10. When
                                    // limited, sideways motion is stopped.
                                    default:
                                        {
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
                            }

                            // End of the move: releases the forced axis and starts the one-frame
                            // pause.
                            if (!stand && walkTimer <= 0)
                            {
                                stand = true;
                                movement.Axis.ReleaseState();
                                standTimer = 1;

                                // Throw a Redrock!
                                if (Rand.Int(1, 3) == 1 && AmICollidingDown(1, Collider))
                                {
                                    // A Redrock may be thrown only while standing on a solid. It
                                    // is passed the current position, the left-facing flag and
                                    // angry mode.
                                    Scene.Add(new bubbles.Redrock(X, Y, _amIMovingLeft, IsAngry));
                                }
                            }

                            // Counts the pause down. With standTimer at 1 it reaches 0 in the same
                            // Update that started it.
                            if (stand && standTimer > 0)
                            {
                                standTimer -= 1;
                            }

                            // Ends the pause and clears the previous target and distance, so the
                            // next ScanAllTargets starts from scratch with a 2650 limit.
                            if (stand && standTimer <= 0)
                            {
                                stand = false;
                                closestItem = null;
                                closestDistanceItem = 2650;
                                isTimeToMove = true;
                            }

                            // Caps the combined fall speed. Once it reaches 100, the base vertical
                            // speed is set to 100.
                            if (movement.SumSpeedY >= 100)
                            {
                                movement.Speed.Y = 100;
                            }

                            // Counts a jump down. Ten frames after jump was pressed, _jumping
                            // clears and _limitMovement is set.
                            if (!_limitMovement && _jumpingTimer > 0 && _jumping)
                            {
                                _jumpingTimer -= 1;
                            }

                            if (!_limitMovement && _jumpingTimer <= 0 && _jumping)
                            {
                                // Start Movement.Limitations.
                                _jumping = false;
                                _limitMovement = true;
                            }

                            // Landing on a solid lifts the limit, so the walking cases can force
                            // the axis and probe for gaps again.
                            if (_limitMovement && AmICollidingDown(1, Collider))
                            {
                                _limitMovement = false;
                            }
                        }
                    }
                }

            }

            // Wraps across the play area. X below −24 becomes 711 and X above 711 becomes −24. Y
            // at or above −24 becomes 471 and Y below 471 becomes −23.
            var offset = 24;

            if (X < -offset)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -offset;
            }

            if (Y <= -offset)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                // −23 rather than −24. Because the top test uses "<=", placing the enemy at −24
                // would send it straight back to 471 on the next frame.
                Y = -offset + 1;
            }

            // A trapped enemy above Y −2 is pushed 5 pixels further up when the global top-air
            // flag is set, until the wrap moves it to the bottom. Otherwise it is pushed 5 pixels
            // back down.
            if (IsTrapped && Y < -2  && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (IsTrapped && Y < -2)
            {
                Y += 5;
            }

            // Fired-bubble hits are tested only while free. The four colours are tested in order,
            // and each hit sets its own colour, clears the others and destroys that bubble, so
            // when several overlap in one frame the last colour tested decides the trap colour.
            if (!IsTrapped)
            {
                // Collide returns the first overlapping collider of that type or null. The "is
                // Collider" test is a non-null check, and the cast relies on each colour type
                // belonging to its own bubble class.
                Collider AmICollidingWithClipping = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEGREEN);
                if (AmICollidingWithClipping is Collider)
                {
                    IsTrapped = true;
                    IsGreenTrapped = true;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    ((bubbles.FiredBubble)AmICollidingWithClipping.Entity).Destroy();
                }

                Collider AmICollidingWithClipping2 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLECYAN);
                if (AmICollidingWithClipping2 is Collider)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = true;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    ((bubbles.FiredBubble2)AmICollidingWithClipping2.Entity).Destroy();
                }

                Collider AmICollidingWithClipping3 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEPURPLE);
                if (AmICollidingWithClipping3 is Collider)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = true;
                    IsOrangeTrapped = false;
                    ((bubbles.FiredBubble3)AmICollidingWithClipping3.Entity).Destroy();
                }

                Collider AmICollidingWithClipping4 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEORANGE);
                if (AmICollidingWithClipping4 is Collider)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = true;
                    ((bubbles.FiredBubble4)AmICollidingWithClipping4.Entity).Destroy();
                }
            }
        }

        /// <summary>
        /// Called from Update on every frame the enemy is trapped. It pushes apart overlapping
        /// bubbles, follows air currents, advances the lifetime stages, handles popping and death,
        /// and wraps the position with its own edge rules.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            // Every 1000–2000 frames the overlap with other bubbles is tested once. The first test
            // comes after the initial 500 frames.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            // Once overlapping, the test repeats every frame, so the push stops on the first frame
            // the bubbles no longer touch.
            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // 2.5 × 7 = 17.5 pixels per frame, applied directly to the position against the
                // current separation angle.
                var speed = _forcedBubbleSpeed * 7;

                X = X - (speed * (float)Math.Cos(bubbleAngleInRadians));
                Y = Y - (speed * (float)Math.Sin(bubbleAngleInRadians));
            }

            // Air-current tiles steer the floating body. Only the first match in the order left,
            // right, up, down is applied, at 2.5 along that axis.
            if (AmICollidingWithAirLeft(Collider))
            {
                Movement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }
            else if (AmICollidingWithAirRight(Collider))
            {
                Movement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }
            else if (AmICollidingWithAirUp(Collider))
            {
                Movement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }
            else if (AmICollidingWithAirDown(Collider))
            {
                Movement.Axis.ForceState(0, _forcedBubbleSpeed);
            }

            // Normal stage. Angry takes precedence over the bubble colour when choosing the
            // trapped animation.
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

            // When the 1500 normal frames run out, the red stage starts and counts down its 1125
            // frames from the same Update.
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

            // After red, the dying stage runs for its 1000 frames, and then the bubble is marked
            // dead.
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

            // Each stage's animation is started once, guarded by its one-shot flag. The chain is
            // checked in order, so only one change happens per frame.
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
                    isPlayerOnePopped ||
                    isPlayerTwoPopped ||
                    isPlayerThreePopped ||
                    isPlayerFourPopped)
            {
                // The bubble stops floating. A player pop plays death, and a bubble that timed out
                // plays pop, with three cleared so pop is not restarted.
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

            // When pop reaches its second frame, SelfPop frees the enemy in angry mode instead of
            // removing it.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                SelfPop();
            }

            // Death first lets Shared.CheckIfImNextToAnother see this enemy and the pop flags, and
            // then Destroy spawns the fruit and removes the entity.
            if (_spriteMap.CurrentAnim == "death")
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, Collider, this, isLeft, Scene);
                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer -= 1;
            }
            // While still overlapping after firstTimer expires, a new random direction from 0–359
            // degrees is chosen, so stuck bubbles try another way every 100–200 frames.
            if (firstTimer <= 0)
            {
                if (_amICollidingWithBubbles)
                {
                    bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                    firstTimer = Rand.Int(100, 200);
                }
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer -= 1;
            }

            // Same wrap as Update, except the top edge uses a strict test and resets to −24. A
            // bubble at exactly −24 is not sent to the bottom.
            var offset = 24;

            if (X < -offset)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -offset;
            }

            if (Y < -offset)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -offset;
            }

            // Near the top a bubble above −20 drifts 5 pixels further up when the global top-air
            // flag is set, or 5 pixels down otherwise.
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
        /// Compares every Player through Player4 instance whose global death-bubbled flag is clear
        /// against closestDistanceItem. It updates the best distance and target as it goes, so
        /// Update must reset both before calling it. Because the test is "&lt;=", a later player at
        /// an equal distance replaces an earlier one. A found target goes to GetDirection;
        /// otherwise a random move is returned.
        /// </summary>
        public int ScanAllTargets()
        {
            if (!Global.IsPlayerDeathBubbled)
            {
                foreach (Player player in GetEntities<Player>())
                {
                    float distance = Util.Distance(this, player);
                    if (distance <= closestDistanceItem)
                    {
                        closestDistanceItem = distance;
                        closestItem = player;
                    }
                }
            }

            if (!Global.IsPlayer2DeathBubbled)
            {
                foreach (Player2 player in GetEntities<Player2>())
                {
                    float distance = Util.Distance(this, player);
                    if (distance <= closestDistanceItem)
                    {
                        closestDistanceItem = distance;
                        closestItem = player;
                    }
                }
            }

            if (!Global.IsPlayer3DeathBubbled)
            {
                foreach (Player3 player in GetEntities<Player3>())
                {
                    float distance = Util.Distance(this, player);
                    if (distance <= closestDistanceItem)
                    {
                        closestDistanceItem = distance;
                        closestItem = player;
                    }
                }
            }

            if (!Global.IsPlayer4DeathBubbled)
            {
                foreach (Player4 player in GetEntities<Player4>())
                {
                    float distance = Util.Distance(this, player);
                    if (distance <= closestDistanceItem)
                    {
                        closestDistanceItem = distance;
                        closestItem = player;
                    }
                }
            }

            // No player within range leaves closestItem null, and GetRandomNumber picks the move.
            if (closestItem is Entity)
            {
                return GetDirection();
            }
            else
            {
                return GetRandomNumber();
            }
        }

        /// <summary>
        /// Turns the angle and distances between this enemy and closestItem into a Move. Each
        /// return also sets the facing flags and animation, except the sideways choices after
        /// repeated climbs, which set flags only.
        /// </summary>
        public int GetDirection()
        {
            if (closestItem is Entity)
            {
                Point itemloc = new Point((int)closestItem.X, (int)closestItem.Y);
                Point myLoc = new Point((int)X, (int)Y);

                // atan2(myY − targetY, myX − targetX), with screen Y growing downward. A target 40
                // pixels right at the same height gives atan2(0, −40) = 180°, a target to the left
                // gives 0°, a target above gives about 90°, and a target below gives about 270°.
                angleInRadians = Math.Atan2(myLoc.Y - itemloc.Y, myLoc.X - itemloc.X);
                float angle = MathHelper.ToDegrees((float)angleInRadians);

                float PlayerXDistance = closestItem.X - X;
                float PlayerYDistance = Math.Abs(closestItem.Y - Y);

                // Negative results are shifted into 0–360. For example, −90° becomes 270°, and the
                // radians are recomputed to match.
                if (angle < 0)
                {
                    angle += 360;
                    angleInRadians = MathHelper.ToRadians(angle);
                }

                // Target within 16 pixels vertically: only left or right is chosen.
                if (PlayerYDistance <= 16)
                {
                    if (angle >= 175f && angle <= 90f)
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
                        return (int)Move.right;
                    }
                    else if (angle > 270 && angle <= 360)
                    {
                        // Angles from 270 to 360 mean the target is to the left and slightly
                        // below, so the enemy walks left.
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
                        return (int)Move.left;
                    }
                    else if (angle >= 0 && angle <= 90)
                    {
                        // Angles from 0 to 90 mean the target is to the left and level or slightly
                        // above.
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
                        return (int)Move.left;
                    }
                    else
                    {
                        // Every other angle puts the target to the right. For example, the 180°
                        // level target walks right.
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
                        return (int)Move.right;
                    }
                }

                // Target more than 16 pixels below. Angles 185–270 put it down and to the right
                // (downRight), and angles 270–355 down and to the left (downLeft).
                if (angle > 185f && angle <= 355f)
                {
                    if (angle >= 185f && angle <= 270f)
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
                        return (int)Move.downRight;
                    }
                    else if (angle > 270 && angle <= 355f)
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
                        return (int)Move.downLeft;
                    }
                    else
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
                        return (int)Move.left;
                    }
                }

                // Target more than 16 pixels above and the angle between 5 and 175: the enemy
                // faces toward the target's horizontal side.
                if (angle > 5 && angle < 175)
                {
                    if (PlayerXDistance > 0)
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

                    // When grounded, each above-choice counts up. The first and second return up,
                    // and the third resets the count to 0 and walks toward the target instead.
                    // When airborne, the enemy falls.
                    if (AmICollidingDown(1, Collider))
                    {
                        _numUps += 1;

                        if (_numUps > 2)
                        {
                            _numUps = 0;
                            if (PlayerXDistance > 0)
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
                else
                {
                    // Angles left over (up to 5, 175 to 185, above 355) with a vertical gap over
                    // 16 walk left.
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
                    return (int)Move.left;
                }
            }
            else
            {
                return GetRandomNumber();
            }
        }

        /// <summary>
        /// Plays the animation only when it is not already current, so calling it every frame does
        /// not restart the animation.
        /// </summary>
        public void ChangeAnimTo(String desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Random fallback when no target is in range. A 1 (up) sets walkTimer to 5, while 2
        /// (right) and 3 (left) set the facing flags and the normal, non-angry animation. The raw
        /// number is returned as the move.
        /// </summary>
        public int GetRandomNumber()
        {
            int move = Rand.Int(1, 4);

            if (move == 1)
            {
                walkTimer = 5;
            }

            if (move == 2)
            {
                _amIMovingRight = true;
                _amIMovingLeft = false;
                ChangeAnimTo("right");
            }

            if (move == 3)
            {
                _amIMovingLeft = true;
                _amIMovingRight = false;
                ChangeAnimTo("left");
            }
            return move;
        }

        /// <summary>
        /// True when the hitbox at the current position overlaps any SOLID collider. This lets the
        /// walking cases drop solid collision while embedded.
        /// </summary>
        public Boolean AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the hitbox shifted speed pixels right against SOLID. It is used with 2 pixels to
        /// turn at walls.
        /// </summary>
        public Boolean AmICollidingRight(int speed, Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        public Boolean AmICollidingLeft(int speed, Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the hitbox shifted speed pixels upward against SOLID.
        /// </summary>
        public Boolean AmICollidingUp(int speed, Collider c)
        {
            if (c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the hitbox shifted speed pixels down. With 1 it serves as the on-ground test
        /// throughout.
        /// </summary>
        public Boolean AmICollidingDown(int speed, Collider c)
        {
            if (c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when a solid is found speed pixels to the right and 4 pixels lower, meaning there
        /// is floor ahead. The walking cases press jump when it returns false.
        /// </summary>
        public Boolean AmINearARightHole(int speed, Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y + 4, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        public Boolean AmINearALeftHole(int speed, Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y + 4, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts degrees to radians for the separation push and stores the opposite direction
        /// (angle + 180) as well.
        /// </summary>
        public double GetAngle(float angle)
        {
            double newangleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return newangleInRadians;
        }

        /// <summary>
        /// The four air-current tests check the hitbox at the current position against the AIRUP,
        /// AIRRIGHT, AIRLEFT or AIRDOWN types.
        /// </summary>
        public Boolean AmICollidingWithAirUp(Collider c)
        {
            if (c.Collide((float)X, (float)Y, (int)Global.Type.AIRUP) != null)
            {
                return true;
            }
            return false;
        }

        public Boolean AmICollidingWithAirRight(Collider c)
        {
            if (c.Collide((float)X, (float)Y, (int)Global.Type.AIRRIGHT) != null)
            {
                return true;
            }
            return false;
        }

        public Boolean AmICollidingWithAirLeft(Collider c)
        {
            if (c.Collide((float)X, (float)Y, (int)Global.Type.AIRLEFT) != null)
            {
                return true;
            }
            return false;
        }

        public Boolean AmICollidingWithAirDown(Collider c)
        {
            if (c.Collide((float)X, (float)Y, (int)Global.Type.AIRDOWN) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Frees the enemy after its bubble pops on its own. It re-aims via GetDirection, which
        /// sets facing and animation, makes the enemy angry and unfreezes the floating body. All
        /// three bubble stages are set to 100 frames, so a second trapping pops after about 300
        /// frames instead of about 3625.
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

            // Re-arms the stage chain and clears the one-shot flags so the red, dying and pop
            // animations play again next time.
            bubble = true;
            one = false;
            two = false;
            three = false;
        }

        /// <summary>
        /// Removes the enemy, at most once. With disappear set it leaves without a fruit; otherwise
        /// a fruit is added at the current position before removal.
        /// </summary>
        public void Destroy(Boolean disappear=false)
        {
            if (!_areYouDeadYet)
            {
                _areYouDeadYet = true;

                if (disappear)
                {
                    RemoveSelf();
                }
                else
                {
                    // Player pops are checked in order one to four, and the first one set gives
                    // the player number. The flashing heart, lightning bolt and fire flags each
                    // choose a special kind, otherwise an empty kind is passed.
                    if (isPlayerOnePopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 1, "redCrown", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 1, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 1, "orangeOre", true));
                        }
                        else
                        {
                            // note: need last boolean so that the fruit goes correct direction
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 1, "", true));
                        }

                    }
                    else if (isPlayerTwoPopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 2, "redCrown", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 2, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 2, "orangeOre", true));
                        }
                        else
                        {
                            // note: need last boolean so that the fruit goes correct direction
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 2, "", true));
                        }
                    }
                    else if (isPlayerThreePopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 3, "redCrown", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 3, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 3, "orangeOre", true));
                        }
                        else
                        {
                            // note: need last boolean so that the fruit goes correct direction
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 3, "", true));
                        }
                    }
                    else if (isPlayerFourPopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 4, "redCrown", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 4, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 4, "orangeOre", true));
                        }
                        else
                        {
                            // note: need last boolean so that the fruit goes correct direction
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 4, "", true));
                        }
                    }
                    else if (IsBomb)
                    {
                        // With no player pop, item flags are checked in a fixed order with player
                        // number 0. For each, IsTrapped chooses between two kinds, and only the
                        // bomb passes false as the last argument.
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "cherryPopsicle", false));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "pinkGem", false));
                        }
                    }
                    else if (IsLightning)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "greenSlice", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "greenGem", true));
                        }
                    }
                    else if (IsApple)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "redMedallion", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "greenRupee", true));
                        }
                    }
                    else if (IsStar)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "pinkMedallion", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "redGem", true));
                        }
                    }
                    else if (IsFillWater)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "bluePopsicle", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "blueGem", true));
                        }
                    }
                    else if (IsFireball)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "redIceCream", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "redGem", true));
                        }
                    }
                    else if (IsBook)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "hamburger", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "pinkRupee", true));
                        }
                    }
                    else if (IsBouncy)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "blueSlice", true));
                        }
                        else
                        {
                            Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "bouncyBlueGem", true));
                        }
                    }
                    else
                    {
                        // No pop and no item flag: a plain fruit with an empty kind and player
                        // number 0.
                        Scene.Add(new fruit.Fruit(X, Y, "ghost", 0, "", true));
                    }
                    // The entity is removed after its fruit has been added to the scene.
                    RemoveSelf();
                }
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
