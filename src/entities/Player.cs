using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.effects;
using BubbleGame.particles;
using BubbleGame.scenes;
using BubbleGame.Utility;
using BubbleGame.ui;
using BubbleGame.ui.FruitScores;
using Otter;
using Color = Otter.Color;

namespace BubbleGame.entities
{
    /// <summary>
    /// Player-one entity. Its static fields (collision switch, readiness, power-ups, fire rate) are
    /// shared by every Player instance and are read or reset from outside as well as from here.
    /// </summary>
    class Player : Entity
    {
        #region private variables
        /// <summary>
        /// Animations are keyed by name. Several checks below compare CurrentFrameIndex with fixed
        /// positions, so those checks depend on the frame arrays built in AddNewSprites.
        /// </summary>
        private Spritemap<String> _spriteMap;

        /// <summary>
        /// StopWalkingAnimations only swaps walking animations back to standing while both of these
        /// are false.
        /// </summary>
        private bool _hMove;
        private bool _vMove;

        /// <summary>
        /// Set by the constructor and consumed on the first Update. On level 0 it starts the bubble
        /// animation once.
        /// </summary>
        private bool _first = false;
        /// <summary>
        /// _falling and _jumping are the two airborne states that Update keeps mostly exclusive.
        /// When both end up true, the late block near the end of Update forces falling.
        /// </summary>
        private bool _falling = false;
        private bool _jumping = false;
        /// <summary>
        /// While true, all button handling is skipped, and the bubbled path moves the player toward
        /// its start position with GoToStartingLocation.
        /// </summary>
        private bool _bubbled = false;
        /// <summary>
        /// Intro circle parameters. On level 0 the player orbits the centre (190, 50) at radius
        /// 170, starting at 150 degrees and losing 2 degrees per frame. At 150 degrees: X = 190 +
        /// 170·cos150° ≈ 42.8 and Y = 50 + 170·sin150° = 135.
        /// </summary>
        private float _radius = 170; //radius for rotation from center
        private float _angle = 150; //starting point of circle
        private float _rotationSpeed = 2;
        /// <summary>
        /// Heading from the start position toward the player, computed by GetStartingLocationAngle
        /// and used by GoToStartingLocation to step X and Y.
        /// </summary>
        private double _angleInRadians; //getting from your angle from controller to your starting point
        private double _angleInDegrees;
        /// <summary>
        /// Gate so the start heading is computed only once per bubble trip.
        /// GetStartingLocationAngle clears it, and a boss death sets it again.
        /// </summary>
        private bool _isAngle = false;
        /// <summary>
        /// Facing flags, kept opposite to each other. _isLeft picks the fire direction and the
        /// left/right animation variants.
        /// </summary>
        private bool _isRight = false;
        private bool _isLeft = false;
        /// <summary>
        /// Set in the jumping branch when the corner or ceiling probes hit.
        /// CheckDoubleUpBlockLeftAndRight reads it to decide whether air acceleration comes back
        /// while overlapping a wall.
        /// </summary>
        private bool _isDoubleUp = false;
        /// <summary>
        /// Target Y of the bubble trip. Arrival is reached when Y is at or below this value on
        /// screen (Y &gt;= it).
        /// </summary>
        private float _startingLocationY;
        /// <summary>
        /// Frames to keep the blowing animation before the idle picker at the end of Update may
        /// replace it. Each shot sets it to 25.
        /// </summary>
        private int animationDelay;
        /// <summary>
        /// Jump-sound throttle. After a jump sound plays, _soundReset stays false for 5 frames, so
        /// two jumps in quick succession do not stack the sound.
        /// </summary>
        private bool _soundReset;
        private int _soundResetTimer;
        private bool _soundPlayed;
        /// <summary>
        /// True until the bubble trip reaches its target Y. While true, the charging bubble
        /// animation is re-applied each frame.
        /// </summary>
        private bool _isPlayerMovingToStartPosition = true;
        /// <summary>
        /// True means the death effects have not yet played for the current death. PlayerDeathCode
        /// clears it, and both ends of the death animation set it again.
        /// </summary>
        private bool _playedDeathSoundOnce;
        /// <summary>
        /// Shared flash state for the invincibility blink and the heart blink: a frame countdown
        /// and the current colour phase.
        /// </summary>
        private int _colorChanger = 0;
        private bool _cyan = false;
        private bool _died = false;
        /// <summary>
        /// _invincibility is what the damage checks read. It is re-derived every frame from the
        /// timer and from riding water. _invincibilityTimer counts frames, 200 after a respawn.
        /// </summary>
        private bool _invincibility;
        private int _invincibilityTimer;
        private bool _stunned;
        /// <summary>
        /// Fire cooldown in frames. It is set to FireTimerMax on each shot and counts down only in
        /// the late free-movement block of Update.
        /// </summary>
        private int _fireTimer;

        /// <summary>
        /// Walking and jumping component. Update keeps rewriting its gravity, acceleration, speed
        /// scale and SOLID collision, so those constructor values are only starting points.
        /// </summary>
        private PlatformingMovement movement;
        /// <summary>
        /// Set to 32 while jumping and decremented once per free frame, bottoming out at -1. While
        /// it is above zero, a falling player keeps its own vertical speed instead of the fixed
        /// 100.
        /// </summary>
        public int JumpTimer;
        /// <summary>
        /// Second collider with the same 14x14 box, used only as a probe.
        /// CheckDoubleUpBlockLeftAndRight narrows it temporarily and restores it before returning.
        /// </summary>
        private Collider jumpingCollider;

        /// <summary>
        /// Stun lasts _stunTimerMax (50) frames from the last lightning contact. _zapTimer spaces
        /// the zap sound at least 20 frames apart.
        /// </summary>
        private int _stunnedTimer;
        private int _stunTimerMax;
        private int _zapTimer;

        /// <summary>
        /// _isInWater is true while riding the water entity held in _water. _isInFire is true while
        /// overlapping FIRE, which blocks jump presses and release handling.
        /// </summary>
        private bool _isInWater;
        private bool _isInFire;

        /// <summary>
        /// When false, the directional wall probes return false and SetCollidingBubble does
        /// nothing. AmICollidingWithWalls does not consult it.
        /// </summary>
        public static bool canPlayerCollide = true;
        /// <summary>
        /// Set once the bubble-break animation reaches its last frame. Until then
        /// GoToStartingLocation may start that animation.
        /// </summary>
        public static bool PlayerIsReady = false;

        /// <summary>
        /// Cleared on a jump press. Nothing here sets it back to true.
        /// </summary>
        public static bool CanJumpSound = true;
        /// <summary>
        /// Shots per cooldown, in frames. 30 selects the normal fire animations and 15 selects the
        /// fast ones. PlayerDeathCode restores 30.
        /// </summary>
        public static int FireTimerMax = 30;

        /// <summary>
        /// Static power-up switches. Shoes or TemporaryBoost set SpeedScale to 50 and airborne
        /// gravity to 20. BlowLightningBubbles makes shots lightning bubbles.
        /// </summary>
        public static bool IsShoesActive = false;
        public static bool TemporaryBoost = false;
        public static bool BlowLightningBubbles = false;

        /// <summary>
        /// Remaining fireballs. While above zero every shot is a fireball and uses one up, ahead of
        /// lightning or plain bubbles.
        /// </summary>
        public static int FireballAmount = 0;
        /// <summary>
        /// Water entity being ridden. It is cleared when the player jumps off or the last fruit
        /// lands, and replaced once it has sunk to Y 480 or lower.
        /// </summary>
        private Water _water;
        public static int IsJoystickAxisActive = 0;
        /// <summary>
        /// In fire, jumping is disabled for these 50 frames. The counter refills to 50 as soon as
        /// the player leaves the fire.
        /// </summary>
        private int tempTimer;

        //Bubble Movement
        private bool _amICollidingWithBubbles;

        /// <summary>
        /// Moves the player while death-bubbled. It stays frozen until the last life is lost, and
        /// is driven by forcing its axis from the air-current checks.
        /// </summary>
        private BasicMovement bubbleMovement;
        /// <summary>
        /// Unit of bubble drift. It is forced into the axis as ±1 and multiplied by 7 for the push
        /// away from overlapping bubbles.
        /// </summary>
        private float _forcedBubbleSpeed;
        /// <summary>
        /// Direction of the random push away from other bubbles, chosen by GetAngle every 100–200
        /// frames while overlapping.
        /// </summary>
        private double bubbleAngleInRadians;
        private double reverseAngleInRadians;

        /// <summary>
        /// firstTimer delays choosing a new push angle. bubbleTimer spaces the full re-check for
        /// overlapping bubbles, at 1000–2000 frames.
        /// </summary>
        private int firstTimer;
        private int bubbleTimer;

        /// <summary>
        /// Pop flags for the death bubble. Any of the two/three/four flags being true starts the
        /// pop in RunBubbleMovementCode, and the pop clears all four.
        /// </summary>
        public bool isPlayerOnePopped = false;
        public bool isPlayerTwoPopped = false;
        public bool isPlayerThreePopped = false;
        public bool isPlayerFourPopped = false;

        private double angleInRadians;
        /// <summary>
        /// One-shot guards for the 1000-point FruitScore per bubbled partner. Each is re-armed when
        /// that partner is touched while not death-bubbled.
        /// </summary>
        private bool _scoreP2Once;
        private bool _scoreP3Once;
        private bool _scoreP4Once;
        /// <summary>
        /// Lets the boss-death handling at the end of Update re-bubble the player only once.
        /// </summary>
        private bool _onlySetOnce;
        #endregion

