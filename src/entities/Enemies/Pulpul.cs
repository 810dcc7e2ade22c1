/*
 * Drives a wandering enemy for the Otter engine, choosing one mode each update. It can be entering
 * (dropping straight down to a target height with SOLID collision off), drifting at an angle and
 * bouncing off tag-9 colliders, held still by a clock, flashing-heart or short post-bounce pause,
 * or trapped in a fired bubble. Update picks the mode, wraps the position around the play area,
 * then looks for fired bubbles of four colours that trap it. While trapped, RunBubbleMovementCode
 * drifts it and runs a timed life cycle. That cycle ends in SelfPop, which frees it angry and
 * faster, or, once a player-popped flag is set, in Destroy, which drops a Fruit chosen from the
 * power-up flags. Three movement components share the work: movement handles falling and gravity,
 * ActualMovement the angled wander, Movement the bubble drift.
 */
using System;
using Otter;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.fruit;

namespace BubbleGame.entities.Enemies
{
    class Pulpul : Entity
    {
        // Graphics & Movement
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Handles the entry fall and the gravity used while a flashing heart applies; its speed is
        /// zeroed in the trapped and frozen modes.
        /// </summary>
        private PlatformingMovement movement;

        // Spawning/Entering
        private float destinX;
        /// <summary>
        /// Entry ends the first update Y reaches or passes this height; destinX is not read in the
        /// shown code.
        /// </summary>
        private float destinY;
        /// <summary>
        /// False until the entry fall has finished; until then neither free mode runs, though fired
        /// bubbles can already trap it.
        /// </summary>
        private bool _amIInPosition;
        /// <summary>
        /// Read only to choose between the blueRight and blueLeft animations while a flashing heart
        /// applies.
        /// </summary>
        private bool _amIMovingRight;

        private Button button;
        /// <summary>
        /// Current wander heading in radians, in screen space where positive sine points down;
        /// GetVelocity turns it into the forced wander velocity.
        /// </summary>
        private double angleInRadians = 0;

        // State
        public bool IsTrapped = false;
        /// <summary>
        /// Colour flags are exclusive: each trap check in Update clears the other three, so the
        /// last bubble matched in a frame decides the trapped animation.
        /// </summary>
        public bool IsGreenTrapped = false;
        public bool IsCyanTrapped = false;
        public bool IsPurpleTrapped = false;
        public bool IsOrangeTrapped = false;
        /// <summary>
        /// Set by SelfPop; doubles the wander speed from 0.1 to 0.2 and gives the angry animations
        /// priority.
        /// </summary>
        public bool IsAngry = false;

        // Bubble Timers
        private int bubbleLife;
        /// <summary>
        /// The three phase counters run one after another: bubbleLife, then bubbleRed, then
        /// bubbleDying. The is* flags mark the active phase, bubble marks that the first phase has
        /// not yet expired.
        /// </summary>
        private int bubbleRed;
        private bool isBubbleRed;
        private bool isBubbleAlmostDead;
        private int bubbleDying;
        private bool isBubbleDead;
        private bool bubble;
        /// <summary>
        /// one, two and three make the red, dying and pop animation changes happen once, on the
        /// first update of their phase.
        /// </summary>
        private bool one;
        private bool two;
        private bool three;

        // Other
        private bool _amICollidingWithBubbles = false;
        /// <summary>
        /// Bubble-drift movement: unfrozen while trapped, frozen again at death or pop and while a
        /// clock, heart or pause applies.
        /// </summary>
        private BasicMovement Movement;
        /// <summary>
        /// Angled wander movement; its axis is forced to the velocity from GetVelocity each free
        /// update.
        /// </summary>
        private BasicMovement ActualMovement;
        /// <summary>
        /// Scales both the push away from other bubbles (times 7) and the axis value forced by
        /// air-current tags.
        /// </summary>
        private float _forcedBubbleSpeed = 0;
        /// <summary>
        /// Direction for pushing away from overlapping bubbles, re-rolled by GetAngle every 100–200
        /// updates while an overlap lasts.
        /// </summary>
        private double bubbleAngleInRadians;
        private double reverseAngleInRadians;
        private int firstTimer;
        private int bubbleTimer;
        /// <summary>
        /// Player-popped flags take over the bubble cycle: any one set sends it straight to the
        /// death animation, and the first set in order 1–4 picks the player number passed to Fruit.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;

