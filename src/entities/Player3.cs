/*
 * Runs a player-three character frame by frame: it forces the P3 buttons from
 * Global.Player3Session into a PlatformingMovement, then handles firing, animations, fire and
 * water zones, scoring and screen wrap, and publishes its position to Global. A _bubbled state
 * instead flies the character along a computed heading to its start spot. A finished death
 * animation either respawns it while lives remain or makes it a death bubble, drifting on air
 * currents until another player pops it. CheckRightLeftBubbleCollisions pushes things and applies
 * hits with the body box, while SetCollidingBubble probes just above or below to pop things.
 */
using Otter;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.effects;
using BubbleGame.particles;
using BubbleGame.scenes;
using BubbleGame.ui.FruitScores;
using BubbleGame.Utility;

namespace BubbleGame.entities
{
    class Player3 : Entity
    {
        #region Properties
        /// <summary>
        /// Holds every animation added in AddNewSprites. Update, GoToStartingLocation and
        /// RunBubbleMovementCode read its CurrentAnim and CurrentFrameIndex to tell when a one-shot
        /// animation, such as a death or a pop, has reached its last frame.
        /// </summary>
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// _falling and _jumping are rebuilt each frame from the movement component and pick
        /// between fall and jump poses. _bubbled switches Update to the return-to-start trip, and
        /// _first runs the opening animation once. _hMove and _vMove are only read by
        /// StopWalkingAnimations.
        /// </summary>
        private bool _hMove, _vMove, _first, _falling, _jumping, _bubbled;
        /// <summary>
        /// _radius, _angle and _rotationSpeed describe the circle the character follows during the
        /// level-0 intro, in pixels, degrees, and degrees per frame.
        /// </summary>
        private float _radius;
        private float _angle;
        private float _rotationSpeed;
        /// <summary>
        /// The heading toward the start spot. GetStartingLocationAngle sets it once per trip, and
        /// GoToStartingLocation uses it for both axes.
        /// </summary>
        private double _angleInRadians;
        private double _angleInDegrees;
        /// <summary>
        /// While true, the next _bubbled frame computes a new heading. GetStartingLocationAngle
        /// clears it so that the heading stays fixed for the rest of the trip.
        /// </summary>
        private bool _isAngle;
        /// <summary>
        /// _isRight and _isLeft are always set as opposites. _isLeft picks the direction of fired
        /// shots and the facing of most animations, and Player3DeathCode picks its death animation
        /// from _isRight.
        /// </summary>
        private bool _isRight;
        private bool _isLeft;
        /// <summary>
        /// Set while a jump presses into a ceiling or an upper wall corner.
        /// CheckDoubleUpBlockLeftAndRight then gives back air acceleration once the player's narrow
        /// probe is clear of the wall.
        /// </summary>
        private bool _isDoubleUp;
        /// <summary>
        /// The target Y for the return trip. GoToStartingLocation stops moving the player
        /// vertically once Y reaches it.
        /// </summary>
        private float _startingLocationY;
        /// <summary>
        /// This is mainly used to animate once through every sprite sheet before allowing animation to switch.
        /// </summary>
        private int animationDelay;
        /// <summary>
        /// A jump sound sets _soundPlayed and clears _soundReset. The 5-frame _soundResetTimer must
        /// then run out before another jump plays the sound, counts in Global.timesJumped or earns
        /// jump points.
        /// </summary>
        private bool _soundReset;
        private int _soundResetTimer;
        private bool _soundPlayed;
        /// <summary>
        /// When false, SetCollidingBubble does nothing and every directional AmIColliding check
        /// returns false. AmICollidingWithWalls does not read it.
        /// </summary>
        public static bool canPlayer3Collide = true;
        private bool _isPlayer3MovingToStartPosition;
        private bool _playedDeathSoundOnce;
        private int _colorChanger;
        private bool _cyan;
        /// <summary>
        /// Set when the bubble-break animation reaches its last frame in GoToStartingLocation. From
        /// then on that method no longer restarts the break animation.
        /// </summary>
        public static bool Player3IsReady = false;
        /// <summary>
        /// Set by Player3DeathCode. While it is true, Update holds the character still until the
        /// death animation ends.
        /// </summary>
        private bool _died;
        /// <summary>
        /// _invincibility blocks every enemy and hazard death. _invincibilityTimer counts the 200
        /// flashing frames after a respawn, and while it runs the water branch cannot clear
        /// _invincibility.
        /// </summary>
        private bool _invincibility;
        private int _invincibilityTimer;
        /// <summary>
        /// _stunned freezes movement and shows the stunned pose. It clears itself as soon as
        /// _stunnedTimer, loaded from _stunTimerMax, counts down to zero.
        /// </summary>
        private bool _stunned;
        public static bool CanJumpSound = true;
        /// <summary>
        /// The number of frames between shots while fire is held. Only the values 30 and 15 select
        /// a fire animation, and Player3DeathCode sets it back to 30.
        /// </summary>
        public static int FireTimerMax = 30;
        private int _fireTimer;
        /// <summary>
        /// IsShoesActive and TemporaryBoost both set SpeedScale to 50 and double gravity while
        /// falling or jumping, and IsShoesActive also stops distanceRun from counting. The shoe,
        /// boost and bonus flags are cleared on respawn and on elimination.
        /// </summary>
        public static bool IsShoesActive = false;
        public static bool TemporaryBoost = false;
        public static bool BlowLightningBubbles = false;
        /// <summary>
        /// The number of shots left as fireballs. While it is above zero, each shot spawns a
        /// Fireball instead of a bubble and uses one up.
        /// </summary>
        public static int FireballAmount = 0;
        /// <summary>
        /// Handles walking and jumping. Its Axis and JumpButton are forced by Update rather than
        /// read from a device.
        /// </summary>
        private PlatformingMovement movement;
        /// <summary>
        /// Set to 32 while rising or on the frame of a jump, then counted down on each free frame.
        /// While it is above zero, a falling player keeps its own vertical speed instead of the
        /// fixed 100.
        /// </summary>
        public int JumpTimer;
        /// <summary>
        /// A second box with the same size and offset as the body box, used for every wall and
        /// popping probe. CheckDoubleUpBlockLeftAndRight narrows it briefly and must put it back.
        /// </summary>
        private Collider jumpingCollider;
        private int _stunnedTimer, _stunTimerMax;
        /// <summary>
        /// Limits the zap sound to once per 20 frames while a little lightning bolt keeps touching
        /// the player.
        /// </summary>
        private int _zapTimer;
        /// <summary>
        /// _isInWater together with _water makes the player ride one water entity at a fixed offset
        /// until jump is pressed.
        /// </summary>
        private bool _isInWater;
        private bool _isInFire;
        private Water _water;
        /// <summary>
        /// The number of frames spent in fire before jumping is allowed again. It is reset to 50 as
        /// soon as the player leaves the fire.
        /// </summary>
        private int tempTimer;

        /// <summary>
        /// Death-bubble drift state: whether the bubble overlaps another one, and the random angle
        /// it is pushed along while it does.
        /// </summary>
        private bool _amICollidingWithBubbles;
        /// <summary>
        /// Moves the death bubble. RunBubbleMovementCode forces its Axis from the air-current
        /// checks, and Freeze keeps it still outside that mode.
        /// </summary>
        private BasicMovement bubbleMovement;
        private float _forcedBubbleSpeed;
        private double bubbleAngleInRadians;
        /// <summary>
        /// Written by GetAngle as the chosen angle plus 180 degrees.
        /// </summary>
        private double reverseAngleInRadians;
        /// <summary>
        /// firstTimer counts frames until a new push angle may be picked. bubbleTimer counts frames
        /// until the next full check for overlapping bubbles.
        /// </summary>
        private int firstTimer;
        private int bubbleTimer;
        /// <summary>
        /// Read by RunBubbleMovementCode, where any of the player one, two or four flags starts the
        /// pop animation. All four are cleared when the pop ends.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;
        private double angleInRadians;
        /// <summary>
        /// Each flag allows one 1000-point FruitScore for popping that player's death bubble.
        /// SetCollidingBubble sets it again when player three touches that player outside a death
        /// bubble.
        /// </summary>
        private bool _scoreP1Once;
        private bool _scoreP2Once;
        private bool _scoreP4Once;
        /// <summary>
        /// Lets the boss-death branch in Update set _bubbled and _isAngle only on the first frame
        /// the boss is dead.
        /// </summary>
        private bool _onlySetOnce;
        #endregion

        /// <summary>
        /// Places the character and builds its sprites, colliders and both movement components. It
        /// starts facing left, with its timers at their starting values.
        /// </summary>
        public Player3(float x, float y)
        {
            X = x;
            Y = y;

            _spriteMap = new Spritemap<string>("assets/gfx/Player/Player3.png", 32, 32);
            AddNewSprites();
            Graphic = _spriteMap;

            //body hitbox, the one enemies, items and the other players collide with
            SetHitbox(14, 14, (int)Global.Type.PLAYER3);
            // The 14×14 box sits 9 pixels in from the corner of the 32×32 frame, which leaves 9
            // pixels on each side (9 + 14 + 9 = 32).
            Collider.X = 9;
            Collider.Y = 9;

            //same box, used to probe walls and bubbles around the player
            jumpingCollider = new BoxCollider(14, 14, (int)Global.Type.PLAYER3JUMPINGCOLLIDER);
            jumpingCollider.X = 9;
            jumpingCollider.Y = 9;
            AddCollider(jumpingCollider);

            //walking and jumping, fed from the P3 buttons at the start of Update
            movement = new PlatformingMovement(150, 400, 10);
            movement.Axis = new Axis();
            movement.JumpButton = new Button();
            movement.Collider = Collider;
            movement.JumpStrength = 320;
            movement.VariableJumpHeight = false;
            // Allows a single jump of strength 320, with the same height whether or not jump is
            // held.
            movement.JumpsMax = 1;
            movement.AddCollision((int)Global.Type.SOLID);
            //stands on the bubbles that SetCollidingBubble pops from above while jump isn't held
            movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE, (int)Global.Type.CYANBUBBLE, (int)Global.Type.ORANGEBUBBLE, (int)Global.Type.PURPLEBUBBLE,
                (int)Global.Type.LIGHTNINGBUBBLE, (int)Global.Type.WATERBUBBLE, (int)Global.Type.FIREBUBBLE,
                (int)Global.Type.ERED, (int)Global.Type.X, (int)Global.Type.T, (int)Global.Type.EGREEN, (int)Global.Type.N, (int)Global.Type.D);
            // Ground acceleration is set back to 65 on each normal frame, because Player3NoMove,
            // GoToStartingLocation and RunBubbleMovementCode zero it. Air acceleration starts at 0
            // and is chosen each frame by the wall checks.
            movement.Acceleration[AccelType.Ground] = 65;
            movement.Acceleration[AccelType.Air] = 0;