        /// <summary>
        /// Places the entity and builds its graphic, colliders and the two movement components. It
        /// starts facing right with the standing animation.
        /// </summary>
        public Player(float x, float y)
        {
            X = x;
            Y = y;

            // The sheet is cut into 32x32 frames, and the frame numbers in AddNewSprites index
            // into this grid.
            _spriteMap = new Spritemap<String>("assets/gfx/Player/Player.png", 32, 32);
            AddNewSprites();
            Graphic = _spriteMap;

            //body hitbox, the one enemies, items and the other players collide with
            SetHitbox(14, 14, (int) Global.Type.PLAYER);
            // Offset 9 centres the 14x14 box inside the 32x32 frame: (32 - 14) / 2 = 9. The
            // restore step in Update and the probe narrowing both assume these values.
            Collider.X = 9;
            Collider.Y = 9;

            //same box, used to probe walls and bubbles around the player
            jumpingCollider = new BoxCollider(14, 14, (int) Global.Type.PLAYERJUMPINGCOLLIDER);
            jumpingCollider.X = 9;
            jumpingCollider.Y = 9;
            // Added as an extra collider, so the entity carries both the PLAYER box and this probe
            // box.
            AddCollider(jumpingCollider);

            //walking and jumping, fed from the P1 buttons at the start of Update
            movement = new PlatformingMovement(150, 400, 10);
            // Fresh Axis and Button that are not bound to any device. Update forces their state
            // every frame from the controller, so clearing them there is what freezes input.
            movement.Axis = new Axis();
            movement.JumpButton = new Button();
            movement.Collider = Collider;
            // Jump strength 320 with a single jump and fixed height. Holding jump longer does not
            // raise the arc.
            movement.JumpStrength = 320;
            movement.VariableJumpHeight = false;
            movement.JumpsMax = 1;
            // SOLID starts as collidable. The jumping branch removes it so the player rises
            // through platforms, and the falling branch adds it back once clear of walls.
            movement.AddCollision((int) Global.Type.SOLID);
            //stands on the bubbles that SetCollidingBubble pops from above while jump isn't held
            movement.AddBubbleCollision((int) Global.Type.GREENBUBBLE, (int) Global.Type.CYANBUBBLE, (int) Global.Type.ORANGEBUBBLE, (int) Global.Type.PURPLEBUBBLE,
                (int) Global.Type.LIGHTNINGBUBBLE, (int) Global.Type.WATERBUBBLE, (int) Global.Type.FIREBUBBLE,
                (int) Global.Type.ERED, (int) Global.Type.X, (int) Global.Type.T, (int) Global.Type.EGREEN, (int) Global.Type.N, (int) Global.Type.D);
            // Ground acceleration 65 is re-applied every normal frame. Air acceleration switches
            // between 0 and 50 depending on wall contact.
            movement.Acceleration[AccelType.Ground] = 65;
            movement.Acceleration[AccelType.Air] = 0;

            //floating in the death bubble, driven by the air currents
            bubbleMovement = new BasicMovement(100, 100, 10);
            bubbleMovement.Axis = new Axis();
            // Frozen so this component does nothing until the last life is lost, which unfreezes
            // it for the death bubble.
            bubbleMovement.Freeze = true;
            _forcedBubbleSpeed = 1;

            AddComponents(movement.JumpButton, movement.Axis, bubbleMovement.Axis, movement, bubbleMovement);

            // Initial flags: the start heading still needs computing, boss re-bubbling is allowed
            // once, the death effects are armed, the jump sound is ready, stuns last 50 frames,
            // and the fire jump lock is 50 frames.
            _first = true;
            _isAngle = true;
            _onlySetOnce = true;
            _playedDeathSoundOnce = true;
            _soundReset = true;
            _soundResetTimer = 5;
            _stunTimerMax = 50;
            tempTimer = 50;
            _isRight = true;
            _isLeft = false;
            _spriteMap.Play("standRight");
        }

        /// <summary>
        /// One frame for player one. The numbered steps are: input and tint, firing and facing, one
        /// movement branch, the bubble trip, timers, end-of-death handling, and finally cooldowns
        /// and the idle animation.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Input is pushed into the movement component instead of read by it. When any of
            // bubbled, died, stunned or death-bubbled holds, the axis is forced to 0 and jump to
            // up, so the component gets no input.
            Controller c = Global.PlayerSession.Controller;
            bool canMove = !_bubbled && !_died && !_stunned && !Global.IsPlayerDeathBubbled;
            // Right minus left: right alone gives 1, left alone gives -1, and both held cancel to
            // 0.
            movement.Axis.ForceStateX(canMove ? (c.Button("P1Right").Down ? 1 : 0) - (c.Button("P1Left").Down ? 1 : 0) : 0);
            movement.JumpButton.ForceState(canMove && c.Button("P1Jump").Down);
            // Publishes position and current animation in Global every frame so other code can
            // follow player one.
            Global.PlayerX = this.X;
            Global.PlayerY = this.Y;
            Global.PlayerCurrentAnim = _spriteMap.CurrentAnim;

            bool p1TestingBubble = c.Button("P1Testing").Pressed;
            // While this button is held, a new GreenBubble appears at the mouse position on every
            // frame.
            if (c.Button("P1Testing2").Down)
            {
                Scene.Add(new GreenBubble(Scene.MouseX, Scene.MouseY));
            }

            //Invincibility Graphic
            if (_invincibilityTimer > 0 && !Global.IsChaknHeart)
            {
                if (_colorChanger <= 0)
                {
                    if (_cyan)
                    {
                        _cyan = false;
                    }
                    else
                    {
                        _cyan = true;
                    }

                    _colorChanger = 3;
                }

                if (_cyan)
                {
                    _spriteMap.Color = new Color(Otter.Color.Black);
                }
                else
                {
                    _spriteMap.Color = new Color(Otter.Color.White);
                }

                if (_colorChanger > 0)
                {
                    _colorChanger--;
                }
            }
            else
            {
                _invincibility = false;
                _spriteMap.Color = new Color(Otter.Color.White);
            }

