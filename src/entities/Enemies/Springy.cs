/*
 * Drives one hopping enemy through three modes each frame: held in a bubble, dropping into place,
 * and hopping after the nearest player. Update picks the mode from IsTrapped and _amIInPosition.
 * The trapped mode hands off to RunBubbleMovementCode, which drifts with air currents and runs the
 * bubble's red, dying and pop timers. The walking mode asks ScanAllTargets and GetDirection for a
 * direction code each cycle and turns it into timed jumps through PlatformingMovement. Hits from
 * four fired-bubble tags put a free enemy back into a bubble of that colour; SelfPop re-arms the
 * bubble timers and releases it, and Destroy spawns a Fruit chosen from the public flags before
 * removing the entity.
 */
using BubbleGame.entities.bubbles;
using BubbleGame.entities.fruit;
using Otter;
using System;
using System.Linq;

namespace BubbleGame.entities.Enemies
{
    /// <summary>
    /// The public flags (IsTrapped, the colour flags, the popped-by-player flags and the power
    /// flags) are read every frame, so setting one from elsewhere switches the mode at once or
    /// changes the Fruit dropped on Destroy.
    /// </summary>
    class Springy : Entity
    {
        /// <summary>
        /// Its ordinal values match the raw direction codes used in Update's switch: right is 2,
        /// left is 3 and falling is 6.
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
        /// Collision tag for level solids. It is the tag PlatformingMovement collides with and the
        /// tag every AmIColliding and hole probe tests against.
        /// </summary>
        private const int SolidTag = 9;
        /// <summary>
        /// Tags of the four fired bubble colours, in the order green, cyan, orange, purple; a hit
        /// on one traps a free enemy with the matching colour flag.
        /// </summary>
        private const int FiredBubbleTag = 13;
        private const int FiredBubbleCyanTag = 14;
        private const int FiredBubbleOrangeTag = 15;
        private const int FiredBubblePurpleTag = 16;
        /// <summary>
        /// Tags of air-current areas. RunBubbleMovementCode checks them in the order left, right,
        /// up, down and pushes a trapped enemy along the first one it overlaps.
        /// </summary>
        private const int AirRightTag = 21;
        private const int AirLeftTag = 22;
        private const int AirUpTag = 23;
        private const int AirDownTag = 24;
        /// <summary>
        /// Screen wrap bounds: going past X 711 reappears at -24 and the reverse, and falling below
        /// Y 471 reappears near -24 at the top.
        /// </summary>
        private const float WrapRight = 711;
        private const float WrapBottom = 471;

        Spritemap<string> _spriteMap;
        /// <summary>
        /// Walking physics. The constructor gives it a private Button as its jump button, so the AI
        /// jumps by pressing that button through a coroutine.
        /// </summary>
        PlatformingMovement movement;
        /// <summary>
        /// Set for one frame at the end of each stand pause; the next walking frame consumes it to
        /// pick a new walk length and a new direction.
        /// </summary>
        bool isTimeToMove;
        /// <summary>
        /// Pause flag for the stand step that sits between two walks; see the stand logic at the
        /// end of the walking branch.
        /// </summary>
        bool stand;
        float destinX;
        /// <summary>
        /// Y at which the entry drop stops and solids are turned back on; the constructor sets it
        /// to 3.
        /// </summary>
        float destinY;
        /// <summary>
        /// Direction code from ScanAllTargets: 2 walks right, 3 walks left, 6 drops in place, and
        /// any other value runs the switch's default case.
        /// </summary>
        int rand;
        /// <summary>
        /// Frames left in the current walk; when it reaches zero the stand pause starts and a new
        /// direction is picked.
        /// </summary>
        private int walkTimer;
        private int standTimer;
        /// <summary>
        /// False until the entry drop reaches destinY. Only the constructor sets it false, so the
        /// drop runs once for the entity's life.
        /// </summary>
        private bool _amIInPosition;
        /// <summary>
        /// Facing flags. Every assignment here sets one true and the other false, so they are never
        /// both true; they decide which way a hop drives.
        /// </summary>
        bool _amIMovingLeft;
        bool _amIMovingRight;
        Button button;
        /// <summary>
        /// Axis value forced while a hop drives sideways. Each new walk sets it to 1, so the wall
        /// probes look |1 + 1| = 2 pixels ahead.
        /// </summary>
        float forcedSpeed;
        /// <summary>
        /// Shortest player distance found in the current scan. It is reset to 2650 before each
        /// scan, so only players closer than that become targets.
        /// </summary>
        float closestDistanceItem;
        /// <summary>
        /// Nearest player from the last scan; GetDirection aims at it, and SelfPop also calls
        /// GetDirection with whatever it still holds.
        /// </summary>
        Entity closestItem;