            //floating in the death bubble, driven by the air currents
            bubbleMovement = new BasicMovement(100, 100, 10);
            bubbleMovement.Axis = new Axis();
            // Kept frozen so the death-bubble movement does nothing until the last life is lost.
            // Update then unfreezes it.
            bubbleMovement.Freeze = true;
            _forcedBubbleSpeed = 1;

            AddComponents(movement.JumpButton, movement.Axis, bubbleMovement.Axis, movement, bubbleMovement);

            _first = true;
            // The intro starts on the circle at 150 degrees, 170 pixels from its centre, and
            // advances 2 degrees per frame.
            _radius = 170;
            _angle = 150;
            _rotationSpeed = 2;
            _isAngle = true;
            _onlySetOnce = true;
            _isPlayer3MovingToStartPosition = true;
            // Armed so the first death plays its sound and resets power-ups. Player3DeathCode
            // clears it, and a respawn or an elimination arms it again.
            _playedDeathSoundOnce = true;
            _soundReset = true;
            _soundResetTimer = 5;
            // A lightning stun lasts 50 frames, and standing in fire blocks jumping for 50 frames.
            _stunTimerMax = 50;
            tempTimer = 50;
            //on the right edge in a 3 player game, third from the left in a 4 player game
            _isLeft = true;
            _isRight = false;
            _spriteMap.Play("standLeft");
        }

        /// <summary>
        /// Runs one frame, and the order matters. Button state goes into the movement component
        /// first, then colour effects and firing. Next comes one of the died, stunned, death-bubble
        /// or normal branches, then the return-to-start logic, the timers, the end of the death
        /// animation, and finally the idle animation choice.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // While canMove is false, both inputs are forced to neutral, so the movement component
            // sees no input. Holding left and right together gives 1 − 1 = 0 on the axis.
            Controller c = Global.Player3Session.Controller;
            bool canMove = !_bubbled && !_died && !_stunned && !Global.IsPlayer3DeathBubbled;
            movement.Axis.ForceStateX(canMove ? (c.Button("P3Right").Down ? 1 : 0) - (c.Button("P3Left").Down ? 1 : 0) : 0);
            movement.JumpButton.ForceState(canMove && c.Button("P3Jump").Down);
            // Published every frame for other code to read.
            Global.Player3X = X;
            Global.Player3Y = Y;
            Global.Player3CurrentAnim = _spriteMap.CurrentAnim;