            // Shoes or boost give SpeedScale 50, otherwise 100. In fire this is overridden to 300
            // later in the same frame.
            if (IsShoesActive || TemporaryBoost)
            {
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            // Heart blink between cyan and magenta, flipping every 8 frames. It runs after the
            // invincibility tint, so it wins while both apply.
            if (Global.IsChaknHeart)
            {
                if (_colorChanger <= 0)
                {
                    if (_cyan)
                    {
                        _cyan = false;
                    }
                    else
                    {
                        _cyan = true;
                    }

                    _colorChanger = 8;
                }

                if (_cyan)
                {
                    _spriteMap.Color = new Color(Otter.Color.Cyan);
                }
                else
                {
                    _spriteMap.Color = new Color(Otter.Color.Magenta);
                }

                if (_colorChanger > 0)
                {
                    _colorChanger--;
                }
            }
            else if (!_invincibility)
            {
                _spriteMap.Color = new Color(Otter.Color.White);
            }


            // Consumed on the first frame only. On level 0 it starts the charging bubble
            // animation.
            if (_first)
            {
                _first = false;
                if (Global.Level == 0)
                {
                    _spriteMap.Play("bubbleAnimation");
                }
            }

            // Firing, allowed only when free to move. Holding fire shoots once per FireTimerMax
            // frames, because _fireTimer is set to it and counts down in the late block of Update.
            if (!_bubbled && !_died && !_stunned && !Global.IsPlayerDeathBubbled)
            {
                if (c.Button("P1Fire").Down && _fireTimer <= 0)
                {
                    _fireTimer = FireTimerMax;
                    animationDelay = 25;
                    // Precedence is fireball, then lightning bubble, then plain bubble. Only
                    // bubbles count toward bubblesBlown.
                    if (FireballAmount > 0)
                    {
                        //Fireball
                        Scene.Add(new Fireball(X, Y, _isLeft, Global.PlayerBubbleSpeed, false, false));
                    }
                    else if (BlowLightningBubbles)
                    {
                        Scene.Add(new FiredBubble(X, Y, _isLeft, true));
                        Global.bubblesBlown++;
                    }
                    else
                    {
                        Scene.Add(new FiredBubble(X, Y, _isLeft, false));
                        Global.bubblesBlown++;
                    }

                    if (Global.DoesPlayerGetPointsWhileBlowingBubbles)
                    {
                        Global.Score += 100;
                    }

                    // The fireball count is decremented after the spawn check above, so both
                    // checks see the same value and the blast sound matches the fireball.
                    if (FireballAmount > 0)
                    {
                        FireballAmount--;
                        BubbleGame.Utility.SoundManager.PlayRequestedSound("_fireBlast", 0.7f);
                    }
                    else
                    {
                        BubbleGame.Utility.SoundManager.PlayRequestedSound("_blowBubble", 0.7f);
                    }

                    // FireTimerMax picks the animation family: 30 gives the normal one and 15 the
                    // fast one. Any other value plays no fire animation. An animation already
                    // running is not restarted.
                    if (_isLeft && _spriteMap.CurrentAnim != "fireLeft" && FireTimerMax == 30)
                    {
                        _spriteMap.Play("fireLeft");
                    }
                    else if (!_isLeft && _spriteMap.CurrentAnim != "fireRight" && FireTimerMax == 30)
                    {
                        _spriteMap.Play("fireRight");
                    }

                    else if (_isLeft && _spriteMap.CurrentAnim != "fireFastLeft" && FireTimerMax == 15)
                    {
                        _spriteMap.Play("fireFastLeft");
                    }
                    else if (!_isLeft && _spriteMap.CurrentAnim != "fireFastRight" && FireTimerMax == 15)
                    {
                        _spriteMap.Play("fireFastRight");
                    }
                }
            }

            // Press handling is one else-if chain, so left beats right, which beats jump, and only
            // one of them takes effect per frame.
            if (!_bubbled && !_died && !_stunned && !Global.IsPlayerDeathBubbled)
            {
                if (c.Button("P1Left").Pressed)
                {
                    _isRight = false;
                    _isLeft = true;
                    if (!_falling)
                    {
                        _spriteMap.Play("walkLeft");
                    }
                    else
                    {
                        _spriteMap.Play("fallLeft");
                    }
                }

                else if (c.Button("P1Right").Pressed)
                {
                    _isRight = true;
                    _isLeft = false;
                    if (!_falling)
                    {
                        _spriteMap.Play("walkRight");
                    }
                    else
                    {
                        _spriteMap.Play("fallRight");
                    }
                }

                else if (c.Button("P1Jump").Pressed && !_isInFire)
                {
                    if (CanJumpSound)
                    {
                        CanJumpSound = false;
                    }

                    if (_isRight)
                    {
                        _spriteMap.Play("jumpRight");
                    }
                    else
                    {
                        _spriteMap.Play("jumpLeft");
                    }
                }
            }
            //setup release functions
            if (!_bubbled && !_died && !_stunned && !_isInFire && !Global.IsPlayerDeathBubbled)
            {
                // Letting go of left while jump is held keeps the left jump pose. With right held
                // instead, it turns to walk right.
                if (c.Button("P1Left").Released)
                {
                    if (c.Button("P1Jump").Down)
                    {
                        _spriteMap.Play("jumpLeft");
                    }
                    else if (c.Button("P1Right").Down)
                    {
                        _spriteMap.Play("walkRight");
                        _isRight = true;
                        _isLeft = false;
                    }
                }

                if (c.Button("P1Right").Released)
                {
                    if (c.Button("P1Jump").Down)
                    {
                        _spriteMap.Play("jumpRight");
                    }
                    else if (c.Button("P1Left").Down)
                    {
                        _spriteMap.Play("walkLeft");
                        _isRight = false;
                        _isLeft = true;
                    }
                }

                // Releasing jump switches to a falling pose, facing the held direction, or the
                // current facing if nothing is held.
                if (c.Button("P1Jump").Released)
                {
                    if (c.Button("P1Right").Down)
                    {
                        _isRight = true;
                        _isLeft = false;
                        _spriteMap.Play("fallRight");
                    }
                    else if (c.Button("P1Left").Down)
                    {
                        _isRight = false;
                        _isLeft = true;
                        _spriteMap.Play("fallLeft");
                    }
                    else if (_isRight)
                    {
                        _spriteMap.Play("fallRight");
                    }
                    else
                    {
                        _spriteMap.Play("fallLeft");
                    }
                }
            }

            //just in case collider changes
            if (!Global.IsPlayerDeathBubbled && Collider.X != 9)
            {
                Collider.X = 9;
                Collider.Y = 9;
                Collider.Width = 14;
                Collider.Height = 14;
            }

            // Exactly one movement branch runs per frame, in priority order: died, stunned,
            // death-bubbled, then normal platforming.
            if (_died)
            {
                // A dead player is held still while its death animation plays.
                PlayerNoMove();
            }
            else if (_stunned)
            {
                if (_isLeft)
                {
                    ChangeAnimTo("stunnedLeft");
                }
                else
                {
                    ChangeAnimTo("stunnedRight");
                }

                // A stunned player shows the stun pose and is held still until _stunnedTimer runs
                // out.
                PlayerNoMove();
            }
            else if (Global.IsPlayerDeathBubbled && !_bubbled)
            {
                // Death-bubbled and not on the start trip: the drifting bubble logic replaces
                // platforming.
                RunBubbleMovementCode();
            }
            else
            {
                //	Check if the Player is in the lava
                if (!_bubbled)
                {
                    // Tests the entity's colliders at its current position against FIRE.
                    Collider fireCollider = Collide((int) X, (int) Y, (int) Global.Type.FIRE);
                    if (fireCollider != null)
                    {
                        // In fire the speed scale jumps to 300, and jumping is disabled for the
                        // first 50 frames of contact. Jumping becomes possible after that even if
                        // the player is still in the fire.
                        movement.SpeedScale = 300;
                        _isInFire = true;
                        if (tempTimer > 0)
                        {
                            tempTimer--;
                            movement.JumpEnabled = false;
                        }
                        if (tempTimer <= 0)
                        {
                            movement.JumpEnabled = true;
                        }

                        if (_isLeft)
                        {
                            ChangeAnimTo("stunnedLeft");
                        }
                        else
                        {
                            ChangeAnimTo("stunnedRight");
                        }
                    }
                    // Leaving fire clears the state, refills the 50-frame lock and re-enables
                    // jumping.
                    if (fireCollider == null)
                    {
                        _isInFire = false;
                        tempTimer = 50;
                        movement.JumpEnabled = true;
                    }

                    //	Check if the Player is in the water
                    if (_isInWater && _water.Y < 480)
                    {
                        _invincibility = true;
                        if (!_jumping && !c.Button("P1Jump").Down)
                        {
                            X = _water.X;
                            Y = _water.Y - 11;
                        }
                        // A jump press, or the last fruit landing, drops the water. The next
                        // contact in CheckRightLeftBubbleCollisions can pick up another one.
                        if (c.Button("P1Jump").Pressed || Global.HasLastFruitLanded)
                        {
                            _isInWater = false;
                            _water = null;
                        }
                    }
                    else if (!_isInWater && _invincibilityTimer <= 0)
                    {
                        _invincibility = false;
                    }

                    //Running Count
                    if (Math.Abs(movement.SumSpeedY) > 0 || Math.Abs(movement.SumSpeedX) > 0)
                    {
                        if (!IsShoesActive)
                        {
                            Global.distanceRun++;
                        }

                        if (Global.DoesPlayerGetPointsWhileMoving)
                        {
                            Global.Score += 1;
                        }
                    }

                    //	Set acceleration to 65
                    movement.Acceleration[AccelType.Ground] = 65;

                    //if not touching the ground, you're falling
                    if (!movement.OnGround && Math.Abs(movement.SumSpeedY) <= 0)
                    {
                        // Airborne with no vertical speed at all is treated as the top of an arc
                        // or a walk-off, so it becomes falling.
                        _falling = true;
                        _jumping = false;
                    }

                    //if you're jumping set falling to false and jumping to true
                    if (movement.JustJumped)
                    {
                        // The component's jump event overrides the falling state for this frame.
                        _falling = false;
                        _jumping = true;
                    }

                    //play jump sound if you jump, then set the soundReset boolean to false
                    if (movement.JustJumped && _soundReset)
                    {
                        // Starts the 5-frame sound throttle and counts the jump. Bonus points
                        // apply only while the jump-points flag is on.
                        _soundPlayed = true;
                        _soundReset = false;
                        Utility.SoundManager.PlayRequestedSound("_jump", 0.5f);
                        Global.timesJumped++;

                        if (Global.DoesPlayerGetPointsWhileJumping)
                        {
                            Global.Score += 500;
                        }
                    }

                    //timer for sound reset
                    if (_soundResetTimer > 0 && _soundPlayed)
                    {
                        _soundResetTimer--;
                    }

                    //if the timer goes to 0, we reset the sound
                    if (_soundResetTimer <= 0 && _soundPlayed)
                    {
                        _soundReset = true;
                        _soundPlayed = false;
                        _soundResetTimer = 5;
                    }

                    //if you're on the ground, you're not falling
                    if (movement.OnGround)
                    {
                        _falling = false;
                    }

                    //**not sure why I need this, but I need this******************
                    if (!movement.OnGround && !_jumping)
                    {
                        // Off the ground and not in a jump means falling, which also covers
                        // walking off a ledge.
                        _falling = true;
                    }

                    //if your speed if more than 100 and you are not falling, you are jumping

                    if (Math.Abs(movement.SumSpeedY) > 100 && !_falling)
                    {
                        // A vertical speed above 100 while not falling is taken as a jump in
                        // progress.
                        _jumping = true;
                    }


                    //if you are falling
                    if (_falling)
                    {
                        //get rid of the jump cheat
                        if (JumpTimer <= 0)
                        {
                            // Once JumpTimer has run down, falling speed is pinned to 100 each
                            // frame. Jumping sets it to 32, so the first 32 free frames after a
                            // jump keep the component's own vertical speed.
                            movement.Speed.Y = 100;
                        }

                        // Gravity 20 with shoes or boost, otherwise 10. The same split is used in
                        // the jumping branch.
                        if (IsShoesActive || TemporaryBoost)
                        {
                            movement.Gravity = 20;
                        }
                        else
                        {
                            movement.Gravity = 10;
                        }

                        // Horizontal speed is reset to zero on every falling frame.
                        movement.Speed.X = 0;

                        /* 
                         * a check all four corners. if any of them are colliding and your moving down
                         * then we do not allow you to get a double up during a fall
                         */

                        CheckDoubleUpBlockLeftAndRight(c);


                        /*  
                         * if your not colliding with walls and your gravity is not allowing you to land on walls. 
                         * we are making sure that our one door is solid
                         */

                        if (!AmICollidingWithWalls(jumpingCollider) && !movement.CollisionsSolid.Contains((int) Global.Type.SOLID))
                        {
                            movement.AddCollision((int) Global.Type.SOLID);
                        }
                    }

                    // Jumping branch: JumpTimer is refreshed to 32 each frame and SOLID is
                    // removed, so the player rises through platforms.
                    if (_jumping)
                    {
                        JumpTimer = 32;
                        movement.Speed.X = 0;
                        if (IsShoesActive || TemporaryBoost)
                        {
                            movement.Gravity = 20;
                        }
                        else
                        {
                            movement.Gravity = 10;
                        }

                        movement.RemoveCollision((int) Global.Type.SOLID);

                        /*
                         * if you're jumping and you're colliding with the corner and the speed of your jump and
                         * the direction is correct. we can set the acceleration for getting double ups to 0
                         * and that way we're not going through the wall
                         */
                        if (AmICollidingRightUp(Math.Abs(8), (int) Math.Abs(movement.SumSpeedX + 8),
                                jumpingCollider) &&
                            AmICollidingRight((int) Math.Abs(movement.SumSpeedX + 8), jumpingCollider) &&
                            c.Button("P1Right").Down ||
                            AmICollidingLeftUp(Math.Abs(8), (int) Math.Abs(movement.SumSpeedX + 8),
                                jumpingCollider) &&
                            AmICollidingLeft((int) Math.Abs(movement.SumSpeedX + 8), jumpingCollider) &&
                            c.Button("P1Left").Down)
                        {
                            // Touching a top corner while steering into it cuts air acceleration,
                            // so the player is not pushed through the wall.
                            movement.Acceleration[AccelType.Air] = 0;
                            _isDoubleUp = true;
                        }

                        /*
                         * if jumping straight up, the player is going into the top corner and they are on a boss
                         * or blue door. we need to make sure the player doesn't land on them
                         */
                        else if (AmICollidingUp(Math.Abs(1), jumpingCollider) && AmICollidingUp(Math.Abs(9), jumpingCollider))
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                            _isDoubleUp = true;
                        }
                        else
                        {
                            // Clear of corners and ceilings: normal air acceleration of 50 and no
                            // double-up state.
                            movement.Acceleration[AccelType.Air] = 50;
                            _isDoubleUp = false;
                        }

                        //check to get rid of side collisions
                        CheckDoubleUpBlockLeftAndRight(c);
                    }
                    /* if not falling not jumping
                     * probably didn't need this, it was probably made after everything was not
                     * working
                     */
                    else if (!_falling)
                    {
                        // Neither falling nor jumping: no air acceleration and no gravity, so the
                        // player rests on what the component found.
                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Gravity = 0;
                    }

                    //check right and left collisions
                    CheckRightLeftBubbleCollisions(c);

                    /* anti jump cheat by pulling down
                     * if player is not jumping and you pull down, you will drop without falling
                     * fully
                     */
                    if (!c.Button("P1Jump").Down)
                    {
                        // Probe 4 pixels below. This pops what the player stands on only while
                        // jump is not held.
                        SetCollidingBubble(Math.Abs(4), jumpingCollider);
                    }


                    /*
                    * body block collider to the bubbles so you can't get fully above them when
                    * jumping
                    */

                    SetCollidingBubble(Math.Abs(8), jumpingCollider, true);

                    //reset gravity to 0 because jumping
                    if (movement.JustJumped)
                    {
                        // Repeats the jump setup on the jump frame itself, so SOLID is removed
                        // even if the jumping branch above did not run.
                        JumpTimer = 32;
                        movement.RemoveCollision((int) Global.Type.SOLID);
                    }

                    //warps
                    const int x = 24;

                    if (X < -x)
                    {
                        X = 711;
                    }
                    else if (X > 711)
                    {
                        X = -x;
                    }

                    if (Y < -x)
                    {
                        Y = 471;
                    }
                    else if (Y > 471)
                    {
                        Y = -x;
                        Global.b2t++;
                    }
                }
            }