        //Wsp Stuff
        double angleInRadians;
        /// <summary>
        /// True while the enemy is inside a bubble. The constructor starts it true, and any
        /// fired-bubble hit sets it again.
        /// </summary>
        public bool IsTrapped;
        public bool IsGreenTrapped, IsCyanTrapped, IsPurpleTrapped, IsOrangeTrapped;
        public bool IsAngry;
        /// <summary>
        /// Bubble stage counters, 100 frames each once SelfPop loads them: colour, then red, then
        /// dying, then pop. They are private and loaded only in SelfPop, so a trapping before any
        /// SelfPop shows none of the timed stages.
        /// </summary>
        int bubbleLife;
        int bubbleRed;
        bool isBubbleRed;
        bool isBubbleAlmostDead;
        int bubbleDying;
        bool isBubbleDead;
        bool bubble;
        /// <summary>
        /// One-shot triggers, so the red, dying and pop animations are each started on the first
        /// frame of their stage only.
        /// </summary>
        bool one;
        bool two;
        bool three;
        /// <summary>
        /// Cached overlap with other trapped bubbles. It is rechecked every frame while true, but
        /// once false only when bubbleTimer runs out.
        /// </summary>
        bool _amICollidingWithBubbles;
        /// <summary>
        /// Free-floating movement used only while trapped. The walking code freezes it every frame,
        /// and the trapped branch unfreezes it.
        /// </summary>
        BasicMovement Movement;
        /// <summary>
        /// Drift speed along an air current. It is also the base of the push away from other
        /// bubbles: 2.5 * 7 = 17.5 pixels a frame.
        /// </summary>
        float _forcedBubbleSpeed = 2.5f;
        /// <summary>
        /// Direction of the push away from other bubbles. While overlapping, it is rerolled to a
        /// random angle every 100 to 200 frames.
        /// </summary>
        double bubbleAngleInRadians;
        double reverseAngleInRadians;
        int firstTimer;
        int bubbleTimer;
        /// <summary>
        /// Which player popped the bubble. Any one of them set sends a trapped enemy straight to
        /// the death animation and gives that player's number to the Fruit.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;

        // Fruit Stuff
        public bool IsClock, IsFlashingHeart, IsBomb, IsFire, IsBook, IsApple, IsStar, IsBouncy, IsLightning, IsLightningBolt, IsFireball, IsPlayerLaser, IsFillWater;
        /// <summary>
        /// Passed unchanged to Shared.CheckIfImNextToAnother just before the death Destroy.
        /// </summary>
        public bool isLeft;
        /// <summary>
        /// Second box with the BUBBLEDENEMY type; Update makes it collidable only while the enemy
        /// is trapped.
        /// </summary>
        Collider bubbledEnemy;

        /// <summary>
        /// A hop drives sideways for this many frames before _limitMovement stops the drive until
        /// the enemy lands.
        /// </summary>
        private readonly int _jumpingTimerMax = 10;
        private int _jumpingTimer;
        /// <summary>
        /// Set when a hop's drive time ends and cleared when solid ground is 1 pixel below; while
        /// set, no new hop can start.
        /// </summary>
        private bool _limitMovement;
        /// <summary>
        /// Counts grounded GetDirection calls made while the player is above; every third one
        /// re-aims the facing flags.
        /// </summary>
        private int _numUps;
        private bool _jumping;
        /// <summary>
        /// Walking collider size and offset. Trapped mode swaps in a 10x12 box at (3,2), and
        /// walking mode restores these values when it sees the width is not 14.
        /// </summary>
        private readonly int _cW = 14;
        private readonly int _cH = 14;
        private readonly int _cOffsetX = 1;
        private readonly int _cOffsetY = 1;
        public string ID;

        /// <summary>
        /// Sets up sprites, colliders and both movement components. It then places the enemy at the
        /// horizontal centre, inside a bubble at the top, angry and facing right.
        /// </summary>
        public Springy() : base()
        {


            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 20, 20); // path to image, width and height of one frame

            // Walking loops repeat. Pop and death play once; the code waits for pop to reach frame
            // index 1 and acts on death as soon as it starts.
            _spriteMap.Add("right", new int[] { 24, 25, 26, 27, 28 }, 15, true);
            _spriteMap.Add("angryRight", new int[] { 29, 30, 31, 32, 33 }, 15, true);

            _spriteMap.Add("left", new int[] { 16, 17, 18, 19, 20 }, 15, true);
            _spriteMap.Add("angryLeft", new int[] { 21, 22, 23, 24, 25 }, 15, true);

            _spriteMap.Add("greenTrapped", new int[] { 0 }, 5, true);
            _spriteMap.Add("cyanTrapped", new int[] { 1 }, 5, true);
            _spriteMap.Add("purpleTrapped", new int[] { 2 }, 5, true);
            _spriteMap.Add("orangeTrapped", new int[] { 3 }, 5, true);

            _spriteMap.Add("angryTrapped", new int[] { 8 }, 5, true);

            _spriteMap.Add("red", new int[] { 4, 5 }, 5, true);
            _spriteMap.Add("dying", new int[] { 6, 7 }, 10, true);
            _spriteMap.Add("pop", new int[] { 9, 10, 11, 12, 13, 14, 15 }, 15, false);
            _spriteMap.Add("death", new int[] { 35, 36, 37, 38, 37, 36, 35, 38, 38, 38, 38, 38, 38 }, 10, false);
            _spriteMap.Add("blueRight", new int[] { 34 }, 5, true);
            _spriteMap.Add("blueLeft", new int[] { 27 }, 5, true);

            AddGraphic(_spriteMap);
            _spriteMap.CenterOrigin();
            button = new Button();

            // Update switches this box's Collidable flag on and off with IsTrapped.
            bubbledEnemy = new BoxCollider(16, 16, (int)Global.Type.BUBBLEDENEMY);

            // Main hit box, 14x14 at offset (1,1). The same Collider is handed to the platform
            // movement, so solids stop this box.
            AddCollider(new BoxCollider(_cW, _cH, (int)Global.Type.SPRINGY));
            Collider.X = _cOffsetX;
            Collider.Y = _cOffsetY;

