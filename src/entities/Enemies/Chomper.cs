/*
 * Runs one enemy through three modes, chosen each frame by Update from IsTrapped and
 * _amIInPosition. First it drops through solids to its spawn height. Once there it repeats walk
 * phases, each with a direction code (1 to 6) picked by ScanAllTargets and GetDirection. After a
 * hit from one of four kinds of fired bubble it floats as a bubble, and RunBubbleMovementCode
 * counts that bubble down until it self-pops (coming back angry) or a player pops it and it is
 * destroyed. Two movement components share the entity: a PlatformingMovement for walking and
 * falling, and a BasicMovement that moves the bubble. Destroy runs once and leaves a Fruit picked
 * from the popped and item flags.
 */
namespace BubbleGame.entities.Enemies
{
    using System;
    using System.Linq;
    using Otter;
    using BubbleGame.entities.bubbles;
    using BubbleGame.entities.fruit;
    using BubbleGame.scenes;

    class Chomper : Entity
    {
        #region Beginning Of File
        /// <summary>
        /// Named animations on a sheet of 16x16 frames; ChangeAnimTo switches between them without
        /// restarting one that is already playing.
        /// </summary>
        Spritemap<String> _spriteMap;

        /// <summary>
        /// Platforming component for falling, walking and jumping; many branches add or remove
        /// SOLID from its solid collisions, so each branch re-establishes the state it needs.
        /// </summary>
        private PlatformingMovement movement;


        /// <summary>
        /// Raised when a stand phase ends; the next free frame then picks a new walk length, jump
        /// strength and direction code, and clears the flag.
        /// </summary>
        private bool isTimeToMove = false;
        /// <summary>
        /// Stand phase flag; standTimer is set to 1 and decremented in the same frame, so a new
        /// walk is requested in the very frame the old one ends.
        /// </summary>
        private bool stand = false;
        private float destinX;
        /// <summary>
        /// Height the enemy falls to on spawn before normal behaviour starts; compared with Y every
        /// frame until reached.
        /// </summary>
        private float destinY;

        /// <summary>
        /// Direction code from ScanAllTargets for the current walk phase; selects the switch case
        /// in Update.
        /// </summary>
        private int rand = 0;
        /// <summary>
        /// Frames left in the current walk phase; decremented once per frame, and once more per
        /// frame while case 1 is rising.
        /// </summary>
        private int walkTimer = 0;
        private int standTimer = 0;
        /// <summary>
        /// Frames left in one rising burst of case 1; refilled whenever it reaches zero, so rising
        /// lasts as long as the walk phase.
        /// </summary>
        private int movingUpTimer = 0;

        /// <summary>
        /// False until Y first reaches destinY; while false the free walking logic is skipped.
        /// </summary>
        private bool _amIInPosition = false;
        /// <summary>
        /// Horizontal heading; GetDirection, GetRandomNumber and the wall turn checks set exactly
        /// one of these two at a time, and they decide the sign passed to ForceStateX.
        /// </summary>
        private bool _amIMovingLeft = false;
        private bool _amIMovingRight = false;

        /// <summary>
        /// Jump button owned by this entity and handed to the platforming movement; jumps happen by
        /// pressing it for one frame through a coroutine.
        /// </summary>
        private Button button;

        /// <summary>
        /// Axis strength for forced walking, set to 1 at each walk start; it also sizes the probes,
        /// as forcedSpeed + 1 = 2 px for walls and forcedSpeed + 8 = 9 px for the gap check.
        /// </summary>
        private float forcedSpeed = 0;
        /// <summary>
        /// Search radius for ScanAllTargets; set to 2650 when a stand ends and shrunk to each
        /// closer player found, so only players within that range are targeted.
        /// </summary>
        private float closestDistanceItem;
        private Entity closestItem;
        /// <summary>
        /// Angle from the target to this enemy, written by GetDirection and normalised to 0-360
        /// degrees.
        /// </summary>
        private double angleInRadians = 45;
        private enum Move { nothing, up, right, left, downLeft, downRight, falling };

        /// <summary>
        /// Set by a bubble hit in Update and cleared by SelfPop; while true Update runs only the
        /// bubble logic.
        /// </summary>
        public bool IsTrapped = false;
        /// <summary>
        /// Colour of the bubble that caught the enemy; each hit sets one and clears the other
        /// three, and RunBubbleMovementCode uses it to pick the trapped animation.
        /// </summary>
        public bool IsGreenTrapped = false;
        public bool IsCyanTrapped = false;
        public bool IsPurpleTrapped = false;
        public bool IsOrangeTrapped = false;
        /// <summary>
        /// Set by SelfPop; it halves SpeedScale, shortens walks, lowers jumps, switches to the
        /// angry animations and overrides the trapped colour.
        /// </summary>
        public bool IsAngry = false;
        /// <summary>
        /// Bubble countdowns in frames: bubbleLife runs first, then bubbleRed, then bubbleDying;
        /// the matching bool marks which stage is active.
        /// </summary>
        private int bubbleLife = 0;
        private int bubbleRed = 0;
        private bool isBubbleRed = false;
        private bool isBubbleAlmostDead = false;
        private int bubbleDying = 0;
        private bool isBubbleDead = false;
        /// <summary>
        /// Allows the bubbleLife stage to hand over to the red stage only once per trapping;
        /// SelfPop sets it again.
        /// </summary>
        private bool bubble = false;
        /// <summary>
        /// one, two and three each allow their stage's animation change on a single frame only.
        /// </summary>
        private bool one = false;
        private bool two = false;
        private bool three = false;