        // Fruit booleans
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
        public bool isLeft;

        /// <summary>
        /// Extra collider switched on only while trapped and off again in the free branch.
        /// </summary>
        Collider bubbledEnemy;

        /// <summary>
        /// Default collider box, restored when the entity is free; it is told apart from the
        /// trapped 10-wide box by width alone.
        /// </summary>
        private readonly int _cW;
        private readonly int _cH;
        private readonly int _cOffsetX;
        private readonly int _cOffsetY;

        public override void Update()
        {
            base.Update();

            // Runs before the mode branches so the speed picked here is what GetVelocity uses this
            // same update.
            if (IsAngry)
            {
                if (!IsTrapped)
                {
                    ChangeAnimTo("angryLeft");
                }
                _speed = 0.2f;
            }else
            {
                _speed = 0.1f;
            }

            if (this.IsTrapped == true)
            {
                bubbledEnemy.Collidable = true;

                // Width 10 marks the trapped box, so the resize happens once instead of every
                // update.
                if (this.Collider.Width != 10)
                {
                    this.Collider.X = 3;
                    this.Collider.Y = 2;
                    this.Collider.Width = 10;
                    this.Collider.Height = 12;
                }

                // Freeze the actual movement, but keep the bubble movement alive
                ActualMovement.Freeze = true;
                ActualMovement.Speed.X = 0;
                ActualMovement.Speed.Y = 0;
                if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    ActualMovement.RemoveCollision((int)Global.Type.SOLID);
                }

                movement.Speed.X = 0;
                movement.Speed.Y = 0;
                this.Movement.Freeze = false;

                if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.RemoveCollision((int)Global.Type.SOLID);
                }
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0f;
                
                // Only the trapped mode runs the bubble cycle; the counters stay frozen whenever
                // the entity is free.
                RunBubbleMovementCode();
            }
            else if (this._amIInPosition == false)
            {
                if (this.Y < this.destinY)
                {
                    if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.RemoveCollision((int)Global.Type.SOLID);
                    }

                    if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        ActualMovement.RemoveCollision((int)Global.Type.SOLID);
                    }