            // Flashing after a respawn: _cyan toggles whenever _colorChanger is zero. The counter
            // is reloaded with 3 and decremented in the same frame, so the colour switches between
            // black and white every third frame. A heart effect skips this block and uses the same
            // counter for its own tint.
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
                    _spriteMap.Color = new Color(Color.Black);
                }
                else
                {
                    _spriteMap.Color = new Color(Color.White);
                }
                if (_colorChanger > 0)
                {
                    _colorChanger--;
                }
            }
            else
            {
                // Once the timer runs out, or while a heart effect is active, invincibility ends
                // here. The water branch later in the frame can set it again.
                _invincibility = false;
                _spriteMap.Color = new Color(Color.White);
            }

            // Shoes or a boost give SpeedScale 50 instead of 100. Standing in fire later in the
            // same frame overrides this with 300.
            if (IsShoesActive || TemporaryBoost)
            {
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            // Uses the same toggling as above with a reload of 8, so the tint switches between
            // cyan and magenta every eighth frame.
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
                    _spriteMap.Color = new Color(Color.Cyan);
                }
                else
                {
                    _spriteMap.Color = new Color(Color.Magenta);
                }
                if (_colorChanger > 0)
                {
                    _colorChanger--;
                }
            }
            else
            if (!_invincibility)
            {
                // Outside the heart effect the tint returns to white, unless invincibility is
                // still set.
                _spriteMap.Color = new Color(Color.White);
            }

            // Runs on the first frame only. On level 0 it starts the opening bubble animation.
            if (_first)
            {
                _first = false;
                if (Global.Level == 0)
                    _spriteMap.Play("bubbleAnimation");
            }
            if (!_bubbled && !_died && !_stunned && !Global.IsPlayer3DeathBubbled)
            {

                // Fire is read as held, so keeping it down fires again every FireTimerMax frames.
                // _fireTimer only counts down in the free-to-act block at the end of Update.
                // Setting animationDelay to 25 keeps the idle animation choice from replacing the
                // fire animation.
                if (c.Button("P3Fire").Down && _fireTimer <= 0)
                {
                    _fireTimer = FireTimerMax;
                    animationDelay = 25;
                 
                    // fireball 
                    if (FireballAmount > 0)
                    {
                        // A fireball stock takes priority over lightning bubbles. Only bubbles
                        // count toward Global.bubblesBlown.
                        Scene.Add(new Fireball(X, Y, _isLeft, Global.Player3BubbleSpeed, false));
                    }
                    else if(BlowLightningBubbles)
                    {
                        Scene.Add(new FiredBubble3(X, Y, _isLeft, true)); 
                        Global.bubblesBlown++;
                    }
                    else
                    {
                        Scene.Add(new FiredBubble3(X, Y, _isLeft, false));
                        Global.bubblesBlown++;
                    }
                    if (Global.DoesPlayer3GetPointsWhileBlowingBubbles)
                    {
                        Global.Score3 += 100;
                    }
                    // The stock is spent after the shot is added, so the last fireball still fires
                    // and plays the blast sound.
                    if (FireballAmount > 0)
                    {
                        FireballAmount--;
                        SoundManager.PlayRequestedSound("_fireBlast", 0.7f);
                    }
                    else
                    {
                        SoundManager.PlayRequestedSound("_blowBubble", 0.7f);
                    }
                    // The fire animation follows the shot rate. A rate of 30 plays the
                    // single-frame animation, and 15 plays the two-frame fast one, which
                    // StopWalkingAnimations ends on its second frame. Any other FireTimerMax
                    // leaves the current animation as it is.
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

            #region Left Right Jump Animations
                // Reacts only on the frame a button goes down. Within one frame, left wins over
                // right and right wins over jump, and jump is ignored while standing in fire.
                if (!_bubbled && !_died && !_stunned && !Global.IsPlayer3DeathBubbled)
                {
                    if (c.Button("P3Left").Pressed)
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
                    else if (c.Button("P3Right").Pressed)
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
                    else if (c.Button("P3Jump").Pressed && !_isInFire)
                    {
                        // CanJumpSound is only ever cleared here.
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

                // On release, the animation follows whichever other button is still held. For
                // example, letting go of left while holding right turns the player to walk right.
                if (!_bubbled && !_died && !_stunned && !_isInFire && !Global.IsPlayer3DeathBubbled)
                {
                    if (c.Button("P3Left").Released)
                    {
                        if (c.Button("P3Jump").Down)
                        {
                            _spriteMap.Play("jumpLeft");
                        }
                        else if (c.Button("P3Right").Down)
                        {
                            _spriteMap.Play("walkRight");
                            _isRight = true;
                            _isLeft = false;
                        }
                    }
                    if (c.Button("P3Right").Released)
                    {
                        if (c.Button("P3Jump").Down)
                        {
                            _spriteMap.Play("jumpRight");
                        }
                        else if (c.Button("P3Left").Down)
                        {
                            _spriteMap.Play("walkLeft");
                            _isRight = false;
                            _isLeft = true;
                        }
                    }
                    // Releasing jump always shows a fall pose, facing the held direction or else
                    // the current facing.
                    if (c.Button("P3Jump").Released)
                    {
                        if (c.Button("P3Right").Down)
                        {
                            _isRight = true;
                            _isLeft = false;
                            _spriteMap.Play("fallRight");
                        }
                        else if (c.Button("P3Left").Down)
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
            #endregion Left Right Jump Animations

            //player 3 hitbox when happy
            if (Global.IsPlayer3DeathBubbled == false)
            {
                // Whenever the body box's X offset differs from 9, the box is restored to 14×14 at
                // offset 9. This undoes any resize once the player is no longer death-bubbled.
                if (this.Collider.X != 9)
                {
                    this.Collider.X = 9;
                    this.Collider.Y = 9;
                    this.Collider.Width = 14;
                    this.Collider.Height = 14;
                }
            }

            // Exactly one branch runs: dead, stunned, floating in a death bubble, or normal play.
            // While _bubbled is set, neither of the last two runs.
            if (_died)
            {
                // Speed, acceleration and gravity stay zero until the death animation ends.
                Player3NoMove();
            }
            else
            if (_stunned)
            {
                if (_isLeft)
                {
                    ChangeAnimTo("stunnedLeft");
                }
                else
                {
                    ChangeAnimTo("stunnedRight");
                }
                Player3NoMove();
            }
            else
            if (Global.IsPlayer3DeathBubbled && !_bubbled)
            {
                // Death-bubble mode, reached only after the last life is lost.
                RunBubbleMovementCode();
            }
            else
                if (!_bubbled) //not in bubble
                {
                    // In fire, the speed scale is 300, jumping is off for the first 50 frames and
                    // the stunned pose is shown. Leaving the fire resets the 50-frame count and
                    // turns jumping back on.
                    Collider fireCollider = Collide((int)X, (int)Y, (int)Global.Type.FIRE);
                    if (fireCollider != null)
                    {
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
                    if (fireCollider == null)
                    {
                        _isInFire = false;
                        tempTimer = 50;
                        movement.JumpEnabled = true;
                    }

                    #region Player3 Inside Water Code
                    // _water is picked up by the water check at the end of
                    // CheckRightLeftBubbleCollisions later in this frame, so riding starts on the
                    // frame after contact. While the water is above Y 480, the player is
                    // invincible. Unless jumping or holding jump, the player is snapped to the
                    // water's X, 11 pixels above it. Pressing jump, or the last fruit landing,
                    // lets go.
                    if (_isInWater && _water.Y < 480)
                    {
                        _invincibility = true;

                        if (!_jumping && !c.Button("P3Jump").Down)
                        {
                            X = _water.X;
                            Y = (_water.Y - 11);
                        }
                        if (c.Button("P3Jump").Pressed || Global.HasLastFruitLanded)
                        {
                            _isInWater = false;
                            _water = null;
                        }
                    }
                    else
                    if (!_isInWater && _invincibilityTimer <= 0)
                    {
                        // Out of water and with no respawn timer running, invincibility ends.
                        _invincibility = false;
                    }
                    #endregion

                    #region Player 3 scoring
                    // Any speed in either axis counts as moving. Each such frame adds 1 to
                    // distanceRun unless shoes are active, and adds 1 point while the moving bonus
                    // is on.
                    if (System.Math.Abs(movement.SumSpeedY) > 0 || System.Math.Abs(movement.SumSpeedX) > 0)
                    {
                        if (!IsShoesActive)
                        {
                            Global.distanceRun++;
                        }

                        if (Global.DoesPlayer3GetPointsWhileMoving)
                        {
                            Global.Score3 += 1;
                        }
                    }
                    #endregion

                    movement.Acceleration[AccelType.Ground] = 65;

                    // Being in the air with zero vertical speed is taken as the start of a fall.
                    if (!movement.OnGround && System.Math.Abs(movement.SumSpeedY) <= 0)
                    {
                        _falling = true;
                        _jumping = false;
                    }
                    // A jump on this frame overrides the falling guess above.
                    if (movement.JustJumped)
                    {
                        _falling = false;
                        _jumping = true;
                    }
                    // Only the first jump in a 5-frame window plays the sound, counts in
                    // timesJumped and earns the 500-point jump bonus. Later jumps in that window
                    // are silent and uncounted.
                    if (movement.JustJumped && _soundReset)
                    {
                        _soundPlayed = true;
                        _soundReset = false;
                        SoundManager.PlayRequestedSound("_jump", 0.5f);
                        Global.timesJumped++;
                        if (Global.DoesPlayer3GetPointsWhileJumping)
                        {
                            Global.Score3 += 500;
                        }
                    }
                    // The window counts down only after a sound has played, and re-arms at zero.
                    if (_soundResetTimer > 0 && _soundPlayed)
                    {
                        _soundResetTimer--;
                    }
                    if (_soundResetTimer <= 0 && _soundPlayed)
                    {
                        _soundReset = true;
                        _soundPlayed = false;
                        _soundResetTimer = 5;
                    }
                    // Standing on ground clears falling, and being off the ground without jumping
                    // sets it.
                    if (movement.OnGround)
                    {
                        _falling = false;
                    }
                    if (!movement.OnGround && !_jumping)
                    {
                        _falling = true;
                    }
                    // A vertical speed above 100 in either direction, while not falling, is
                    // treated as a jump.
                    if (System.Math.Abs(movement.SumSpeedY) > 100 && !_falling)
                    {
                        _jumping = true;
                    }
                    // While falling, once JumpTimer has run out the vertical speed is fixed at
                    // 100. Horizontal speed is zeroed each frame, so only acceleration moves the
                    // player sideways, and gravity is 10, or 20 with shoes or a boost.
                    if (_falling)
                    {
                        if (JumpTimer <= 0)
                        {
                            movement.Speed.Y = 100;
                        }
                        if (IsShoesActive || TemporaryBoost)
                        {
                            movement.Gravity = 20;
                        }
                        else
                        {
                            movement.Gravity = 10;
                        }
                        movement.Speed.X = 0;
                        CheckDoubleUpBlockLeftAndRight(c);
                        // Solid collision, which is removed while rising, is added back only when
                        // the probe box is clear of walls and solids are not already listed. So a
                        // player who rose through a platform lands on it only after passing fully
                        // through.
                        if (!AmICollidingWithWalls(jumpingCollider) && !movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }
                    }
                    // While rising, JumpTimer is held at 32 and solids are removed from the
                    // movement's collision list, so the player passes up through platforms.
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
                        movement.RemoveCollision((int)Global.Type.SOLID);

                        // Pressing right or left into a wall that also continues 8 pixels higher
                        // stops air movement, and so does a ceiling found both 1 and 9 pixels
                        // above. The sideways probe reaches |SumSpeedX + 8| pixels: 8 at rest, or
                        // 3 when SumSpeedX is −5. Otherwise air acceleration is 50.
                        if ((AmICollidingRightUp((int)System.Math.Abs(8), (int)System.Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && AmICollidingRight((int)System.Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && c.Button("P3Right").Down) ||
                            (AmICollidingLeftUp((int)System.Math.Abs(8), (int)System.Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && AmICollidingLeft((int)System.Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && c.Button("P3Left").Down))
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                            _isDoubleUp = true;
                        }
                        else
                        if (AmICollidingUp((int)System.Math.Abs(1), jumpingCollider) && AmICollidingUp((int)System.Math.Abs(9), jumpingCollider))
                        {
                            movement.Acceleration[AccelType.Air] = 0;
                            _isDoubleUp = true;
                        }
                        else
                        {
                            movement.Acceleration[AccelType.Air] = 50;
                            _isDoubleUp = false;
                        }
                        // Runs after the choice above and can overwrite the air acceleration
                        // again.
                        CheckDoubleUpBlockLeftAndRight(c);
                    }
                    else
                    if (!_falling)
                    {
                        // On the ground there is no air acceleration and no gravity.
                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Gravity = 0;
                    }
                    // Pushes and hits use the body box. The popping probes use the jump box, 4
                    // pixels down only while jump is not held, and 8 pixels up on every frame.
                    CheckRightLeftBubbleCollisions(c);
                    if (!c.Button("P3Jump").Down)
                    {
                        SetCollidingBubble((int)System.Math.Abs(4), jumpingCollider);
                    }
                    SetCollidingBubble((int)System.Math.Abs(8), jumpingCollider, true);
                    // Removing solids on the jump frame itself lets the rise start through a
                    // platform before the rising branch takes over on later frames.
                    if (movement.JustJumped)
                    {
                        JumpTimer = 32;
                        movement.RemoveCollision((int)Global.Type.SOLID);
                    }
                    // Screen wrap: X below −24 goes to 711, and X above 711 goes to −24. Y below
                    // −24 goes to 471, and Y above 471 goes to −24 and counts one in Global.b2t.
                    // For example, X = −25 becomes 711.
                    int offScreenLimit = 24; //for characters
                    if (X < -offScreenLimit)
                    {
                        X = 711;
                    }
                    else
                    if (X > 711)
                    {
                        X = -offScreenLimit;
                    }
                    if (Y < -offScreenLimit)
                    {
                        Y = 471;
                    }
                    else
                    if (Y > 471)
                    {
                        Y = -offScreenLimit;
                        Global.b2t++;
                    }
                }
            #region Run Away from Enemies after level and before level
            // During the level-0 intro the character circles the point (300, 150). At 150 degrees
            // it sits at about (152.8, 235), and at 2 degrees per frame one full circle takes 180
            // frames.
            if (IntroScreen.IntroTimer > 0 && Global.Level == 0)
            {
                _bubbled = true;
                X = 300 + _radius * (float)System.Math.Cos(_angle * System.Math.PI / 180);
                Y = 150 + _radius * (float)System.Math.Sin(_angle * System.Math.PI / 180);
                _angle += _rotationSpeed;
            }
            else
                if (_bubbled)
                {
                    // On the first bubbled frame, a heading is computed toward this player's start
                    // spot. After the boss dies, the spot is fixed at (672 or 475, 438) and its X
                    // is written back to Global. Otherwise it is the stored start X, with the Y
                    // chosen by Global.Warp values 0 to 6. Three players use the fourth start X,
                    // and four players use the third.
                    if (_isAngle)
                    {
                        if (Global.IsBossDead)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(672, 438);
                                Global.FourthStartingLocationX = 672;
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(475, 438);
                                Global.ThirdStartingLocationX = 475;
                            }
                            _startingLocationY = 438;
                        }
                        else
                        if (Global.Warp == 0)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY);
                            }
                        }
                        else
                        if (Global.Warp == 1)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY1);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY1);
                            }
                        }
                        else
                      if (Global.Warp == 2)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY2);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY2);
                            }
                        }
                        else
                      if (Global.Warp == 3)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY3);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY3);
                            }
                        }
                        else
                      if (Global.Warp == 4)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY4);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY4);
                            }
                        }
                        else
                      if (Global.Warp == 5)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY5);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY5);
                            }
                        }
                        else
                      if (Global.Warp == 6)
                        {
                            if (Global.NumberOfPlayers == 3)
                            {
                                GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY6);
                            }
                            else if (Global.NumberOfPlayers == 4)
                            {
                                GetStartingLocationAngle(Global.ThirdStartingLocationX, Global.PlayerStartingLocationY6);
                            }
                        }
                    }

                    // Runs on every bubbled frame, also after arrival, to hold the player still
                    // and finish the ready animation.
                    GoToStartingLocation();
                }
            // Runs on every frame, in every state.
            StopWalkingAnimations();

            // Each of these puts the player back into return-to-start mode: the level-0 intro
            // ending, the collection timer running out, or the first frame after the boss dies.
            // The boss case also asks for a new heading.
            if (IntroScreen.IntroTimer <= 0 && Global.Level == 0)
            {
                _bubbled = true;
            }

            if (Global.CollectionTimer <= 0)
            {
                _bubbled = true;
            }

            if (Global.IsBossDead && _onlySetOnce)
            {
                _onlySetOnce = false;
                _bubbled = true;
                _isAngle = true;
            }
            #endregion
            //Timers
            if (_invincibilityTimer > 0)
            {
                // These counters run every frame regardless of state, and a stun ends as soon as
                // its timer is zero.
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

            //reset to starting location after death
            if ((_spriteMap.CurrentAnim == "deathRight" && _spriteMap.CurrentFrameIndex == 9) ||
                (_spriteMap.CurrentAnim == "deathLeft" && _spriteMap.CurrentFrameIndex == 9))
            {
                // Frame index 9 is the last of the ten-frame death animations. Both branches
                // change the animation, which is what keeps this block from running again on the
                // next frame.
                if (Global.Player3Lives > 0)
                {
                    // With lives left, the player goes back to the start X (the fourth for three
                    // players, otherwise the third) at Y 440, facing left and invincible for 200
                    // frames. Boosts and bonus flags are cleared, player-three particles are
                    // destroyed, and one life is used.
                    float startingX = Global.NumberOfPlayers == 3 ? Global.FourthStartingLocationX : Global.ThirdStartingLocationX;
                    X = startingX;
                    Y = 440;
                    ChangeAnimTo("standLeft");
                    _isLeft = true;
                    _isRight = false;
                    _invincibility = true;
                    _invincibilityTimer = 200;
                    _died = false;
                    _playedDeathSoundOnce = true;
                    TemporaryBoost = false;
                    IsShoesActive = false;
                    Global.DoesPlayer3GetPointsWhileJumping = false;
                    Global.DoesPlayer3GetPointsWhileMoving = false;
                    Global.DoesPlayer3GetPointsWhileBlowingBubbles = false; //leaving this on causes issues
                    foreach (Particle p in GetEntities<Particle>())
                    {
                        if (p.IsPlayer3)
                        {
                            p.Destroy();
                        }
                    }
                    Global.Player3Lives--;
                }
                else
                {
                    // Out of lives, the same clean-up runs, then the character becomes a death
                    // bubble with its BasicMovement unfrozen, and the game checks whether all
                    // players are out.
                    TemporaryBoost = false;
                    IsShoesActive = false;
                    Global.DoesPlayer3GetPointsWhileJumping = false;
                    Global.DoesPlayer3GetPointsWhileMoving = false;
                    Global.DoesPlayer3GetPointsWhileBlowingBubbles = false;
                    foreach (Particle p in GetEntities<Particle>())
                    {
                        if (p.IsPlayer3)
                        {
                            p.Destroy();
                        }
                    }
                    Global.IsPlayer3DeathBubbled = true;
                    _died = false;
                    ChangeAnimTo("deathBubble");
                    bubbleMovement.Freeze = false;
                    _playedDeathSoundOnce = true;
                    Global.ArePlayersEliminated(Scene);
                }
            }
            // End-of-frame bookkeeping runs only while the player is free to act, so the fire and
            // animation delays pause during stuns, bubbles and fire.
            if (!_bubbled && !_died && !_stunned && !_isInFire && !Global.IsPlayer3DeathBubbled)
            {
                // Counts down to −1 and stops there.
                if (JumpTimer >= 0)
                {
                    JumpTimer--;
                }

                // Both flags set together, or a vertical speed of 350 or more, resolves to
                // falling.
                if ((_jumping && _falling) || System.Math.Abs(movement.SumSpeedY) >= 350)
                {
                    _falling = true;
                    _jumping = false;
                }

                if (_fireTimer > 0)
                {
                    _fireTimer--;
                }

                if (animationDelay > 0)
                {
                    animationDelay--;
                }
                // Once no fire animation is being protected, the stand, fall or jump pose for the
                // current facing starts, unless that pose is already showing.
                if (animationDelay <= 0)
                {
                    if (_isLeft && _spriteMap.CurrentAnim != "standLeft" && !_falling && !_jumping)
                    {
                        _spriteMap.Play("standLeft");
                    }
                    else
                    if (!_isLeft && _spriteMap.CurrentAnim != "standRight" && !_falling && !_jumping)
                    {
                        _spriteMap.Play("standRight");
                    }
                    else
                    if (_isLeft && _spriteMap.CurrentAnim != "fallLeft" && _falling && !_jumping)
                    {
                        _spriteMap.Play("fallLeft");
                    }
                    else
                    if (!_isLeft && _spriteMap.CurrentAnim != "fallRight" && _falling && !_jumping)
                    {
                        _spriteMap.Play("fallRight");
                    }
                    else
                    if (_isLeft && _spriteMap.CurrentAnim != "jumpLeft" && !_falling && _jumping)
                    {
                        _spriteMap.Play("jumpLeft");
                    }
                    else
                    if (!_isLeft && _spriteMap.CurrentAnim != "jumpRight" && !_falling && _jumping)
                    {
                        _spriteMap.Play("jumpRight");
                    }
                }
            }
        }

        /// <summary>
        /// prevents multiple colliding bubbles
        /// </summary>
        /// <param name="cn"></param>
        private void CheckRightLeftBubbleCollisions(Controller cn)
        {
            // For each listed type, the body box at the current position finds at most one
            // overlapping entity. Holding right pushes it 5 pixels right, or else holding left
            // pushes it 5 pixels left. Each type is checked separately, so several different
            // things can be pushed in one frame.
            Collider dCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.D);
            if (dCollider != null)
            {
                D player3Dbubble = (D)dCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    player3Dbubble.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    player3Dbubble.X -= 5;
                }

            }

            Collider nCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.N);
            if (nCollider != null)
            {
                N player3Nbubble = (N)nCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    player3Nbubble.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    player3Nbubble.X -= 5;
                }
            }

            Collider eGreenCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.EGREEN);
            if (eGreenCollider != null)
            {
                Egreen player3Egreenbubble = (Egreen)eGreenCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    player3Egreenbubble.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    player3Egreenbubble.X -= 5;
                }
            }

            Collider tCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.T);
            if (tCollider != null)
            {
                T player3Tbubble = (T)tCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    player3Tbubble.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    player3Tbubble.X -= 5;
                }
            }

            Collider xCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.X);
            if (xCollider != null)
            {
                X player3Xbubble = (X)xCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    player3Xbubble.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    player3Xbubble.X -= 5;
                }
            }

            Collider redCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.ERED);
            if (redCollider != null)
            {
                Ered player3Ebubble = (Ered)redCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    player3Ebubble.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    player3Ebubble.X -= 5;
                }
            }

            Collider greenBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.GREENBUBBLE);
            if (greenBubbleCollider != null)
            {
                GreenBubble green = (GreenBubble)greenBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    green.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    green.X -= 5;
                }
            }

            Collider cyanBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.CYANBUBBLE);
            if (cyanBubbleCollider != null)
            {
                CyanBubble cyan = (CyanBubble)cyanBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    cyan.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    cyan.X -= 5;
                }
            }

            Collider purpleBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.PURPLEBUBBLE);
            if (purpleBubbleCollider != null)
            {
                PurpleBubble purple = (PurpleBubble)purpleBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    purple.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    purple.X -= 5;
                }
            }

            Collider orangeBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.ORANGEBUBBLE);
            if (orangeBubbleCollider != null)
            {
                OrangeBubble orange = (OrangeBubble)orangeBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    orange.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    orange.X -= 5;
                }
            }

            Collider lightningBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.LIGHTNINGBUBBLE);
            if (lightningBubbleCollider != null)
            {
                LightningBubble lightning = (LightningBubble)lightningBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    lightning.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    lightning.X -= 5;
                }
            }

            Collider waterBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.WATERBUBBLE);
            if (waterBubbleCollider != null)
            {
                WaterBubble water = (WaterBubble)waterBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    water.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    water.X -= 5;
                }
            }

            Collider fireBubbleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREBUBBLE);
            if (fireBubbleCollider != null)
            {
                FireBubble fire = (FireBubble)fireBubbleCollider.Entity;
                if (cn.Button("P3Right").Down)
                {
                    fire.X += 5;
                }
                else
                if (cn.Button("P3Left").Down)
                {
                    fire.X -= 5;
                }
            }

            #region Enemy Hurt Player3
            // A trapped enemy is pushed like a bubble. An untrapped one kills the player, unless
            // it is flashing a heart or the player is invincible.
            Collider chomperCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
            if (chomperCollider != null)
            {
                Chomper chomper = (Chomper)chomperCollider.Entity;
                if (chomper.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        chomper.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        chomper.X -= 5;
                    }
                }
                else
                {
                    if (!chomper.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider ghostCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
            if (ghostCollider != null)
            {
                Ghost ghost = (Ghost)ghostCollider.Entity;
                if (ghost.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        ghost.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        ghost.X -= 5;
                    }
                }
                else
                {
                    if (!ghost.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider springyCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
            if (springyCollider != null)
            {
                Springy springy = (Springy)springyCollider.Entity;
                if (springy.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        springy.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        springy.X -= 5;
                    }
                }
                else
                {
                    if (!springy.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider grumpyCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
            if (grumpyCollider != null)
            {
                Grumpy grumpy = (Grumpy)grumpyCollider.Entity;
                if (grumpy.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        grumpy.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        grumpy.X -= 5;
                    }
                }
                else
                {
                    if (!grumpy.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider pulpulCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
            if (pulpulCollider != null)
            {
                Pulpul pulpul = (Pulpul)pulpulCollider.Entity;
                if (pulpul.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        pulpul.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        pulpul.X -= 5;
                    }
                }
                else
                {
                    if (!pulpul.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider whaleCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.WHALE);
            if (whaleCollider != null)
            {
                Whale whale = (Whale)whaleCollider.Entity;
                if (whale.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        whale.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        whale.X -= 5;
                    }
                }
                else
                {
                    if (!whale.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider invaderCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.INVADER);
            if (invaderCollider != null)
            {
                Invader invader = (Invader)invaderCollider.Entity;
                if (invader.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        invader.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        invader.X -= 5;
                    }
                }
                else
                {
                    if (!invader.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            Collider drunkCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
            if (drunkCollider != null)
            {
                Drunk drunk = (Drunk)drunkCollider.Entity;
                if (drunk.IsTrapped == true)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        drunk.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        drunk.X -= 5;
                    }
                }
                else
                {
                    if (!drunk.IsFlashingHeart && !_invincibility)
                    {
                        Player3DeathCode();
                    }
                }
            }

            // The boss kills whenever it is not trapped and the player is not invincible. It has
            // no heart check and is never pushed.
            Collider bossCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.BOSS);
            if (bossCollider != null)
            {
                Boss boss = (Boss)bossCollider.Entity;
                if (!boss.IsTrapped && _invincibility == false)
                {
                    Player3DeathCode();
                }
            }

            // Only skulls whose WhatPlayer is "player3" hurt this player, and a hit also marks
            // that skull dead.
            Collider skullCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.SKULLS);
            if (skullCollider != null)
            {
                Skulls death = (Skulls)skullCollider.Entity;
                if (death.WhatPlayer == "player3" && _invincibility == false)
                {
                    Player3DeathCode();
                    death.IsDead = true;

                    // Runs only while Shared.IsSkullsReset is false. It restores level music,
                    // reloads HurryTimer with 4700, picks a new skull delay from Rand.Int(600,
                    // 700), and clears IsAngry on every enemy of the eight listed types.
                    if (!Shared.IsSkullsReset)
                    {
                        Shared.IsPlayRegularLevelMusic = true;
                        Shared.IsSkullsReset = true;
                        Shared.IsSkullsAdded = false;
                        Shared.HurryTimer = 4700;
                        Shared.IsHurryAdded = false;
                        Shared.IsSkullsAppearingTimer = Rand.Int(600, 700);
                        foreach (Chomper c2 in Scene.GetEntities<Chomper>())
                        {
                            c2.IsAngry = false;
                        }
                        foreach (Ghost g in Scene.GetEntities<Ghost>())
                        {
                            g.IsAngry = false;
                        }
                        foreach (Springy s in Scene.GetEntities<Springy>())
                        {
                            s.IsAngry = false;
                        }
                        foreach (Grumpy g2 in Scene.GetEntities<Grumpy>())
                        {
                            g2.IsAngry = false;
                        }
                        foreach (Pulpul p in Scene.GetEntities<Pulpul>())
                        {
                            p.IsAngry = false;
                        }
                        foreach (Whale w in Scene.GetEntities<Whale>())
                        {
                            w.IsAngry = false;
                        }
                        foreach (Invader i in Scene.GetEntities<Invader>())
                        {
                            i.IsAngry = false;
                        }
                        foreach (Drunk d in Scene.GetEntities<Drunk>())
                        {
                            d.IsAngry = false;
                        }
                    }
                }
            }

            // Other players are pushed only while they are in a death bubble.
            Collider charCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER);
            if (charCollider != null)
            {
                Player character = (Player)charCollider.Entity;
                if (Global.IsPlayerDeathBubbled)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        character.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        character.X -= 5;
                    }
                }
            }

            Collider char2Collider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2);
            if (char2Collider != null)
            {
                Player2 character2 = (Player2)char2Collider.Entity;
                if (Global.IsPlayer2DeathBubbled)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        character2.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        character2.X -= 5;
                    }
                }
            }

            Collider char4Collider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4);
            if (char4Collider != null)
            {
                Player4 character4 = (Player4)char4Collider.Entity;
                if (Global.IsPlayer4DeathBubbled)
                {
                    if (cn.Button("P3Right").Down)
                    {
                        character4.X += 5;
                    }
                    else
                    if (cn.Button("P3Left").Down)
                    {
                        character4.X -= 5;
                    }
                }
            }

            // Touching a Redrock switches it to its death animation, even when invincibility saves
            // the player.
            Collider piercerCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.REDROCK);
            if (piercerCollider != null)
            {
                Redrock rb = (Redrock)piercerCollider.Entity;
                rb.ChangeAnimTo("death");
                if(_invincibility == false)
                { 
                    Player3DeathCode();
                }
            }

            // A grumpy fireball is removed on contact, whether or not it kills.
            Collider fireballCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.GRUMPYFIREBALL);
            if (fireballCollider != null)
            {
                Fireball fireball = (Fireball)fireballCollider.Entity;
                fireball.RemoveSelf();
                if (_invincibility == false)
                {
                    Player3DeathCode();
                }
            }

            if (this.Collider.Collide((int)X, (int)Y, (int)Global.Type.INVADERLASER) != null)
            {
                if (_invincibility == false)
                {
                    Player3DeathCode();
                } 
            }

            if (this.Collider.Collide((int)X, (int)Y, (int)Global.Type.BOTTLE) != null)
            {
                if (_invincibility == false)
                {
                    Player3DeathCode();
                }
            }
            #endregion

            #region Water
            // Water is latched only while jump is not held. A new water entity replaces _water
            // only after the old one has reached Y 480. Until then, the first one touched is kept.
            Collider waterCollider = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.WATER);
            if (waterCollider != null)
            {
                if (!cn.Button("P3Jump").Down)
                {
                    Water water = (Water)waterCollider.Entity;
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
            #endregion
        }

        /// <summary>
        /// Can run several times in one frame when more than one hazard touches the player. _died
        /// is set every time, but the sound, the power-up reset and the death animation happen once
        /// per life, gated by _playedDeathSoundOnce. The reset sets 30-frame shots, bubble speed 3,
        /// no fireballs and no lightning bubbles.
        /// </summary>
        private void Player3DeathCode()
        {
            _died = true;
            if (_playedDeathSoundOnce)
            {
                _playedDeathSoundOnce = false;
                FireballAmount = 0;
                Global.Player3BubbleSpeed = 3;
                BlowLightningBubbles = false;
                FireTimerMax = 30;
                SoundManager.PlayRequestedSound("_death");
                if (_isRight)
                {
                    ChangeAnimTo("deathRight");
                }
                else
                {
                    ChangeAnimTo("deathLeft");
                }
            }
            // If the hurry countdown has run out and skulls have not been reset yet, dying resets
            // them the same way a skull hit does.
            if (Shared.HurryTimer <= 0 && !Shared.IsSkullsReset)
            {
                Shared.IsPlayRegularLevelMusic = true;
                Shared.IsSkullsReset = true;
                Shared.IsSkullsAdded = false;
                Shared.HurryTimer = 4700;
                Shared.IsHurryAdded = false;
                Shared.IsSkullsAppearingTimer = Rand.Int(600, 700);
                foreach (Chomper c in Scene.GetEntities<Chomper>())
                {
                    c.IsAngry = false;
                }
                foreach (Ghost g in Scene.GetEntities<Ghost>())
                {
                    g.IsAngry = false;
                }
                foreach (Springy s in Scene.GetEntities<Springy>())
                {
                    s.IsAngry = false;
                }
                foreach (Grumpy g in Scene.GetEntities<Grumpy>())
                {
                    g.IsAngry = false;
                }
                foreach (Pulpul p in Scene.GetEntities<Pulpul>())
                {
                    p.IsAngry = false;
                }
                foreach (Whale w in Scene.GetEntities<Whale>())
                {
                    w.IsAngry = false;
                }
                foreach (Invader i in Scene.GetEntities<Invader>())
                {
                    i.IsAngry = false;
                }
                foreach (Drunk d in Scene.GetEntities<Drunk>())
                {
                    d.IsAngry = false;
                }
            }
        }

        /// <summary>
        /// Chooses air acceleration near walls. If the jump box overlaps a wall while facing either
        /// way, solid collision is removed and a narrow strip 4 pixels wide at offset 15 is tested.
        /// When _isDoubleUp is set and that strip is at least 7 pixels clear of a wall on the
        /// facing side, air acceleration returns to 50. The box must then go back to width 14 at
        /// offset 9, because every other probe uses it.
        /// </summary>
        private void CheckDoubleUpBlockLeftAndRight(Controller cn)
        {
            if (AmICollidingWithWalls(jumpingCollider) && _isLeft)
            {
                movement.RemoveCollision((int)Global.Type.SOLID);
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;
                if (_isDoubleUp && !AmICollidingLeft(7, jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }
                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;
            }
            else
            if (AmICollidingWithWalls(jumpingCollider) && _isRight)
            {
                movement.RemoveCollision((int)Global.Type.SOLID);
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;
                if (_isDoubleUp && !AmICollidingRight(7, jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }
                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;
            }
            else
                if (AmICollidingRight((int)System.Math.Abs(movement.SumSpeedX + 2), jumpingCollider) && _isRight)
            {
                // When not overlapping a wall, a wall within |SumSpeedX + 2| pixels in the facing
                // direction stops air movement, for example within 5 pixels when SumSpeedX is 3.
                // Otherwise air acceleration is 50.
                movement.Acceleration[AccelType.Air] = 0;
            }
            else
                if (AmICollidingLeft((int)System.Math.Abs(movement.SumSpeedX + 2), jumpingCollider) && _isLeft)
            {
                movement.Acceleration[AccelType.Air] = 0;
            }
            else
            {
                movement.Acceleration[AccelType.Air] = 50;
            }
        }

        /// <summary>
        /// Zeroes speed, both accelerations and gravity. The normal branch sets ground acceleration
        /// back to 65, while gravity and air acceleration are chosen again by the falling and
        /// rising logic.
        /// </summary>
        private void Player3NoMove()
        {
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;
        }

        /// <summary>
        /// Calls Play only when a different animation is showing, so calling this every frame does
        /// not go through Play again for the same animation.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Frame indices refer to 32×32 cells of the player-three sheet, and _e = 14 is the common
        /// frame duration. Several lengths matter elsewhere. The death animations have ten frames,
        /// and reaching index 9 ends the death in Update. bubbleAnimationBreak has eight frames,
        /// and index 7 marks the player ready. pop and fireFast are cut at index 1.
        /// </summary>
        public void AddNewSprites()
        {
            float _e = 14;
            _spriteMap.Add("bubbleAnimation", new int[] { 0, 1 }, new float[] { _e, _e });
            _spriteMap.Add("bubbleAnimationBreak", new int[] { 1, 2, 1, 2, 1, 2, 1, 2 }, new float[] { 4, 4 });
            _spriteMap.Add("standRight", new int[] { 3, 4 }, new float[] { _e, _e });
            _spriteMap.Add("standLeft", new int[] { 14, 15 }, new float[] { _e, _e });
            _spriteMap.Add("walkRight", new int[] { 5, 4, 3 }, new float[] { _e, _e });
            _spriteMap.Add("walkLeft", new int[] { 16, 15, 14 }, new float[] { _e, _e });
            _spriteMap.Add("jumpRight", new int[] { 6 }, new float[] { _e, _e });
            _spriteMap.Add("jumpLeft", new int[] { 17 }, new float[] { _e, _e });
            _spriteMap.Add("fallRight", new int[] { 7, 8 }, new float[] { _e, _e });
            _spriteMap.Add("fallLeft", new int[] { 18, 19 }, new float[] { _e, _e });
            _spriteMap.Add("fireFastRight", new int[] { 9, 3 }, new float[] { 7, 7 });
            _spriteMap.Add("fireFastLeft", new int[] { 20, 14 }, new float[] { 7, 7 });
            _spriteMap.Add("fireRight", new int[] { 9 }, new float[] { 10, 10 });
            _spriteMap.Add("fireLeft", new int[] { 20 }, new float[] { 10, 10 });
            _spriteMap.Add("deathRight", new int[] { 10, 11, 12, 13, 10, 11, 12, 13, 25, 26 }, new float[] { 10, 10 });
            _spriteMap.Add("deathLeft", new int[] { 21, 22, 23, 24, 21, 22, 23, 24, 25, 26 }, new float[] { 10, 10 });
            _spriteMap.Add("stunnedRight", new int[] { 10 }, new float[] { 10, 10 });
            _spriteMap.Add("stunnedLeft", new int[] { 21 }, new float[] { 10, 10 });
            _spriteMap.Add("deathBubble", new int[] { 27, 28 }, new float[] { 10, 10 });
            _spriteMap.Add("pop", new int[] { 26, 25 }, new float[] { 10, 10 });
        }

        /// <summary>
        /// Stops all player walking animations
        /// </summary>
        public void StopWalkingAnimations()
        {
            // Applies only when neither _hMove nor _vMove is set and the player is not a death
            // bubble. Walking poses become standing ones, and stunned poses give way once
            // _stunnedTimer is zero.
            if (!_hMove && !_vMove && !Global.IsPlayer3DeathBubbled)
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
                }//switch player anims
            }
            // The fast fire animation is cut off on its second frame, whatever the movement flags
            // say.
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
        /// Sets the bool value on any bubble to true when all conditions are met.
        /// Trigger normal bubble falling.
        /// 
        /// Speed 8 is falling speed but upwards
        /// Speed 4 is falling speed middle
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="c"></param>
        public void SetCollidingBubble(int speed, Collider c, bool isCharacterGoingUp = false)
        {
            // The probe box is shifted speed pixels up when isCharacterGoingUp is set, otherwise
            // down, and is tested against each type in turn. Each type yields at most one hit per
            // call, and nothing happens while canPlayer3Collide is false.
            if (canPlayer3Collide)
            {
                #region Change Bubble's Property Condition
                Collider dCollider;
                if (isCharacterGoingUp)
                {
                    dCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.D);
                }
                else
                {
                    dCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.D);
                }
                // Each bubble found is marked as popped by player three, is told the player's
                // facing through isLeft, and earns 10 points.
                if (dCollider != null)
                {
                    D player3Dbubble = (D)dCollider.Entity;
                    player3Dbubble.isPlayerThreePopped = true;
                    player3Dbubble.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider nCollider;
                if (isCharacterGoingUp)
                {
                    nCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.N);
                }
                else
                {
                    nCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.N);
                }
                if (nCollider != null)
                {
                    N player3Nbubble = (N)nCollider.Entity;
                    player3Nbubble.isPlayerThreePopped = true;
                    player3Nbubble.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider eGreenCollider;
                if (isCharacterGoingUp)
                {
                    eGreenCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.EGREEN);
                }
                else
                {
                    eGreenCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.EGREEN);
                }
                if (eGreenCollider != null)
                {
                    Egreen player3Egreenbubble = (Egreen)eGreenCollider.Entity;
                    player3Egreenbubble.isPlayerThreePopped = true;
                    player3Egreenbubble.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider tCollider;
                if (isCharacterGoingUp)
                {
                    tCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.T);
                }
                else
                {
                    tCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.T);
                }
                if (tCollider != null)
                {
                    T player3Tbubble = (T)tCollider.Entity;
                    player3Tbubble.isPlayerThreePopped = true;
                    player3Tbubble.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider xCollider;
                if (isCharacterGoingUp)
                {
                    xCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.X);
                }
                else
                {
                    xCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.X);
                }
                if (xCollider != null)
                {
                    X player3Xbubble = (X)xCollider.Entity;
                    player3Xbubble.isPlayerThreePopped = true;
                    player3Xbubble.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider redCollider;
                if (isCharacterGoingUp)
                {
                    redCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ERED);
                }
                else
                {
                    redCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ERED);
                }
                if (redCollider != null)
                {
                    Ered player3Ebubble = (Ered)redCollider.Entity;
                    player3Ebubble.isPlayerThreePopped = true;
                    player3Ebubble.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider greenBubbleCollider;
                if (isCharacterGoingUp)
                {
                    greenBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.GREENBUBBLE);
                }
                else
                {
                    greenBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.GREENBUBBLE);
                }
                // The green, cyan, purple and orange bubbles also count in
                // Global.emptyBubblesPopped.
                if (greenBubbleCollider != null)
                {
                    GreenBubble green = (GreenBubble)greenBubbleCollider.Entity;
                    green.isPlayerThreePopped = true;
                    Global.emptyBubblesPopped++;
                    green.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider cyanBubbleCollider;
                if (isCharacterGoingUp)
                {
                    cyanBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.CYANBUBBLE);
                }
                else
                {
                    cyanBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.CYANBUBBLE);
                }
                if (cyanBubbleCollider != null)
                {
                    CyanBubble cyan = (CyanBubble)cyanBubbleCollider.Entity;
                    cyan.isPlayerThreePopped = true;
                    Global.emptyBubblesPopped++;
                    cyan.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider purpleBubbleCollider;
                if (isCharacterGoingUp)
                {
                    purpleBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PURPLEBUBBLE);
                }
                else
                {
                    purpleBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PURPLEBUBBLE);
                }
                if (purpleBubbleCollider != null)
                {
                    PurpleBubble purple = (PurpleBubble)purpleBubbleCollider.Entity;
                    purple.isPlayerThreePopped = true;
                    Global.emptyBubblesPopped++;
                    purple.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider orangeBubbleCollider;
                if (isCharacterGoingUp)
                {
                    orangeBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ORANGEBUBBLE);
                }
                else
                {
                    orangeBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ORANGEBUBBLE);
                }
                if (orangeBubbleCollider != null)
                {
                    OrangeBubble orange = (OrangeBubble)orangeBubbleCollider.Entity;
                    orange.isPlayerThreePopped = true;
                    Global.emptyBubblesPopped++;
                    orange.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider lightningBubbleCollider;
                if (isCharacterGoingUp)
                {
                    lightningBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.LIGHTNINGBUBBLE);
                }
                else
                {
                    lightningBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.LIGHTNINGBUBBLE);
                }
                // A lightning bubble is popped like the others, but it also stuns the player for
                // _stunTimerMax (50) frames.
                if (lightningBubbleCollider != null)
                {
                    LightningBubble lightning = (LightningBubble)lightningBubbleCollider.Entity;
                    lightning.isPlayerThreePopped = true;
                    lightning.isLeft = _isLeft;
                    _stunned = true;
                    _stunnedTimer = _stunTimerMax;
                    Global.Score3 += 10;
                }

                Collider lightningCollider;
                if (isCharacterGoingUp)
                {
                    lightningCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.LITTLELIGHTNINGBOLT);
                }
                else
                {
                    lightningCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.LITTLELIGHTNINGBOLT);
                }
                // A little lightning bolt stuns the player without being marked. Each touch
                // reloads the stun, and the zap sound plays at most once per 20 frames.
                if (lightningCollider != null)
                {
                    _stunned = true;
                    _stunnedTimer = _stunTimerMax;
                    if (_zapTimer <= 0)
                    {
                        _zapTimer = 20;
                        SoundManager.PlayRequestedSound("_zap", 0.7f);
                    }
                }

                Collider waterBubbleCollider;
                if (isCharacterGoingUp)
                {
                    waterBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.WATERBUBBLE);
                }
                else
                {
                    waterBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.WATERBUBBLE);
                }
                if (waterBubbleCollider != null)
                {
                    WaterBubble water = (WaterBubble)waterBubbleCollider.Entity;
                    water.isPlayerThreePopped = true;
                    water.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                Collider fireBubbleCollider;
                if (isCharacterGoingUp)
                {
                    fireBubbleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.FIREBUBBLE);
                }
                else
                {
                    fireBubbleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.FIREBUBBLE);
                }
                if (fireBubbleCollider != null)
                {
                    FireBubble fire = (FireBubble)fireBubbleCollider.Entity;
                    fire.isPlayerThreePopped = true;
                    fire.isLeft = _isLeft;
                    Global.Score3 += 10;
                }

                #region Collider for Enemies Popped By Player 3
                Collider chomperCollider;
                if (isCharacterGoingUp)
                {
                    chomperCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ENEMY);
                }
                else
                {
                    chomperCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ENEMY);
                }
                // A trapped enemy, or one flashing a heart, is popped: the last-enemy and
                // all-enemies checks run before it is destroyed, 10 points are added, and the pop
                // position is stored in Global. Any other enemy touched has its player-three
                // popped flag cleared.
                if (chomperCollider != null)
                {
                    Chomper chomper = (Chomper)chomperCollider.Entity;
                    if (chomper.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastChomper(chomper);
                        Shared.AreAllEnemiesDead(Scene);
                        chomper.isPlayerThreePopped = true;
                        chomper.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (chomper.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastChomper(chomper);
                            Shared.AreAllEnemiesDead(Scene);
                            chomper.isPlayerThreePopped = true;
                            chomper.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            chomper.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider ghostCollider;
                if (isCharacterGoingUp)
                {
                    ghostCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ENEMYGHOST);
                }
                else
                {
                    ghostCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ENEMYGHOST);
                }
                if (ghostCollider != null)
                {
                    Ghost ghost = (Ghost)ghostCollider.Entity;
                    if (ghost.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastGhost(ghost);
                        Shared.AreAllEnemiesDead(Scene);
                        ghost.isPlayerThreePopped = true;
                        ghost.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (ghost.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastGhost(ghost);
                            Shared.AreAllEnemiesDead(Scene);
                            ghost.isPlayerThreePopped = true;
                            ghost.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            ghost.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider springyCollider;
                if (isCharacterGoingUp)
                {
                    springyCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SPRINGY);
                }
                else
                {
                    springyCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SPRINGY);
                }
                if (springyCollider != null)
                {
                    Springy springy = (Springy)springyCollider.Entity;
                    if (springy.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastSpringy(springy);
                        Shared.AreAllEnemiesDead(Scene);
                        springy.isPlayerThreePopped = true;
                        springy.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (springy.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastSpringy(springy);
                            Shared.AreAllEnemiesDead(Scene);
                            springy.isPlayerThreePopped = true;
                            springy.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            springy.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider grumpyCollider;
                if (isCharacterGoingUp)
                {
                    grumpyCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.GRUMPY);
                }
                else
                {
                    grumpyCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.GRUMPY);
                }
                if (grumpyCollider != null)
                {
                    Grumpy grumpy = (Grumpy)grumpyCollider.Entity;
                    if (grumpy.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastGrumpy(grumpy);
                        Shared.AreAllEnemiesDead(Scene);
                        grumpy.isPlayerThreePopped = true;
                        grumpy.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (grumpy.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastGrumpy(grumpy);
                            Shared.AreAllEnemiesDead(Scene);
                            grumpy.isPlayerThreePopped = true;
                            grumpy.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            grumpy.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider pulpulCollider;
                if (isCharacterGoingUp)
                {
                    pulpulCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PULPUL);
                }
                else
                {
                    pulpulCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PULPUL);
                }
                if (pulpulCollider != null)
                {
                    Pulpul pulpul = (Pulpul)pulpulCollider.Entity;
                    if (pulpul.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastPulpul(pulpul);
                        Shared.AreAllEnemiesDead(Scene);
                        pulpul.isPlayerThreePopped = true;
                        pulpul.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (pulpul.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastPulpul(pulpul);
                            Shared.AreAllEnemiesDead(Scene);
                            pulpul.isPlayerThreePopped = true;
                            pulpul.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            pulpul.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider whaleCollider;
                if (isCharacterGoingUp)
                {
                    whaleCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.WHALE);
                }
                else
                {
                    whaleCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.WHALE);
                }
                if (whaleCollider != null)
                {
                    Whale whale = (Whale)whaleCollider.Entity;
                    if (whale.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastWhale(whale);
                        Shared.AreAllEnemiesDead(Scene);
                        whale.isPlayerThreePopped = true;
                        whale.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (whale.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastWhale(whale);
                            Shared.AreAllEnemiesDead(Scene);
                            whale.isPlayerThreePopped = true;
                            whale.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            whale.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider invaderCollider;
                if (isCharacterGoingUp)
                {
                    invaderCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.INVADER);
                }
                else
                {
                    invaderCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.INVADER);
                }
                if (invaderCollider != null)
                {
                    Invader invader = (Invader)invaderCollider.Entity;
                    if (invader.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastInvader(invader);
                        Shared.AreAllEnemiesDead(Scene);
                        invader.isPlayerThreePopped = true;
                        invader.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (invader.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastInvader(invader);
                            Shared.AreAllEnemiesDead(Scene);
                            invader.isPlayerThreePopped = true;
                            invader.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            invader.isPlayerThreePopped = false;
                        }
                    }
                }

                Collider drunkCollider;
                if (isCharacterGoingUp)
                {
                    drunkCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.DRUNK);
                }
                else
                {
                    drunkCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.DRUNK);
                }
                if (drunkCollider != null)
                {
                    Drunk drunk = (Drunk)drunkCollider.Entity;
                    if (drunk.IsTrapped == true)
                    {
                        Global.CheckIfYouAreLastDrunk(drunk);
                        Shared.AreAllEnemiesDead(Scene);
                        drunk.isPlayerThreePopped = true;
                        drunk.Destroy();
                        Global.Score3 += 10;

                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        if (drunk.IsFlashingHeart == true)
                        {
                            Global.CheckIfYouAreLastDrunk(drunk);
                            Shared.AreAllEnemiesDead(Scene);
                            drunk.isPlayerThreePopped = true;
                            drunk.Destroy();
                            Global.Score3 += 10;

                            Global.PlayerThreeEnemyPoppedX = X;
                            Global.PlayerThreeEnemyPoppedY = Y;
                        }
                        else
                        {
                            drunk.isPlayerThreePopped = false;
                        }
                    }
                }
                #endregion

                #region Player1, Player2 and Player4 Bubble Interaction
                Collider charCollider;
                if (isCharacterGoingUp)
                {
                    charCollider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PLAYER);
                }
                else
                {
                    charCollider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PLAYER);
                }
                // Touching player one while it is in a death bubble marks it popped by player
                // three and stores the pop position. The 1000-point FruitScore is added only while
                // _scoreP1Once is set. Touching that player outside a death bubble sets
                // _scoreP1Once again and clears the mark.
                if (charCollider != null)
                {
                    Player character = (Player)charCollider.Entity;
                    if (Global.IsPlayerDeathBubbled)
                    {
                        character.isPlayerThreePopped = true;
                        if (_scoreP1Once)
                        {
                            _scoreP1Once = false;
                            Scene.Add(new FruitScore(X, Y, 3, 1000, false));
                        }
                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP1Once = true;
                        character.isPlayerThreePopped = false;
                    }
                }

                Collider char2Collider;
                if (isCharacterGoingUp)
                {
                    char2Collider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PLAYER2);
                }
                else
                {
                    char2Collider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PLAYER2);
                }
                // Same rules for player two, using _scoreP2Once.
                if (char2Collider != null)
                {
                    Player2 character = (Player2)char2Collider.Entity;
                    if (Global.IsPlayer2DeathBubbled)
                    {
                        character.isPlayerThreePopped = true;
                        if (_scoreP2Once)
                        {
                            _scoreP2Once = false;
                            Scene.Add(new FruitScore(X, Y, 3, 1000, false));
                        }
                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP2Once = true;
                        character.isPlayerThreePopped = false;
                    }
                }

                Collider char4Collider;
                if (isCharacterGoingUp)
                {
                    char4Collider = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PLAYER4);
                }
                else
                {
                    char4Collider = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PLAYER4);
                }
                // Same rules for player four, using _scoreP4Once.
                if (char4Collider != null)
                {
                    Player4 character4 = (Player4)char4Collider.Entity;
                    if (Global.IsPlayer4DeathBubbled)
                    {
                        character4.isPlayerThreePopped = true;
                        if (_scoreP4Once)
                        {
                            _scoreP4Once = false;
                            Scene.Add(new FruitScore(X, Y, 3, 1000, false));
                        }
                        Global.PlayerThreeEnemyPoppedX = X;
                        Global.PlayerThreeEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP4Once = true;
                        character4.isPlayerThreePopped = false;
                    }
                }
                #endregion
                #endregion
            }
        }

        /// <summary>
        /// Checks if character is colliding with walls
        /// </summary>
        /// <returns></returns>
        public bool AmICollidingWithWalls(Collider c)
        {
            // Tests the given collider at the current position against solids. Unlike the
            // directional checks below, it runs even when canPlayer3Collide is false.
            if (c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if character is colliding with walls "during showing animation" before allowing character to move on
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool AmICollidingRight(int speed, Collider c)
        {
            // Tests the collider moved speed pixels to the right, and returns false whenever
            // canPlayer3Collide is off.
            if (canPlayer3Collide)
            {
                if (c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Checks if character is colliding with walls "during showing animation" before allowing character to move on
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool AmICollidingLeft(int speed, Collider c)
        {
            // Tests the collider moved speed pixels to the left, with the same canPlayer3Collide
            // gate.
            if (canPlayer3Collide)
            {
                if (c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Checks if character is colliding with walls "during showing animation" before allowing character to move on
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool AmICollidingUp(int speed, Collider c)
        {
            // Tests the collider moved speed pixels up, with the same gate. Update calls it with 1
            // and 9 to detect a ceiling.
            if (canPlayer3Collide)
            {
                if (c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID) != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Checks if character is colliding with walls "during showing animation" before allowing character to move on
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool AmICollidingDown(int speed, Collider c)
        {
            // Tests the collider moved speed pixels down, with the same gate.
            if (canPlayer3Collide)
            {
                if (c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID) != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Checks if character is colliding with walls "during showing animation" before allowing character to move on
        /// </summary>
        /// <param name="yspeed"></param>
        /// <param name="xspeed"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool AmICollidingRightUp(int yspeed, int xspeed, Collider c)
        {
            // Tests the collider moved xspeed pixels right and yspeed pixels up, to find an upper
            // corner of a wall.
            if (canPlayer3Collide)
            {
                if (c.Collide((int)X + xspeed, (int)Y - yspeed, (int)Global.Type.SOLID) != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Checks if character is colliding with walls "during showing animation" before allowing character to move on
        /// </summary>
        /// <param name="yspeed"></param>
        /// <param name="xspeed"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool AmICollidingLeftUp(int yspeed, int xspeed, Collider c)
        {
            // The left-hand counterpart of AmICollidingRightUp.
            if (canPlayer3Collide)
            {
                if (c.Collide((int)X - xspeed, (int)Y - yspeed, (int)Global.Type.SOLID) != null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// this method returns player into the level
        /// </summary>
        public void GoToStartingLocation()
        {
            // Movement is zeroed so that only the position updates below move the player.
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;

            // With three players, X moves along the heading by Player3Speed × 6 × cos on each
            // frame until it reaches the fourth start X or 673, and is clamped once at or past the
            // target. For example, from (300, 200) toward (672, 438) the heading is about 3.71
            // radians, so at speed 1 X grows by about 5.06 and Y by about 3.22 per frame.
            if (Global.NumberOfPlayers == 3)
            {
                if ((int)X != Global.FourthStartingLocationX && (int)X < 673)
                {
                    X -= int.Parse(Global.Player3Speed.ToString()) * 6 * (float)System.Math.Cos(_angleInRadians);
                }
                else
                if (X >= Global.FourthStartingLocationX)
                {
                    X = Global.FourthStartingLocationX;
                }
            }
            else
                if ((int)X > Global.ThirdStartingLocationX)
            {
                // With four players, X steps straight toward the third start X by twice
                // Player3Speed per frame, ignoring the heading.
                X -= int.Parse(Global.Player3Speed.ToString()) * 2;
            }
            else
            if ((int)X < Global.ThirdStartingLocationX)
            {
                X += int.Parse(Global.Player3Speed.ToString()) * 2;
            }
            else
            {
                X += 0;
            }
            // While still travelling and below CameraY + 440, the player moves down 4 pixels per
            // frame. Otherwise Y follows the heading while above the target, or rises one pixel
            // per frame while below it.
            if (Y > Global.GAME.Scene.CameraY + 480 - 40 && _isPlayer3MovingToStartPosition)
            {
                Y += 4;
            }
            else
                if ((int)Y < _startingLocationY)
            {
                Y -= int.Parse(Global.Player3Speed.ToString()) * 6 * (float)System.Math.Sin(_angleInRadians);
            }
            else
                if ((int)Y > _startingLocationY)
            {
                Y--;
            }
            else
            if ((int)Y == _startingLocationY)
            {
                Y = _startingLocationY;
            }

            // Reaching the target Y ends the trip and starts the bubble-break animation, unless
            // the player is already ready.
            if (Y >= _startingLocationY)
            {
                if (_spriteMap.CurrentAnim != "bubbleAnimationBreak" && !Player3IsReady)
                {
                    ChangeAnimTo("bubbleAnimationBreak");
                }
                _isPlayer3MovingToStartPosition = false;
            }
            // The last frame, index 7, marks the player ready and shows either the death bubble or
            // the standing pose. Unless the boss is dead, the game then checks whether all players
            // are ready.
            if (_spriteMap.CurrentAnim == "bubbleAnimationBreak" && _spriteMap.CurrentFrameIndex == 7)
            {
                Player3IsReady = true;
                if (Global.IsPlayer3DeathBubbled)
                {
                    ChangeAnimTo("deathBubble");
                }
                else
                {
                    ChangeAnimTo("standLeft");
                }

                if (!Global.IsBossDead)
                {
                    Global.CheckIfPlayersAreReady();
                }
            }
            // The travelling animation is held only until arrival.
            if (_isPlayer3MovingToStartPosition)
            {
                ChangeAnimTo("bubbleAnimation");
            }
        }

        /// <summary>
        /// Computes the heading once per trip. It takes atan2 of the player's offset from the
        /// target, adding 4 to each axis, plus a random amount from Rand.Float(0.1f), and moves a
        /// negative result into 0 to 2π. GoToStartingLocation subtracts the cosine and sine of this
        /// angle, which moves the player toward the target. This method also sets the target Y.
        /// </summary>
        public void GetStartingLocationAngle(float locationX, float locationY)
        {
            _isAngle = false;
            Point start = new Point((int)locationX, (int)locationY);
            Point end = new Point((int)X, (int)Y);
            _angleInRadians = System.Math.Atan2(end.Y - start.Y + 4, end.X - start.X + 4) + Rand.Float(0.1f);
            //negative makes mc go around the opposite way
            if (_angleInRadians < 0)
            {
                _angleInRadians += 2 * System.Math.PI;
            }
            _angleInDegrees = MathHelper.ToDegrees((float)_angleInRadians);
            _startingLocationY = locationY;
        }

        /// <summary>
        /// Movement code during player death bubble mode.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            // Keeps the platforming movement still and its jump button disabled. The bubble moves
            // only through BasicMovement and the pushes below.
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;

            if (movement.JumpButton.Enabled)
            {
                movement.JumpButton.Enabled = false;
            }
            // A full overlap check runs whenever bubbleTimer runs out, every 1000 to 2000 frames.
            // Once an overlap is found, it is rechecked every frame until the bubbles are apart.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }
            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            // While overlapping, the bubble moves 7 pixels per frame opposite
            // bubbleAngleInRadians. At an angle of 0 it moves 7 pixels left.
            if (_amICollidingWithBubbles)
            {
                float force = _forcedBubbleSpeed * 7;
                X -= force * (float)System.Math.Cos(bubbleAngleInRadians);
                Y -= force * (float)System.Math.Sin(bubbleAngleInRadians);
            }
            // For air currents, the first match out of left, right, up and down forces the axis to
            // a unit push in that direction.
            if (Shared.AmICollidingWithAirLeft(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }
            else
            if (Shared.AmICollidingWithAirRight(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }
            else
            if (Shared.AmICollidingWithAirUp(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }
            else
            if (Shared.AmICollidingWithAirDown(Collider, X, Y))
            {
                bubbleMovement.Axis.ForceState(0, _forcedBubbleSpeed);
            }

            // Another player's touch freezes the bubble and starts the pop animation. At its
            // second frame, Shared.CheckIfImNextToAnother runs, the death bubble ends, jumping is
            // re-enabled, every popped flag is cleared, and the player stands facing its last
            // direction.
            if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerFourPopped)
            {
                bubbleMovement.Freeze = true;
                ChangeAnimTo("pop");
            }
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, this.Collider, this, _isLeft, Scene);
                Global.IsPlayer3DeathBubbled = false;
                movement.JumpButton.Enabled = true;
                isPlayerOnePopped = false;
                isPlayerTwoPopped = false;
                isPlayerThreePopped = false;
                isPlayerFourPopped = false;
                _died = false;
                if (_isLeft)
                {
                    ChangeAnimTo("standLeft");
                }
                else
                {
                    ChangeAnimTo("standRight");
                }
            }
            if (firstTimer > 0)
            {
                firstTimer--;
            }
            // While overlapping, a new push angle between 0 and 359 degrees is picked every 100 to
            // 200 frames.
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }
            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }
            // Uses the same wrap limits as normal play, but without the b2t count.
            int offScreenLimit = 24; //for characters
            if (X < -offScreenLimit)
            {
                X = 711;
            }
            else
            if (X > 711)
            {
                X = -offScreenLimit;
            }
            if (Y < -offScreenLimit)
            {
                Y = 471;
            }
            else
            if (Y > 471)
            {
                Y = -offScreenLimit;
            }
            // Just above the top edge, the bubble is nudged 5 pixels further up when the top air
            // rises, otherwise 5 pixels down.
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                Y = Y - 5;
                return;
            }
            else
            if (Y < -20)
            {
                Y = Y + 5;
                return;
            }
        }
        
        /// <summary>
        /// Returns the angle in radians and, as a side effect, stores the opposite direction. For
        /// 90 degrees it returns π/2 and stores 270 degrees, which is 3π/2.
        /// </summary>
        public double GetAngle(float angle)
        {
            double angleInRadians1 = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return angleInRadians1;
        }

        public override void Render()
        {
            base.Render();
        }

        /// <summary>
        /// Removes the entity from its scene.
        /// </summary>
        public void Destroy()
        {
            base.RemoveSelf();
        }
    }
}