        /// <summary>
        /// Whether the bubble overlaps other bubbles; once true it is rechecked every frame until
        /// clear, and while true the bubble is pushed away.
        /// </summary>
        private bool _amICollidingWithBubbles = false;
        /// <summary>
        /// Movement used only while trapped; it stays frozen in every other mode and is frozen
        /// again when the bubble pops or dies.
        /// </summary>
        private BasicMovement Movement;
        /// <summary>
        /// Axis value for air-current drift and the base of the overlap push, which is 2.5 * 7 =
        /// 17.5 px per frame.
        /// </summary>
        private float _forcedBubbleSpeed = 2.5f;
        /// <summary>
        /// Direction, in radians, of the overlap push; re-rolled at random by GetAngle while
        /// overlaps continue.
        /// </summary>
        private double bubbleAngleInRadians = 0;
        private double reverseAngleInRadians;
        /// <summary>
        /// Frames until a new push angle may be rolled, 200 at first and then 100 to 200.
        /// </summary>
        private int firstTimer = 0;
        /// <summary>
        /// Frames until the next overlap check of a bubble that is currently clear, 500 at first
        /// and then 1000 to 2000.
        /// </summary>
        private int bubbleTimer = 0;
        /// <summary>
        /// Set when a player pops the bubble; any of them switches to the death animation, and
        /// Destroy passes that player's number to the Fruit.
        /// </summary>
        public bool isPlayerOnePopped = false;
        public bool isPlayerTwoPopped = false;
        public bool isPlayerThreePopped = false;
        public bool isPlayerFourPopped = false;
        /// <summary>
        /// Item flags. IsClock and IsFlashingHeart hold the walker still; the rest, with
        /// IsFlashingHeart, only pick the Fruit variant in Destroy.
        /// </summary>
        public bool IsClock = false;
        public bool IsFlashingHeart = false;
        public bool IsBomb = false;
        public bool IsFire = false;
        public bool IsBook = false;
        public bool IsApple = false;
        public bool IsStar = false;
        public bool IsBouncy = false;
        public bool IsLightning = false;
        public bool IsLightningBolt = false;
        public bool IsFireball = false;
        public bool IsPlayerLaser = false;
        public bool IsFillWater = false;
        /// <summary>
        /// Passed through to Shared.CheckIfImNextToAnother when the popped enemy dies.
        /// </summary>
        public bool isLeft = false;
        /// <summary>
        /// Second 16x16 box of type BUBBLEDENEMY; collidable only while trapped, and switched off
        /// again on the next free frame.
        /// </summary>
        private Collider bubbledEnemy;

        /// <summary>
        /// Jump state. A press sets _jumpingTimer to 10. When it runs out, _limitMovement blocks
        /// forced walking and new jumps until the enemy stands on something of type 9 again.
        /// </summary>
        private readonly int _jumpingTimerMax = 10;
        private int _jumpingTimer = 0;
        private bool _limitMovement = false;
        /// <summary>
        /// Counts grounded frames where GetDirection chose to go up; on the third it resets and a
        /// horizontal code toward the target is returned instead.
        /// </summary>
        private int _numUps = 0;
        private bool _jumping = false;

        /// <summary>
        /// Size and offset of the normal ENEMY box, 14x14 at 1,1 inside the 16x16 sprite; restored
        /// at each walk start after the trapped shrink to 10x12.
        /// </summary>
        private readonly int _cW;
        private readonly int _cH;
        private readonly int _cOffsetX;
        private readonly int _cOffsetY;
        public string ID;

        /// <summary>
        /// Guards Destroy so that only the first call spawns a fruit and removes the entity.
        /// </summary>
        private bool _areYouDeadYet = false;

        /// <summary>
        /// Builds the animations, colliders and both movement components, starts the entity at
        /// startX, startY and stores the destination and id; the new enemy begins in descent mode
        /// facing right.
        /// </summary>
        public Chomper(float startX, float startY, float destinationX, float destinationY, string id) : base()
        {
            _spriteMap = new Spritemap<String>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);

