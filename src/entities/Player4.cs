using System;
using Otter;
using BubbleGame.Utility;
using BubbleGame.scenes;
using BubbleGame.entities.effects;
using BubbleGame.entities.Enemies;
using BubbleGame.particles;

namespace BubbleGame.entities
{
	/// <summary>
	/// Player-four entity. The private flags _died, _stunned and _bubbled, together with
	/// Global.IsPlayer4DeathBubbled, choose which branch of Update runs, and firing, input
	/// animations and the movement timers are skipped while any of them is set.
	/// </summary>
	class Player4 : Otter.Entity
	{
		//// Animations
		private Spritemap<string> _spriteMap;
		//// Movement
		private bool _hMove;
		/// <summary>
		/// Only read by StopWalkingAnimations, together with _hMove, where both must be false for
		/// walking sprites to turn into standing ones.
		/// </summary>
		private bool _vMove;
        /// <summary>
        /// Set true by the constructor and cleared on the first Update, which starts the floating
        /// bubble animation if the level is 0.
        /// </summary>
        private bool _first;
		/// <summary>
		/// Recomputed each frame from movement.OnGround, movement.SumSpeedY and
		/// movement.JustJumped; it chooses the fall gravity, when SOLID collision comes back, and
		/// the fall sprites.
		/// </summary>
		private bool _falling;
		/// <summary>
		/// Set on the frame a jump starts and while vertical speed exceeds 100 without falling; the
		/// timer section turns it into falling once both flags are set or vertical speed reaches
		/// 350.
		/// </summary>
		private bool _jumping;
		/// <summary>
		/// True while the player rides the level bubble: during the level 0 intro orbit, after the
		/// collection timer runs out, or once the boss dies. It blocks input and, outside the intro
		/// orbit, hands movement to GoToStartingLocation.
		/// </summary>
		private bool _bubbled;
        /// <summary>
        /// Intro orbit radius in pixels around the point (490, 150); with the starting _angle of
        /// 150 degrees the first orbit position is about (342.8, 235).
        /// </summary>
        private float _radius;
        /// <summary>
        /// Intro orbit angle in degrees; it drops by _rotationSpeed on each intro frame, so the
        /// player circles in the direction of decreasing angle.
        /// </summary>
        private float _angle;
        /// <summary>
        /// Degrees subtracted from _angle per intro frame; at 2, one full circle takes 180 frames.
        /// </summary>
        private float _rotationSpeed;
		
		//// Angle
        private double _angleInRadians;
        private double _angleInDegrees;
        /// <summary>
        /// True when the heading to the starting location still has to be computed.
        /// GetStartingLocationAngle clears it, and the boss-death transition sets it again so a
        /// fresh heading is taken for that trip.
        /// </summary>
        private bool _isAngle;
        /// <summary>
        /// Facing flags. Every assignment in this class sets _isRight and _isLeft to opposite
        /// values, and the firing, death, stun and idle animations pick their side from them.
        /// </summary>
        private bool _isRight;
        private bool _isLeft;
        /// <summary>
        /// Set by the jumping branch when a wall lies diagonally ahead or a ceiling is found both 1
        /// and 9 pixels above; CheckDoubleUpBlockLeftAndRight reads it to give back air
        /// acceleration once its narrow probe is clear of the wall.
        /// </summary>
        private bool _isDoubleUp;
        /// <summary>
        /// Target Y of the trip to the starting location, stored by GetStartingLocationAngle or set
        /// to 438 after the boss dies.
        /// </summary>
        private float _startingLocationY;
        
        //// Animation Delay
        private int animationDelay;
        /// <summary>
        /// Frames between shots, shared by all Player4 instances through being static.
        /// Player4DeathCode sets it to 30, and the fire animations are chosen only when it equals
        /// 30 (normal) or 15 (fast).
        /// </summary>
        public static int FireTimerMax = 1;
        /// <summary>
        /// Static switch read by the directional probes and by SetCollidingBubble; when false those
        /// probes report no wall and nothing is popped. AmICollidingWithWalls does not read it.
        /// </summary>
        public static bool canPlayer4Collide = true;

        /// <summary>
        /// _soundReset, _soundPlayed and _soundResetTimer form a short lockout for the jump sound:
        /// a jump that starts while _soundReset is false plays no sound, is not counted in
        /// Global.timesJumped and earns no jump bonus.
        /// </summary>
        private bool _soundReset;
		private int _soundResetTimer;
        private bool _soundPlayed;
        /// <summary>
        /// Static flag cleared by this class when the jump button is pressed in normal play.
        /// </summary>
        public static bool CanJumpSound = true;
        /// <summary>
        /// Static flag set when the bubble-break animation reaches its last frame in
        /// GoToStartingLocation; while it is set, reaching the start row does not start the break
        /// animation again.
        /// </summary>
        public static bool Player4IsReady = false;
        /// <summary>
        /// Static power-up flags; either one halves movement.SpeedScale from 100 to 50 and doubles
        /// the jump and fall gravity from 10 to 20. Both are cleared when a death animation ends.
        /// </summary>
        public static bool IsShoesActive = false;
        public static bool TemporaryBoost = false;
        /// <summary>
        /// When set, and no fireballs remain, each shot spawns FiredBubble4 with its extra argument
        /// true; Player4DeathCode clears it.
        /// </summary>
        public static bool BlowLightningBubbles = false;
        /// <summary>
        /// Fireballs left to shoot. While above zero, each shot spawns a Fireball instead of a
        /// bubble, plays the fire-blast sound and uses one up; death resets it to 0.
        /// </summary>
        public static int FireballAmount = 0;

        /// <summary>
        /// True from construction until the bubble reaches or passes _startingLocationY. While it
        /// is true, GoToStartingLocation keeps the travelling bubble animation and lets a bubble
        /// low on the screen sink 4 pixels a frame.
        /// </summary>
        private bool _isPlayer4MovingToStartPosition;
        /// <summary>
        /// True means the next call to Player4DeathCode is the first of a death and plays its sound
        /// and animation. It is cleared there and set again when the death animation ends, so
        /// repeated hits during one death do not restart it.
        /// </summary>
        private bool _playedDeathSoundOnce;
        /// <summary>
        /// Frame countdown for colour flashing. It is reset to 3 for the invincibility flash and to
        /// 8 for the heart flash, and _cyan is toggled each time it runs out.
        /// </summary>
        private int _colorChanger;
        /// <summary>
        /// Phase of the colour flash: black or cyan while true, white or magenta while false,
        /// depending on which flash is running.
        /// </summary>
        private bool _cyan;
        /// <summary>
        /// Set by Player4DeathCode. While it is true, Update freezes movement and blocks input
        /// until the death animation reaches its last frame.
        /// </summary>
        private bool _died;
        /// <summary>
        /// While true, contact with enemies and hazards does not call Player4DeathCode. It is set
        /// on respawn and while riding water, and cleared at the start of Update whenever the
        /// invincibility timer has run out or the heart effect is on.
        /// </summary>
        private bool _invincibility;
        /// <summary>
        /// Frames of invincibility left. It is set to 200 on respawn, decremented in the timer
        /// section, and drives the black-and-white flash.
        /// </summary>
        private int _invincibilityTimer;
        /// <summary>
        /// Set by touching a lightning bubble or a small bolt; the timer section clears it once
        /// _stunnedTimer reaches 0.
        /// </summary>
        private bool _stunned;

        /// <summary>
        /// Frames until the next shot is allowed; it counts down only in normal play, in the timer
        /// section at the end of Update.
        /// </summary>
        private int _fireTimer;
        /// <summary>
        /// Walking and jumping controller. Its Axis and JumpButton are not bound to input; instead
        /// they are forced from the P4 buttons at the start of each Update.
        /// </summary>
        private PlatformingMovement movement;
        /// <summary>
        /// Public countdown, held at 32 on every jumping frame and decremented in normal play.
        /// While it is above 0 a fall is left to gravity; once it reaches 0 the falling branch pins
        /// the downward speed at 100.
        /// </summary>
        public int JumpTimer;
        /// <summary>
        /// Second 14 by 14 box at the same offset as the body, typed PLAYER4JUMPINGCOLLIDER, used
        /// as the probe for walls, ceilings and bubbles. CheckDoubleUpBlockLeftAndRight narrows it
        /// briefly and restores its size before returning.
        /// </summary>
        Otter.Collider jumpingCollider;
        /// <summary>
        /// Frames of stun left; each stunning contact sets it to _stunTimerMax, which is 50.
        /// </summary>
        private int _stunnedTimer;
        private int _stunTimerMax;
        /// <summary>
        /// Frames until the zap sound may play again; it is set to 20 each time the sound plays.
        /// </summary>
        private int _zapTimer;
        /// <summary>
        /// True while riding the water entity held in _water; Update copies that entity's position
        /// onto the player each frame unless a jump is in progress.
        /// </summary>
        private bool _isInWater;
        private bool _isInFire;
        private Water _water;
        /// <summary>
        /// Frames spent in fire before jumping is allowed again. It starts at 50, counts down while
        /// the player touches FIRE, and is reset to 50 on leaving it.
        /// </summary>
        private int tempTimer;
        /// <summary>
        /// Cached result of Shared.AmICollidingWithOtherBubbles for the death bubble; it is
        /// refreshed every frame while true, and otherwise only when bubbleTimer runs out.
        /// </summary>
        private bool _amICollidingWithBubbles;
        /// <summary>
        /// Moves the death bubble. It stays frozen until the player becomes a death bubble and is
        /// frozen again when another player pops it.
        /// </summary>
        private BasicMovement bubbleMovement;
        /// <summary>
        /// Axis magnitude pushed into bubbleMovement by air currents; multiplied by 7, it is also
        /// the per-frame step away from overlapping bubbles.
        /// </summary>
        private float _forcedBubbleSpeed;
        /// <summary>
        /// Random heading, in radians, chosen through GetAngle; the death bubble steps opposite to
        /// it while it overlaps other bubbles.
        /// </summary>
        private double bubbleAngleInRadians;
        /// <summary>
        /// Opposite of the last heading from GetAngle, 180 degrees further round.
        /// </summary>
        private double reverseAngleInRadians;
        /// <summary>
        /// Frames until the next random separation heading; it is reset from Rand.Int(100, 200)
        /// each time a heading is chosen.
        /// </summary>
        private int firstTimer;
        /// <summary>
        /// Frames until the next full check for overlapping bubbles; it is reset from
        /// Rand.Int(1000, 2000).
        /// </summary>
        private int bubbleTimer;
        /// <summary>
        /// Public popped-by flags for this player's death bubble. When any of the first three is
        /// true, RunBubbleMovementCode plays the pop, and all four are cleared when it finishes.
        /// This class sets the same-named field on the other players' entities.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;