            // Speed limits of 100 on each axis and solid collision against SolidTag; modes remove
            // and re-add that tag as they change.
            movement = new PlatformingMovement(100, 100, SolidTag);
            movement.Axis = new Axis();
            // The private button lets the AI trigger PlatformingMovement's own jump by pressing it
            // for one frame.
            movement.JumpButton = button;
            movement.Collider = Collider;

            //Adding a movement
            Movement = new BasicMovement(100, 100, 10);
            Movement.Axis = new Axis();
            AddComponents(Movement);
            // Frozen at start; the trapped branch unfreezes it on the first frame.
            Movement.Freeze = true;

            // Starting values only: Update sets SpeedScale from IsAngry every frame, and each new
            // walk sets JumpStrength.
            movement.SpeedScale = 50;
            movement.JumpStrength = 200;

            IsAngry = true;

            AddComponents(movement);

            // Spawns inside a bubble, so the first frames run the trapped branch rather than the
            // entry drop, and the walking trigger stays off.
            IsTrapped = true;
            stand = true;
            // Horizontal centre of the play area, moved 4 pixels left.
            X = Global.MW / 2 - 4;

            if (IsTrapped)
            {
                Y = 0;
                isTimeToMove = false;
            }
            else
            {
                Y = -16;
            }

            // destinY still holds its default here, so the entry target becomes 3.
            if (destinY == 0f) destinY = 3;

            destinX = X;

            walkTimer = 5;
            standTimer = 0;

            ChangeAnimTo("right");
            // Both axes start pushed fully right, matching the "right" animation.
            Movement.Axis.ForceStateX(1);
            movement.Axis.ForceStateX(1);

            // Starts as if mid-hop with a full timer, so the first walking frames count that timer
            // down and set _limitMovement before any jump press.
            _jumping = true;
            _jumpingTimer = _jumpingTimerMax;

            _amIInPosition = false;
        }


        /// <summary>
        /// Runs one frame. It sets the speed scale from IsAngry and runs one of three modes:
        /// trapped, entry drop or walking. It then applies the screen wrap and a ceiling push for
        /// trapped enemies, and ends with the fired-bubble hit tests for free enemies.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (IsAngry)
            {
                // The speed scale is rewritten every frame, so changing IsAngry takes effect on
                // the next Update.
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            if (IsTrapped)
            {
                // True
                bubbledEnemy.Collidable = true;
                // The hit box shrinks only once, detected by its width, to 10x12 at (3,2).
                if (Collider.Width != 10)
                {
                    Collider.X = 3;
                    Collider.Y = 2;
                    Collider.Width = 10;
                    Collider.Height = 12;
                }

                // Each trapped frame zeroes the platform speed, gravity and air acceleration and
                // removes the solid collision. The bubble then passes through walls, and the
                // BasicMovement component moves the entity instead.
                movement.Speed.X = 0;
                movement.Speed.Y = 0;
                Movement.Freeze = false;
                if (movement.CollisionsSolid.Contains(SolidTag))
                {
                    movement.RemoveCollision(SolidTag);
                }
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;

                RunBubbleMovementCode();
            }
            else if (!_amIInPosition)
            {
                // Entry drop with solids off and gravity 0. The enemy falls at a fixed speed of
                // 100 until Y reaches destinY, here 3.
                if (Y < destinY)
                {
                    if (movement.CollisionsSolid.Contains(SolidTag))
                    {
                        movement.RemoveCollision(SolidTag);
                    }
                    movement.Speed.X = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;
                    movement.Speed.Y = 100;
                }
                if (Y >= destinY)
                {
                    // Reaching the target ends the drop for good and restores solid collision
                    // once.
                    _amIInPosition = true;

                    if (!movement.CollisionsSolid.Contains(SolidTag))
                    {
                        movement.AddCollision(SolidTag);
                    }
                }
            }
            else
            {


                // False
                if (IsTrapped == false)
                {
                    // Clock or flashing heart overrides walking. Both stop sideways motion and
                    // clear walkTimer.
                    bubbledEnemy.Collidable = false;

                    if (IsClock == true || IsFlashingHeart == true)
                    {
                        Movement.Freeze = true;

                        movement.Speed.X = 0;
                        movement.Speed.Y = 0;
                        X += 0;
                        Y += 0;
                        walkTimer = 0;
                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Acceleration[AccelType.Ground] = 0;
                        // The heart keeps solids with gravity 10, so the enemy drops to the floor.
                        // The clock sets gravity 0, so the enemy hangs where it is.
                        if (IsFlashingHeart == true)
                        {
                            if (!movement.CollisionsSolid.Contains(SolidTag))
                            {
                                movement.AddCollision(SolidTag);
                            }
                            movement.Gravity = 10;
                        }
                        else
                        {
                            movement.Gravity = 0;
                        }

                        if (IsFlashingHeart == true)
                        {
                            // While the heart is active, the blue frame faces the way the last
                            // walk was heading.
                            if (_amIMovingRight == true)
                            {
                                ChangeAnimTo("blueRight");
                            }
                            else
                            {
                                ChangeAnimTo("blueLeft");
                            }
                        }
                        // all enemies walking pattern

                    }
                    else
                    {
                        // Start of a new walk, one frame after a stand pause.
                        if (isTimeToMove == true)
                        {
                            isTimeToMove = false;

                            if (IsAngry)
                            {
                                // Angry walks are shorter with lower jumps: 50 to 75 frames at
                                // strength 150. Calm walks take 100 to 150 frames at strength 200.
                                walkTimer = Rand.Int(50, 75);
                                movement.JumpStrength = 150;
                            }
                            else
                            {
                                walkTimer = Rand.Int(100, 150);
                                movement.JumpStrength = 200;
                            }
                            forcedSpeed = 1;
                            // Called after walkTimer is set, so when GetRandomNumber rolls 1 its
                            // 5-frame walk replaces the length chosen above.
                            rand = ScanAllTargets();

                            // Restores the full 14x14 box after a trapping, detected by the width
                            // left at 10.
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
                            walkTimer--;

                            // Reassigned on every walking frame.
                            movement.ExtraSpeed = new Speed(300);
                            // Keeps the bubble movement from adding motion while the platform
                            // movement walks.
                            Movement.Freeze = true;
                            switch (rand)
                            {
                                case 2: // right
                                    // Solids are turned on, then off again on any frame in which
                                    // the hit box already overlaps a solid. An enemy inside a
                                    // platform, such as one released from a bubble that floated
                                    // into a wall, can then move out of it.
                                    if (!movement.CollisionsSolid.Contains(SolidTag))
                                    {
                                        movement.AddCollision(SolidTag);
                                    }

                                    if (AmICollidingWithWalls(Collider))
                                    {
                                        movement.RemoveCollision(SolidTag);
                                    }
                                    // Walking accelerations and gravity are rewritten each frame,
                                    // since the trapped, clock and falling paths zero them.
                                    movement.Acceleration[AccelType.Air] = 50;
                                    movement.Acceleration[AccelType.Ground] = 65;
                                    movement.Gravity = 10;

                                    // Reverses facing when a solid lies 2 pixels ahead in the
                                    // current direction. In this case it turns around in mid-air
                                    // as well.
                                    if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), Collider) && _amIMovingRight)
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

                                    if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), Collider) && _amIMovingLeft)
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