                    // Drops at a fixed speed of 100 with no gravity or air acceleration, so the
                    // fall is straight and steady until destinY.
                    movement.Speed.X = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0f;
                    movement.Speed.Y = 100;
                }

                if (this.Y >= this.destinY)
                {
                    this._amIInPosition = true;

                    // Collision with SOLID comes back only on arrival, letting the drop pass
                    // through platforms above the target.
                    if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.AddCollision((int)Global.Type.SOLID);
                    }

                    if (!ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        ActualMovement.AddCollision((int)Global.Type.SOLID);
                    }
                }
            }
            else if (this.IsTrapped == false)
            {
                bubbledEnemy.Collidable = false;

                // Frozen mode. _isPause is set for a moment after every bounce in
                // ChangeDirection2; the clock and heart flags come from outside.
                if (IsClock || IsFlashingHeart || _isPause)
                {
                    Movement.Freeze = true;
                    ActualMovement.Freeze = true;

                    // _pauseTimer starts at 1 and loses 0.5 per update, so a bounce pause lasts
                    // two updates: 1 to 0.5, then 0.5 to 0, when _isPause clears.
                    if (_isPause && _pauseTimer > 0)
                    {
                        _pauseTimer -= 0.5f;
                    }

                    if (_isPause && _pauseTimer <= 0)
                    {
                        _isPause = false;
                    }
                    
                    movement.Speed.X = 0;
                    movement.Speed.Y = 0;
                    X += 0;
                    Y += 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Acceleration[AccelType.Ground] = 0;

                    // A flashing heart lets the entity fall onto solid ground under gravity 10
                    // while stuck in place; other frozen causes hold it in mid-air.
                    if (IsFlashingHeart)
                    {
                        if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }
                        movement.Gravity = 10f;
                    }
                    else
                    {
                        movement.Gravity = 0f;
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
                    // Free wander mode: the velocity is forced onto ActualMovement, then the code
                    // looks ahead for tag-9 colliders in all four directions.
                    ActualMovement.Freeze = false;

                    if (this.Collider.Width != _cW)
                    {
                        this.Collider.X = _cOffsetX;
                        this.Collider.Y = _cOffsetY;
                        this.Collider.Width = _cW;
                        this.Collider.Height = _cH;
                    }

                    GetVelocity(angleInRadians);
                    ActualMovement.Axis.ForceState((Vector2)velocity);
                    // Each probe distance is the absolute velocity component plus 1. Example:
                    // speed 0.1 at 135° gives about (-0.071, 0.071), so every probe looks about
                    // 1.07 pixels away.
                    float _teleportX = Math.Abs(((Vector2)velocity).X) + 1;
                    float _teleportY = Math.Abs(((Vector2)velocity).Y) + 1;

                    Collider _u = Collide((int)X, (int)Y - _teleportY, new int[] { 9 });
                    Collider _d = Collide((int)X, (int)Y + _teleportY, new int[] { 9 });
                    Collider _l = Collide((int)X - _teleportX, (int)Y, new int[] { 9 });
                    Collider _r = Collide((int)X + _teleportX, (int)Y, new int[] { 9 });
                    // _c tests the current position and is used only by ChangeDirection2 to detect
                    // being embedded in a wall.
                    Collider _c = Collide((int)X, (int)Y, new int[] { 9 });

                    // A hit only turns the entity when _changeDirection is armed, so one wall
                    // contact causes a single bounce, not one per update.
                    if (_u != null || _d != null || _l != null || _r != null)
                    {
                        ChangeDirection2(_l, _r, _u, _d, _c);
                    }else
                    {
                        // A clear update re-arms bouncing and restores SOLID collision, which
                        // ChangeDirection2 drops while escaping a wall, once the entity no longer
                        // overlaps tag 9.
                        _changeDirection = true;

                        if (!AmICollidingWithWalls(base.Collider))
                        {
                            if (!ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                            {
                                ActualMovement.AddCollision((int)Global.Type.SOLID);
                            }
                        }
                    }

                    // _changeDirectionTimer also re-arms bouncing CHANGETIMERMAX (6) updates after
                    // a bounce, even if contact never breaks.
                    if (_changeDirectionTimer > 0)
                    {
                        _changeDirectionTimer--;
                    }
                    if (_changeDirectionTimer <= 0)
                    {
                        _changeDirection = true;
                    }
                }
            }

            // Wraps to the opposite edge once the position passes 24 pixels beyond the left or top
            // edge or beyond 711 / 471.
            int offset = 24;

            if (this.X < (-offset))
            {
                this.X = 711;
            }
            else if (this.X > 711)
            {
                this.X = (-offset);
            }

            if (this.Y < (-offset))
            {
                this.Y = 471;
            }
            else if (this.Y > 471)
            {
                this.Y = (-offset);
            }

            // Trap checks run every untrapped update, also during entry and pauses. Each match
            // also destroys that fired bubble through its own type's Destroy.
            if (this.IsTrapped == false)
            {
                Collider col1 = this.Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.FIREDBUBBLEGREEN);
                if (col1 != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = true;
                    this.IsCyanTrapped = false;
                    this.IsPurpleTrapped = false;
                    this.IsOrangeTrapped = false;
                    ((FiredBubble)col1.Entity).Destroy();
                }

                Collider col2 = this.Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.FIREDBUBBLECYAN);
                if (col2 != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = false;
                    this.IsCyanTrapped = true;
                    this.IsPurpleTrapped = false;
                    this.IsOrangeTrapped = false;
                    ((FiredBubble2)col2.Entity).Destroy();
                }

                Collider col3 = this.Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.FIREDBUBBLEPURPLE);
                if (col3 != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = false;
                    this.IsCyanTrapped = false;
                    this.IsPurpleTrapped = true;
                    this.IsOrangeTrapped = false;
                    ((FiredBubble3)col3.Entity).Destroy();
                }

                Collider col4 = this.Collider.Collide((int)this.X, (int)this.Y, (int)Global.Type.FIREDBUBBLEORANGE);
                if (col4 != null)
                {
                    this.IsTrapped = true;
                    this.IsGreenTrapped = false;
                    this.IsCyanTrapped = false;
                    this.IsPurpleTrapped = false;
                    this.IsOrangeTrapped = true;
                    ((FiredBubble4)col4.Entity).Destroy();
                }
            }
        }

        /// <summary>
        /// Sets a fixed heading of 3π/4 (135°, down-left in screen space); nothing here is random.
        /// </summary>
        public void GetRandomStartingAngle()
        {
            this.angleInRadians = 2.35619449019234500;
        }

        /// <summary>
        /// Bounces only when _changeDirection is armed, then disarms it. The current heading picks
        /// a quadrant, and the colliders found decide a corner turn, a mirror off a side wall or a
        /// mirror off a floor or ceiling. Each turn adds a jitter of about one degree.
        /// </summary>
        private void ChangeDirection2(Collider c_l, Collider c_r, Collider c_u, Collider c_d, Collider c)
        {
            float _original = MathHelper.ToDegrees((float)angleInRadians);

            if (_changeDirection)
            {
                _changeDirection = false;

                // One adjustment of 360, so headings a little outside 0–360 are brought back
                // before the quadrant tests.
                if (_original < 0)
                {
                    _original += 360;
                }
                else if (_original > 360)
                {
                    _original -= 360;
                }

                // An exact 0° matches no range, so only the pause and timer reset below take
                // effect.
                if (_original > 0 && _original <= 90)
                {
                    // Moving right and down. A corner turns to about 225°. A right wall mirrors
                    // horizontally (30° becomes about 150°). A floor mirrors vertically (30°
                    // becomes about 330°).
                    if (c_r != null && c_d != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians((float)Rand.Int(223, 227));
                    }
                    else if (c_r != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians(180 - _original - Rand.Int(-1, 2));
                    }
                    else if (c_d != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians(360 - _original - Rand.Int(-1, 2));
                    }
                    // _abandonShipAngle is the diagonal pointing back out of this quadrant, kept
                    // for escaping if the entity ends up inside a wall.
                    _abandonShipAngle = MathHelper.ToRadians((float)Rand.Int(223, 227));
                }
                else if (_original > 90 && _original <= 180)
                {
                    // Moving left and down. A corner gives about 315°. A left wall gives 180 minus
                    // the heading (120° becomes about 60°). A floor gives 360 minus it (120°
                    // becomes about 240°).
                    if (c_l != null && c_d != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians((float)Rand.Int(313, 317));
                    }
                    else if (c_l != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians(180 - _original - Rand.Int(-1, 2));
                    }
                    else if (c_d != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians(360 - _original - Rand.Int(-1, 2));
                    }
                    _abandonShipAngle = MathHelper.ToRadians((float)Rand.Int(313, 317));
                }
                else if (_original > 180 && _original <= 270)
                {
                    if (c_l != null && c_u != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians((float)Rand.Int(43, 47));
                    }
                    else if (c_l != null)
                    {
                        // Moving left and up. A left wall works out to 540 minus the heading, so
                        // 210° becomes about 330°. A ceiling gives 360 minus it, so 210° becomes
                        // about 150°. A corner gives about 45°.
                        angleInRadians = (double)MathHelper.ToRadians(360 - (_original - Rand.Int(-1, 2) - 180));
                    }
                    else if (c_u != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians(360 - _original - Rand.Int(-1, 2));
                    }
                    _abandonShipAngle = MathHelper.ToRadians((float)Rand.Int(43, 47));
                }
                else if (_original > 270 && _original <= 360)
                {
                    if (c_r != null && c_u != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians((float)Rand.Int(133, 137));
                    }
                    else if (c_r != null)
                    {
                        // Moving right and up. A right wall works out to 540 minus the heading, so
                        // 300° becomes about 240°. A ceiling gives 60°. A corner gives about 135°.
                        angleInRadians = (double)MathHelper.ToRadians(270 - (_original - Rand.Int(-1, 2) - 270));
                    }
                    else if (c_u != null)
                    {
                        angleInRadians = (double)MathHelper.ToRadians(360 - _original - Rand.Int(-1, 2));
                    }
                    _abandonShipAngle = MathHelper.ToRadians((float)Rand.Int(133, 137));
                }

                // Every bounce starts the two-update pause handled in Update and releases the
                // forced axis state, so the new heading takes over on the next free update.
                _isPause = true;
                _pauseTimer = 1;

                var what = MathHelper.ToDegrees((float)angleInRadians);

                ActualMovement.Axis.ReleaseState();
                _changeDirectionTimer = CHANGETIMERMAX;
            }
            else
            {
                // With bouncing disarmed but the entity overlapping tag 9 where it stands, it
                // heads along the saved escape diagonal with SOLID collision off until Update
                // finds it clear again.
                if (c != null)
                { 
                    angleInRadians = _abandonShipAngle;

                    if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        ActualMovement.RemoveCollision((int)Global.Type.SOLID);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the heading and current _speed into velocity through cosine and sine. Example:
        /// 0.2 at 225° gives about (-0.141, -0.141).
        /// </summary>
        private void GetVelocity(double originalAngle)
        {
            float _angle = MathHelper.ToDegrees((float)originalAngle);
            _X = _speed * (float)Math.Cos(originalAngle);
            _Y = _speed * (float)Math.Sin(originalAngle);
            velocity = new Vector2(_X, _Y);
        }

        private float _X;
        private float _Y;

        public string ID;
        private bool _areYouDeadYet = false;

        private bool _isPause;
        private float _speed = 0.1f;

        private Vector2 velocity;
        private bool _changeDirection;
        private const int CHANGETIMERMAX = 6;
        private int _changeDirectionTimer;

        private const float PAUSETIMERMAX = 1;
        private float _pauseTimer;

        private double _abandonShipAngle;

        private void RunBubbleMovementCode()
        {
            // bubbleTimer is re-rolled to 1000–2000 updates and counted down at the end of this
            // method, so the overlap test runs rarely until an overlap is found.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(base.Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(base.Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Shifts the entity opposite to bubbleAngleInRadians by seven times
                // _forcedBubbleSpeed each update while the overlap lasts.
                float pushDistance = _forcedBubbleSpeed * 7;
                X -= pushDistance * (float)Math.Cos(bubbleAngleInRadians);
                Y -= pushDistance * (float)Math.Sin(bubbleAngleInRadians);
            }

            // Air tags are tested in the order left, right, up, down; only the first match forces
            // the bubble axis this update.
            if (AmICollidingWithAirLeft(base.Collider))
            {
                Movement.Axis.ForceState(-_forcedBubbleSpeed, 0);
            }else if (AmICollidingWithAirRight(base.Collider))
            {
                Movement.Axis.ForceState(_forcedBubbleSpeed, 0);
            }else if (AmICollidingWithAirUp(base.Collider))
            {
                Movement.Axis.ForceState(0, -_forcedBubbleSpeed);
            }else if (AmICollidingWithAirDown(base.Collider))
            {
                Movement.Axis.ForceState(0, _forcedBubbleSpeed);
            }
            
            
            // Phase 1: while bubbleLife runs down, the trapped animation is reapplied, angry
            // taking priority over the colour flags.
            if (bubbleLife > 0)
            {
                bubbleLife--;

                
                if (IsAngry)
                {
                    ChangeAnimTo("angryTrapped");
                }else if (IsGreenTrapped)
                {
                    ChangeAnimTo("greenTrapped");
                }else if (IsCyanTrapped)
                {
                    ChangeAnimTo("cyanTrapped");
                }else if (IsPurpleTrapped)
                {
                    ChangeAnimTo("purpleTrapped");
                }else if (IsOrangeTrapped)
                {
                    ChangeAnimTo("orangeTrapped");
                }
            }
            // Each phase hands over in the same update its counter reaches zero. With SelfPop's
            // values of 100, red follows about 100 updates after trapping, dying about 100 later
            // and pop about 100 after that.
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

            if (isBubbleRed && one)
            {
                one = false;
                ChangeAnimTo("red");
            }else if (isBubbleAlmostDead && two)
            {
                two = false;
                ChangeAnimTo("dying");
            }else if (isBubbleDead && three || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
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

            // Pop ends once the animation reaches frame index 1: SelfPop frees the entity angry
            // and resets every phase counter.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                SelfPop();
            }

            if (_spriteMap.CurrentAnim == "death")
            {

                // Death lets Shared.CheckIfImNextToAnother act on nearby entities with the same
                // player flags before this entity drops its fruit and is removed.
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, base.Collider, this, isLeft, Scene);
                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer--;
            }

            // While overlapping other bubbles, the push direction is re-rolled to a random 0–359
            // degrees every 100 to 200 updates.
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                bubbleAngleInRadians = GetAngle(Rand.Float(0,359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            // Same wrap as in Update, except the bottom wrap lands at -23 and the top test uses
            // <=. Update repeats its own wrap after this returns.
            int offset = 24;

            if (this.X < (-offset))
            {
                this.X = 711;
            }
            else if (this.X > 711)
            {
                this.X = (-offset);
            }

            if (this.Y <= (-offset))
            {
                this.Y = 471;
            }
            else if (this.Y > 471)
            {
                this.Y = (-offset + 1);
            }

            // A trapped bubble at the top edge is pushed 5 pixels up per update when
            // Global.IsAirAtTopGoingUp is set, carrying it past -24 to wrap to the bottom;
            // otherwise it is pushed 5 back down.
            if (this.IsTrapped && this.Y < -2 && Global.IsAirAtTopGoingUp)
            {
                this.Y -= 5;
            }
            else if (this.IsTrapped && this.Y < -2)
            {
                this.Y += 5;
            }
        }

        /// <summary>
        /// Callers ask for animations every update, so Play runs only when the animation actually
        /// changes.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Tests tag 9 at the current position; the directional variants below test the same tag
        /// shifted by speed pixels.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int)X, (int)Y, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingRight(int speed, Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingUp(int speed, Collider c)
        {
            if (c.Collide((int)X, (int)Y - speed, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingDown(int speed, Collider c)
        {
            if (c.Collide((int)X, (int)Y + speed, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hole checks shift the test sideways by speed and 4 pixels down, so true means tag 9 is
        /// found there.
        /// </summary>
        public bool AmINearARightHole(int speed, Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y + 4, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmINearALeftHole(int speed, Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y + 4, new int[] { 9 }) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts degrees to radians and, as a side effect, stores the opposite direction (+180°)
        /// in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            float _originalAngle = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            //3.14159265359 is pi
            //2.35619449019 is pi * (3 / 4)
            //1.57079632679 is pi / 2
            //0.78539816339 is pi / 4

            
            return _originalAngle;
        }

        /// <summary>
        /// Air-current tags: 23 is tested here, 21 for right, 22 for left and 24 for down, each at
        /// the exact current position.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 23 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 21 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 22 }) != null)
            {
                return true;
            }
            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 24 }) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Frees the entity, marks it angry and refills each bubble phase counter to 100 with
        /// bubble set, so a later trap runs the full cycle again.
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

        /// <summary>
        /// _areYouDeadYet makes repeat calls do nothing, so at most one Fruit is added. Passing
        /// disappear removes the entity with no drop.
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
                    // Player drops use the popping player's number; flashing heart, lightning bolt
                    // and fire are checked in that order.
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 1, "blueBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 1, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 1, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 1, "", true));
                    }
                }
                else if (isPlayerTwoPopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 2, "blueBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 2, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 2, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 2, "", true));
                    }
                }
                else if (isPlayerThreePopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 3, "blueBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 3, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 3, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 3, "", true));
                    }
                }
                else if (isPlayerFourPopped)
                {
                    if (IsFlashingHeart)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 4, "blueBishop", true));
                    }
                    else if (IsLightningBolt)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 4, "purpleOre", true));
                    }
                    else if (IsFire)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 4, "orangeOre", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 4, "", true));
                    }
                }
                else if (IsBomb)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "cherryPopsicle", false));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "pinkGem", false));
                    }
                }
                else if (IsLightning)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "greenSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "greenGem", true));
                    }
                }
                else if (IsApple)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "redMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "greenRupee", true));
                    }
                }
                else if (IsStar)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "pinkMedallion", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "redGem", true));
                    }
                }
                else if (IsFillWater)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "bluePopsicle", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "blueGem", true));
                    }
                }
                else if (IsFireball)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "redIceCream", true));
                    }
                    else {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "redGem", true));
                    }
                }
                else if (IsBook)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "hamburger", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "pinkRupee", true));
                    }
                }
                else if (IsBouncy)
                {
                    if (IsTrapped)
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "blueSlice", true));
                    }
                    else
                    {
                        Scene.Add(new Fruit(X, Y, "pulpul", 0, "bouncyBlueGem", true));
                    }
                }
                else
                {
                    // No flag matched: a Fruit with an empty item name and player number 0.
                    Scene.Add(new Fruit(X, Y, "pulpul", 0, "", true));
                }

                RemoveSelf();
            }
        }

        /// <summary>
        /// Adds nothing to the base entity's rendering.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }

    }
}