        private double angleInRadians;
        /// <summary>
        /// _scoreP1Once, _scoreP2Once and _scoreP3Once let SetCollidingBubble add one 1000-point
        /// FruitScore per rescue. Each starts false and is armed only when this player touches that
        /// player while it is not in a death bubble.
        /// </summary>
        private bool _scoreP2Once;
        private bool _scoreP3Once;
        private bool _scoreP1Once;
        /// <summary>
        /// Makes the boss-death transition in Update run once; it is cleared the first time
        /// Global.IsBossDead is seen.
        /// </summary>
        private bool _onlySetOnce;

        /// <summary>
        /// Places the player, builds its sprites, body hitbox, probe collider and two movement
        /// components, and sets the starting state. AddNewSprites must fill the sprite map before
        /// the final Play call can start standLeft.
        /// </summary>
        public Player4(float x, float y)
        {
            this.X = x;
            this.Y = y;

            //// Animations
            _spriteMap = new Spritemap<string>("assets/gfx/Player/Player4.png", 32, 32);
            // Adds every named animation that later Play and ChangeAnimTo calls refer to.
            AddNewSprites();
            this.Graphic = _spriteMap;

            //// Body hitbox, the one enemies, items and the other players collide with
            SetHitbox(14, 14, (int)Global.Type.PLAYER4);
            // An offset of 9 centres the 14 by 14 box in the 32 by 32 frame, covering pixels 9 to
            // 22 on both axes; Update restores these values if they change outside the death
            // bubble.
            this.Collider.X = 9;
            this.Collider.Y = 9;

            //// Same box, used to probe walls and bubbles around the player
            jumpingCollider = new BoxCollider(14, 14, (int)Global.Type.PLAYER4JUMPINGCOLLIDER);
            // Same offset and size as the body box, so probes made with it match the body's
            // footprint.
            jumpingCollider.X = 9;
            jumpingCollider.Y = 9;
            AddCollider(jumpingCollider);

            //// Walking and jumping, fed from the P4 buttons at the start of Update
            movement = new PlatformingMovement(150, 400, 10);
            // Fresh Axis and Button objects. Update drives them with ForceStateX and ForceState
            // from the controller, and forcing them to 0 and false is how blocked states stop
            // walking and jumping.
            movement.Axis = new Axis();
            movement.JumpButton = new Button();
            // Walking collision is resolved with the body hitbox, not with the probe collider.
            movement.Collider = this.Collider;
            movement.JumpStrength = 320;
            // A fixed-height jump of strength 320, with one jump allowed before landing.
            movement.VariableJumpHeight = false;
            movement.JumpsMax = 1;
            // SOLID starts enabled. The jumping branch of Update removes it so the player rises
            // through platforms, and the falling branch adds it back once the probe collider is
            // clear of walls.
            movement.AddCollision((int)Global.Type.SOLID);
            //stands on the bubbles that SetCollidingBubble pops from above while jump isn't held
            movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE, (int)Global.Type.CYANBUBBLE, (int)Global.Type.ORANGEBUBBLE, (int)Global.Type.PURPLEBUBBLE,
                (int)Global.Type.LIGHTNINGBUBBLE, (int)Global.Type.WATERBUBBLE, (int)Global.Type.FIREBUBBLE,
                (int)Global.Type.ERED, (int)Global.Type.X, (int)Global.Type.T, (int)Global.Type.EGREEN, (int)Global.Type.N, (int)Global.Type.D);
            // Ground acceleration of 65 with no air control. The jumping branch and
            // CheckDoubleUpBlockLeftAndRight raise air acceleration to 50 when no wall is in the
            // way, and normal play sets ground acceleration back to 65 after states that zero it.
            movement.Acceleration[AccelType.Ground] = 65;
            movement.Acceleration[AccelType.Air] = 0;

            //// Floating in the death bubble, driven by the air currents
            bubbleMovement = new BasicMovement(100, 100, 10);
            bubbleMovement.Axis = new Axis();
            // Frozen so the death-bubble mover stays idle until the player runs out of lives.
            bubbleMovement.Freeze = true;
            _forcedBubbleSpeed = 1;

            // Registers both controls and both movers with the entity so that Otter updates them
            // along with it.
            AddComponents(movement.JumpButton, movement.Axis, bubbleMovement.Axis, movement, bubbleMovement);

            //// Starting state
            _first = true;
            _radius = 170;
            _angle = 150;
            _rotationSpeed = 2;
            // _isAngle and _isPlayer4MovingToStartPosition start true, so the first trip on the
            // level bubble computes a heading and shows the travelling animation;
            // _playedDeathSoundOnce starts true, so the first death plays its effects.
            _isAngle = true;
            _onlySetOnce = true;
            _isPlayer4MovingToStartPosition = true;
            _playedDeathSoundOnce = true;
            _soundReset = true;
            _soundResetTimer = 5;
            // Stun lasts 50 frames and the jump lock in fire lasts 50 frames; the player starts
            // facing left.
            _stunTimerMax = 50;
            tempTimer = 50;
            _isLeft = true;
            _isRight = false;
            _spriteMap.Play("standLeft");
        }

        /// <summary>
        /// Per-frame logic, in this order: input into the movers, published position, colour
        /// effects, firing and input animations, the movement state machine, the level-bubble trip,
        /// level transitions, timers, the end of the death animation, and idle animations. Several
        /// blocks set the same movement fields, so the later block wins within a frame; for
        /// example, the fire branch's SpeedScale of 300 overrides the power-up scale set earlier.
        /// </summary>
        public override void Update()
		{
            base.Update();

            // Movement input is cleared while the player is in a death bubble, dead, stunned or
            // riding the level bubble. Holding left and right together gives 0, as 1 minus 1.
            Controller c = Global.Player4Session.Controller;
            bool canMove = !_bubbled && !_died && !_stunned && !Global.IsPlayer4DeathBubbled;
            movement.Axis.ForceStateX(canMove ? (c.Button("P4Right").Down ? 1 : 0) - (c.Button("P4Left").Down ? 1 : 0) : 0);
            movement.JumpButton.ForceState(canMove && c.Button("P4Jump").Down);

            //// global settings
            Global.Player4X = this.X;
            Global.Player4Y = this.Y;
            Global.Player4CurrentAnim = _spriteMap.CurrentAnim;

            //// Color Changing
            if (_invincibilityTimer > 0 && !Global.IsChaknHeart)
            {
                // Toggles _cyan when the countdown is spent and restarts it at 3. Because the same
                // frame then decrements it, the colour switches between black and white every
                // third frame.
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
                    this._spriteMap.Color = new Otter.Color(Otter.Color.Black);
                }
                else
                {
                    this._spriteMap.Color = new Otter.Color(Otter.Color.White);
                }

                if (_colorChanger > 0)
                {
                    _colorChanger--;
                }
            }
            else
            {
                // Reached when the invincibility timer is spent or the heart effect is on. The
                // water code further down sets _invincibility again on each frame the player rides
                // water.
                _invincibility = false;
                this._spriteMap.Color = new Otter.Color(Otter.Color.White);
            }

            //// shoes and temporary boost
            if (IsShoesActive || TemporaryBoost)
            {
                // Power-ups halve the speed scale; the fire branch later in this frame can still
                // replace it with 300.
                movement.SpeedScale = 50;
            }
            else
            {
                movement.SpeedScale = 100;
            }