                                    // Starts a hop. A grounded enemy that is not jumping and not
                                    // limited presses the private jump button for one frame
                                    // through a game coroutine and starts the 10-frame drive
                                    // timer.
                                    if (_amIMovingRight && AmICollidingDown(1, Collider) && _jumping == false && _limitMovement == false)
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));

                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                    else if (_amIMovingRight && _jumping == true && _limitMovement == false)
                                    {
                                        // During the drive the axis is forced fully toward the
                                        // facing side.
                                        movement.Axis.ForceStateX(forcedSpeed);
                                    }
                                    else
                                    {
                                        // Because the two flags are never both true, the block for
                                        // the other side always lands here, so Air acceleration
                                        // ends every case 2 frame at 0. Once the drive ends,
                                        // _jumping is false and sideways speed is zeroed, so the
                                        // enemy drops straight down until it lands.
                                        movement.Acceleration[AccelType.Air] = 0;
                                        if (_jumping == false)
                                        {
                                            movement.Speed.X = 0;
                                        }
                                    }

                                    // Mirror of the right-hand hop logic for an enemy facing left.
                                    if (_amIMovingLeft && AmICollidingDown(1, Collider) && _jumping == false && _limitMovement == false)
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));

                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                    else if (_amIMovingLeft && _jumping == true && _limitMovement == false)
                                    {
                                        movement.Axis.ForceStateX(-forcedSpeed);
                                    }
                                    else
                                    {
                                        movement.Acceleration[AccelType.Air] = 0;
                                        if (_jumping == false)
                                        {
                                            movement.Speed.X = 0;
                                        }
                                    }

                                    break;
                                case 3: // left
                                    if (!movement.CollisionsSolid.Contains(SolidTag))
                                    {
                                        movement.AddCollision(SolidTag);
                                    }

                                    if (AmICollidingWithWalls(Collider))
                                    {
                                        movement.RemoveCollision(SolidTag);
                                    }
                                    movement.Acceleration[AccelType.Air] = 50;
                                    movement.Acceleration[AccelType.Ground] = 65;
                                    movement.Gravity = 10;


                                    // Unlike case 2, turning around here also needs ground 1 pixel
                                    // below, so an enemy walking left never turns around in
                                    // mid-air.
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

                                    // Same hop start, drive and stop logic as in case 2.
                                    if (_amIMovingRight && AmICollidingDown(1, Collider) && _jumping == false && _limitMovement == false)
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));

                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                    else if (_amIMovingRight && _jumping == true && _limitMovement == false)
                                    {
                                        movement.Axis.ForceStateX(forcedSpeed);
                                    }
                                    else
                                    {
                                        movement.Acceleration[AccelType.Air] = 0;
                                        if (_jumping == false)
                                        {
                                            movement.Speed.X = 0;
                                        }
                                    }

                                    if (_amIMovingLeft && AmICollidingDown(1, Collider) && _jumping == false && _limitMovement == false)
                                    {
                                        Global.GAME.Coroutine.Start(RenririaButtonFrames.Press(movement.JumpButton, 1));

                                        _jumpingTimer = _jumpingTimerMax;
                                        _jumping = true;
                                    }
                                    else if (_amIMovingLeft && _jumping == true && _limitMovement == false)
                                    {
                                        movement.Axis.ForceStateX(-forcedSpeed);
                                    }
                                    else
                                    {
                                        movement.Acceleration[AccelType.Air] = 0;
                                        if (_jumping == false)
                                        {
                                            movement.Speed.X = 0;
                                        }
                                    }
                                    break;
                                case 6: // falling/nothing
                                    // Drops in place with no sideways motion, under gravity 10.
                                    if (!movement.CollisionsSolid.Contains(SolidTag))
                                    {
                                        movement.AddCollision(SolidTag);
                                    }

                                    if (AmICollidingWithWalls(Collider))
                                    {
                                        movement.RemoveCollision(SolidTag);
                                    }
                                    movement.Acceleration[AccelType.Air] = 0;
                                    movement.Speed.X = 0;
                                    movement.Gravity = 10;
                                    movement.Acceleration[AccelType.Ground] = 0;

                                    // Landing ends the walk at once, which leads straight into the
                                    // stand pause and a new scan.
                                    if (AmICollidingDown(1, Collider))
                                    {
                                        walkTimer = 0;
                                    }

                                    break;
                                default:

                                    // Default case, reached for example by GetRandomNumber's roll
                                    // of 1. It only restores solids and gravity.
                                    if (!movement.CollisionsSolid.Contains(SolidTag))
                                    {
                                        movement.AddCollision(SolidTag);
                                    }
                                    movement.Gravity = 10;
                                    if (_limitMovement == false)
                                    {
                                        System.Console.WriteLine("movement.Axis.ForceStateX(-forcedSpeed);");
                                    }
                                    else
                                    {
                                        // While limited, sideways acceleration and speed are
                                        // cleared and gravity pulls the enemy down.
                                        movement.Acceleration[AccelType.Air] = 0;
                                        movement.Speed.X = 0;
                                    }

                                    break;
                            }

                        }

                        // Stand pause, traced through one frame. When walkTimer reaches 0, stand
                        // is set and standTimer is 1. The next check decrements it to 0, and the
                        // last check clears stand, resets the target search and raises
                        // isTimeToMove. The pause therefore ends on the same frame, and the rescan
                        // happens on the next one.
                        if (stand == false && walkTimer <= 0)
                        {
                            stand = true;

                            movement.Axis.ReleaseState();
                            standTimer = 1;
                        }

                        if (stand && standTimer > 0)
                        {
                            standTimer--;


                        }

                        if (stand && standTimer <= 0)
                        {
                            stand = false;

                            closestItem = null;
                            closestDistanceItem = 2650;

                            isTimeToMove = true;

                        }

                        // Caps falling speed at 100 by overwriting the base speed whenever the
                        // total Y speed reaches it.
                        if (movement.SumSpeedY >= 100)
                        {
                            movement.Speed.Y = 100;
                        }

                        if (_limitMovement == false)
                        {
                            // A hop's length in frames. A press sets the timer to 10; ten frames
                            // later _jumping clears and _limitMovement is set, which ends the
                            // sideways drive.
                            if (_jumpingTimer > 0 && _jumping == true)
                            {
                                _jumpingTimer--;

                            }

                            if (_jumpingTimer <= 0 && _jumping == true)
                            {
                                _jumping = false;

                                _limitMovement = true;

                            }
                        }

                        // Touching ground 1 pixel below lifts the limit, so the next frame can
                        // start another hop.
                        if (_limitMovement == true && AmICollidingDown(1, Collider))
                        {
                            _limitMovement = false;
                        }

                    }


                }
            }

            // Wrap sides
            var tilewidth = 24;
            // Horizontal wrap. Landing exactly on -24 or 711 keeps the enemy from matching the
            // opposite test on the next frame.
            if (X < -tilewidth)
            {
                X = WrapRight;
            }
            else if (X > WrapRight)
            {
                X = -tilewidth;
            }

            // Wrap Top and Bottom
            if (Y <= -tilewidth)
            {
                // Vertical wrap. The <= and the landing at -23 keep a wrapped enemy from matching
                // the top test again on the next frame.
                Y = WrapBottom;
            }
            else if (Y > WrapBottom)
            {
                Y = -tilewidth + 1;
            }

            // A trapped enemy above Y -2 moves 5 pixels a frame. It goes up while
            // Global.IsAirAtTopGoingUp, which takes it past the top wrap to the bottom, and
            // otherwise down back into view.
            if (IsTrapped == true && Y < -2 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (IsTrapped == true && Y < -2)
            {
                Y += 5;
            }

            if (IsTrapped == false)
            {
                // Fired-bubble hits, tested at the current position for each colour in turn. Each
                // hit sets IsTrapped, keeps only its own colour flag and calls Destroy on that
                // bubble. If two colours touch in one frame, the colour tested later wins.
                var col = Collider.Collide((int)X, (int)Y, FiredBubbleTag);

                if (col != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = true;

                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;


                    ((FiredBubble)col.Entity).Destroy();
                }

                var col2 = Collider.Collide((int)X, (int)Y, FiredBubbleCyanTag);

                if (col2 != null)
                {
                    IsTrapped = true;
                    IsCyanTrapped = true;

                    IsGreenTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;

                    ((FiredBubble2)col2.Entity).Destroy();
                }

                var col3 = Collider.Collide((int)X, (int)Y, FiredBubblePurpleTag);

                if (col3 != null)
                {
                    IsTrapped = true;
                    IsPurpleTrapped = true;

                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsOrangeTrapped = false;

                    ((FiredBubble3)col3.Entity).Destroy();
                }

                var col4 = Collider.Collide((int)X, (int)Y, FiredBubbleOrangeTag);

                if (col4 != null)
                {
                    IsTrapped = true;
                    IsOrangeTrapped = true;

                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;

                    ((FiredBubble4)col4.Entity).Destroy();
                }

            }

        }

        /// <summary>
        /// Logic run on each trapped frame: separation from other bubbles, air-current drift, the
        /// timed bubble stages, and a second wrap and ceiling push with limits different from
        /// Update's.
        /// </summary>
        void RunBubbleMovementCode()
        {
            // The costly overlap check against other bubbles runs at least once every 1000 to 2000
            // frames.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);

                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles == true)
            {
                // Each overlapping frame shifts the enemy 17.5 pixels against
                // bubbleAngleInRadians. At 90 degrees, cos is 0 and sin is 1, so Y drops by 17.5
                // and the bubble moves up the screen.
                var pushDistance = _forcedBubbleSpeed * 7;

                X -= pushDistance * (float)(Math.Cos(bubbleAngleInRadians));
                Y -= pushDistance * (float)(Math.Sin(bubbleAngleInRadians));
            }

            // Only the first matching current applies, checked left, right, up, then down. With no
            // current, the forced axis state is left as it was.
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


            if (bubbleLife > 0)
            {
                bubbleLife--;

                // IsAngry takes precedence over the colour flags when choosing the trapped frame.
                if (IsAngry)
                {
                    ChangeAnimTo("angryTrapped");
                }
                else
                {
                    if (IsGreenTrapped == true)
                    {
                        ChangeAnimTo("greenTrapped");
                    }
                    else if (IsCyanTrapped == true)
                    {
                        ChangeAnimTo("cyanTrapped");
                    }
                    else if (IsPurpleTrapped == true)
                    {
                        ChangeAnimTo("purpleTrapped");
                    }
                    else if (IsOrangeTrapped == true)
                    {
                        ChangeAnimTo("orangeTrapped");
                    }
                }

            }

            // The colour stage ending with bubble set starts red. The red counter also ticks on
            // that same frame, so red lasts 99 more frames before dying starts; dying then counts
            // down to the dead mark the same way.
            if (bubbleLife <= 0 && bubble)
            {
                bubble = false;

                one = true;

                isBubbleRed = true;

            }

            if (bubbleRed > 0)
            {
                if (isBubbleRed == true)
                {
                    bubbleRed--;
                }
            }

            if (bubbleRed <= 0)
            {
                if (isBubbleRed == true)
                {
                    isBubbleRed = false;
                    isBubbleAlmostDead = true;
                    two = true;
                }
            }


            if (bubbleDying > 0)
            {
                if (isBubbleAlmostDead == true)
                {
                    bubbleDying--;
                }
            }

            if (bubbleDying <= 0)
            {
                if (isBubbleAlmostDead == true)
                {
                    isBubbleAlmostDead = false;
                    isBubbleDead = true;
                    three = true;
                }
            }

            // The one, two and three triggers fire ChangeAnimTo on the first frame of each stage
            // only. A popped-by-player flag overrides the stages and plays death instead of pop.
            if (isBubbleRed == true && one == true)
            {
                one = false;
                ChangeAnimTo("red");
            }
            else if (isBubbleAlmostDead == true && two == true)
            {
                two = false;

                ChangeAnimTo("dying");
            }
            else if ((isBubbleDead == true && three == true) || (isPlayerOnePopped == true || isPlayerTwoPopped == true || isPlayerThreePopped == true || isPlayerFourPopped == true))
            {
                Movement.Freeze = true;

                if (isPlayerOnePopped == true || isPlayerTwoPopped == true || isPlayerThreePopped == true || isPlayerFourPopped == true)
                {
                    ChangeAnimTo("death");
                }
                else
                {
                    three = false;
                    ChangeAnimTo("pop");
                }


            }

            // The pop animation calls SelfPop once it reaches its second frame (index 1). SelfPop
            // clears IsTrapped, so this method stops running and the call is not repeated.
            if (_spriteMap.CurrentAnim == "pop")
            {
                if (_spriteMap.CurrentFrameIndex == 1)
                {
                    SelfPop();
                }

            }



            if (_spriteMap.CurrentAnim == "death")
            {
                // Death is tested right after it starts, so the neighbour check and the Fruit drop
                // happen on that same frame; the death frames are not waited on.
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, Collider, this, isLeft, Scene);

                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer--;
            }


            if (firstTimer <= 0)
            {

                // While overlapping another bubble, a new random push direction is picked each
                // time firstTimer runs out, here every 100 to 200 frames.
                if (_amICollidingWithBubbles == true)
                {
                    bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));

                    firstTimer = Rand.Int(100, 200);
                }
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            var outsideBubbleLimit = 24;

            // Wrap Sides
            if (X < -outsideBubbleLimit)
            {
                // Trapped wrap. It runs before Update's own wrap, with a strict < on the top edge
                // and -24 as the top landing.
                X = WrapRight;
            }
            else if (X > WrapRight)
            {
                X = -outsideBubbleLimit;
            }

            // Wrap Top and Bottom Enemy rising to Bottom
            if (Y < -outsideBubbleLimit)
            {
                Y = WrapBottom;
            }
            else if (Y > WrapBottom)
            {
                Y = -outsideBubbleLimit;
            }

            // Enemy Bouncing off the Ceiling
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                // A ceiling push with a -20 threshold. It comes on top of Update's -2 push in the
                // same frame, so a trapped enemy near the top can move 10 pixels in one frame.
                Y -= 5;
            }
            else if (Y < -20)
            {
                Y += 5;

            }

        }

        // Springy walking around function
        public int ScanAllTargets()
        {
            // A temporary fix to prevent bugs for when the player is death bubbled
            if(!Global.IsPlayerDeathBubbled) foreach (var item in GetEntities<Player>())
            {
                // Keeps the nearest player of the four player types that is not death-bubbled.
                // Ties go to the type checked later because of <=. With no player within
                // closestDistanceItem, the direction comes from GetRandomNumber.
                float dist;
                dist = Util.Distance(this, item);

                if (dist <= closestDistanceItem)
                {
                    closestDistanceItem = dist;
                    closestItem = item;

                }

            }
            if (!Global.IsPlayer2DeathBubbled) foreach (var item in GetEntities<Player2>())
            {
                float dist;
                dist = Util.Distance(this, item);

                if (dist <= closestDistanceItem)
                {
                    closestDistanceItem = dist;
                    closestItem = item;

                }

            }
            if (!Global.IsPlayer3DeathBubbled) foreach (var item in GetEntities<Player3>())
            {
                float dist;
                dist = Util.Distance(this, item);

                if (dist <= closestDistanceItem)
                {
                    closestDistanceItem = dist;
                    closestItem = item;

                }

            }
            if (!Global.IsPlayer4DeathBubbled) foreach (var item in GetEntities<Player4>())
            {
                float dist;
                dist = Util.Distance(this, item);

                if (dist <= closestDistanceItem)
                {
                    closestDistanceItem = dist;
                    closestItem = item;

                }

            }


            // closestItem keeps this result until the next stand pause resets it.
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
        /// Turns the nearest player's position into a direction code (2 right, 3 left, 6 fall) and
        /// sets the facing flags and animation. Without a target it falls back to GetRandomNumber.
        /// </summary>
        public int GetDirection()
        {
            if (closestItem != null)
            {
                Point p = new Point((int)closestItem.X, (int)closestItem.Y);
                Point target = new Point((int)X, (int)Y);
                // atan2 of enemy minus player, so the angle points from the player to the enemy.
                // Screen Y grows downward, so 0 degrees means the player is directly left and 180
                // degrees directly right.
                angleInRadians = Math.Atan2(target.Y - p.Y, target.X - p.X);

                var angle = MathHelper.ToDegrees((float)angleInRadians);

                var distanceX = closestItem.X - X;

                var distanceY = Math.Abs(closestItem.Y - Y);


                // Negative results are moved into 0 to 360; for example, -125.5 becomes 234.5.
                if (angle < 0)
                {
                    angle += 360;
                    angleInRadians = MathHelper.ToRadians(angle);
                }

                // Within 16 pixels vertically the enemy heads toward the player. Angles above 270,
                // or from 0 to 90, give a left walk, and angles above 90 up to 270 give a right
                // walk.
                if (distanceY <= 16)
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
                    else if (angle > 270 && angle <= 360)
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
                    else if (angle >= 0 && angle <= 90)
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
                    else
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

                        return 2;
                    }

                }
                else
                {
                    // Player more than 16 pixels below. Angles up to 270 mean the player is to the
                    // right, so the enemy goes right; otherwise it goes left. Example: enemy at
                    // (100,50) and player at (150,120) give atan2(-70,-50) = -125.5, normalised to
                    // 234.5, so code 2.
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

                            return 2;
                        }
                        else if (angle > 270 && angle <= 355)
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

                            return 3;
                        }

                    }
                    else if (angle > 5 && angle < 175)
                    {
                        // Player more than 16 pixels above. The enemy faces the player, and if it
                        // is standing, the call is counted in _numUps.
                        if (distanceX >= 0)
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

                            // Every third grounded call resets the count and re-aims the facing
                            // flags. The other calls return a code but leave the flags alone, so
                            // the hops in Update keep following the earlier facing.
                            if (_numUps > 2)
                            {
                                _numUps = 0;

                                if (distanceX > 0)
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
                                if (distanceX >= 0)
                                {
                                    return 2;
                                }
                                else
                                {
                                    return 3;
                                }
                            }
                        }


                        // In the air with the player above, code 6 drops the enemy in place and
                        // ends the walk when it lands.
                        return 6;
                    }


                }


                // Remaining angles, within 5 degrees of 0, 180 or 360 with a vertical gap over 16,
                // fall through to a left walk.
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
            else
            {
                return GetRandomNumber();
            }
        }

        public void ChangeAnimTo(string desiredAnimation)
        {
            // Restarts only when the name differs, so the many per-frame calls keep an animation
            // running instead of resetting it.
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);

            }
        }

        /// <summary>
        /// Random fallback. A roll of 1 gives a short 5-frame walk through the default case; 2 and
        /// 3 set the facing with the calm right or left animation. The roll is returned as the walk
        /// code.
        /// </summary>
        public int GetRandomNumber()
        {

            var rand = Rand.Int(1, 4);

            if (rand == 1)
            {
                walkTimer = 5;
            }
            if (rand == 2)
            {
                _amIMovingRight = true;
                _amIMovingLeft = false;

                ChangeAnimTo("right");

            }
            if (rand == 3)
            {
                _amIMovingLeft = true;
                _amIMovingRight = false;

                ChangeAnimTo("left");

            }

            return rand;
        }

        public bool AmICollidingWithWalls(Collider c)
        {

            // Overlap test of the given collider against solids at the current position, truncated
            // to whole pixels.
            var col = c.Collide((int)X, (int)Y, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingRight(int speed, Collider c)
        {

            // Probes speed pixels to the right; Update passes 2.
            var col = c.Collide((int)X + speed, (int)Y, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {

            // Probes speed pixels to the left; Update passes 2.
            var col = c.Collide((int)X - speed, (int)Y, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingUp(int speed, Collider c)
        {

            // Probes speed pixels upward.
            var col = c.Collide((int)X, (int)Y - speed, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingDown(int speed, Collider c)
        {

            // Probes speed pixels downward; with 1 it is the on-ground test used throughout the
            // hop logic.
            var col = c.Collide((int)X, (int)Y + speed, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public bool AmINearARightHole(int speed, Collider c)
        {
            // True when a solid is found speed pixels to the right and 4 pixels down, that is,
            // when there is floor ahead on that side.
            var col = c.Collide((int)X + speed, (int)Y + 4, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public bool AmINearALeftHole(int speed, Collider c)
        {
            // True when a solid is found speed pixels to the left and 4 pixels down.
            var col = c.Collide((int)X - speed, (int)Y + 4, SolidTag);
            if (col != null)
            {
                return true;
            }
            return false;
        }

        public double GetAngle(float angle)
        {
            // Converts degrees to radians and also stores the opposite direction, angle + 180, in
            // reverseAngleInRadians.
            var radians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

            return radians;
        }

        public bool AmICollidingWithAirUp(Collider c)
        {

            // The air-current tests use the float position without truncation.
            var col = c.Collide(X, Y, AirUpTag);

            if (col != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {

            var col = c.Collide(X, Y, AirRightTag);

            if (col != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {

            var col = c.Collide(X, Y, AirLeftTag);

            if (col != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {

            var col = c.Collide(X, Y, AirDownTag);

            if (col != null)
            {
                return true;
            }

            return false;
        }

        public void SelfPop()
        {
            // Releases the enemy, angry, and reloads the three stage counters to 100 with all
            // stage flags cleared, so the next trapping runs the full colour, red, dying and pop
            // sequence. GetDirection runs first, so the facing comes from closestItem, or a random
            // roll if it is null.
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
        /// Guards Destroy, so a second call spawns no second Fruit and does not remove the entity
        /// twice.
        /// </summary>
        bool _areYouDeadYet;
        /// <summary>
        /// With disappear set, the entity is removed without a drop. Otherwise a Fruit is spawned
        /// at the current position before removal.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            if (_areYouDeadYet == false)
            {
                _areYouDeadYet = true;

                if (disappear == true)
                {
                    RemoveSelf();
                }
                else
                {
                    // The first popped-by-player flag, checked one to four, gives the Fruit that
                    // player's number. Its item comes from the flashing heart, lightning bolt or
                    // fire flag, in that order.
                    if (isPlayerOnePopped == true)
                    {

                        if (IsFlashingHeart == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 1, "pinkCrown", true));
                        }
                        else if (IsLightningBolt == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 1, "purpleOre", true));
                        }
                        else if (IsFire == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 1, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 1, "", true));
                        }

                    }
                    else if (isPlayerTwoPopped == true)
                    {
                        if (IsFlashingHeart == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 2, "pinkCrown", true));
                        }
                        else if (IsLightningBolt == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 2, "purpleOre", true));
                        }
                        else if (IsFire == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 2, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 2, "", true));
                        }

                    }
                    else if (isPlayerThreePopped == true)
                    {
                        if (IsFlashingHeart == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 3, "pinkCrown", true));
                        }
                        else if (IsLightningBolt == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 3, "purpleOre", true));
                        }
                        else if (IsFire == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 3, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 3, "", true));
                        }
                    }
                    else if (isPlayerFourPopped == true)
                    {
                        if (IsFlashingHeart == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 4, "pinkCrown", true));
                        }
                        else if (IsLightningBolt == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 4, "purpleOre", true));
                        }
                        else if (IsFire == true)
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 4, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 4, "", true));
                        }
                    }
                    else
                    {
                        // With no popped-by-player flag, the Fruit gets player number 0 and an
                        // item from the first power flag set. Each flag has one item while still
                        // trapped and another when free; the bomb drop is the only one built with
                        // false as its last argument.
                        if (IsBomb == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "cherryPopsicle", false));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "pinkGem", false));
                            }
                        }
                        else if (IsLightning == true)
                        {

                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "greenSlice", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "greenGem", true));
                            }
                        }
                        else if (IsApple == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "redMedallion", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "greenRupee", true));
                            }
                        }
                        else if (IsStar == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "pinkMedallion", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "redGem", true));
                            }
                        }
                        else if (IsFillWater == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "bluePopsicle", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "blueGem", true));
                            }
                        }
                        else if (IsFireball == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "redIceCream", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "redGem", true));
                            }
                        }
                        else if (IsBook == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "hamburger", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "pinkRupee", true));
                            }
                        }
                        else if (IsBouncy == true)
                        {
                            if (IsTrapped == true)
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "blueSlice", true));
                            }
                            else
                            {
                                Scene.Add(new Fruit(X, Y, "springy", 0, "bouncyBlueGem", true));
                            }
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "springy", 0, "", true));
                        }

                    }
                    // Runs after every drop branch, so the enemy leaves the scene on the same call
                    // that spawns its Fruit.
                    RemoveSelf();
                }
            }

        }



        /// <summary>
        /// Adds nothing to the base Entity rendering.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