            // Each entry lists sheet frames and a playback rate; all loop except pop and death,
            // which play once, so pop reaching frame index 1 is a one-time trigger.
            _spriteMap.Add("right", new int[] { 0, 1 }, 15, true);
            _spriteMap.Add("left", new int[] { 2, 3 }, 15, true);
            _spriteMap.Add("angryRight", new int[] { 4, 5 }, 10, true);
            _spriteMap.Add("angryLeft", new int[] { 6, 7 }, 10, true);

            _spriteMap.Add("greenTrapped", new int[] { 8 }, 5, true);
            _spriteMap.Add("cyanTrapped", new int[] { 9 }, 5, true);
            _spriteMap.Add("purpleTrapped", new int[] { 10 }, 5, true);
            _spriteMap.Add("orangeTrapped", new int[] { 11 }, 5, true);
            _spriteMap.Add("angryTrapped", new int[] { 12 }, 5, true);

            _spriteMap.Add("red", new int[] { 12, 13 }, 5, true);
            _spriteMap.Add("dying", new int[] { 13, 14 }, 10, true);
            _spriteMap.Add("pop", new int[] { 14, 15 }, 15, false);
            _spriteMap.Add("death", new int[] { 16, 17, 18, 19 }, 10, false);
            _spriteMap.Add("blueRight", new int[] { 0 }, 5, true);
            _spriteMap.Add("blueLeft", new int[] { 2 }, 5, true);

            AddGraphic(_spriteMap);
            // Created before the movement so it can be assigned as JumpButton and registered as a
            // component.
            button = new Button();

            _cW = 14;
            _cH = 14;
            _cOffsetX = 1;
            _cOffsetY = 1;

            // The ENEMY box is added first and then offset by 1,1; the code treats base.Collider
            // as this box for movement, probes and bubble hits.
            AddCollider(new BoxCollider(_cW, _cH, (int)Global.Type.ENEMY));
            this.Collider.X = _cOffsetX;
            this.Collider.Y = _cOffsetY;

            // Added after the ENEMY box and switched off straight away, so it only takes part in
            // collisions while trapped.
            bubbledEnemy = new BoxCollider(16, 16, (int)Global.Type.BUBBLEDENEMY);
            AddCollider(bubbledEnemy);
            bubbledEnemy.Collidable = false;

            // Platforming movement reads its own Axis and this entity's jump button and collides
            // through the ENEMY box.
            movement = new PlatformingMovement(100, 200, 10);
            movement.Axis = new Axis();
            movement.JumpButton = button;
            movement.Collider = base.Collider;

            //Adding a movement
            Movement = new BasicMovement(100, 100, 10);
            Movement.Axis = new Axis();
            Movement.Freeze = true;

            // Registers the button, both axes and both movements as components of this entity.
            AddComponents(button, movement.Axis, Movement.Axis, Movement, movement);

            // First trapping lasts 1500 frames floating, 1125 red and 1000 dying, 3625 frames in
            // all before it pops; SelfPop lowers each stage to 100.
            bubbleLife = 1500;
            bubbleRed = 1125;
            bubbleDying = 1000;
            bubble = true;
            // First push angle may be re-rolled after 200 frames, and the first overlap check
            // happens after 500.
            firstTimer = 200;
            bubbleTimer = 500;

            X = startX;
            Y = startY;
            destinX = destinationX;
            destinY = destinationY;
            ID = id;

            // Only the animation faces right here; both heading flags stay false until the first
            // direction code sets one.
            ChangeAnimTo("right");
        }