            // Heart effect: the same toggle, with an 8-frame period between cyan and magenta. It
            // runs after the invincibility flash, so its colour wins; without it, white is
            // restored unless invincibility is flashing.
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
                    this._spriteMap.Color = new Otter.Color(Otter.Color.Cyan);
                }
                else
                {
                    this._spriteMap.Color = new Otter.Color(Otter.Color.Magenta);
                }

                if (_colorChanger > 0)
                {
                    _colorChanger--;
                }
            }
            else if(!_invincibility)
            {
                this._spriteMap.Color = new Otter.Color(Otter.Color.White);
            }

            #region Constant Movement Input And Animation Input
            //// Check to see if first bubble played.
            if (_first)
            {
                // Runs once. On the intro level it starts the floating bubble animation used
                // during the orbit.
                _first = false;
                if (Global.Level == 0)
                {
                    _spriteMap.Play("bubbleAnimation");
                }
            }
            
            // Firing and input-driven animations happen only in normal play.
            if(!_bubbled && !_died && !_stunned && !Global.IsPlayer4DeathBubbled)
            {
                //// Firing
                if (c.Button("P4Fire").Down && _fireTimer <= 0)
                {
                    _fireTimer = FireTimerMax;
                    // Holds off the idle-animation switch for 25 frames so that the fire animation
                    // can show.
                    animationDelay = 25;
					// Fireballs take priority over lightning bubbles, which take priority over
					// plain bubbles, and only the two bubble kinds add to Global.bubblesBlown.
					// Each shot starts at the player's position and receives _isLeft.
					if (FireballAmount > 0)
					{    
						Scene.Add(new bubbles.Fireball(this.X, this.Y, _isLeft, Global.Player4BubbleSpeed, false, false));
                    }
                    else if(BlowLightningBubbles)
                    {
                        Scene.Add(new bubbles.FiredBubble4(this.X, this.Y, _isLeft, true));
                        Global.bubblesBlown++;

                    }
                    else
                    {
						Scene.Add(new bubbles.FiredBubble4(this.X, this.Y, _isLeft));
						Global.bubblesBlown++;
                    }

                    // Bubble-blowing bonus: each shot adds 100 to the player-four score while the
                    // flag is on; death clears the flag.
                    if (Global.DoesPlayer4GetPointsWhileBlowingBubbles)
                    {
                        Global.Score4 += 100;
                    }

                    // The fireball count is tested again after the shot was spawned, so the last
                    // fireball still plays the fire-blast sound before the count reaches 0.
                    if (FireballAmount > 0)
                    {
                        FireballAmount--;
                        SoundManager.PlayRequestedSound("_fireBlast", .7f);
                    }
                    else
                    {
                        SoundManager.PlayRequestedSound("_blowBubble", .7f);
                    }

                    // The fire animation depends on FireTimerMax being exactly 30 or 15; for any
                    // other value the current animation is left alone.
                    if (_isLeft && _spriteMap.CurrentAnim != "fireLeft" && FireTimerMax == 30)
                        _spriteMap.Play("fireLeft");

                    else if (!_isLeft && _spriteMap.CurrentAnim != "fireRight" && FireTimerMax == 30)
                        _spriteMap.Play("fireRight");
                    else if(_isLeft && _spriteMap.CurrentAnim != "fireFastLeft" && FireTimerMax == 15)
                        _spriteMap.Play("fireFastLeft");
                    else if(!_isLeft && _spriteMap.CurrentAnim != "fireFastRight" && FireTimerMax == 15)
                        _spriteMap.Play("fireFastRight");
                }

                //// Controls
                if (c.Button("P4Left").Pressed)
                {
                    // Facing changes on the frame left is pressed, with a walk or fall sprite
                    // depending on _falling. Left is tested before right, so pressing both on the
                    // same frame faces left.
                    _isRight = false;
                    _isLeft = true;
                    if(!_falling)
						_spriteMap.Play("walkLeft");
                    else
						_spriteMap.Play("fallLeft");
                }
                else if (c.Button("P4Right").Pressed)
                {
                    _isRight = true;
                    _isLeft = false;
                    if (!_falling)
						_spriteMap.Play("walkRight");
                    else
						_spriteMap.Play("fallRight");
                }
                else if (c.Button("P4Jump").Pressed && !_isInFire)
                {
                    // Reached only when neither direction was pressed this frame and the player is
                    // not in fire. The jump itself comes from the forced jump button, not from
                    // this branch.
                    if (CanJumpSound)
                    {
                        CanJumpSound = false;
                    }
                    if(_isRight)
						_spriteMap.Play("jumpRight");
                    else
						_spriteMap.Play("jumpLeft");
                }
            }
             
            // Keeps the sprite in step when one of two held buttons is let go. Releasing one
            // direction while the other is held turns to face the held one, and releasing jump
            // picks the fall sprite for the held or current direction.
            if (!_bubbled && !_died && !_stunned && !_isInFire && !Global.IsPlayer4DeathBubbled)
            {
                if (c.Button("P4Left").Released)
                {
                    if(c.Button("P4Jump").Down)
                    {
                        // While jump is still held, releasing left keeps the left jump sprite
                        // without changing facing.
                        _spriteMap.Play("jumpLeft");
                    }
                    else if(c.Button("P4Right").Down)
                    {
                        _spriteMap.Play("walkRight");
                        _isRight = true;
                        _isLeft = false;
                    }
                }
                if (c.Button("P4Right").Released)
                {
                    if (c.Button("P4Jump").Down)
                    {
                        _spriteMap.Play("jumpRight");
                    }
                    else if (c.Button("P4Left").Down)
                    {
                        _spriteMap.Play("walkLeft");
                        _isRight = false;
                        _isLeft = true;
                    }
                }
                // Releasing jump switches to a fall sprite, using a held direction if there is one
                // and the current facing otherwise.
                if (c.Button("P4Jump").Released)
                {
                    if (c.Button("P4Right").Down)
                    {
                        _isRight = true;
                        _isLeft = false;
                        _spriteMap.Play("fallRight");
                    }
                    else if (c.Button("P4Left").Down)
                    {
                        _isRight = false;
                        _isLeft = true;
                        _spriteMap.Play("fallLeft");
                    }
                    else
                    {
                        if (_isRight)
                            _spriteMap.Play("fallRight");
                        else
                            _spriteMap.Play("fallLeft");
                    }
                }
            }
            #endregion Constant Movement Input And Animation Input

            #region Constant Player Movement

            if (!Global.IsPlayer4DeathBubbled)
            {
                // Outside the death bubble, the body box is put back to its constructor values
                // whenever its X offset differs from 9, so a resized box does not carry into
                // normal play.
                if (base.Collider.X != 9)
                {
                    this.Collider.X = 9;
                    this.Collider.Y = 9;
                    this.Collider.Width = 14;
                    this.Collider.Height = 14;
                }
            }

            //// if player is dead, do nothing
            if (_died)
            {
                // Dead: movement is zeroed each frame until the death animation ends further down
                // in Update.
                Player4NoMove();
            }
            else if (_stunned)
            {
                // Stunned: shows the stunned sprite for the facing side and freezes movement until
                // _stunnedTimer runs out.
                if (_isLeft)
                {
                    ChangeAnimTo("stunnedLeft");
                }
                else
                {
                    ChangeAnimTo("stunnedRight");
                }
                Player4NoMove();
            }
            //// If Deathbubbled and stands, do nothing
            else if (Global.IsPlayer4DeathBubbled && !_bubbled)
            {
                // A death bubble that is not riding the level bubble floats under
                // RunBubbleMovementCode instead of platforming.
                RunBubbleMovementCode();
            }
            else if (!_bubbled)
            {
                //// fire detection          
                Collider hitFire = this.Collide((int)X, (int)Y, (int)Global.Type.FIRE);
                // FIRE is checked with the body hitbox at the current position. Touching it sets
                // SpeedScale to 300, disables jumping for the first 50 frames of contact and shows
                // the stunned sprite; leaving it restores the timer and jumping.
                if (hitFire != null)
                {
                    movement.SpeedScale = 300;
                    // While in fire the release and idle animation handlers and the movement
                    // timers are skipped, so the stunned sprite set below stays.
                    _isInFire = true;

                    if(tempTimer > 0)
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
                if (hitFire == null)
                {
                    _isInFire = false;
                    tempTimer = 50;
                    movement.JumpEnabled = true;
                }

                //// water stuff
                if (_isInWater && _water.Y < 480)
                {
                    // Riding water grants invincibility. Unless a jump is starting or held, the
                    // player is pinned 11 pixels above the water's position. Pressing jump, or
                    // Global.HasLastFruitLanded, ends the ride, and the ride only continues while
                    // the water's Y is below 480.
                    _invincibility = true;
                    if (!_jumping && !c.Button("P4Jump").Down)
                    {
                        X = _water.X;
                        Y = _water.Y - 11;
                    }
                    if (c.Button("P4Jump").Pressed || Global.HasLastFruitLanded)
                    {
                        _isInWater = false;
                        _water = null;
                    }
                }
                else if (!_isInWater && _invincibilityTimer <= 0)
                {
                    // Invincibility that came from water ends here once no invincibility timer is
                    // running.
                    _invincibility = false;
                }

                //// Distance Run Detection
                if (Math.Abs(movement.SumSpeedY) > 0 || Math.Abs(movement.SumSpeedX) > 0)
                {
                    // Any nonzero summed speed counts one unit of distance per frame, except while
                    // shoes are on; the movement bonus adds 1 point per moving frame.
                    if (!IsShoesActive)
                    {
                        Global.distanceRun += 1;
                    }
                    if (Global.DoesPlayer4GetPointsWhileMoving)
                    {
                        Global.Score4 += 1;
                    }
                }

                //// running
                movement.Acceleration[AccelType.Ground] = 65;

                //// Falling
                if (!(bool)movement.OnGround && Math.Abs(movement.SumSpeedY) <= 0)
                {
                    // An airborne player with zero vertical speed, such as at the top of a jump,
                    // is marked as falling.
                    _falling = true;
                    _jumping = false;
                }

                //// jumping
                if (movement.JustJumped == true)
                {
                    // JustJumped is true on the frame the jump starts, and it overrides the
                    // falling flag set just above.
                    _falling = false;
                    _jumping = true;
                }

                //// playing jump sound
                if (movement.JustJumped == true && _soundReset == true)
                {
                    // Trace of the lockout: on the jump frame _soundResetTimer goes from 5 to 4;
                    // four frames later it reaches 0 and the test below re-arms the sound. Jumps
                    // inside that window are silent and uncounted.
                    _soundPlayed = true;
                    _soundReset = false;
                    SoundManager.PlayRequestedSound("_jump", .5f);
                    Global.timesJumped += 1;
                    if (Global.DoesPlayer4GetPointsWhileJumping)
                    {
                        // Jump bonus: 500 points per counted jump while the flag is on.
                        Global.Score4 += 500;
                    }
                }
                if (_soundResetTimer > 0 && _soundPlayed == true)
                {
                    _soundResetTimer -= 1;
                }
                if (_soundResetTimer <= 0 && _soundPlayed == true)
                {
                    _soundReset = true;
                    _soundPlayed = false;
                    _soundResetTimer = 5;
                }

                //// Extra if statements
                if ((bool)movement.OnGround)
                    _falling = false;
                // Landing clears falling, leaving the ground without a jump starts falling, and
                // vertical speed above 100 while not falling counts as jumping.
                if (!(bool)movement.OnGround && !_jumping)
                    _falling = true;
                if (Math.Abs(movement.SumSpeedY) > 100 && !_falling)
                {
                    _jumping = true;
                }


                #region Falling
                // Falling: horizontal speed is zeroed, gravity is 10, or 20 with a power-up, and
                // once JumpTimer runs out the vertical speed is pinned at 100. Trace: the last
                // jumping frame leaves JumpTimer at 31, so the pinned fall starts on the 32nd
                // frame after it.
                if (_falling)
                {
                    //// Enables me to remove my fall code for the double up code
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

                    //// Code to make it so that the double up will go straight down if you are against a wall and have falling left or right
                    CheckDoubleUpBlockLeftAndRight(c);


                    //// falling code for double up blocks
                    if (!AmICollidingWithWalls(jumpingCollider) && !((Movement)movement).CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        // SOLID is added back only once the probe box no longer overlaps a wall,
                        // so landing collision returns only after the player has cleared any
                        // platform it rose through. The Contains test keeps it from being added
                        // twice.
                        movement.AddCollision((int)Global.Type.SOLID);
                    }
                }
                #endregion Falling

                #region Jumping
                // Jumping: JumpTimer is held at 32, horizontal speed is zeroed, gravity is set,
                // and SOLID is removed so the player rises through platforms.
                if (_jumping)
                {
                    //// Just in case the jump timer slips below 0.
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

                    //// Bit 9 Collision
                    movement.RemoveCollision((int)Global.Type.SOLID);

                    //// Check for double up blocks
                    if (AmICollidingRightUp((int)Math.Abs(8), (int)Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && AmICollidingRight((int)Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && c.Button("P4Right").Down ||
                        AmICollidingLeftUp((int)Math.Abs(8), (int)Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && AmICollidingLeft((int)Math.Abs(movement.SumSpeedX + 8), jumpingCollider) && c.Button("P4Left").Down)
                    {
                        //// Double up block movement
                        movement.Acceleration[AccelType.Air] = 0;
                        // A double-up is marked, and air acceleration cut to 0, in two cases. The
                        // first is a wall both 8 pixels up-ahead and straight ahead, |SumSpeedX +
                        // 8| pixels away, while that direction is held. The second is a ceiling
                        // both 1 and 9 pixels above. Otherwise air control is 50. Example:
                        // SumSpeedX of -20 gives a 12-pixel probe distance.
                        _isDoubleUp = true;
                    }
                    else if (AmICollidingUp((int)Math.Abs(1), jumpingCollider) && AmICollidingUp((int)Math.Abs(9), jumpingCollider))
                    {
                        movement.Acceleration[AccelType.Air] = 0;
                        _isDoubleUp = true;
                    }
                    else
                    {
                        movement.Acceleration[AccelType.Air] = 50;
                        _isDoubleUp = false;
                    }

                    //// Code to make it so that the double up will go straight up if you are against a wall and have jumping left or right
                    CheckDoubleUpBlockLeftAndRight(c);

                }
                else if (!_falling)
                {
                    // On the ground there is no air acceleration and no gravity.
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;
                    
                }
                #endregion Jumping

                //// Right, Left Bubble detection
                CheckRightLeftBubbleCollisions(c);

                
                // The 4-pixel downward probe runs only while jump is released. The 8-pixel upward
                // probe runs on every normal frame, so anything the head touches is popped.
                if (!c.Button("P4Jump").Down)
                {
                    SetCollidingBubble((int)Math.Abs(4), jumpingCollider);
                }

                SetCollidingBubble((int)Math.Abs(8), jumpingCollider, true);


                //// I am setting an extra step if I jumped this frame
                if (movement.JustJumped)
                {
                    //// Just in case the jump timer slipped below 0
                    JumpTimer = 32;

                    //// Bit 9 Collision
                    movement.RemoveCollision((int)Global.Type.SOLID);
                }


				//// screen warping
				int warpBoundary = 24;
				// Screen wrap: more than 24 pixels past the left or top edge the player reappears
				// at 711 or 471, and past 711 or 471 at -24. Leaving through the bottom also
				// increments Global.b2t. Example: X = -25 becomes 711.
				if (X < -warpBoundary)
					X = 711;
				else if (X > 711)
					X = -warpBoundary;
				if (Y < -warpBoundary)
					Y = 471;
				else if (Y > 471)
                {
                    Y = -warpBoundary;
                    Global.b2t++;
                }
            }
            #endregion Constant Player Movement

            #region Level/Start Player and Start Player/Player Movement

            //// intro stuff for level screen
            if (IntroScreen.IntroTimer > 0 && Global.Level == 0)
            {
                // Intro orbit: while the intro timer runs on level 0, the player is held in the
                // level bubble on a circle of radius 170 around (490, 150). Trace: 150 degrees
                // gives about (342.8, 235), and the next frame uses 148 degrees.
                _bubbled = true;
                X = 490 + _radius * (float)Math.Cos(_angle * Math.PI / 180);
                Y = 150 + _radius * (float)Math.Sin(_angle * Math.PI / 180);
                _angle -= _rotationSpeed;
            }
            //// Automaticly goes to the starting location angle.
            else if (_bubbled)
            {
                // The heading is computed once per trip. After the boss dies the target is fixed
                // at (672, 438) and Global.FourthStartingLocationX is overwritten to match.
                // Otherwise Global.Warp picks which starting Y is used, and a Warp value outside 0
                // to 6 leaves the heading, target and _isAngle unchanged.
                if (_isAngle)
                {
                    if (Global.IsBossDead)
                    {
                        GetStartingLocationAngle(672, 438);
                        Global.FourthStartingLocationX = 672;
                        _startingLocationY = 438;
                    }
                    else
                    {
                        if(Global.Warp == 0)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY);
                        }
                        else if(Global.Warp == 1)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY1);
                        }
                        else if (Global.Warp == 2)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY2);
                        }
                        else if (Global.Warp == 3)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY3);
                        }
                        else if (Global.Warp == 4)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY4);
                        }
                        else if (Global.Warp == 5)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY5);
                        }
                        else if (Global.Warp == 6)
                        {
                            GetStartingLocationAngle(Global.FourthStartingLocationX, Global.PlayerStartingLocationY6);
                        }
                    }
                }
                //// This has to do the movements every frame since GetStartingLocationAngle() will only run once.
                GoToStartingLocation();
            }
            #endregion Level/Start Player and Start Player/Player Movement

            #region Walking Animations To 'Standing' Animation
            //// If this section is not here, if you do the bubbles out of the window, walk animation doesn't change to
            //// 'Standing' animation.
            StopWalkingAnimations();
            #endregion

            #region < Level 0 Stuff > or < Pop Timer Ran Out > or < Boss Bubble Popped >

            //// IF LEVEL IS THE INTRO LEVEL, INTRO TIMER INPUT
            if (IntroScreen.IntroTimer <= 0 && Global.Level == 0)
            {
                // Level-change triggers for the level bubble: the intro timer ending on level 0,
                // the collection timer reaching 0, and, once only, the boss's death, which also
                // asks for a new heading.
                _bubbled = true;
            }

            if(Global.CollectionTimer <= 0)
            {
                _bubbled = true;
            }

            if(Global.IsBossDead && _onlySetOnce)
            {
                _onlySetOnce = false;
                _bubbled = true;
                _isAngle = true;
            }
            #endregion

            #region Timers

            //// Invincibility timer
            if (_invincibilityTimer > 0)
            {
                // The invincibility, stun and zap countdowns run in every state, outside the
                // normal-play guard used for the other timers.
                _invincibilityTimer--;
            }

            //// Stunned timer
            if (_stunnedTimer > 0)
            {
                _stunnedTimer--;
            }
            if (_stunnedTimer <= 0)
            {
                // The stun ends on the frame its timer reaches 0, and StopWalkingAnimations then
                // swaps the stunned sprite for a standing one.
                _stunned = false;
            }

            //// Zap sound timer
            if (_zapTimer > 0)
            {
                _zapTimer--;
            }

            #endregion

            #region Death Animation Returns To Starting Position

            // Frame index 9 is the last frame of both 10-frame death animations. Both branches
            // switch to another animation, so this block runs once per death: with lives left the
            // player respawns, and with none it becomes a death bubble.
            if (_spriteMap.CurrentAnim == "deathRight" && _spriteMap.CurrentFrameIndex == 9 ||
                _spriteMap.CurrentAnim == "deathLeft" && _spriteMap.CurrentFrameIndex == 9)
            {
                // Lives are checked before they are decremented. With Global.Player4Lives at 1,
                // the player respawns and the count drops to 0, so the next death ends in the
                // death bubble.
                if (Global.Player4Lives > 0)
                {
					X = Global.FourthStartingLocationX;
					// Respawn point: the fourth starting X at Y 440, facing left, with 200 frames
					// of invincibility and all power-ups and score bonuses cleared.
					Y = 470 - 30;
					ChangeAnimTo("standLeft");
                    _isLeft = true;
                    _isRight = false;
                    _invincibility = true;
                    _invincibilityTimer = 200;
                    _died = false;
                    _playedDeathSoundOnce = true;
                    TemporaryBoost = false;
                    IsShoesActive = false;
                    Global.DoesPlayer4GetPointsWhileJumping = false;
                    Global.DoesPlayer4GetPointsWhileMoving = false;
                    Global.DoesPlayer4GetPointsWhileBlowingBubbles = false;

                    // Removes the particles flagged as belonging to player four.
                    foreach (Particle p in GetEntities<Particle>())
                    {
                        if (p.IsPlayer4)
                        {
                            p.Destroy();
                        }
                    }

                    Global.Player4Lives--;
                }
                else
                {
                    TemporaryBoost = false;
                    IsShoesActive = false;
                    Global.DoesPlayer4GetPointsWhileJumping = false;
                    Global.DoesPlayer4GetPointsWhileMoving = false;
                    Global.DoesPlayer4GetPointsWhileBlowingBubbles = false;

                    foreach (Particle p in GetEntities<Particle>())
                    {
                        if (p.IsPlayer4)
                        {
                            p.Destroy();
                        }
                    }

                    // Becomes a death bubble. The global flag switches Update to
                    // RunBubbleMovementCode, the bubble mover is unfrozen, and
                    // Global.ArePlayersEliminated is asked to check the scene.
                    Global.IsPlayer4DeathBubbled = true;
                    _died = false;
                    ChangeAnimTo("deathBubble");

                    bubbleMovement.Freeze = false;

                    _playedDeathSoundOnce = true;
                    Global.ArePlayersEliminated(Scene);
                }
            }

            #endregion

            #region Movement Timers And Idle Animations

            // The jump, fire and animation timers and the idle animations run only in normal play,
            // not while in fire.
            if (!_bubbled && !_died && !_stunned && !_isInFire && !Global.IsPlayer4DeathBubbled)
            {
                //// Jump timer
                if (JumpTimer >= 0)
                {
                    JumpTimer--;
                }

                //// Falling after a jump or a fast drop
                if (_jumping && _falling || Math.Abs(movement.SumSpeedY) >= 350)
                {
                    // A frame with both flags set, or with vertical speed of at least 350,
                    // resolves to falling.
                    _falling = true;
                    _jumping = false;
                }

                //// Fire timer
                if (_fireTimer > 0)
                {
                    _fireTimer--;
                }

                //// Animation delay
                if (animationDelay > 0)
                {
                    animationDelay--;
                }

                // Once the fire delay is over, the stand, fall or jump sprite for the current
                // facing is chosen from the two flags. Each Play call is guarded, so an animation
                // that is already running is not started again.
                if (animationDelay <= 0)
                {
                    if (_isLeft && _spriteMap.CurrentAnim != "standLeft" && !_falling && !_jumping)
                        _spriteMap.Play("standLeft");
                    else if (!_isLeft && _spriteMap.CurrentAnim != "standRight" && !_falling && !_jumping)
                        _spriteMap.Play("standRight");
                    else if (_isLeft && _spriteMap.CurrentAnim != "fallLeft" && _falling && !_jumping)
                        _spriteMap.Play("fallLeft");
                    else if (!_isLeft && _spriteMap.CurrentAnim != "fallRight" && _falling && !_jumping)
                        _spriteMap.Play("fallRight");
                    else if (_isLeft && _spriteMap.CurrentAnim != "jumpLeft" && !_falling && _jumping)
                        _spriteMap.Play("jumpLeft");
                    else if (!_isLeft && _spriteMap.CurrentAnim != "jumpRight" && !_falling && _jumping)
                        _spriteMap.Play("jumpRight");
                }
            }

            #endregion
        }

        #region player and bubble code

        /// <summary>
        /// Overlap checks with the body hitbox at the current position. Bubbles of each listed
        /// type, trapped enemies and death-bubbled players are shoved 5 pixels in the held
        /// direction, with right taking priority over left. Free enemies that are not flashing a
        /// heart, the untrapped boss, this player's skull, red rocks, fireballs, lasers and bottles
        /// call Player4DeathCode unless _invincibility is set. Touching WATER while jump is
        /// released starts a water ride.
        /// </summary>
        private void CheckRightLeftBubbleCollisions(Controller cn)
        {
            //// If true, bubble D
            Collider hitD = Collider.Collide((int)X, (int)Y, (int)Global.Type.D);
            // Holding a direction while overlapping moves the bubble 5 pixels on every frame of
            // contact.
            if (hitD != null)
            {
                bubbles.D bubble = (bubbles.D)hitD.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble N
            Collider hitN = Collider.Collide((int)X, (int)Y, (int)Global.Type.N);
            if (hitN != null)
            {
                bubbles.N bubble = (bubbles.N)hitN.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble Empty green
            Collider hitEgreen = Collider.Collide((int)X, (int)Y, (int)Global.Type.EGREEN);
            if (hitEgreen != null)
            {
                bubbles.Egreen bubble = (bubbles.Egreen)hitEgreen.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble T
            Collider hitT = Collider.Collide((int)X, (int)Y, (int)Global.Type.T);
            if (hitT != null)
            {
                bubbles.T bubble = (bubbles.T)hitT.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble Empty x
            Collider hitX = Collider.Collide((int)X, (int)Y, (int)Global.Type.X);
            if (hitX != null)
            {
                bubbles.X bubble = (bubbles.X)hitX.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble Empty red
            Collider hitEred = Collider.Collide((int)X, (int)Y, (int)Global.Type.ERED);
            if (hitEred != null)
            {
                bubbles.Ered bubble = (bubbles.Ered)hitEred.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            // If true, bubble green
            Collider hit1 = Collider.Collide((int)X, (int)Y, (int)Global.Type.GREENBUBBLE);
            if (hit1 != null)
            {
                bubbles.GreenBubble bubble = (bubbles.GreenBubble)hit1.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// if true, bubble cyan
            Collider hit2 = Collider.Collide((int)X, (int)Y, (int)Global.Type.CYANBUBBLE);
            if (hit2 != null)
            {
                bubbles.CyanBubble bubble = (bubbles.CyanBubble)hit2.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble purple
            Collider hit3 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PURPLEBUBBLE);
            if (hit3 != null)
            {
                bubbles.PurpleBubble bubble = (bubbles.PurpleBubble)hit3.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble orange
            Collider hit4 = Collider.Collide((int)X, (int)Y, (int)Global.Type.ORANGEBUBBLE);
            if (hit4 != null)
            {
                bubbles.OrangeBubble bubble = (bubbles.OrangeBubble)hit4.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }

            //// If true, bubble lightning
            Collider hit5 = Collider.Collide((int)X, (int)Y, (int)Global.Type.LIGHTNINGBUBBLE);
            if (hit5 != null)
            {
                bubbles.LightningBubble bubble = (bubbles.LightningBubble)hit5.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble water
            Collider hit6 = Collider.Collide((int)X, (int)Y, (int)Global.Type.WATERBUBBLE);
            if (hit6 != null)
            {
                bubbles.WaterBubble bubble = (bubbles.WaterBubble)hit6.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }
            //// If true, bubble fire
            Collider hit7 = Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREBUBBLE);
            if (hit7 != null)
            {
                bubbles.FireBubble bubble = (bubbles.FireBubble)hit7.Entity;
                if (cn.Button("P4Right").Down)
                {
                    bubble.X += 5;
                }
                else if (cn.Button("P4Left").Down)
                {
                    bubble.X -= 5;
                }
            }

            #region enemies
            //// If true, Enemy Chomper
            Collider hit8 = Collider.Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
            if (hit8 != null)
            {
                Chomper enemy = (Chomper)hit8.Entity;
                // A trapped enemy can be shoved like a bubble; a free one kills the player unless
                // it is flashing a heart or the player is invincible.
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Ghost
            Collider hit9 = Collider.Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
            if (hit9 != null)
            {
                Ghost enemy = (Ghost)hit9.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }

            //// If true, Enemy Springy
            Collider hit10 = Collider.Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
            if (hit10 != null)
            {
                Springy enemy = (Springy)hit10.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Grumpy
            Collider hit11 = Collider.Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
            if (hit11 != null)
            {
                Grumpy enemy = (Grumpy)hit11.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }

            //// If true, Enemy Pulpul
            Collider hit12 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
            if (hit12 != null)
            {
                Pulpul enemy = (Pulpul)hit12.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Whale
            Collider hit13 = Collider.Collide((int)X, (int)Y, (int)Global.Type.WHALE);
            if (hit13 != null)
            {
                Whale enemy = (Whale)hit13.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Invader
            Collider hit14 = Collider.Collide((int)X, (int)Y, (int)Global.Type.INVADER);
            if (hit14 != null)
            {
                Invader enemy = (Invader)hit14.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Drunk
            Collider hit15 = Collider.Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
            if (hit15 != null)
            {
                Drunk enemy = (Drunk)hit15.Entity;
                if (enemy.IsTrapped)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        enemy.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        enemy.X -= 5;
                    }
                }
                else if (!enemy.IsFlashingHeart && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Boss
            Collider hit16 = Collider.Collide((int)X, (int)Y, (int)Global.Type.BOSS);
            if (hit16 != null)
            {
                Boss enemy = (Boss)hit16.Entity;
                // The boss is never shoved; contact kills unless it is trapped or the player is
                // invincible.
                if (!enemy.IsTrapped && !_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// If true, Enemy Skull
            Collider hit17 = Collider.Collide((int)X, (int)Y, (int)Global.Type.SKULLS);
            if (hit17 != null)
            {
                Skulls enemy = (Skulls)hit17.Entity;
                // Only skulls whose WhatPlayer is "player4" hurt this player, and an invincible
                // player ignores them entirely.
                if (enemy.WhatPlayer == "player4")
                {
                    if (!_invincibility)
                    {
                        Player4DeathCode();
						enemy.IsDead = true;

						// Resets the hurry phase: regular music, HurryTimer back to 4700, a skull
						// delay from Rand.Int(600, 700), and every listed enemy type calmed.
						// Player4DeathCode runs first and may already have done this, in which
						// case Shared.IsSkullsReset skips it here.
						if (!Shared.IsSkullsReset)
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
                    }
                }
            }
            #endregion

            #region players pop bubbles
            //// Collisions between player and other players
            //// Player One
            Collider hit18 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER);
            if (hit18 != null)
            {
                Player p = (Player)hit18.Entity;
                // Other players are shoved only while they float in a death bubble.
                if (Global.IsPlayerDeathBubbled)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        p.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        p.X -= 5;
                    }
                }
            }//// Player Two
            Collider hit19 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2);
            if (hit19 != null)
            {
                Player2 p = (Player2)hit19.Entity;
                if (Global.IsPlayer2DeathBubbled)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        p.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        p.X -= 5;
                    }
                }
            }//// Player Three
            Collider hit20 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3);
            if (hit20 != null)
            {
                Player3 p = (Player3)hit20.Entity;
                if (Global.IsPlayer3DeathBubbled)
                {
                    if (cn.Button("P4Right").Down)
                    {
                        p.X += 5;
                    }
                    else if (cn.Button("P4Left").Down)
                    {
                        p.X -= 5;
                    }
                }
            }
            #endregion

            //// Other Collisions
            //// Player 4 is crushed by thwomp
            Collider hit21 = Collider.Collide((int)X, (int)Y, (int)Global.Type.REDROCK);
            if (hit21 != null)
            {
                bubbles.Redrock bubble = (bubbles.Redrock)hit21.Entity;
                // The red rock plays its death animation on contact even when the player is
                // invincible.
                bubble.ChangeAnimTo("death");

                if (!_invincibility)
                {
                    Player4DeathCode();
                }
            }

            //// Player 4 is killed by Fireball
            Collider hit22 = Collider.Collide((int)X, (int)Y, (int)Global.Type.GRUMPYFIREBALL);
            if (hit22 != null)
            {
                bubbles.Fireball bubble = (bubbles.Fireball)hit22.Entity;
                // The fireball is removed on contact whether or not the player is hurt.
                bubble.RemoveSelf();

                if (!_invincibility)
                {
                    Player4DeathCode();
                }
            }
            //// Player 4 is killed by cannon enemy collision
            Collider hit23 = Collider.Collide((int)X, (int)Y, (int)Global.Type.INVADERLASER);
            if (hit23 != null && !_invincibility)
            {
                Player4DeathCode();
            }
            //// Player 4 is killed by cannon bullets
            Collider hit24 = Collider.Collide((int)X, (int)Y, (int)Global.Type.BOTTLE);
            if (hit24 != null && !_invincibility)
            {
                Player4DeathCode();
            }
            //// Player 4 water detection
            Collider hit25 = Collider.Collide((int)X, (int)Y, (int)Global.Type.WATER);
            // Water is picked up only while jump is released. A ride on water that has sunk to 480
            // or below ends here so that new water can take over, while an active ride ignores any
            // other water touched.
            if (hit25 != null && !cn.Button("P4Jump").Down)
            {
                Water water = (Water)hit25.Entity;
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


        /// <summary>
        /// Marks the player dead on every call. The first call of a death resets the shot power-ups
        /// (no fireballs, bubble speed 3, no lightning bubbles, a 30-frame cooldown), plays the
        /// death sound and starts the death animation for the facing side.
        /// </summary>
        private void Player4DeathCode()
        {
            _died = true;
            if (_playedDeathSoundOnce)
            {
                _playedDeathSoundOnce = false;

                FireballAmount = 0;
                Global.Player4BubbleSpeed = 3;
                BlowLightningBubbles = false;
                FireTimerMax = 30;

                SoundManager.PlayRequestedSound("_death", 1f);
                if (_isRight)
                {
                    ChangeAnimTo("deathRight");
                }
                else
                {
                    ChangeAnimTo("deathLeft");
                }

            }

            // If the hurry countdown has run out and the skull phase has not been reset, a death
            // resets it the same way skull contact does, and Shared.IsSkullsReset keeps the reset
            // from repeating.
            if (Shared.HurryTimer <= 0 && !Shared.IsSkullsReset)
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
        }
        /// <summary>
        /// Adjusts air control near walls during jumps and falls. Both callers set their own air
        /// acceleration first, so the value set here wins. Whether the probe box already overlaps
        /// SOLID picks between the two branches.
        /// </summary>
        private void CheckDoubleUpBlockLeftAndRight(Controller cn)
        {
            if (AmICollidingWithWalls(jumpingCollider) && _isLeft)
            {
                // Overlapping a wall: SOLID collision is dropped, and a 4-pixel strip at X offset
                // 15 (pixels 15 to 18) checks for a wall 7 pixels in the facing direction. If
                // there is none and a double-up is active, air control returns to 50.
                movement.RemoveCollision((int)Global.Type.SOLID);
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;
                if (_isDoubleUp == true && !AmICollidingLeft(7, jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }
                // The probe box must go back to 14 wide at offset 9, since SetCollidingBubble
                // later in the same frame probes with it.
                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;
            }
            else if (AmICollidingWithWalls(jumpingCollider) && _isRight)
            {
                movement.RemoveCollision((int)Global.Type.SOLID);
                jumpingCollider.Width = 4;
                jumpingCollider.X = 15;
                if (_isDoubleUp == true && !AmICollidingRight(7, jumpingCollider))
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }
                jumpingCollider.Width = 14;
                jumpingCollider.X = 9;
            }
            else
            {
                //// if still against wall from jump.
                if (AmICollidingRight((int)Math.Abs(movement.SumSpeedX + 2), jumpingCollider) && _isRight)
                {
                    // Not overlapping: a wall within |SumSpeedX + 2| pixels in the facing
                    // direction cuts air acceleration to 0, and otherwise it is 50. Example:
                    // SumSpeedX of 3 probes 5 pixels ahead.
                    movement.Acceleration[AccelType.Air] = 0;
                }
                //// if still against wall from jump.
                else if (AmICollidingLeft((int)Math.Abs(movement.SumSpeedX + 2), jumpingCollider) && _isLeft)
                {
                    movement.Acceleration[AccelType.Air] = 0;
                }
                else
                {
                    movement.Acceleration[AccelType.Air] = 50;
                }
            }
        }

        //// Player 4 can not move
        private void Player4NoMove()
        {
            // Zeroes speed, acceleration and gravity. Normal play sets ground acceleration back to
            // 65 and gravity through its jump and fall branches.
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;
        }

        //// Change Animation
        public void ChangeAnimTo(string desiredAnimation)
        {
            // Plays the animation only when it differs from the current one, so the stun, death
            // and bubble code can request the same animation on every frame.
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        //// Add The Apporiate Animations
        public void AddNewSprites()
        {
            // Frame numbers index the 32 by 32 cells of the player sheet. The frame counts matter
            // elsewhere: Update waits for index 9 of the 10-frame death animations,
            // GoToStartingLocation for index 7 of the 8-frame break, RunBubbleMovementCode for
            // index 1 of the pop, and StopWalkingAnimations for index 1 of the fast fire
            // animations.
            float animSpeed = 14;

            _spriteMap.Add("bubbleAnimation", new[] { 0, 1 }, 14, 14);
            _spriteMap.Add("bubbleAnimationBreak", new[] { 1, 2, 1, 2, 1, 2, 1, 2 }, 4, 4);

            _spriteMap.Add("standRight", new[] { 3, 4 }, animSpeed, animSpeed);
            _spriteMap.Add("standLeft", new[] { 14, 15 }, animSpeed, animSpeed);

            _spriteMap.Add("walkRight", new[] { 5, 4, 3 }, animSpeed, animSpeed);
            _spriteMap.Add("walkLeft", new[] { 16, 15, 14 }, animSpeed, animSpeed);

            _spriteMap.Add("jumpRight", new[] { 6 }, animSpeed, animSpeed);
            _spriteMap.Add("jumpLeft", new[] { 17 }, animSpeed, animSpeed);

            _spriteMap.Add("fallRight", new[] { 7, 8 }, animSpeed, animSpeed);
            _spriteMap.Add("fallLeft", new[] { 18, 19 }, animSpeed, animSpeed);

            _spriteMap.Add("fireFastRight", new[] { 9, 3 }, 7, 7);
            _spriteMap.Add("fireFastLeft", new[] { 20, 14 }, 7, 7);
            _spriteMap.Add("fireRight", new[] { 9 }, 10, 10);	// firing bubbles 
            _spriteMap.Add("fireLeft", new[] { 20 }, 10, 10);
            _spriteMap.Add("deathRight", new[] { 10, 11, 12, 13, 10, 11, 12, 13, 25, 26 }, 10, 10);
            _spriteMap.Add("deathLeft", new[] { 21, 22, 23, 24, 21, 22, 23, 24, 25, 26 }, 10, 10);
            _spriteMap.Add("stunnedRight", new[] { 10 }, 10, 10);
            _spriteMap.Add("stunnedLeft", new[] { 21 }, 10, 10);
            _spriteMap.Add("deathBubble", new[] { 27, 28 }, 10, 10);
            _spriteMap.Add("pop", new[] { 26, 25 }, 10, 10);
        }

        /// <summary>
        /// Called every frame from Update. Outside the death bubble it turns walking sprites into
        /// standing ones and ends the stunned sprite once _stunnedTimer is 0; in any state, a fast
        /// fire animation returns to standing on its second frame.
        /// </summary>
        public void StopWalkingAnimations()
        {
            //// Walking stop animation code for walking animations.
            if (_hMove == false && _vMove == false && !Global.IsPlayer4DeathBubbled)
            {
                if (_spriteMap.CurrentAnim == "walkLeft")
                    _spriteMap.Play("standLeft");
                else if (_spriteMap.CurrentAnim == "walkRight")
                    _spriteMap.Play("standRight");
                else if (_spriteMap.CurrentAnim == "stunnedRight" && _stunnedTimer <= 0)
                {
                    _spriteMap.Play("standRight");
                }
                else if (_spriteMap.CurrentAnim == "stunnedLeft" && _stunnedTimer <= 0)
                {
                    _spriteMap.Play("standLeft");
                }
            }
            //// stop standing fire animation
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
        /// Probes with collider c shifted speed pixels down, or up when isCharacterGoingUp is set,
        /// and acts on each type it hits. Bubbles are flagged as popped by player four, receive the
        /// player's facing and score 10. Trapped or heart-flashing enemies are destroyed for 10
        /// points and the pop position is recorded. Death-bubbled players are flagged for rescue.
        /// </summary>
        public void SetCollidingBubble(int speed, Otter.Collider c, bool isCharacterGoingUp = false)
        {
            if (Player4.canPlayer4Collide)
            {
                //// If true, bubble D
                Collider hit1a;
                if (isCharacterGoingUp)
                {
                    hit1a = c.Collide((int)X, (int)Y - speed, (int)Global.Type.D);
                }
                else
                {
                    hit1a = c.Collide((int)X, (int)Y + speed, (int)Global.Type.D);
                }
                if (hit1a != null)
                {
                    bubbles.D bubble = (bubbles.D)hit1a.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble N
                Collider hit1b;
                if (isCharacterGoingUp)
                {
                    hit1b = c.Collide((int)X, (int)Y - speed, (int)Global.Type.N);
                }
                else
                {
                    hit1b = c.Collide((int)X, (int)Y + speed, (int)Global.Type.N);
                }
                if (hit1b != null)
                {
                    bubbles.N bubble = (bubbles.N)hit1b.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble Empty green
                Collider hit1c;
                if (isCharacterGoingUp)
                {
                    hit1c = c.Collide((int)X, (int)Y - speed, (int)Global.Type.EGREEN);
                }
                else
                {
                    hit1c = c.Collide((int)X, (int)Y + speed, (int)Global.Type.EGREEN);
                }
                if (hit1c != null)
                {
                    bubbles.Egreen bubble = (bubbles.Egreen)hit1c.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble T
                Collider hit1d;
                if (isCharacterGoingUp)
                {
                    hit1d = c.Collide((int)X, (int)Y - speed, (int)Global.Type.T);
                }
                else
                {
                    hit1d = c.Collide((int)X, (int)Y + speed, (int)Global.Type.T);
                }
                if (hit1d != null)
                {
                    bubbles.T bubble = (bubbles.T)hit1d.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble Empty x
                Collider hit1e;
                if (isCharacterGoingUp)
                {
                    hit1e = c.Collide((int)X, (int)Y - speed, (int)Global.Type.X);
                }
                else
                {
                    hit1e = c.Collide((int)X, (int)Y + speed, (int)Global.Type.X);
                }
                if (hit1e != null)
                {
                    bubbles.X bubble = (bubbles.X)hit1e.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble Empty red
                Collider hit1f;
                if (isCharacterGoingUp)
                {
                    hit1f = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ERED);
                }
                else
                {
                    hit1f = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ERED);
                }
                if (hit1f != null)
                {
                    bubbles.Ered bubble = (bubbles.Ered)hit1f.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble green
                Collider hit1;
                if (isCharacterGoingUp)
                {
                    hit1 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.GREENBUBBLE);
                }
                else
                {
                    hit1 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.GREENBUBBLE);
                }
                if (hit1 != null)
                {
                    bubbles.GreenBubble bubble = (bubbles.GreenBubble)hit1.Entity;
                    bubble.isPlayerFourPopped = true;
                    // The four colour bubbles also add to Global.emptyBubblesPopped; the other
                    // bubble types do not.
                    Global.emptyBubblesPopped++;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble cyan
                Collider hit1g;
                if (isCharacterGoingUp)
                {
                    hit1g = c.Collide((int)X, (int)Y - speed, (int)Global.Type.CYANBUBBLE);
                }
                else
                {
                    hit1g = c.Collide((int)X, (int)Y + speed, (int)Global.Type.CYANBUBBLE);
                }
                if (hit1g != null)
                {
                    bubbles.CyanBubble bubble = (bubbles.CyanBubble)hit1g.Entity;
                    bubble.isPlayerFourPopped = true;
                    Global.emptyBubblesPopped++;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble purple
                Collider hit1h;
                if (isCharacterGoingUp)
                {
                    hit1h = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PURPLEBUBBLE);
                }
                else
                {
                    hit1h = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PURPLEBUBBLE);
                }
                if (hit1h != null)
                {
                    bubbles.PurpleBubble bubble = (bubbles.PurpleBubble)hit1h.Entity;
                    bubble.isPlayerFourPopped = true;
                    Global.emptyBubblesPopped++;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble orange
                Collider hit1i;
                if (isCharacterGoingUp)
                {
                    hit1i = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ORANGEBUBBLE);
                }
                else
                {
                    hit1i = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ORANGEBUBBLE);
                }
                if (hit1i != null)
                {
                    bubbles.OrangeBubble bubble = (bubbles.OrangeBubble)hit1i.Entity;
                    bubble.isPlayerFourPopped = true;
                    Global.emptyBubblesPopped++;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                //// If true, bubble lightning
                Collider hit2;
                if (isCharacterGoingUp)
                {
                    hit2 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.LIGHTNINGBUBBLE);
                }
                else
                {
                    hit2 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.LIGHTNINGBUBBLE);
                }
                if (hit2 != null)
                {
                    bubbles.LightningBubble bubble = (bubbles.LightningBubble)hit2.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    // A lightning bubble is popped and also stuns the player, restarting the stun
                    // at _stunTimerMax frames.
                    _stunned = true;
                    _stunnedTimer = _stunTimerMax;
                    Global.Score4 += 10;
                }
                //// If true, bubble points
                Collider hit3;
                if (isCharacterGoingUp)
                {
                    hit3 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.LITTLELIGHTNINGBOLT);
                }
                else
                {
                    hit3 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.LITTLELIGHTNINGBOLT);
                }
                if (hit3 != null)
                {
                    // A small bolt stuns without scoring, and its zap sound is limited to once
                    // every 20 frames through _zapTimer.
                    _stunned = true;
                    _stunnedTimer = _stunTimerMax;
                    if (_zapTimer <= 0)
                    {
                        _zapTimer = 20;
                        SoundManager.PlayRequestedSound("_zap", .7f);
                    }
                }
                //// If true, bubble water
                Collider hit4;
                if (isCharacterGoingUp)
                {
                    hit4 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.WATERBUBBLE);
                }
                else
                {
                    hit4 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.WATERBUBBLE);
                }
                if (hit4 != null)
                {
                    bubbles.WaterBubble bubble = (bubbles.WaterBubble)hit4.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }
                //// if true, bubble fire.
                Collider hit5;
                if (isCharacterGoingUp)
                {
                    hit5 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.FIREBUBBLE);
                }
                else
                {
                    hit5 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.FIREBUBBLE);
                }
                if (hit5 != null)
                {
                    bubbles.FireBubble bubble = (bubbles.FireBubble)hit5.Entity;
                    bubble.isPlayerFourPopped = true;
                    bubble.isLeft = _isLeft;
                    Global.Score4 += 10;
                }

                #region enemies
                //// If true, Enemy chomper bubble.
                Collider hit6;
                if (isCharacterGoingUp)
                {
                    hit6 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ENEMY);
                }
                else
                {
                    hit6 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ENEMY);
                }
                if (hit6 != null)
                {
                    Chomper enemy = (Chomper)hit6.Entity;
                    // Trapped and heart-flashing enemies are handled the same way, with the
                    // last-enemy check and Shared.AreAllEnemiesDead called before Destroy(false).
                    // A free enemy has its popped flag cleared instead.
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastChomper(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastChomper(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }
                //// If true, Enemy ghost bubble.
                Collider hit7;
                if (isCharacterGoingUp)
                {
                    hit7 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.ENEMYGHOST);
                }
                else
                {
                    hit7 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.ENEMYGHOST);
                }
                if (hit7 != null)
                {
                    Ghost enemy = (Ghost)hit7.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastGhost(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastGhost(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }

                //// If true, Enemy Springy bubble.
                Collider hit8;
                if (isCharacterGoingUp)
                {
                    hit8 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SPRINGY);
                }
                else
                {
                    hit8 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SPRINGY);
                }
                if (hit8 != null)
                {
                    Springy enemy = (Springy)hit8.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastSpringy(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastSpringy(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }

                //// If true, Enemy Grumpy bubble.
                Collider hit9;
                if (isCharacterGoingUp)
                {
                    hit9 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.GRUMPY);
                }
                else
                {
                    hit9 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.GRUMPY);
                }
                if (hit9 != null)
                {
                    Grumpy enemy = (Grumpy)hit9.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastGrumpy(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastGrumpy(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }

                //// If true, Enemy Pulpul Bubble.
                Collider hit10;
                if (isCharacterGoingUp)
                {
                    hit10 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PULPUL);
                }
                else
                {
                    hit10 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PULPUL);
                }
                if (hit10 != null)
                {
                    Pulpul enemy = (Pulpul)hit10.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastPulpul(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastPulpul(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }

                //// If true, Enemy Whale bubble.
                Collider hit11;
                if (isCharacterGoingUp)
                {
                    hit11 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.WHALE);
                }
                else
                {
                    hit11 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.WHALE);
                }
                if (hit11 != null)
                {
                    Whale enemy = (Whale)hit11.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastWhale(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastWhale(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }
                //// If true, Enemy Invader bubble.
                Collider hit12;
                if (isCharacterGoingUp)
                {
                    hit12 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.INVADER);
                }
                else
                {
                    hit12 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.INVADER);
                }
                if (hit12 != null)
                {
                    Invader enemy = (Invader)hit12.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastInvader(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastInvader(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }
                //// If true, Enemy Drunk bubble.
                Collider hit13;
                if (isCharacterGoingUp)
                {
                    hit13 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.DRUNK);
                }
                else
                {
                    hit13 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.DRUNK);
                }
                if (hit13 != null)
                {
                    Drunk enemy = (Drunk)hit13.Entity;
                    if (enemy.IsTrapped)
                    {
                        Global.CheckIfYouAreLastDrunk(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else if (enemy.IsFlashingHeart)
                    {
                        Global.CheckIfYouAreLastDrunk(enemy);
                        Shared.AreAllEnemiesDead(Scene);
                        enemy.isPlayerFourPopped = true;
                        enemy.Destroy(false);
                        Global.Score4 += 10;
                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        enemy.isPlayerFourPopped = false;
                    }
                }

                #endregion
                //// If True, Player two bubble
                Collider hit14;
                if (isCharacterGoingUp)
                {
                    hit14 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PLAYER2);
                }
                else
                {
                    hit14 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PLAYER2);
                }
                if (hit14 != null)
                {
                    Player2 p = (Player2)hit14.Entity;
                    // A player in a death bubble is flagged with isPlayerFourPopped and the touch
                    // position is stored. The 1000-point FruitScore is added only while
                    // _scoreP2Once is armed, which it then disarms.
                    if (Global.IsPlayer2DeathBubbled)
                    {

                        p.isPlayerFourPopped = true;

                        if (_scoreP2Once)
                        {
                            _scoreP2Once = false;
                            Scene.Add(new ui.FruitScores.FruitScore(X, Y, 4, 1000));
                        }

                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        // Touching player two outside a death bubble re-arms the score and clears
                        // the flag.
                        _scoreP2Once = true;
                        p.isPlayerFourPopped = false;
                    }

                }

                //// If True, Player three bubble
                Collider hit15;
                if (isCharacterGoingUp)
                {
                    hit15 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PLAYER3);
                }
                else
                {
                    hit15 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PLAYER3);
                }
                if (hit15 != null)
                {
                    Player3 p = (Player3)hit15.Entity;
                    if (Global.IsPlayer3DeathBubbled)
                    {

                        p.isPlayerFourPopped = true;

                        if (_scoreP3Once)
                        {
                            _scoreP3Once = false;
                            Scene.Add(new ui.FruitScores.FruitScore(X, Y, 4, 1000));
                        }

                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP3Once = true;
                        p.isPlayerFourPopped = false;
                    }

                }

                //// If True, Player one bubble
                Collider hit16;
                if (isCharacterGoingUp)
                {
                    hit16 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.PLAYER);
                }
                else
                {
                    hit16 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.PLAYER);
                }
                if (hit16 != null)
                {
                    Player p = (Player)hit16.Entity;
                    if (Global.IsPlayerDeathBubbled)
                    {

                        p.isPlayerFourPopped = true;

                        if (_scoreP1Once)
                        {
                            _scoreP1Once = false;
                            Scene.Add(new ui.FruitScores.FruitScore(X, Y, 4, 1000));
                        }

                        Global.PlayerFourEnemyPoppedX = X;
                        Global.PlayerFourEnemyPoppedY = Y;
                    }
                    else
                    {
                        _scoreP1Once = true;
                        p.isPlayerFourPopped = false;
                    }
                }
            }
        }

        #region Collision check simplifiers
        /// <summary>
        /// Reports whether collider c overlaps SOLID at the current position; unlike the
        /// directional probes, it does not consult canPlayer4Collide.
        /// </summary>
        public bool AmICollidingWithWalls(Otter.Collider c)
        {
            Otter.Collider hit1 = c.Collide((int)X, (int)Y, (int)Global.Type.SOLID);
            if (hit1 != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Directional probes test collider c against SOLID shifted by speed pixels, and each
        /// returns false when canPlayer4Collide is off.
        /// </summary>
        public bool AmICollidingRight(int speed, Otter.Collider c)
        {
            if (Player4.canPlayer4Collide)
            {
                Otter.Collider hit1 = c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID);
                if (hit1 != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public bool AmICollidingLeft(int speed, Otter.Collider c)
        {
            if (Player4.canPlayer4Collide)
            {
                Otter.Collider hit1 = c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID);
                if (hit1 != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Up subtracts from Y because screen Y grows downward.
        /// </summary>
        public bool AmICollidingUp(int speed, Otter.Collider c)
        {
            if (Player4.canPlayer4Collide)
            {
                Otter.Collider hit1 = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID);
                if (hit1 != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public bool AmICollidingDown(int speed, Otter.Collider c)
        {
            if (Player4.canPlayer4Collide)
            {
                Otter.Collider hit1 = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID);
                if (hit1 != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Diagonal probe, xspeed pixels right and yspeed pixels up; the jumping branch passes 8 up
        /// and |SumSpeedX + 8| across.
        /// </summary>
        public bool AmICollidingRightUp(int yspeed, int xspeed, Otter.Collider c)
        {
            if (Player4.canPlayer4Collide)
            {
                Otter.Collider hit1 = c.Collide((int)X + xspeed, (int)Y - yspeed, (int)Global.Type.SOLID);
                if (hit1 != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of the right-up probe, shifting the collider xspeed pixels left.
        /// </summary>
        public bool AmICollidingLeftUp(int yspeed, int xspeed, Otter.Collider c)
        {
            if (Player4.canPlayer4Collide)
            {
                Otter.Collider hit1 = c.Collide((int)X - xspeed, (int)Y - yspeed, (int)Global.Type.SOLID);
                if (hit1 != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        #endregion Collision check simplifiers

        //// Bubbles Go To Starting Position
        public void GoToStartingLocation()
        {
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;

            // X moves by Global.Player4Speed (converted to int through its string form) times 6
            // times the cosine of the heading, until it reaches the fourth starting X or 673, and
            // snaps once at or past the target. Example: from (342, 235) toward (672, 438) at
            // speed 1 the heading is about 211 degrees, giving roughly +5.1 X and +3.1 Y per
            // frame.
            if ((int)X != Global.FourthStartingLocationX && (int)X < 673)
            {
                X -= int.Parse(Global.Player4Speed.ToString()) * 6 * (float)Math.Cos(_angleInRadians);
            }
            else if (X >= Global.FourthStartingLocationX)
            {
                X = Global.FourthStartingLocationX;
            }

            // A travelling bubble lower than CameraY + 440 moves down 4 pixels. Otherwise a bubble
            // above the target moves along the heading, one below it rises 1 pixel a frame, and
            // one level with it snaps.
            if (Y > Global.GAME.Scene.CameraY + 480 - 40 && _isPlayer4MovingToStartPosition)
            {
                Y += 4;
            }
            else if ((int)Y < _startingLocationY)
            {
                Y -= int.Parse(Global.Player4Speed.ToString()) * 6 * (float)Math.Sin(_angleInRadians);
            }
            else if ((int)Y > _startingLocationY)
            {
				Y -= 1;                
            }
			else if ((int)Y == _startingLocationY)
            {
                Y = _startingLocationY;
            }

            // Reaching or passing the target row ends the trip; the break animation starts unless
            // the player is already ready.
            if(Y >= _startingLocationY)
            {
                if (_spriteMap.CurrentAnim != "bubbleAnimationBreak" && !Player4IsReady)
                {
                    ChangeAnimTo("bubbleAnimationBreak");
                }
                _isPlayer4MovingToStartPosition = false;
            }

            // Frame index 7 is the last frame of the 8-frame break animation.
            if(this._spriteMap.CurrentAnim == "bubbleAnimationBreak" && this._spriteMap.CurrentFrameIndex == 7)
            {
                System.Console.WriteLine("---------------Player4--------------Is Ready-----");
                Player4IsReady = true;
                if (Global.IsPlayer4DeathBubbled)
                {
                    ChangeAnimTo("deathBubble");
                }
                else
                {
                    ChangeAnimTo("standLeft");
                }

                if (!Global.IsBossDead)
                {
                    // Readiness is reported only while the boss is alive; the post-boss trip just
                    // sets Player4IsReady.
                    Global.CheckIfPlayersAreReady();
                }
            }

            // While still travelling, the floating bubble animation is kept.
            if (_isPlayer4MovingToStartPosition)
            {
                ChangeAnimTo("bubbleAnimation");
            }
        }

        //// Bubbles Angle To Starting Position
        public void GetStartingLocationAngle(float locationX, float locationY)
        {
            // Runs once per trip. It takes the heading from the target to the current position:
            // Atan2 of the two offsets, each plus 4, with a small Rand.Float(.1f) added, then
            // shifted into 0 to 2π. GoToStartingLocation subtracts this direction, so the player
            // moves toward the target.
            _isAngle = false;

            Otter.Vector2 extra = new Otter.Vector2((int)locationX, (int)locationY);
            Otter.Vector2 introPosition = new Otter.Vector2((int)X, (int)Y);
            _angleInRadians = Math.Atan2(introPosition.Y - extra.Y + 4, introPosition.X - extra.X + 4) + Rand.Float(.1f);
            // Example: an Atan2 result of -2.59 radians becomes about 3.69.
            if (_angleInRadians < 0)
            {
                _angleInRadians += 2 * Math.PI;
            }

            _angleInDegrees = MathHelper.ToDegrees((float)_angleInRadians);

            _startingLocationY = locationY;
        }

        /// <summary>
        /// Per-frame behaviour of the death bubble. Platform movement is zeroed and jumping
        /// disabled. The bubble steps away from overlapping bubbles and takes its direction from
        /// air currents. When another player pops it, it plays the pop and returns the player to
        /// normal play at the pop's second frame, and it wraps around the screen edges like normal
        /// play.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            movement.Speed.Y = 0;
            movement.Speed.X = 0;
            movement.Acceleration[AccelType.Air] = 0;
            movement.Acceleration[AccelType.Ground] = 0;
            movement.Gravity = 0;

            if (movement.JumpButton.Enabled)
                movement.JumpButton.Enabled = false;

            // The overlap check runs when bubbleTimer expires, every 1000 to 2000 frames, and
            // again each frame while overlap is found, so the flag drops as soon as the bubble is
            // clear.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // While overlapping, the bubble moves 7 × _forcedBubbleSpeed pixels each frame
                // opposite to bubbleAngleInRadians; at the default speed of 1 that is 7 pixels.
                float speedToAdd = this._forcedBubbleSpeed * 7;
                X -= speedToAdd * (float)Math.Cos(bubbleAngleInRadians);
                Y -= speedToAdd * (float)Math.Sin(bubbleAngleInRadians);
            }

            // Air currents are tested left, right, up, then down, and the first one found sets the
            // bubble mover's axis; with none found the axis is not touched this frame.
            if (Shared.AmICollidingWithAirLeft(Collider, this.X, this.Y))
            {
                bubbleMovement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }
            else if (Shared.AmICollidingWithAirRight(Collider, this.X, this.Y))
            {
                bubbleMovement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }
            else if (Shared.AmICollidingWithAirUp(Collider, this.X, this.Y))
            {
                bubbleMovement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }
            else if (Shared.AmICollidingWithAirDown(Collider, this.X, this.Y))
            {
                bubbleMovement.Axis.ForceState(0, _forcedBubbleSpeed);
            }

            // Any of the other three players' popped flags freezes the bubble and starts the pop
            // animation.
            if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped)
            {
                this.bubbleMovement.Freeze = true;
                ChangeAnimTo("pop");
            }

            if (this._spriteMap.CurrentAnim == "pop" &&
            this._spriteMap.CurrentFrameIndex == 1)
            {
                // At the pop's second frame, Shared.CheckIfImNextToAnother receives all four
                // popped flags, the body collider and this entity before they are cleared. The
                // player then leaves the death bubble with jumping re-enabled, standing on its
                // facing side.
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, base.Collider, this, _isLeft, this.Scene);
                Global.IsPlayer4DeathBubbled = false;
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

            // While the bubble overlaps others, a new random heading between 0 and 359 degrees is
            // chosen every 100 to 200 frames.
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Otter.Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if(bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            //// screen warping
            int warpBoundary = 24;
            // Same wrap bounds as normal play, without the bottom-edge counter.
            if (X < -warpBoundary)
                X = 711;
            else if (X > 711)
                X = -warpBoundary;
            if (Y < -warpBoundary)
                Y = 471;
            else if (Y > 471)
                Y = -warpBoundary;

            //// Warping back to beginning
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                // Just above the top edge the bubble is nudged 5 pixels up when
                // Global.IsAirAtTopGoingUp is set, and 5 down otherwise. Example: Y = -22 is
                // inside the wrap bound of -24 and becomes -27, which the next frame wraps to 471,
                // or else becomes -17.
                Y -= 5;
            }
            else if (Y < -20)
            {
                Y += 5;
            }
        }

        public double GetAngle(float angle)
        {
            // Converts degrees to radians for the heading and stores the opposite direction, angle
            // plus 180 degrees, in reverseAngleInRadians.
            double rad = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return rad;
        }
        #endregion player and bubble code

        public override void Render()
        {
            base.Render();
        }

        //// Destroys Entity
        public void Destroy()
        {
            // Removes this entity from its scene through Otter's RemoveSelf.
            this.RemoveSelf();
        }
	}
}