            /*
             * we have boss contollers in scenes and if we use shared variables like isBossDead
             * we will interact with the player when he does not exist. So ChangeAnimTo breaks
             * at times
             */

            /*
             * if I don't do this, the user will see his bubble movement, then his bubble animation
             * once the bubble movement is complete.
             *
            */
            if (IntroScreen.IntroTimer > 0 && Global.Level == 0)
            {
                _bubbled = true;
                X = ((190 + (_radius * (float) Math.Cos(_angle * Math.PI / 180))));
                Y = ((50 + (_radius * (float) Math.Sin(_angle * Math.PI / 180))));
                _angle -= _rotationSpeed;
            }
            else if (_bubbled)
            {
                if (_isAngle)
                {
                    //for some reason this if statment gets activated before the boss is shot. This is temporary fix.
                    if (Global.IsBossDead)
                    {
                        // After a boss death the target is the fixed point (16, 438), which also
                        // overwrites the shared starting X.
                        GetStartingLocationAngle(16, 438);
                        Global.PlayerStartingLocationX = 16;
                        _startingLocationY = 438;
                    }
                    else
                    {
                        // Global.Warp selects which starting Y variant is the target. For a value
                        // outside 0–6, no heading is computed and _isAngle stays set, so the check
                        // repeats next frame.
                        if (Global.Warp == 0)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY);
                        }
                        else if (Global.Warp == 1)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY1);
                        }
                        else if (Global.Warp == 2)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY2);
                        }
                        else if (Global.Warp == 3)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY3);
                        }
                        else if (Global.Warp == 4)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY4);
                        }
                        else if (Global.Warp == 5)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY5);
                        }
                        else if (Global.Warp == 6)
                        {
                            GetStartingLocationAngle(Global.PlayerStartingLocationX,
                                Global.PlayerStartingLocationY6);
                        }
                    }
                }

                GoToStartingLocation();
            }

            // Runs every frame regardless of branch, so finished walking, stun and fast-fire
            // animations fall back to standing.
            StopWalkingAnimations();

            // Bubbling is requested when the level-0 intro has ended, or when the collection timer
            // has run out.
            if ((IntroScreen.IntroTimer <= 0 && Global.Level == 0) || Global.CollectionTimer <= 0)
            {
                _bubbled = true;
            }

            // A boss death re-bubbles the player and requests a new heading exactly once, guarded
            // by _onlySetOnce.
            if (Global.IsBossDead && _onlySetOnce)
            {
                _onlySetOnce = false;
                _bubbled = true;
                _isAngle = true;
            }

            //timer tick downs
            if (_invincibilityTimer > 0)
            {
                _invincibilityTimer--;
            }

            if (_stunnedTimer > 0)
            {
                _stunnedTimer--;
            }

            if (_stunnedTimer <= 0)
            {
                _stunned = false;
            }

            if (_zapTimer > 0)
            {
                _zapTimer--;
            }

            //this is where the player level starts after he finished the death animation
            if (_spriteMap.CurrentAnim == "deathRight" && _spriteMap.CurrentFrameIndex == 9 ||
                _spriteMap.CurrentAnim == "deathLeft" && _spriteMap.CurrentFrameIndex == 9)
            {
                // With lives left: respawn at the shared starting X and Y 440, standing right,
                // with 200 frames of invincibility. The power-ups and this player's particles are
                // cleared and one life is used.
                if (Global.PlayerLives > 0)
                {
                    X = Global.PlayerStartingLocationX;
                    Y = 440;
                    ChangeAnimTo("standRight");
                    _invincibility = true;
                    _invincibilityTimer = 200;
                    _died = false;
                    _playedDeathSoundOnce = true;

                    //reset power ups
                    TemporaryBoost = false;
                    IsShoesActive = false;
                    Global.DoesPlayerGetPointsWhileJumping = false;
                    Global.DoesPlayerGetPointsWhileMoving = false;
                    Global.DoesPlayerGetPointsWhileBlowingBubbles = false;

                    // Only particles flagged as belonging to a player are destroyed.
                    foreach (Particle particleObject in GetEntities<Particle>())
                    {
                        if (particleObject.IsPlayer)
                        {
                            particleObject.Destroy();
                        }
                    }

                    Global.PlayerLives--;
                }
                else
                {
                    TemporaryBoost = false;
                    IsShoesActive = false;
                    Global.DoesPlayerGetPointsWhileJumping = false;
                    Global.DoesPlayerGetPointsWhileMoving = false;
                    Global.DoesPlayerGetPointsWhileBlowingBubbles = false;

                    foreach (Particle particleObject in GetEntities<Particle>())
                    {
                        if (particleObject.IsPlayer)
                        {
                            particleObject.Destroy();
                        }
                    }

                    Global.IsPlayerDeathBubbled = true;
                    _died = false;
                    bubbleMovement.Freeze = false;
                    _playedDeathSoundOnce = true;
                    ChangeAnimTo("deathBubble");

                    // Lets the shared game state react to this player leaving play.
                    Global.ArePlayersEliminated(Scene);
                }
            }

            /* 
             * we actually have a timer allows gravity to be 300 at least for a split second
             * this is because we allow to go from the top of the screen to the bottom of the screen
             * and we have different gravity sizes for ice than we do for the regular gravity. 300 is
             * the cap
             */
            if (!_bubbled && !_died && !_stunned && !_isInFire &&!Global.IsPlayerDeathBubbled)
            {
                if (JumpTimer >= 0)
                {
                    JumpTimer--;
                }

                //fall because you slammed into a wall
                if ((_jumping && _falling) || Math.Abs(movement.SumSpeedY) >= 350)
                {
                    _falling = true;
                    _jumping = false;
                }

                //timer for PlayerBubbleSpeed
                if (_fireTimer > 0)
                {
                    _fireTimer--;
                }

                //this is for the delay on the animation so you see the blowing animation
                if (animationDelay > 0)
                {
                    animationDelay--;
                }

                // Once the blowing delay is over, the pose follows facing plus the falling and
                // jumping flags. Each case checks the current animation first so it does not
                // restart it.
                if (animationDelay <= 0)
                {
                    if (_isLeft && _spriteMap.CurrentAnim != "standLeft" && !_falling && !_jumping)
                    {
                        _spriteMap.Play("standLeft");
                    }
                    else if (!_isLeft && _spriteMap.CurrentAnim != "standRight" && !_falling && !_jumping)
                    {
                        _spriteMap.Play("standRight");
                    }
                    else if (_isLeft && _spriteMap.CurrentAnim != "fallLeft" && _falling && !_jumping)
                    {
                        _spriteMap.Play("fallLeft");
                    }
                    else if (!_isLeft && _spriteMap.CurrentAnim != "fallRight" && _falling && !_jumping)
                    {
                        _spriteMap.Play("fallRight");
                    }
                    else if (_isLeft && _spriteMap.CurrentAnim != "jumpLeft" && !_falling && _jumping)
                    {
                        _spriteMap.Play("jumpLeft");
                    }
                    else if (!_isLeft && _spriteMap.CurrentAnim != "jumpRight" && !_falling && _jumping)
                    {
                        _spriteMap.Play("jumpRight");
                    }
                }
            }
        }

        //push bubbles, trapped enemies and bubbled players sideways, die on contact with live enemies and hazards
        private void CheckRightLeftBubbleCollisions(Controller cn)
        {
            // Each category is tested with the body collider at the current position, one after
            // another. Several can act in the same frame, and each cast assumes the entity
            // carrying that type tag is that class.
            Collider dCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.D);
            if (dCollider != null)
            {
                PushSideways((D) dCollider.Entity, cn);
            }

            Collider nCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.N);
            if (nCollider != null)
            {
                PushSideways((N) nCollider.Entity, cn);
            }

            Collider egreenCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.EGREEN);
            if (egreenCollider != null)
            {
                PushSideways((Egreen) egreenCollider.Entity, cn);
            }

            Collider tCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.T);
            if (tCollider != null)
            {
                PushSideways((T) tCollider.Entity, cn);
            }

            Collider xCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.X);
            if (xCollider != null)
            {
                PushSideways((BubbleGame.entities.bubbles.X) xCollider.Entity, cn);
            }

            Collider eredCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.ERED);
            if (eredCollider != null)
            {
                PushSideways((Ered) eredCollider.Entity, cn);
            }

            Collider greenCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.GREENBUBBLE);
            if (greenCollider != null)
            {
                PushSideways((GreenBubble) greenCollider.Entity, cn);
            }

            Collider cyanCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.CYANBUBBLE);
            if (cyanCollider != null)
            {
                PushSideways((CyanBubble) cyanCollider.Entity, cn);
            }

            Collider purpleCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.PURPLEBUBBLE);
            if (purpleCollider != null)
            {
                PushSideways((PurpleBubble) purpleCollider.Entity, cn);
            }

            Collider orangeCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.ORANGEBUBBLE);
            if (orangeCollider != null)
            {
                PushSideways((OrangeBubble) orangeCollider.Entity, cn);
            }

            Collider lightningCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.LIGHTNINGBUBBLE);
            if (lightningCollider != null)
            {
                PushSideways((LightningBubble) lightningCollider.Entity, cn);
            }

            Collider waterBubbleCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.WATERBUBBLE);
            if (waterBubbleCollider != null)
            {
                PushSideways((WaterBubble) waterBubbleCollider.Entity, cn);
            }

            Collider fireBubbleCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.FIREBUBBLE);
            if (fireBubbleCollider != null)
            {
                PushSideways((FireBubble) fireBubbleCollider.Entity, cn);
            }

            //enemies
            Collider chomperCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.ENEMY);
            // A trapped enemy is pushed along. A heart-flashing one is left for SetCollidingBubble
            // to pop. Any other one kills the player unless invincible.
            if (chomperCollider != null)
            {
                Chomper chomper = (Chomper) chomperCollider.Entity;
                if (chomper.IsTrapped)
                {
                    PushSideways(chomper, cn);
                }
                else if (!chomper.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider ghostCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.ENEMYGHOST);
            if (ghostCollider != null)
            {
                Ghost ghost = (Ghost) ghostCollider.Entity;
                if (ghost.IsTrapped)
                {
                    PushSideways(ghost, cn);
                }
                else if (!ghost.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider springyCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.SPRINGY);
            if (springyCollider != null)
            {
                Springy springy = (Springy) springyCollider.Entity;
                if (springy.IsTrapped)
                {
                    PushSideways(springy, cn);
                }
                else if (!springy.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider grumpyCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.GRUMPY);
            if (grumpyCollider != null)
            {
                Grumpy grumpy = (Grumpy) grumpyCollider.Entity;
                if (grumpy.IsTrapped)
                {
                    PushSideways(grumpy, cn);
                }
                else if (!grumpy.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider pulpulCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.PULPUL);
            if (pulpulCollider != null)
            {
                Pulpul pulpul = (Pulpul) pulpulCollider.Entity;
                if (pulpul.IsTrapped)
                {
                    PushSideways(pulpul, cn);
                }
                else if (!pulpul.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider whaleCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.WHALE);
            if (whaleCollider != null)
            {
                Whale whale = (Whale) whaleCollider.Entity;
                if (whale.IsTrapped)
                {
                    PushSideways(whale, cn);
                }
                else if (!whale.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider invaderCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.INVADER);
            if (invaderCollider != null)
            {
                Invader invader = (Invader) invaderCollider.Entity;
                if (invader.IsTrapped)
                {
                    PushSideways(invader, cn);
                }
                else if (!invader.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider drunkCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.DRUNK);
            if (drunkCollider != null)
            {
                Drunk drunk = (Drunk) drunkCollider.Entity;
                if (drunk.IsTrapped)
                {
                    PushSideways(drunk, cn);
                }
                else if (!drunk.IsFlashingHeart && !_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            // The boss is never pushed: contact while it is not trapped kills the player unless
            // invincible.
            Collider bossCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.BOSS);
            if (bossCollider != null && !((Boss) bossCollider.Entity).IsTrapped && !_invincibility)
            {
                PlayerDeathCode();
            }

            Collider skullsCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.SKULLS);
            if (skullsCollider != null)
            {
                Skulls skulls = (Skulls) skullsCollider.Entity;
                // Only skulls whose WhatPlayer is "player1" hurt this player. The skull is marked
                // dead and the skulls are reset unless that has already happened.
                if (skulls.WhatPlayer == "player1" && !_invincibility)
                {
                    PlayerDeathCode();
                    skulls.IsDead = true;
                    if (!Shared.IsSkullsReset)
                    {
                        ResetSkulls();
                    }
                }
            }

            //other players in death bubbles
            Collider player2Collider = Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER2);
            // Partners are pushed only while they are death-bubbled. Touching a live partner does
            // nothing here.
            if (player2Collider != null)
            {
                Player2 player2 = (Player2) player2Collider.Entity;
                if (Global.IsPlayer2DeathBubbled)
                {
                    PushSideways(player2, cn);
                }
            }

            Collider player3Collider = Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER3);
            if (player3Collider != null)
            {
                Player3 player3 = (Player3) player3Collider.Entity;
                if (Global.IsPlayer3DeathBubbled)
                {
                    PushSideways(player3, cn);
                }
            }

            Collider player4Collider = Collider.Collide((int) X, (int) Y, (int) Global.Type.PLAYER4);
            if (player4Collider != null)
            {
                Player4 player4 = (Player4) player4Collider.Entity;
                if (Global.IsPlayer4DeathBubbled)
                {
                    PushSideways(player4, cn);
                }
            }

            //hazards
            Collider redrockCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.REDROCK);
            if (redrockCollider != null)
            {
                ((Redrock) redrockCollider.Entity).ChangeAnimTo("death");
                if (!_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            Collider fireballCollider = Collider.Collide((int) X, (int) Y, (int) Global.Type.GRUMPYFIREBALL);
            if (fireballCollider != null)
            {
                ((Fireball) fireballCollider.Entity).RemoveSelf();
                if (!_invincibility)
                {
                    PlayerDeathCode();
                }
            }

            if (Collider.Collide((int) X, (int) Y, (int) Global.Type.INVADERLASER) != null && !_invincibility)
            {
                PlayerDeathCode();
            }

            if (Collider.Collide((int) X, (int) Y, (int) Global.Type.BOTTLE) != null && !_invincibility)
            {
                PlayerDeathCode();
            }

            //ride the water
            Collider waterCollider = Collide((int) X, (int) Y, (int) Global.Type.WATER);
            // Water is only boarded while jump is not held. A ridden water at Y 480 or lower is
            // dropped first, so a new contact can replace it.
            if (waterCollider != null && !cn.Button("P1Jump").Down)
            {
                Water water = (Water) waterCollider.Entity;
                if (_water != null && _water.Y >= 480)
                {
                    _isInWater = false;
                }

                if (!_isInWater)
                {
                    _isInWater = true;
                    _water = water;
                }
            }
        }

        //move the entity along with the player's direction
        private static void PushSideways(Entity entity, Controller cn)
        {
            if (cn.Button("P1Right").Down)
            {
                entity.X += 5;
            }
            else if (cn.Button("P1Left").Down)
            {
                entity.X -= 5;
            }
        }

        /// <summary>
        /// Marks the player dead on every call. The sound, animation and power-up loss happen once
        /// per death, while _playedDeathSoundOnce is still set.
        /// </summary>
        private void PlayerDeathCode()
        {
            _died = true;
            if (_playedDeathSoundOnce)
            {
                _playedDeathSoundOnce = false;

                //lose power ups
                FireballAmount = 0;
                // Losing a life resets the fireballs, the bubble speed to 3, lightning bubbles and
                // the fire rate to 30.
                Global.PlayerBubbleSpeed = 3;
                BlowLightningBubbles = false;
                FireTimerMax = 30;
                Utility.SoundManager.PlayRequestedSound("_death", 1f);

                if (_isRight)
                {
                    ChangeAnimTo("deathRight");
                }
                else
                {
                    ChangeAnimTo("deathLeft");
                }
            }

            // A death after the hurry timer has expired also sends the skulls away, unless they
            // were already reset.
            if (Shared.HurryTimer <= 0 && !Shared.IsSkullsReset)
            {
                ResetSkulls();
            }
        }

        //send the skulls away and calm the enemies down
        private void ResetSkulls()
        {
            Shared.IsPlayRegularLevelMusic = true;
            Shared.IsSkullsReset = true;
            Shared.IsSkullsAdded = false;
            Shared.HurryTimer = 4700;
            Shared.IsHurryAdded = false;
            Shared.IsSkullsAppearingTimer = Rand.Int(600, 700);

            foreach (Chomper chomper in Scene.GetEntities<Chomper>())
            {
                chomper.IsAngry = false;
            }

            foreach (Ghost ghost in Scene.GetEntities<Ghost>())
            {
                ghost.IsAngry = false;
            }

            foreach (Springy springy in Scene.GetEntities<Springy>())
            {
                springy.IsAngry = false;
            }

            foreach (Grumpy grumpy in Scene.GetEntities<Grumpy>())
            {
                grumpy.IsAngry = false;
            }

            foreach (Pulpul pulpul in Scene.GetEntities<Pulpul>())
            {
                pulpul.IsAngry = false;
            }

            foreach (Whale whale in Scene.GetEntities<Whale>())
            {
                whale.IsAngry = false;
            }

            foreach (Invader invader in Scene.GetEntities<Invader>())
            {
                invader.IsAngry = false;
            }

            foreach (Drunk drunk in Scene.GetEntities<Drunk>())
            {
                drunk.IsAngry = false;
            }
        }

        /* since we are using a double jump as a feature and not a complete cheat,
        * we must make sure the user cannot use the double jump when colliding on walls.
        * I'm sure our level guy will find some amazing way to do this.
        */
        private void CheckDoubleUpBlockLeftAndRight(Controller cn)
        {
            //side collisions
            if (AmICollidingWithWalls(jumpingCollider) &&
                _isLeft)
            {
                // While overlapping a wall, SOLID is dropped so the component does not stick the
                // player to it.
                movement.RemoveCollision((int) Global.Type.SOLID);
                // Temporary probe 4 pixels wide at offset 15, covering pixels 15–18 in the middle
                // of the normal 9–22 box. It restores width 14 at offset 9 below before anything
                // else uses the collider.
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;
                // In a double-up, air acceleration comes back only if the narrow probe finds no
                // wall 7 pixels to the facing side.
                if (_isDoubleUp &&
                    !AmICollidingLeft(7, jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }

                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;
            }
            //side collisions
            else if (AmICollidingWithWalls(jumpingCollider) &&
                     _isRight)
            {
                movement.RemoveCollision((int) Global.Type.SOLID);
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;
                if (_isDoubleUp &&
                    !AmICollidingRight(7, jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }

                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;
            }
            //straight on top of the player
            else if (AmICollidingRight((int) Math.Abs(movement.SumSpeedX + 2), jumpingCollider) && _isRight)
            {
                movement.Acceleration[AccelType.Air] = 0;
            }
            //straight on top of the player
            else if (AmICollidingLeft((int) Math.Abs(movement.SumSpeedX + 2), jumpingCollider) && _isLeft)
            {
                movement.Acceleration[AccelType.Air] = 0;
            }
            else
            {
                movement.Acceleration[AccelType.Air] = 50;
            }
        }

        //code for if you are bubbled
        private void PlayerNoMove()
        {
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;
        }

        /// <summary>
        /// Plays the animation only if it is not already current, so calling it every frame keeps
        /// the animation advancing instead of restarting it.
        /// </summary>
        public void ChangeAnimTo(String desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Defines every animation by frame numbers in the 32x32 grid. The index checks elsewhere
        /// depend on these lengths: ten death frames (last index 9), eight break frames (last index
        /// 7), pop index 1 is frame 25, and fast-fire index 1 is the standing frame.
        /// </summary>
        public void AddNewSprites()
        {
            // The two numbers after each frame list are passed to Spritemap.Add alongside the
            // frames. Most animations share 14 through x.
            float x = 14;
            _spriteMap.Add("bubbleAnimation",
                new[] {0, 1}, 14, 14);
            _spriteMap.Add("bubbleAnimationBreak",
                new[] {1, 2, 1, 2, 1, 2, 1, 2}, 4, 4);

            _spriteMap.Add("standRight",
                new[] {3, 4}, x, x);
            _spriteMap.Add("standLeft",
                new[] {14, 15}, x, x);

            _spriteMap.Add("walkRight",
                new[] {5, 4, 3}, x, x);
            _spriteMap.Add("walkLeft",
                new[] {16, 15, 14}, x, x);

            _spriteMap.Add("jumpRight",
                new[] {6}, x, x);
            _spriteMap.Add("jumpLeft",
                new[] {17}, x, x);

            _spriteMap.Add("fallRight",
                new[] {7, 8}, x, x);
            _spriteMap.Add("fallLeft",
                new[] {18, 19}, x, x);

            _spriteMap.Add("fireFastRight",
                new[] {9, 3}, 7, 7);
            _spriteMap.Add("fireFastLeft",
                new[] {20, 14}, 7, 7);

            _spriteMap.Add("fireRight",
                new[] {9}, 10, 10);
            _spriteMap.Add("fireLeft",
                new[] {20}, 10, 10);

            _spriteMap.Add("deathRight",
                new[] {10, 11, 12, 13, 10, 11, 12, 13, 25, 26}, 10, 10);
            _spriteMap.Add("deathLeft",
                new[] {21, 22, 23, 24, 21, 22, 23, 24, 25, 26}, 10, 10);

            _spriteMap.Add("stunnedRight",
                new[] {10}, 10, 10);
            _spriteMap.Add("stunnedLeft",
                new[] {21}, 10, 10);

            _spriteMap.Add("deathBubble",
                new[] {27, 28}, 10, 10);
            _spriteMap.Add("pop",
                new[] {26, 25}, 10, 10);
        }

        /// <summary>
        /// Returns walking and finished stun animations to standing while no movement flag is set
        /// and the player is not death-bubbled. Fast-fire animations return to standing once they
        /// reach their second frame.
        /// </summary>
        public void StopWalkingAnimations()
        {
            if (!_hMove && !_vMove && !Global.IsPlayerDeathBubbled)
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

                    // A stun pose stays until the stun timer has reached 0.
                    case "stunnedRight":
                        if (_stunnedTimer <= 0)
                        {
                            _spriteMap.Play("standRight");
                        }

                        break;

                    case "stunnedLeft":
                        if (_stunnedTimer <= 0)
                        {
                            _spriteMap.Play("standLeft");
                        }

                        break;
                }
            }

            if (_spriteMap.CurrentAnim == "fireFastRight" && _spriteMap.CurrentFrameIndex == 1)
            {
                _spriteMap.Play("standRight");
            }

            if (_spriteMap.CurrentAnim == "fireFastLeft" && _spriteMap.CurrentFrameIndex == 1)
            {
                _spriteMap.Play("standLeft");
            }
        }

        //what happens when colliding with the bubbles
        public void SetCollidingBubble(int speed, Collider c, bool isCharacterGoingUp = false)
        {
            if (canPlayerCollide)
            {
                Collider dCollider;
                if (isCharacterGoingUp)
                {
                    dCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.D);
                }
                else
                {
                    dCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.D);
                }

                // Marking the bubble popped and passing the facing leaves the pop itself to the
                // bubble entity.
                if (dCollider != null)
                {
                    D dBubble = (D) dCollider.Entity;
                    dBubble.isPlayerOnePopped = true;
                    dBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider nCollider;
                if (isCharacterGoingUp)
                {
                    nCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.N);
                }
                else
                {
                    nCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.N);
                }

                if (nCollider != null)
                {
                    N nBubble = (N) nCollider.Entity;
                    nBubble.isPlayerOnePopped = true;
                    nBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider egreenCollider;
                if (isCharacterGoingUp)
                {
                    egreenCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.EGREEN);
                }
                else
                {
                    egreenCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.EGREEN);
                }

                if (egreenCollider != null)
                {
                    Egreen eBubble = (Egreen) egreenCollider.Entity;
                    eBubble.isPlayerOnePopped = true;
                    eBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider tCollider;
                if (isCharacterGoingUp)
                {
                    tCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.T);
                }
                else
                {
                    tCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.T);
                }

                if (tCollider != null)
                {
                    T tBubble = (T) tCollider.Entity;
                    tBubble.isPlayerOnePopped = true;
                    tBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider xCollider;
                if (isCharacterGoingUp)
                {
                    xCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.X);
                }
                else
                {
                    xCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.X);
                }

                if (xCollider != null)
                {
                    BubbleGame.entities.bubbles.X xBubble = (BubbleGame.entities.bubbles.X) xCollider.Entity;
                    xBubble.isPlayerOnePopped = true;
                    xBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider eredCollider;
                if (isCharacterGoingUp)
                {
                    eredCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.ERED);
                }
                else
                {
                    eredCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.ERED);
                }

                if (eredCollider != null)
                {
                    Ered redBubble = (Ered) eredCollider.Entity;
                    redBubble.isPlayerOnePopped = true;
                    redBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider greenCollider;
                if (isCharacterGoingUp)
                {
                    greenCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.GREENBUBBLE);
                }
                else
                {
                    greenCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.GREENBUBBLE);
                }

                if (greenCollider != null)
                {
                    GreenBubble greenBubble = (GreenBubble) greenCollider.Entity;
                    greenBubble.isPlayerOnePopped = true;
                    // The four plain coloured bubbles also count toward emptyBubblesPopped. The
                    // other bubble kinds do not.
                    Global.emptyBubblesPopped++;
                    greenBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider cyanCollider;
                if (isCharacterGoingUp)
                {
                    cyanCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.CYANBUBBLE);
                }
                else
                {
                    cyanCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.CYANBUBBLE);
                }

                if (cyanCollider != null)
                {
                    CyanBubble cyanBubble = (CyanBubble) cyanCollider.Entity;
                    cyanBubble.isPlayerOnePopped = true;
                    Global.emptyBubblesPopped++;
                    cyanBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider purpleCollider;
                if (isCharacterGoingUp)
                {
                    purpleCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.PURPLEBUBBLE);
                }
                else
                {
                    purpleCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.PURPLEBUBBLE);
                }

                if (purpleCollider != null)
                {
                    PurpleBubble purpleBubble = (PurpleBubble) purpleCollider.Entity;
                    purpleBubble.isPlayerOnePopped = true;
                    Global.emptyBubblesPopped++;
                    purpleBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider orangeCollider;
                if (isCharacterGoingUp)
                {
                    orangeCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.ORANGEBUBBLE);
                }
                else
                {
                    orangeCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.ORANGEBUBBLE);
                }

                if (orangeCollider != null)
                {
                    OrangeBubble orangeBubble = (OrangeBubble) orangeCollider.Entity;
                    orangeBubble.isPlayerOnePopped = true;
                    Global.emptyBubblesPopped++;
                    orangeBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                //lightning and other bubbles
                Collider lightningBubbleCollider;
                if (isCharacterGoingUp)
                {
                    lightningBubbleCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.LIGHTNINGBUBBLE);
                }
                else
                {
                    lightningBubbleCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.LIGHTNINGBUBBLE);
                }

                if (lightningBubbleCollider != null)
                {
                    LightningBubble lightningBubble = (LightningBubble) lightningBubbleCollider.Entity;
                    lightningBubble.isPlayerOnePopped = true;
                    lightningBubble.isLeft = _isLeft;
                    // Popping a lightning bubble stuns the player for _stunTimerMax frames, which
                    // is 50.
                    _stunned = true;
                    _stunnedTimer = _stunTimerMax;
                    Global.Score += 10;
                }


                Collider lightningCollider;
                if (!isCharacterGoingUp)
                {
                    lightningCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.LITTLELIGHTNINGBOLT);
                }
                else
                {
                    lightningCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.LITTLELIGHTNINGBOLT);
                }

                // A small lightning bolt stuns without popping anything. The zap sound plays at
                // most once per 20 frames.
                if (lightningCollider != null)
                {
                    _stunned = true;
                    _stunnedTimer = _stunTimerMax;

                    if (_zapTimer <= 0)
                    {
                        _zapTimer = 20;
                        Utility.SoundManager.PlayRequestedSound("_zap", 0.7f);
                    }
                }


                Collider waterBubbleCollider;
                if (isCharacterGoingUp)
                {
                    waterBubbleCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.WATERBUBBLE);
                }
                else
                {
                    waterBubbleCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.WATERBUBBLE);
                }

                if (waterBubbleCollider != null)
                {
                    WaterBubble waterBubble = (WaterBubble) waterBubbleCollider.Entity;
                    waterBubble.isPlayerOnePopped = true;
                    waterBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                Collider fireBubbleCollider;
                if (isCharacterGoingUp)
                {
                    fireBubbleCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.FIREBUBBLE);
                }
                else
                {
                    fireBubbleCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.FIREBUBBLE);
                }

                if (fireBubbleCollider != null)
                {
                    FireBubble fireBubble = (FireBubble) fireBubbleCollider.Entity;
                    fireBubble.isPlayerOnePopped = true;
                    fireBubble.isLeft = _isLeft;
                    Global.Score += 10;
                }


                //enemies
                Collider chomperCollider;
                if (isCharacterGoingUp)
                {
                    chomperCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.ENEMY);
                }
                else
                {
                    chomperCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.ENEMY);
                }

                if (chomperCollider != null)
                {
                    Chomper chomper = (Chomper) chomperCollider.Entity;
                    // A trapped or heart-flashing enemy is destroyed after the last-enemy and
                    // all-dead checks. It scores 10 and records where player one popped it.
                    // Otherwise the pop flag is cleared.
                    if (chomper.IsTrapped)
                    {
                        Global.CheckIfYouAreLastChomper(chomper);
                        Shared.AreAllEnemiesDead(Scene);
                        chomper.isPlayerOnePopped = true;
                        chomper.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (chomper.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastChomper(chomper);
                        Shared.AreAllEnemiesDead(Scene);
                        chomper.isPlayerOnePopped = true;
                        chomper.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        chomper.isPlayerOnePopped = false;
                    }
                }


                Collider ghostCollider;
                if (isCharacterGoingUp)
                {
                    ghostCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.ENEMYGHOST);
                }
                else
                {
                    ghostCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.ENEMYGHOST);
                }

                if (ghostCollider != null)
                {
                    Ghost ghost = (Ghost) ghostCollider.Entity;
                    if (ghost.IsTrapped)
                    {
                        Global.CheckIfYouAreLastGhost(ghost);
                        Shared.AreAllEnemiesDead(Scene);
                        ghost.isPlayerOnePopped = true;
                        ghost.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (ghost.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastGhost(ghost);
                        Shared.AreAllEnemiesDead(Scene);
                        ghost.isPlayerOnePopped = true;
                        ghost.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        ghost.isPlayerOnePopped = false;
                    }
                }


                Collider springyCollider;
                if (isCharacterGoingUp)
                {
                    springyCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.SPRINGY);
                }
                else
                {
                    springyCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.SPRINGY);
                }

                if (springyCollider != null)
                {
                    Springy springy = (Springy) springyCollider.Entity;
                    if (springy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastSpringy(springy);
                        Shared.AreAllEnemiesDead(Scene);
                        springy.isPlayerOnePopped = true;
                        springy.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (springy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastSpringy(springy);
                        Shared.AreAllEnemiesDead(Scene);
                        springy.isPlayerOnePopped = true;
                        springy.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        springy.isPlayerOnePopped = false;
                    }
                }


                Collider grumpyCollider;
                if (isCharacterGoingUp)
                {
                    grumpyCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.GRUMPY);
                }
                else
                {
                    grumpyCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.GRUMPY);
                }

                if (grumpyCollider != null)
                {
                    Grumpy grumpy = (Grumpy) grumpyCollider.Entity;
                    if (grumpy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastGrumpy(grumpy);
                        Shared.AreAllEnemiesDead(Scene);
                        grumpy.isPlayerOnePopped = true;
                        grumpy.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (grumpy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastGrumpy(grumpy);
                        Shared.AreAllEnemiesDead(Scene);
                        grumpy.isPlayerOnePopped = true;
                        grumpy.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        grumpy.isPlayerOnePopped = false;
                    }
                }


                Collider pulpulCollider;
                if (isCharacterGoingUp)
                {
                    pulpulCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.PULPUL);
                }
                else
                {
                    pulpulCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.PULPUL);
                }

                if (pulpulCollider != null)
                {
                    Pulpul pulpul = (Pulpul) pulpulCollider.Entity;
                    if (pulpul.IsTrapped)
                    {
                        Global.CheckIfYouAreLastPulpul(pulpul);
                        Shared.AreAllEnemiesDead(Scene);
                        pulpul.isPlayerOnePopped = true;
                        pulpul.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (pulpul.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastPulpul(pulpul);
                        Shared.AreAllEnemiesDead(Scene);
                        pulpul.isPlayerOnePopped = true;
                        pulpul.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        pulpul.isPlayerOnePopped = false;
                    }
                }


                Collider whaleCollider;
                if (isCharacterGoingUp)
                {
                    whaleCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.WHALE);
                }
                else
                {
                    whaleCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.WHALE);
                }

                if (whaleCollider != null)
                {
                    Whale whale = (Whale) whaleCollider.Entity;
                    if (whale.IsTrapped)
                    {
                        Global.CheckIfYouAreLastWhale(whale);
                        Shared.AreAllEnemiesDead(Scene);
                        whale.isPlayerOnePopped = true;
                        whale.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (whale.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastWhale(whale);
                        Shared.AreAllEnemiesDead(Scene);
                        whale.isPlayerOnePopped = true;
                        whale.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        whale.isPlayerOnePopped = false;
                    }
                }


                Collider invaderCollider;
                if (isCharacterGoingUp)
                {
                    invaderCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.INVADER);
                }
                else
                {
                    invaderCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.INVADER);
                }

                if (invaderCollider != null)
                {
                    Invader invader = (Invader) invaderCollider.Entity;
                    if (invader.IsTrapped)
                    {
                        Global.CheckIfYouAreLastInvader(invader);
                        Shared.AreAllEnemiesDead(Scene);
                        invader.isPlayerOnePopped = true;
                        invader.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (invader.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastInvader(invader);
                        Shared.AreAllEnemiesDead(Scene);
                        invader.isPlayerOnePopped = true;
                        invader.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        invader.isPlayerOnePopped = false;
                    }
                }


                Collider drunkCollider;
                if (isCharacterGoingUp)
                {
                    drunkCollider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.DRUNK);
                }
                else
                {
                    drunkCollider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.DRUNK);
                }

                if (drunkCollider != null)
                {
                    Drunk drunk = (Drunk) drunkCollider.Entity;
                    if (drunk.IsTrapped)
                    {
                        Global.CheckIfYouAreLastDrunk(drunk);
                        Shared.AreAllEnemiesDead(Scene);
                        drunk.isPlayerOnePopped = true;
                        drunk.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else if (drunk.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastDrunk(drunk);
                        Shared.AreAllEnemiesDead(Scene);
                        drunk.isPlayerOnePopped = true;
                        drunk.Destroy();
                        Global.Score += 10;
                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        drunk.isPlayerOnePopped = false;
                    }
                }

                Collider player2Collider;
                if (isCharacterGoingUp)
                {
                    player2Collider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.PLAYER2);
                }
                else
                {
                    player2Collider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.PLAYER2);
                }

                if (player2Collider != null)
                {
                    Player2 player2 = (Player2) player2Collider.Entity;
                    // Touching a death-bubbled partner marks it popped by player one and records
                    // the position. The 1000-point FruitScore appears once per bubbling, and the
                    // guard is re-armed whenever the partner is touched while not bubbled.
                    if (Global.IsPlayer2DeathBubbled)
                    {
                        player2.isPlayerOnePopped = true;
                        if (_scoreP2Once)
                        {
                            _scoreP2Once = false;
                            Scene.Add(new FruitScore(X, Y, 1, 1000));
                        }

                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP2Once = true;
                        player2.isPlayerOnePopped = false;
                    }
                }


                Collider player3Collider;
                if (isCharacterGoingUp)
                {
                    player3Collider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.PLAYER3);
                }
                else
                {
                    player3Collider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.PLAYER3);
                }

                if (player3Collider != null)
                {
                    Player3 player3 = (Player3) player3Collider.Entity;
                    if (Global.IsPlayer3DeathBubbled)
                    {
                        player3.isPlayerOnePopped = true;
                        if (_scoreP3Once)
                        {
                            _scoreP3Once = false;
                            Scene.Add(new FruitScore(X, Y, 1, 1000));
                        }

                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP3Once = true;
                        player3.isPlayerOnePopped = false;
                    }
                }


                Collider player4Collider;
                if (isCharacterGoingUp)
                {
                    player4Collider = c.Collide((int) X, (int) Y - speed, (int) Global.Type.PLAYER4);
                }
                else
                {
                    player4Collider = c.Collide((int) X, (int) Y + speed, (int) Global.Type.PLAYER4);
                }

                if (player4Collider != null)
                {
                    Player4 player4 = (Player4) player4Collider.Entity;
                    if (Global.IsPlayer4DeathBubbled)
                    {
                        player4.isPlayerOnePopped = true;
                        if (_scoreP4Once)
                        {
                            _scoreP4Once = false;
                            Scene.Add(new FruitScore(X, Y, 1, 1000));
                            // For player four a second FruitScore is also scheduled 20 frames
                            // later through the Wait coroutine.
                            Global.GAME.Coroutine.Start(Wait(20, Scene, X, Y, 1, 1000));
                        }

                        Global.PlayerOneEnemyPoppedX = X;
                        Global.PlayerOneEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP4Once = true;
                        player4.isPlayerOnePopped = false;
                    }
                }
            }
        }

        /// <summary>
        /// Coroutine that waits the given number of frames, then adds a FruitScore for the given
        /// player and value to the scene.
        /// </summary>
        public static IEnumerator Wait(int frames, Scene scene, float x, float y, int player, int score)
        {
            yield return Coroutine.Instance.WaitForFrames(frames);
            scene.Add(new FruitScore(x, y, player, score));
        }

        /// <summary>
        /// True when collider c overlaps SOLID at the current position. Unlike the directional
        /// probes below, it ignores canPlayerCollide.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int) X, (int) Y, (int) Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The directional probes test collider c against SOLID, shifted by the given pixels: right
        /// is +X, left is -X, up is -Y and down is +Y. Each returns false while canPlayerCollide is
        /// off.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                if (c.Collide((int) X + speed, (int) Y, (int) Global.Type.SOLID) != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                if (c.Collide((int) X - speed, (int) Y, (int) Global.Type.SOLID) != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        public bool AmICollidingUp(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                if (c.Collide((int) X, (int) Y - speed, (int) Global.Type.SOLID) != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        public bool AmICollidingDown(int speed, Collider c)
        {
            if (canPlayerCollide)
            {
                if (c.Collide((int) X, (int) Y + speed, (int) Global.Type.SOLID) != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Diagonal probes shift by xspeed sideways and yspeed upward at once. They are used for
        /// the top-corner checks while jumping.
        /// </summary>
        public bool AmICollidingRightUp(int yspeed, int xspeed, Collider c)
        {
            if (canPlayerCollide)
            {
                if (c.Collide((int) X + xspeed, (int) Y - yspeed, (int) Global.Type.SOLID) != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        public bool AmICollidingLeftUp(int yspeed, int xspeed, Collider c)
        {
            if (canPlayerCollide)
            {
                if (c.Collide((int) X - xspeed, (int) Y - yspeed, (int) Global.Type.SOLID) != null)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// One frame of the bubble trip. Movement is zeroed, then X and Y step along the
        /// precomputed heading until the target is reached, after which the break animation
        /// releases the player.
        /// </summary>
        public void GoToStartingLocation()
        {
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;

            //wiggle against the vertex of the screen to get to the center x point
            if ((int) X != Global.PlayerStartingLocationX && X >= 16)
            {
                // X moves by PlayerSpeed × 6 × cos(heading) until its integer part equals the
                // starting X, and it is clamped at 16 at the left edge. With PlayerSpeed 1 and a
                // heading of about 284.8°, X drops by about 1.53 per frame.
                X -= (int.Parse(Global.PlayerSpeed.ToString()) * 6 * (float) Math.Cos(_angleInRadians));
            }
            else if (X <= 16)
            {
                X = 16;
            }
            else if ((int) X == Global.PlayerStartingLocationX)
            {
                X = Global.PlayerStartingLocationX;
            }

            //you're off the screen, warp to the intended position
            if (Y > Global.GAME.Scene.CameraY + 480 - 40 && _isPlayerMovingToStartPosition)
            {
                Y += 4;
            }
            //bubble some more if the Y position is less than the intended starting position
            else if ((int) Y < _startingLocationY)
            {
                // Above the target, Y moves by PlayerSpeed × 6 × sin(heading). With a heading of
                // about 284.8°, sin ≈ -0.967, so Y grows by about 5.8 per frame. Below the target,
                // it climbs 1 pixel per frame.
                Y -= (int.Parse(Global.PlayerSpeed.ToString()) * 6 * (float) Math.Sin(_angleInRadians));
            }
            //if the Y position is greater than the position, go back up
            else if ((int) Y > _startingLocationY)
            {
                Y--;
            }
            //if the Y position is equal to the intended y position, we have arrived
            else if ((int) Y == _startingLocationY)
            {
                Y = _startingLocationY;
            }

            //start the bubble break animation if you have arrived at the Y position
            if (Y >= _startingLocationY)
            {
                if (_spriteMap.CurrentAnim != "bubbleAnimationBreak" && !PlayerIsReady)
                {
                    ChangeAnimTo("bubbleAnimationBreak");
                }

                _isPlayerMovingToStartPosition = false;
            }

            //if you reach the 7th value in the sprite, allow the player to move
            if (_spriteMap.CurrentAnim == "bubbleAnimationBreak" && _spriteMap.CurrentFrameIndex == 7)
            {
                PlayerIsReady = true;

                if (Global.IsPlayerDeathBubbled)
                {
                    ChangeAnimTo("deathBubble");
                }
                else
                {
                    ChangeAnimTo("standRight");
                }

                //isBossDead is checked here to make sure that the boss level sound is playing instead of the regular level
                if (!Global.IsBossDead)
                {
                    Global.CheckIfPlayersAreReady();
                }
            }

            //if you're not ready, keep the bubble charging animation
            if (_isPlayerMovingToStartPosition)
            {
                ChangeAnimTo("bubbleAnimation");
            }
        }

        //used to get your starting angle of your player to charge from an off screen angle
        public void GetStartingLocationAngle(float locationX, float locationY)
        {
            _isAngle = false;

            Point startingLocation = new Point((int) locationX, (int) locationY);
            Point playerLocation = new Point((int) X, (int) Y);

            _angleInRadians = Math.Atan2(
                                  (playerLocation.Y - startingLocation.Y) + 4,
                                  (playerLocation.X - startingLocation.X) + 4) +
                              Rand.Float(0.1f); //Math.Atan2 = angle measured counterclockwise from the x-axis
            // Atan2 returns a value in (-π, π], and adding 2π moves negative results into [0, 2π).
            if (_angleInRadians < 0)
            {
                _angleInRadians = _angleInRadians + (2 * Math.PI);
            }

            _angleInDegrees = MathHelper.ToDegrees((float) _angleInRadians);
            _startingLocationY = locationY;
        }

        #region Bubble Movement

        /// <summary>
        /// One frame as a death bubble. The platforming component is held still and jumping
        /// disabled. The player drifts away from overlapping bubbles and follows air currents
        /// through bubbleMovement until a partner's pop flag sets off the pop animation and
        /// respawn.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            //reset the player if he's dangling somewhere
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;

            //this makes sure the player doesn't jump, if stuck on corner it pushes the player out
            if (movement.JumpButton.Enabled)
            {
                movement.JumpButton.Enabled = false;
            }

            //random chance for the player to move if colliding with other bubbles
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            //if colliding with other bubbles then bubble yourself to a random angle
            if (_amICollidingWithBubbles)
            {
                // While overlapping, the player is shifted 7 pixels per frame opposite to
                // bubbleAngleInRadians (X -= 7·cos, Y -= 7·sin).
                float randomAddValue = _forcedBubbleSpeed * 7;

                X -= (randomAddValue * (float) Math.Cos(bubbleAngleInRadians));
                Y -= (randomAddValue * (float) Math.Sin(bubbleAngleInRadians));
            }

            //top corner bubble movement collisions
            if (Shared.AmICollidingWithAirLeft(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }

            else if (Shared.AmICollidingWithAirRight(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }

            else if (Shared.AmICollidingWithAirUp(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }

            else if (Shared.AmICollidingWithAirDown(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(0, _forcedBubbleSpeed);
            }

            //has bubble been popped
            if (isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
            {
                bubbleMovement.Freeze = true;
                ChangeAnimTo("pop");
            }

            //when pop animation is at pop sound
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                //Boat Respawn Code
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped,
                    isPlayerFourPopped, Collider, this, _isLeft, Scene);

                //Reset Booleans
                Global.IsPlayerDeathBubbled = false;
                movement.JumpButton.Enabled = true;
                isPlayerOnePopped = false;
                isPlayerTwoPopped = false;
                isPlayerThreePopped = false;
                isPlayerFourPopped = false;
                _died = false;

                //return player to basic animation
                if (_isLeft)
                {
                    ChangeAnimTo("standLeft");
                }
                else
                {
                    ChangeAnimTo("standRight");
                }
            }

            //this allows for the bubble angle to initially start out straight, the angle is chosen afterwards.
            if (firstTimer > 0)
            {
                firstTimer--;
            }

            // While overlapping, a new random push angle in 0–359 degrees is picked whenever
            // firstTimer runs out, and the next pick is 100–200 frames later.
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            //tick down on the random movement
            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            //warps
            const int x = 24;

            if (X < -x)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -x;
            }

            if (Y < -x)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -x;
            }

            //move up if colliding with growingPurple
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (Y < -20)
            {
                Y += 5;
            }
        }

        //getting random angle
        public double GetAngle(float angle)
        {
            float angleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return angleInRadians;
        }

        #endregion

        public override void Render()
        {
            base.Render();
        }

        /// <summary>
        /// Removes this entity from its scene.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