        public override void Update()
        {
            // Mode choice order: trapped first, then the descent until destinY, then free
            // behaviour; wrap and bubble-hit checks run after whichever mode ran.
            base.Update(); // Always call base.Update() first!

            // Angry enemies run at half speed scale, 50 against 100.
            if (IsAngry)
                ((Movement)movement).SpeedScale = 50;
            else
                ((Movement)movement).SpeedScale = 100;

            // Trapped: the platforming movement is zeroed with no gravity or SOLID collision so
            // only the BasicMovement drives the bubble through walls.
            if (IsTrapped)
            {
                bubbledEnemy.Collidable = true;

                // Width 10 is the trapped size, so the box is shrunk only once per trapping; the
                // walk start checks width 14 to undo it.
                if (Collider.Width != 10)
                {
                    Collider.X = 3;
                    Collider.Y = 2;
                    Collider.Width = 10;
                    Collider.Height = 12;
                }

                movement.Speed.X = 0;
                movement.Speed.Y = 0;

                Movement.Freeze = false;
                if (((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                }
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;
                RunBubbleMovementCode();
            }
            else if (!_amIInPosition)
            {
                if (Y < destinY)
                {
                    if (((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                    }
                    movement.Speed.X = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;
                    movement.Speed.Y = 100;
                }
                // Checked in the same frame as the fall step, so reaching the height switches to
                // free behaviour on the next frame.
                if (Y >= destinY)
                {
                    _amIInPosition = true;
                    if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                    }
                }
            }
            else if (!IsTrapped)
            {
                // Free: the bubbled box is disabled each frame, which also undoes the trapped
                // state left by SelfPop.
                bubbledEnemy.Collidable = false;
                // Clock or heart holds the enemy: speeds, accelerations and walkTimer go to zero.
                // Only the heart keeps gravity and SOLID, so it settles onto something, while the
                // clock version hangs in place.
                if (IsClock || IsFlashingHeart)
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
                        if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                        }
                        movement.Gravity = 10;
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
                    // New walk: angry walks last 50 to 75 frames with jump strength 125, others
                    // 100 to 150 frames with 200. The scan runs after walkTimer is set, so
                    // GetRandomNumber's walkTimer = 5 for code 1 overrides it.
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
                        // Width 14 is the normal size, so a box shrunk while trapped gets its
                        // normal size and offset back here.
                        if (this.Collider.Width != 14)
                        {
                            this.Collider.X = _cOffsetX;
                            this.Collider.Y = _cOffsetY;
                            this.Collider.Width = _cW;
                            this.Collider.Height = _cH;
                        }
                    }
                    // Walk phase: BasicMovement is frozen again and the stored code selects the
                    // behaviour for each remaining frame.
                    if (walkTimer > 0)
                    {
                        walkTimer--;
                        movement.ExtraSpeed = new Speed(300);
                        Movement.Freeze = true;
                        switch (rand)
                        {
                            // Code 1 rises through solids at -50 with no gravity. Because
                            // walkTimer drops twice per frame here, a 120-frame walk rises for 60
                            // frames, and GetRandomNumber's 5 gives 3 frames (5, 3, 1, then below
                            // zero).
                            case 1:
                                if (((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Air] = 0;
                                movement.Acceleration[AccelType.Ground] = 0;
                                movement.Gravity = 0;
                                movement.Speed.X = 0;
                                if (movingUpTimer <= 0)
                                {
                                    if (IsAngry)
                                        movingUpTimer = 10;
                                    else
                                        movingUpTimer = 20;
                                }
                                if (movingUpTimer > 0)
                                {
                                    movement.Speed.Y = -50;
                                    movingUpTimer--;
                                    walkTimer--;
                                }
                                break;
                            // Code 2 walks with gravity. SOLID is dropped again while already
                            // overlapping type 9 so an embedded enemy is not pinned. A type 9 hit
                            // 2 px ahead while grounded reverses heading; when both sides are
                            // blocked the second check can undo the first within the frame.
                            case 2:
                                if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                                }
                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Gravity = 10;
                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry)
                                        ChangeAnimTo("angryLeft");
                                    else
                                        ChangeAnimTo("left");
                                }
                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingRight = true;
                                    _amIMovingLeft = false;
                                    if (IsAngry)
                                        ChangeAnimTo("angryRight");
                                    else
                                        ChangeAnimTo("right");

                                }
                                // Only while grounded and not limited does the axis drive. A 9 px
                                // probe 4 px below that finds no type 9 presses jump for one frame
                                // and starts the 10-frame jump timer; the other heading's else
                                // branch stops air acceleration and, when not jumping, horizontal
                                // speed.
                                if (_amIMovingRight && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(forcedSpeed);
                                    if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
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
                                        movement.Speed.X = 0;
                                }
                                if (_amIMovingLeft && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(-forcedSpeed);
                                    if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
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
                                        movement.Speed.X = 0;
                                }
                                break;
                            // Code 3 matches code 2, with the left wall check done before the
                            // right one.
                            case 3:
                                if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                                }
                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Gravity = 10;
                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingLeft = false;
                                    _amIMovingRight = true;
                                    if (IsAngry)
                                        ChangeAnimTo("angryRight");
                                    else
                                        ChangeAnimTo("right");

                                }
                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry)
                                        ChangeAnimTo("angryLeft");
                                    else
                                        ChangeAnimTo("left");

                                }
                                if (_amIMovingRight && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(forcedSpeed);
                                    if (!AmINearARightHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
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
                                        movement.Speed.X = 0;
                                }
                                if (_amIMovingLeft && AmICollidingDown(1, base.Collider) && !_limitMovement)
                                {
                                    movement.Axis.ForceStateX(-forcedSpeed);
                                    if (!AmINearALeftHole((int)Math.Abs(forcedSpeed + 8), base.Collider))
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
                                        movement.Speed.X = 0;
                                }
                                break;
                            // Code 4 walks like code 3 but never presses jump and never zeroes
                            // Speed.X.
                            case 4:
                                if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                                }
                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Gravity = 10;
                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingLeft = false;
                                    _amIMovingRight = true;
                                    if (IsAngry)
                                        ChangeAnimTo("angryRight");
                                    else
                                        ChangeAnimTo("right");

                                }
                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry)
                                        ChangeAnimTo("angryLeft");
                                    else
                                        ChangeAnimTo("left");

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
                            // Code 5 walks like code 2 but never presses jump and never zeroes
                            // Speed.X.
                            case 5:
                                if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                                }
                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Ground] = 65;
                                movement.Acceleration[AccelType.Air] = 50;
                                movement.Gravity = 10;
                                if (AmICollidingRight((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingRight)
                                {
                                    _amIMovingRight = false;
                                    _amIMovingLeft = true;
                                    if (IsAngry)
                                        ChangeAnimTo("angryLeft");
                                    else
                                        ChangeAnimTo("left");

                                }
                                if (AmICollidingLeft((int)Math.Abs(forcedSpeed + 1), base.Collider) && AmICollidingDown(1, base.Collider) && _amIMovingLeft)
                                {
                                    _amIMovingRight = true;
                                    _amIMovingLeft = false;
                                    if (IsAngry)
                                        ChangeAnimTo("angryRight");
                                    else
                                        ChangeAnimTo("right");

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
                            // Code 6 stands still with gravity on until the walk phase ends.
                            case 6:
                                if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).AddCollision((int)Global.Type.SOLID);
                                }
                                if (AmICollidingWithWalls(base.Collider))
                                {
                                    ((Movement)movement).RemoveCollision((int)Global.Type.SOLID);
                                }
                                movement.Acceleration[AccelType.Air] = 0;
                                movement.Speed.X = 0;
                                movement.Gravity = 10;
                                movement.Acceleration[AccelType.Ground] = 0;
                                break;
                            // Any other code only restores SOLID and gravity, and stops horizontal
                            // motion while jumps are limited.
                            default:
                                if (!((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                                {
                                    ((Movement)movement).AddCollision((int)Global.Type.SOLID);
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
                    
                    // When walkTimer runs out the forced axis is released; the stand below ends in
                    // the same frame, so a new walk starts on the next frame.
                    if (!stand)
                    {
                        if (walkTimer <= 0)
                        {
                            stand = true;
                            movement.Axis.ReleaseState();
                            standTimer = 1;
                        }
                    }
                    if (stand)
                    {
                        if (standTimer > 0)
                        {
                            standTimer--;
                        }
                        if (standTimer <= 0)
                        {
                            stand = false;
                            // Clearing the target and setting the radius to 2650 is required
                            // before ScanAllTargets, which only narrows both and falls back to a
                            // random code when no target was set.
                            closestItem = null;
                            closestDistanceItem = 2650;
                            isTimeToMove = true;
                        }
                    }
                    // Caps downward speed at 100 whenever SumSpeedY reaches it.
                    if (movement.SumSpeedY >= 100)
                    {
                        movement.Speed.Y = 100;
                    }
                    // The jump timer counts down only while not limited; at zero the jump ends and
                    // limiting starts, and limiting ends once a type 9 hit is found 1 px below.
                    if (!_limitMovement)
                    {
                        if (_jumpingTimer > 0 && _jumping)
                        {
                            _jumpingTimer--;
                        }
                    }
                    if (!_limitMovement)
                    {
                        if (_jumpingTimer <= 0 && _jumping)
                        {
                            _jumping = false;
                            _limitMovement = true;
                        }
                    }
                    if (_limitMovement)
                    {
                        // Supposed to make it possible for them to jump again
                        if (AmICollidingDown(1, base.Collider))
                        {
                            _limitMovement = false;
                        }
                    }
                }
            }
            // Wraps past a 24 px margin: X below -24 jumps to 711 and above 711 to -24; Y at or
            // below -24 goes to 471 and above 471 to -23.
            int offScreen = 24;
            // Screen wrap
            if (X < -offScreen)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -offScreen;
            }

            if (Y <= -offScreen)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -offScreen + 1;
            }
            // A trapped bubble above Y = -2 moves 5 px per frame, up or down depending on
            // Global.IsAirAtTopGoingUp.
            if (IsTrapped)
            {
                if (Y < -2 && Global.IsAirAtTopGoingUp)
                {
                    Y -= 5;
                }
                else if (Y < -2)
                {
                    Y += 5;
                }
            }
            // The code below detects bubbles
            if (!IsTrapped)
            {
                Collider playerOneBubbles = Collider.Collide(
                    (int)X,
                    (int)Y,
                    13);

                // If we are colliding with a vertically fired bubble
                if (playerOneBubbles != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = true;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    ((FiredBubble)playerOneBubbles.Entity).Destroy();
                }

                Collider playerTwoBubbles = Collider.Collide(
                    (int)X,
                    (int)Y,
                    14);

                // If we are colliding with a vertically fired bubble
                if (playerTwoBubbles != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = true;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    ((FiredBubble2)playerTwoBubbles.Entity).Destroy();
                }
                Collider playerThreeBubbles = Collider.Collide(
                    (int)X,
                    (int)Y,
                    16);

                // If we are colliding with a vertically fired bubble
                if (playerThreeBubbles != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = true;
                    IsOrangeTrapped = false;
                    ((FiredBubble3)playerThreeBubbles.Entity).Destroy();
                }
                Collider playerFourBubbles = Collider.Collide(
                    (int)X,
                    (int)Y,
                    15);

                // If we are colliding with a vertically fired bubble
                if (playerFourBubbles != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = false;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = true;
                    ((FiredBubble4)playerFourBubbles.Entity).Destroy();
                }
            }
        }

        /// <summary>
        /// Per-frame bubble logic: overlap push, air drift, the three-stage countdown, pop or
        /// death, timer upkeep and screen wrap. Update calls it only while IsTrapped.
        /// </summary>
        void RunBubbleMovementCode()
        {
            // A clear bubble checks for overlaps only when bubbleTimer runs out, then waits 1000
            // to 2000 frames before the next check.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(
                    base.Collider,
                    X,
                    Y);
            }
            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(base.Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Subtracting cos and sin moves the bubble against bubbleAngleInRadians; with the
                // starting angle 0 it moves 17.5 px left and 0 px up per frame.
                float pushDistance = _forcedBubbleSpeed * 7;
                X -= pushDistance * (float)Math.Cos(bubbleAngleInRadians);
                Y -= pushDistance * (float)Math.Sin(bubbleAngleInRadians);
            }
            // Air checks run in the order left, right, up, down, and only the first one found
            // forces the axis, at 2.5 in that direction.
            if (Shared.AmICollidingWithAirLeft(
                base.Collider,
                X,
                Y))
            {
                Movement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }
            else if (Shared.AmICollidingWithAirRight(
                base.Collider,
                X,
                Y))
            {
                Movement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }
            else if (Shared.AmICollidingWithAirUp(
                base.Collider,
                X,
                Y))
            {
                Movement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }
            else if (Shared.AmICollidingWithAirDown(
                base.Collider,
                X,
                Y))
            {
                Movement.Axis.ForceState(0, _forcedBubbleSpeed);
            }


            // While bubbleLife lasts the colour animation is chosen each frame, and the angry one
            // takes priority over every colour.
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
            // Stages hand over in order: bubbleLife hitting 0 starts red, bubbleRed hitting 0
            // starts dying, bubbleDying hitting 0 marks dead. Each stage counts only while its
            // flag is set.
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
            // Red and dying are applied only on the frame their stage starts.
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
            else if (isBubbleDead && three
                || isPlayerOnePopped
                || isPlayerTwoPopped
                || isPlayerThreePopped
                || isPlayerFourPopped)
            {
                Movement.Freeze = true;
                if (isPlayerOnePopped
                || isPlayerTwoPopped
                || isPlayerThreePopped
                || isPlayerFourPopped)
                {
                    ChangeAnimTo("death");
                }
                else
                {
                    three = false;
                    ChangeAnimTo("pop");
                }
            }
            // Pop is non-looping, so reaching its second frame self-pops the enemy exactly once.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                SelfPop();
            }
            // Death runs the neighbour check with the popped flags and then Destroy, which leaves
            // the popping player's fruit.
            if (_spriteMap.CurrentAnim == "death")
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped,
                    isPlayerTwoPopped,
                    isPlayerThreePopped,
                    isPlayerFourPopped,
                    base.Collider,
                    this,
                    isLeft,
                    Scene);
                Destroy();
            }
            if (firstTimer > 0)
            {
                firstTimer--;
            }
            // While overlapping, a fresh random push direction is rolled each time firstTimer runs
            // out.
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }
            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            // Screen wrap
            int offScreen = 24;
            // Same 24 px wrap as Update, except Y above 471 returns to -24 here.
            if (X < -offScreen)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -offScreen;
            }

            if (Y < -offScreen)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -offScreen;
            }
            // Near the top the bubble moves 5 px per frame, up or down by
            // Global.IsAirAtTopGoingUp; Update applies its own 5 px step at Y < -2 in the same
            // frame.
            if (Y < -20)
            {
                if (Global.IsAirAtTopGoingUp)
                {
                    Y -= 5;
                }
                else
                {
                    Y += 5;
                }
            }
        }
        /// <summary>
        /// Picks the nearest of the four player types, skipping any type whose global death-bubbled
        /// flag is set. With &lt;=, a later player at equal distance wins. Returns GetDirection for
        /// that target, or a random code when none is within closestDistanceItem.
        /// </summary>
        public int ScanAllTargets()
        {
            if (!Global.IsPlayerDeathBubbled)
                foreach (Player i in GetEntities<Player>())
                {
                    float dist = Util.Distance(this, i);
                    if (dist <= closestDistanceItem)
                    {
                        closestDistanceItem = dist;
                        closestItem = i;
                    }
                }
            if (!Global.IsPlayer2DeathBubbled)
                foreach (Player2 i2 in GetEntities<Player2>())
                {
                    float dist2 = Util.Distance(this, i2);
                    if (dist2 <= closestDistanceItem)
                    {
                        closestDistanceItem = dist2;
                        closestItem = i2;
                    }
                }
            if (!Global.IsPlayer3DeathBubbled)
                foreach (Player3 i3 in GetEntities<Player3>())
                {
                    float dist3 = Util.Distance(this, i3);
                    if (dist3 <= closestDistanceItem)
                    {
                        closestDistanceItem = dist3;
                        closestItem = i3;
                    }
                }
            if (!Global.IsPlayer4DeathBubbled)
                foreach (Player4 i4 in GetEntities<Player4>())
                {
                    float dist4 = Util.Distance(this, i4);
                    if (dist4 <= closestDistanceItem)
                    {
                        closestDistanceItem = dist4;
                        closestItem = i4;
                    }
                }
            if (closestItem != null)
                return GetDirection();

            return GetRandomNumber();
        }
        /// <summary>
        /// Turns the target's position into a direction code and sets heading and animation to
        /// match. The angle runs from the target to this enemy with screen Y growing downward, so a
        /// player to the left gives about 0 degrees, above about 90, to the right about 180, and
        /// below about 270.
        /// </summary>
        public int GetDirection()
        {
            if (closestItem != null)
            {
                Point p1 = new Point((int)closestItem.X, (int)closestItem.Y);
                Point p2 = new Point((int)X, (int)Y);

                angleInRadians = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);

                float angle = MathHelper.ToDegrees((float)angleInRadians);

                float xToTarget = closestItem.X - X;
                // Vertical distance is absolute, so the level case covers targets up to 16 px
                // above or below.
                float yToTarget = Math.Abs(closestItem.Y - Y);
                if (angle < 0)
                {
                    angle += 360;
                    angleInRadians = MathHelper.ToRadians(angle);
                }
                // Roughly level target: angles in 270-360 or 0-90 mean the player is to the left
                // and give 3, anything else gives 2. Example: player 40 px left gives 0 degrees,
                // so 3.
                if (yToTarget <= 16)
                {
                    if (angle >= 175 && angle <= 90)
                    {
                        _amIMovingRight = true;
                        _amIMovingLeft = false;
                        if (IsAngry)
                            ChangeAnimTo("angryRight");
                        else
                            ChangeAnimTo("right");
                        return 2;
                    }
                    if (angle > 270 && angle <= 360)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                            ChangeAnimTo("angryLeft");
                        else
                            ChangeAnimTo("left");
                        return 3;
                    }
                    if (angle >= 0 && angle <= 90)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                            ChangeAnimTo("angryLeft");
                        else
                            ChangeAnimTo("left");
                        return 3;
                    }
                    else
                    {
                        _amIMovingLeft = false;
                        _amIMovingRight = true;
                        if (IsAngry)
                            ChangeAnimTo("angryRight");
                        else
                            ChangeAnimTo("right");
                        return 2;
                    }
                }
                // Target lower by more than 16 px: 185 to 270 degrees means it is to the right and
                // gives 5, and above 270 up to 355 means left and gives 4.
                if (angle > 185 && angle <= 355)
                {
                    if (angle >= 185 && angle <= 270)
                    {
                        _amIMovingRight = true;
                        _amIMovingLeft = false;
                        if (IsAngry)
                            ChangeAnimTo("angryRight");
                        else
                            ChangeAnimTo("right");
                        return 5;
                    }
                    if (angle > 270 && angle <= 355)
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                            ChangeAnimTo("angryLeft");
                        else
                            ChangeAnimTo("left");
                        return 4;
                    }
                    else
                    {
                        _amIMovingLeft = true;
                        _amIMovingRight = false;
                        if (IsAngry)
                            ChangeAnimTo("angryLeft");
                        else
                            ChangeAnimTo("left");
                        return 3;
                    }
                }
                // Target higher: grounded tries give 1 twice, and the third gives 2 or 3 toward
                // the target's side. An airborne enemy gets 6. Example: the player is 50 px up and
                // 10 px right and the enemy is grounded, so the third try returns 2.
                if (angle > 5 && angle < 175)
                {
                    if (xToTarget > 0)
                    {
                        if (IsAngry)
                            ChangeAnimTo("angryRight");
                        else
                            ChangeAnimTo("right");
                    }
                    else
                    {
                        if (IsAngry)
                            ChangeAnimTo("angryLeft");
                        else
                            ChangeAnimTo("left");
                    }
                    if (AmICollidingDown(1, base.Collider))
                    {
                        _numUps++;
                        if (_numUps > 2)
                        {
                            _numUps = 0;
                            if (xToTarget > 0)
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
                    return 6;
                }
                else
                {
                    _amIMovingLeft = true;
                    _amIMovingRight = false;
                    if (IsAngry)
                        ChangeAnimTo("angryLeft");
                    else
                        ChangeAnimTo("left");
                    return 3;
                }
            }
            // With no target the direction is chosen at random.
            return GetRandomNumber();
        }

        /// <summary>
        /// Playing only when the name differs lets Update request the same looping animation every
        /// frame without restarting it.
        /// </summary>
        public void ChangeAnimTo(String desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }
        /// <summary>
        /// Random direction code from Rand.Int(1, 4). Code 1 sets a 5-frame walk, and 2 and 3 set
        /// heading and the non-angry animation.
        /// </summary>
        public int GetRandomNumber()
        {
            int rand = Rand.Int(1, 4);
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

        /// <summary>
        /// True when the ENEMY box already overlaps collider type 9 at the current position; the
        /// walk cases then drop SOLID.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            Collider colliderW = c.Collide(
                (int)X,
                (int)Y,
                9);
            if (colliderW != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Right and left probes shift the box sideways by the given distance; the walk cases pass
        /// 2 px for turning.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            Collider colliderR = c.Collide(
                (int)X + speed,
                (int)Y,
                9);
            if (colliderR != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            Collider colliderL = c.Collide(
                (int)X - speed,
                (int)Y,
                9);
            if (colliderL != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Up and down probes shift vertically; down with 1 px is the grounded test used
        /// throughout.
        /// </summary>
        public bool AmICollidingUp(int speed, Collider c)
        {
            Collider colliderB = c.Collide(
                (int)X,
                (int)Y - speed,
                9);
            if (colliderB != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingDown(int speed, Collider c)
        {
            Collider colliderB = c.Collide(
                (int)X,
                (int)Y + speed,
                9);
            if (colliderB != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hole probes shift the box sideways and 4 px down; a false result, meaning no type 9
        /// there, is what makes the walker jump.
        /// </summary>
        public bool AmINearARightHole(int speed, Collider c)
        {
            Collider colliderB = c.Collide(
                (int)X + speed,
                (int)Y + 4,
                9);
            if (colliderB != null)
            {
                return true;
            }
            return false;
        }

        public bool AmINearALeftHole(int speed, Collider c)
        {
            Collider colliderB = c.Collide(
                (int)X - speed,
                (int)Y + 4,
                9);
            if (colliderB != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Also stores the opposite direction, angle + 180 degrees, in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            // We get an angle and return it in radians
            double theAngle = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return theAngle;
        }

        /// <summary>
        /// Releases the enemy from its bubble as angry. GetDirection is called for its heading and
        /// animation side effects, using the target from the last scan. All countdowns are reset to
        /// 100 each, so the next trapping lasts 300 frames in total.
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
        /// Removes the entity once. With disappear it leaves nothing. Otherwise a popping player's
        /// flag takes precedence and gives a Fruit carrying that player's number. Then the first
        /// set item flag picks player 0 and a variant that depends on IsTrapped, and anything else
        /// gives the plain fruit.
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
                //Change it here because an angry enemy will not give points
                else if (isPlayerOnePopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 1, "blueCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 1, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 1, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 1, "", true));
                    }
                }
                else if (isPlayerTwoPopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 2, "blueCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 2, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 2, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 2, "", true));
                    }
                }
                else if (isPlayerThreePopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 3, "blueCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 3, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 3, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 3, "", true));
                    }
                }
                else if (isPlayerFourPopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 4, "blueCrown", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 4, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 4, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 4, "", true));
                    }
                }
                else if (IsBomb)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "cherryPopsicle", false));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "pinkGem", false));
                    }
                }
                else if (IsLightning)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "greenSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "greenGem", true));
                    }
                }
                else if (IsApple)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "redMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "greenRupee", true));
                    }
                }
                else if (IsStar)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "pinkMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "redGem", true));
                    }
                }
                else if (IsFillWater)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "bluePopsicle", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "blueGem", true));
                    }
                }
                else if (IsFireball)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "redIceCream", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "redGem", true));
                    }
                }
                else if (IsBook)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "hamburger", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "pinkRupee", true));
                    }
                }
                else if (IsBouncy)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "blueSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "chomper", 0, "bouncyBlueGem", true));
                    }
                }
                else
                {
                    Scene.Add(new Fruit(X, Y, "chomper", 0, "", true));
                }
                RemoveSelf();
            }
        }

        /// <summary>
        /// Draws only the graphics added to the entity, here the sprite map.
        /// </summary>
        public override void Render()
        {
            base.Render(); // Always call base.Render() first!

            // You can call Draw() and other rendering functions here.
        }
        #endregion
    }
}
