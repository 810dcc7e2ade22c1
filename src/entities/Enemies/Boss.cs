/*
 * Runs the final boss: it flashes in, then flies diagonally, bouncing off boss walls and firing
 * fans of bottles, and it gets stunned and damaged by small lightning bolts until the shared boss
 * health reaches zero and it is bubbled. Update is the hub. It counts down the entrance timer,
 * then picks one state per update (dying, trapped, frozen or stunned, or flying), applies screen
 * wrap, and last checks health and bolt hits, so a state change takes effect on the next update.
 * The flying heading lives in angleInRadians; GetVelocity turns it into a velocity and
 * ChangeDirection2 reflects it. While trapped, RunBubbleMovementCode runs the bubble's timed life:
 * if it runs out, SelfPop frees the boss angry with refilled health, while a touching player
 * starts the dying flight that ends in Destroy and the level transition.
 */
using System;
using System.Linq;
using Otter;
using BubbleGame.Utility;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.bullets;
using BubbleGame.ui.FruitScores;

namespace BubbleGame.entities.Enemies
{
    /// <summary>
    /// Boss entity whose behaviour each update is chosen from the flags and timers below.
    /// </summary>
    class Boss : Entity
    {
        /// <summary>
        /// Sprite sheet of 100x100 frames; the named animations are switched only through
        /// ChangeAnimTo.
        /// </summary>
        private Spritemap<string> _spriteMap;

        /// <summary>
        /// Gets gravity and wall collision only while stunned, so the boss falls; every other state
        /// zeroes its speed and gravity.
        /// </summary>
        PlatformingMovement movement;

        float destinX, destinY;
        /// <summary>
        /// True when the heading lies in a right-facing quadrant; set by SetAnimationDirection and
        /// read to pick the stunned animation and the side bottles spawn from.
        /// </summary>
        bool _amIMovingRight;
        Button button;

        /// <summary>
        /// Flying heading in radians in screen coordinates, where positive Y is down, so 135
        /// degrees moves left and down.
        /// </summary>
        double angleInRadians;

        /// <summary>
        /// IsTrapped switches Update into the bubble state; the colour flags only choose the
        /// trapped animation in RunBubbleMovementCode.
        /// </summary>
        public bool IsTrapped, IsGreenTrapped, IsCyanTrapped, IsPurpleTrapped, IsOrangeTrapped;

        /// <summary>
        /// Set by SelfPop after an escape; raises speed from .15 to .2, cuts the bottle interval
        /// from 150 to 75 and adds four bottles per volley.
        /// </summary>
        public bool IsAngry;

        /// <summary>
        /// Bubble phase countdowns of 100 updates each, run in order bubbleLife, bubbleRed,
        /// bubbleDying; the bools mark which phase is active.
        /// </summary>
        int bubbleLife, bubbleRed;
        bool isBubbleRed, isBubbleAlmostDead;
        int bubbleDying;
        bool isBubbleDead;

        /// <summary>
        /// bubble arms the first phase change; one, two and three each let the red, dying and pop
        /// animations start once per trap.
        /// </summary>
        bool bubble = false, one = false, two = false, three = false;

        /// <summary>
        /// Cached overlap test against other bubbles, refreshed only when bubbleTimer runs out.
        /// </summary>
        bool _amICollidingWithBubbles;

        /// <summary>
        /// Movement stays frozen except in the trapped and entrance states; ActualMovement carries
        /// the flight, with its axis forced to the computed velocity each update.
        /// </summary>
        BasicMovement Movement, ActualMovement;

        /// <summary>
        /// Size and offset of the main hit box inside the 100x100 frame; the flying state restores
        /// them if the width has changed.
        /// </summary>
        private readonly int _cW, _cH, _cOffsetX, _cOffsetY;

        public string ID;

        private float _forcedBubbleSpeed;
        private float _speed;

        /// <summary>
        /// Heading times speed, recomputed by GetVelocity on each flying update.
        /// </summary>
        Vector2 velocity;

        /// <summary>
        /// The heading turned by 180 degrees, written by GetAngle.
        /// </summary>
        double reverseAngleInRadians;

        /// <summary>
        /// Countdown between random re-headings while trapped and overlapping other bubbles.
        /// </summary>
        int firstTimer;

        /// <summary>
        /// Countdown to the next overlap check with other bubbles; it starts at zero, so the first
        /// trapped update checks at once.
        /// </summary>
        int bubbleTimer;

        /// <summary>
        /// Lets ChangeDirection2 reflect the heading; it is cleared by a bounce and set again once
        /// the probes find no wall or the cooldown ends.
        /// </summary>
        bool _changeDirection;

        /// <summary>
        /// Bounce cooldown length; Update decrements it right after ChangeDirection2 sets it, so
        /// about six updates pass before another reflection is forced.
        /// </summary>
        const int CHANGETIMERMAX = 6;

        int _changeDirectionTimer;

        /// <summary>
        /// Diagonal heading leading away from the last bounce's quadrant; it is used to push the
        /// boss out if it is still inside a wall during the cooldown.
        /// </summary>
        double _abandonShipAngle;

        float _X, _Y;

        /// <summary>
        /// Set when a little lightning bolt touches the boss; cleared when _stunTimer runs out.
        /// </summary>
        bool IsStunned;

        /// <summary>
        /// Entrance countdown of 100 updates, during which the boss holds still and the flash
        /// plays.
        /// </summary>
        int bossAppearsTimer;

        /// <summary>
        /// Updates until the next bottle volley; starts at 150.
        /// </summary>
        int _bottleShootingTimer;

        #region boss flash

        /// <summary>
        /// Full-screen orange rectangle added to the scene with the boss and removed once
        /// _flashKiller reaches zero.
        /// </summary>
        Entity _flash;
        int _flashKiller;
        bool _isFlash;

        #endregion

        #region booleans for bubble

        /// <summary>
        /// Any player-popped flag sends RunBubbleMovementCode to the death animation and Destroy;
        /// IsClock freezes the boss like a stun but without gravity, and isLeft is passed on to
        /// Shared.CheckIfImNextToAnother.
        /// </summary>
        public bool isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, IsClock, IsFlashingHeart, IsBomb, IsFire, IsBook, IsApple, IsStar;

        public bool IsBouncy, IsLightning, IsLightningBolt, IsFireball;

        public bool IsPlayerLaser, IsFillWater;

        public bool isLeft;

        /// <summary>
        /// Second collider covering the whole frame; it is collidable only while the boss is
        /// trapped.
        /// </summary>
        Collider bubbledEnemy;

        #endregion

        /// <summary>
        /// Stun countdown of 25, reset to 25 each time it expires.
        /// </summary>
        int _stunTimer;

        /// <summary>
        /// IsDead starts the rising death flight; IsDeadRight picks the side it sways toward.
        /// </summary>
        bool IsDead;

        /// <summary>
        /// Degree counter that grows by one on each death-flight update and feeds the cosine sway.
        /// </summary>
        double _angle;

        bool IsDeadRight;

        /// <summary>
        /// Builds the graphics, both colliders and the three movement components, sets every timer
        /// and prepares the entrance flash; the position and id are set last from the arguments.
        /// </summary>
        public Boss(float startX, float startY, float destinationX, float destinationY, string id) : base()
        {
            _spriteMap = new Spritemap<string>("assets/gfx/enemies/Boss.png", 100, 100);

            // Some animations share frames: trapped and greenTrapped both show frame 10, and
            // angryTrapped and red both start on frame 14.
            _spriteMap.Add("right", new int[] { 0, 1 }, 15, true);
            _spriteMap.Add("left", new int[] { 2, 3 }, 15, true);
            _spriteMap.Add("angryRight", new int[] { 4, 5 }, 10, true);
            _spriteMap.Add("angryLeft", new int[] { 6, 7 }, 10, true);
            _spriteMap.Add("stunnedRight", new int[] { 8 }, 5, true);
            _spriteMap.Add("stunnedLeft", new int[] { 9 }, 5, true);

            _spriteMap.Add("trapped", new int[] { 10 }, 5, true);
            _spriteMap.Add("greenTrapped", new int[] { 10 }, 5, true);
            _spriteMap.Add("cyanTrapped", new int[] { 11 }, 5, true);
            _spriteMap.Add("purpleTrapped", new int[] { 12 }, 5, true);
            _spriteMap.Add("orangeTrapped", new int[] { 13 }, 5, true);
            _spriteMap.Add("angryTrapped", new int[] { 14 }, 5, true);

            _spriteMap.Add("red", new int[] { 14, 15 }, 5, true);
            _spriteMap.Add("dying", new int[] { 15, 16 }, 10, true);
            // pop does not loop; RunBubbleMovementCode watches for it to call SelfPop.
            _spriteMap.Add("pop", new int[] { 16, 17 }, 15, false);
            _spriteMap.Add("death", new int[] { 18, 19 }, 10, true);

            AddGraphic(_spriteMap);
            button = new Button();

            _cW = 96;
            _cH = 96;
            _cOffsetX = 2;
            _cOffsetY = 2;

            // A 96x96 BOSS hit box placed 2 pixels in from the corner, leaving a 2-pixel margin
            // inside the 100x100 frame.
            AddCollider(new BoxCollider(_cW, _cH, (int)Global.Type.BOSS));
            Collider.X = _cOffsetX;
            Collider.Y = _cOffsetY;

            bubbledEnemy = new BoxCollider(100, 100, (int)Global.Type.BUBBLEDENEMY);
            AddCollider(bubbledEnemy);
            bubbledEnemy.Collidable = false;

            // The jump button and collider are attached before the component is added, so the
            // platforming movement has both from its first update.
            movement = new PlatformingMovement(100, 200, 10);
            movement.Axis = new Axis();
            movement.JumpButton = button;
            movement.Collider = Collider;

            //Adding a movement
            Movement = new BasicMovement(100, 100, 10);
            Movement.Axis = new Axis();
            Movement.Freeze = true;

            //the movement it flies with
            ActualMovement = new BasicMovement(1000, 1000, 100);
            ActualMovement.Axis = new Axis();
            ActualMovement.Collider = Collider;

            // Every axis and movement is added as a component, so the engine updates them with the
            // entity.
            AddComponents(button, movement.Axis, Movement.Axis, ActualMovement.Axis, Movement, ActualMovement, movement);

            // Each bubble phase starts at 100, giving 300 trapped updates before the bubble pops
            // on its own.
            bubbleLife = 100;
            bubbleRed = 100;
            bubbleDying = 100;
            bubble = true;

            _stunTimer = 25;
            _bottleShootingTimer = 150;
            // Starts the heading at 135 degrees.
            GetRandomStartingAngle();

            //the boss appears with a flash
            bossAppearsTimer = 100;
            _flashKiller = 25;
            _isFlash = true;
            _flash = new Entity(0, 0);
            // The rectangle is 720x480 and sits on layer 3.
            _flash.AddGraphic(Image.CreateRectangle(720, 480, Color.Orange));
            _flash.Layer = 3;

            X = startX;
            Y = startY;
            destinX = destinationX;
            destinY = destinationY;
            ID = id;

            // Starts facing left, to match the 135-degree heading.
            ChangeAnimTo("left");
        }

        public override void Added()
        {
            base.Added();

            // The flash can only be added once the boss itself belongs to a Scene.
            if (_isFlash) { Scene.Add(_flash); }
        }

        public override void Update()
        {
            base.Update();

            // Nothing below runs until the 100-update entrance ends.
            if (bossAppearsTimer <= 0)
            {
                // Speed is the length of the velocity built by GetVelocity, so anger speeds up the
                // flight by a third.
                if (IsAngry == false)
                {
                    _speed = .15f;
                }
                else
                {
                    _speed = .2f;
                }

                #region is dead
                // Rises 3 pixels per update while X sways by 3·cos(5 + _angle in radians). At
                // _angle 0 the step is 3·cos(5) ≈ 0.85 pixels toward the side IsDeadRight picks.
                // Destroy runs once Y reaches -100; this branch comes first, so a trapped flag
                // left set does not matter.
                if (IsDead)
                {
                    ChangeAnimTo("death");

                    if (IsDeadRight)
                    {
                        X += 3 * (float)Math.Cos(5 + (_angle * Math.PI / 180));
                    }
                    else
                    {
                        X -= 3 * (float)Math.Cos(5 + (_angle * Math.PI / 180));
                    }

                    Y -= 3;

                    _angle += 1;

                    if (Y <= -100) { Destroy(); }
                }
                #endregion
                else if (IsTrapped == true)
                {
                    // Holds the boss in place: flight is frozen at zero speed, wall collisions are
                    // taken off both movements and gravity is off.
                    bubbledEnemy.Collidable = true;

                    ActualMovement.Freeze = true;
                    ActualMovement.Speed.X = 0;
                    ActualMovement.Speed.Y = 0;

                    if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
                    {
                        ActualMovement.RemoveCollision((int)Global.Type.BOSSWALLS);
                    }

                    movement.Speed.X = 0;
                    movement.Speed.Y = 0;

                    Movement.Freeze = false;

                    if (movement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
                    {
                        movement.RemoveCollision((int)Global.Type.BOSSWALLS);
                    }

                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;

                    #region get popped by bubbles

                    // Each of the four player types is checked on its own. A touching player whose
                    // death-bubble flag is clear pops the boss for 4 × 9000 = 36000 points on that
                    // player's score, shown as four score sprites stacked 10 pixels apart, and
                    // starts the death flight with a 50% chance of swaying right. Nothing stops
                    // after the first hit, so several players can score in the same update.
                    var _collBubble = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER);

                    if ((_collBubble != null) && !Global.IsPlayerDeathBubbled)
                    {
                        Player _Player = _collBubble.Entity as Player;

                        Scene.Add(new FruitScore(X, Y, 1, 9000));
                        Scene.Add(new FruitScore(X, Y + 10, 1, 9000));
                        Scene.Add(new FruitScore(X, Y + 20, 1, 9000));
                        Scene.Add(new FruitScore(X, Y + 30, 1, 9000));

                        Global.Score += 9000;
                        Global.Score += 9000;
                        Global.Score += 9000;
                        Global.Score += 9000;

                        IsDead = true;

                        if (Shared.PercentChance(50) == 1)
                        {
                            IsDeadRight = true;
                        }
                    }

                    var _collBubble2 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2);

                    if ((_collBubble2 != null) && !Global.IsPlayer2DeathBubbled)
                    {
                        Player2 _Player2 = _collBubble2.Entity as Player2;

                        Scene.Add(new FruitScore(X, Y, 2, 9000));
                        Scene.Add(new FruitScore(X, Y + 10, 2, 9000));
                        Scene.Add(new FruitScore(X, Y + 20, 2, 9000));
                        Scene.Add(new FruitScore(X, Y + 30, 2, 9000));

                        Global.Score2 += 9000;
                        Global.Score2 += 9000;
                        Global.Score2 += 9000;
                        Global.Score2 += 9000;

                        IsDead = true;

                        if (Shared.PercentChance(50) == 1)
                        {
                            IsDeadRight = true;
                        }
                    }

                    var _collBubble3 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3);
                    if ((_collBubble3 != null) && !Global.IsPlayer3DeathBubbled)
                    {
                        Player3 _Player3 = _collBubble3.Entity as Player3;

                        Scene.Add(new FruitScore(X, Y, 3, 9000));
                        Scene.Add(new FruitScore(X, Y + 10, 3, 9000));
                        Scene.Add(new FruitScore(X, Y + 20, 3, 9000));
                        Scene.Add(new FruitScore(X, Y + 30, 3, 9000));

                        Global.Score3 += 9000;
                        Global.Score3 += 9000;
                        Global.Score3 += 9000;
                        Global.Score3 += 9000;

                        IsDead = true;

                        if (Shared.PercentChance(50) == 1)
                        {
                            IsDeadRight = true;
                        }
                    }

                    var _collBubble4 = Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4);

                    if ((_collBubble4 != null) && !Global.IsPlayer4DeathBubbled)
                    {
                        Player4 _Player4 = _collBubble4.Entity as Player4;

                        Scene.Add(new FruitScore(X, Y, 4, 9000));
                        Scene.Add(new FruitScore(X, Y + 10, 4, 9000));
                        Scene.Add(new FruitScore(X, Y + 20, 4, 9000));
                        Scene.Add(new FruitScore(X, Y + 30, 4, 9000));

                        Global.Score4 += 9000;
                        Global.Score4 += 9000;
                        Global.Score4 += 9000;
                        Global.Score4 += 9000;

                        IsDead = true;

                        if (Shared.PercentChance(50) == 1)
                        {
                            IsDeadRight = true;
                        }
                    }

                    #endregion
                    // Bubble timers, animations and wrapping run after the pop checks.
                    RunBubbleMovementCode();
                }
                else if (IsTrapped == false)
                {
                    // The bubble hit box is switched off whenever the boss is free.
                    bubbledEnemy.Collidable = false;

                    // A clock or a stun freezes both flight movements. Only a stun gives the
                    // platforming movement wall collision and gravity, so the boss drops onto
                    // walls.
                    if (IsClock || IsStunned)
                    {
                        Movement.Freeze = true;
                        ActualMovement.Freeze = true;
                        movement.Speed.X = 0;
                        movement.Speed.Y = 0;

                        X += 0;
                        Y += 0;

                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Acceleration[AccelType.Ground] = 0;

                        if (IsStunned == true)
                        {
                            if (!movement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
                            {
                                movement.AddCollision((int)Global.Type.BOSSWALLS);
                            }

                            movement.Gravity = 10;
                        }
                        else
                        {
                            movement.Gravity = 0;
                        }

                        if (IsStunned == true)
                        {
                            if (_amIMovingRight)
                            { ChangeAnimTo("stunnedRight"); }
                            else
                            { ChangeAnimTo("stunnedLeft"); }
                        }

                        // The countdown also runs while only IsClock holds. It takes 25 decrements
                        // plus the update that finds it at zero, then IsStunned clears and the
                        // count resets.
                        if (_stunTimer <= 0)
                        {
                            IsStunned = false;
                            _stunTimer = 25;
                        }
                        else { _stunTimer--; }
                    }
                    else
                    {
                        // Flying state: the unused movement stays frozen while ActualMovement
                        // follows the heading.
                        Movement.Freeze = true;
                        ActualMovement.Freeze = false;

                        #region normal bubble hit box

                        // Restores the normal hit box if anything changed its width.
                        if (Collider.Width != _cW)
                        {
                            Collider.X = _cOffsetX;
                            Collider.Y = _cOffsetY;
                            Collider.Width = _cW;
                            Collider.Height = _cH;
                        }

                        #endregion

                        movement.Acceleration[AccelType.Air] = 0;
                        movement.Gravity = 0;

                        movement.Speed.X = 5;
                        movement.Speed.Y = 5;

                        #region Code that makes him bounce

                        // The velocity is forced into the axis on each update, so ActualMovement
                        // moves along the heading and not from any input.
                        GetVelocity(angleInRadians);
                        ActualMovement.Axis.ForceState(velocity);

                        // Animation code..
                        SetAnimationDirection();

                        // Probe distance is the velocity component plus two pixels. At speed .15
                        // and 135 degrees each component is about 0.106, so the probes look about
                        // 2.1 pixels out.
                        float _nextXUnits = Math.Abs(velocity.X) + 2;
                        float _nextYUnits = Math.Abs(velocity.Y) + 2;

                        // _coll tests the current overlap; ChangeDirection2 uses it to push out
                        // along _abandonShipAngle.
                        Collider _collUp = Collide((int)X, (int)Y - _nextYUnits, (int)Global.Type.BOSSWALLS);
                        Collider _collDown = Collide((int)X, (int)Y + _nextYUnits, (int)Global.Type.BOSSWALLS);
                        Collider _collLeft = Collide((int)X - _nextXUnits, (int)Y, (int)Global.Type.BOSSWALLS);
                        Collider _collRight = Collide((int)X + _nextXUnits, (int)Y, (int)Global.Type.BOSSWALLS);
                        Collider _coll = Collide((int)X, (int)Y, (int)Global.Type.BOSSWALLS);

						// If any probe touches a wall, try a reflection. Otherwise arm the next
						// reflection and, once the boss is clear of walls, make walls solid again
						// for the flight.
						if (_collUp != null || _collDown != null || _collLeft != null || _collRight != null) { ChangeDirection2(_collLeft, _collRight, _collUp, _collDown, _coll); }
                        else
                        {
                            _changeDirection = true;

							if (!AmICollidingWithWalls(Collider) && !ActualMovement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
							{
                                ActualMovement.AddCollision((int)Global.Type.BOSSWALLS);
                            }
                        }

                        // Counts down the bounce cooldown; at zero a reflection is allowed again
                        // even while still near a wall.
                        if (_changeDirectionTimer > 0) { _changeDirectionTimer--; }

                        if (_changeDirectionTimer <= 0) { _changeDirection = true; }

                        #endregion

                        // Bottle timer counts down only while flying, so stuns, clocks and traps
                        // pause it.
                        if(_bottleShootingTimer > 0)
                        {
                            _bottleShootingTimer--;
                        }

                        if(_bottleShootingTimer <= 0)
                        {
                            // Facing left, bottles spawn at the boss's X; facing right, 80 pixels
                            // further right, both 50 pixels down. The fifth argument differs per
                            // bottle to fan the volley: nine bottles to the left or eight to the
                            // right, each with four more when angry.
                            if (_amIMovingRight == false)
                            {
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 1.6));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 1.1));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, .8));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, .5));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 0));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 5.7));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 5.5));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 5.2));
                                Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 4.7));

                                if (IsAngry == true)
                                {
                                    Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 1));
                                    Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, .3));
                                    Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 5.9));
                                    Scene.Add(new BossBottle(X, Y + 50, !_amIMovingRight, IsAngry, 5));
                                }
                            }
                            else
                            {
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 1.8));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 2.1));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 2.6));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 3.1));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 3.7));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 4));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 4.3));
                                Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 4.6));

                                if (IsAngry == true)
                                {
                                    Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 2));
                                    Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 3.5));
                                    Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 4.2));
                                    Scene.Add(new BossBottle(X + 80, Y + 50, !_amIMovingRight, IsAngry, 4.5));
                                }
                            }

                            SoundManager.PlayRequestedSound("_gotLightningBottle", .5f);

                            // The next volley comes after 150 updates, or 75 when angry.
                            if (IsAngry == false)
                            {
                                _bottleShootingTimer = 150;
                            }
                            else
                            {
                                _bottleShootingTimer = 75;
                            }
                        }
                    }

                }

                #region wrap code

                // Screen wrap: past -24 on the left reappears at 711, past 711 reappears at -24,
                // and falling below 471 reappears at -24. The else-if chain applies at most one of
                // these per update.
                int max = 24;

                if (X < -max)
                {
                    X = 711;
                }
                else if (X > 711)
                {
                    X = -max;
                }
                else if (Y > 471)
                {
                    Y = -max;
                }

                #endregion

                // Runs after the state branches, so reaching zero health traps the boss on the
                // next update.
                if (IsTrapped == false && Global.BossHealth <= 0)
                {
                    IsTrapped = true;
                }
                else if(IsTrapped == false && Global.BossHealth > 0)
                {
                    #region get zapped, lightning bolt, little bolt

                    // A bolt stuns on every touch but damages only while its Collidable is still
                    // true; clearing it afterwards limits each bolt to one point of health.
                    var _thunderBolt = Collider.Collide((int)X, (int)Y, (int)Global.Type.LITTLELIGHTNINGBOLT);

                    if(_thunderBolt != null)
                    {
                        IsStunned = true;

                        LittleLightningBolt _LittleLightningBolt = _thunderBolt.Entity as LittleLightningBolt;

                        if(_LittleLightningBolt.Collidable == true)
                        {
                            SoundManager.PlayRequestedSound("_zap", 1f);
                            Global.BossHealth--;
                        }

                        _LittleLightningBolt.Collidable = false;
                    }

                    #endregion
                }
                
            }
            else if(bossAppearsTimer > 0)
            {
                // During the entrance the boss is held exactly as in the trapped state, with
                // flight frozen and walls and gravity off.
                bossAppearsTimer--;

                ActualMovement.Freeze = true;
                ActualMovement.Speed.X = 0;
                ActualMovement.Speed.Y = 0;

                if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
                {
                    ActualMovement.RemoveCollision((int)Global.Type.BOSSWALLS);
                }

                movement.Speed.X = 0;
                movement.Speed.Y = 0;

                Movement.Freeze = false;

                if (movement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
                {
                    movement.RemoveCollision((int)Global.Type.BOSSWALLS);
                }

                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;

                #region flash

                // For 25 updates Global.ColorChanger drives the flash between two colours;
                // afterwards the flash is removed from the scene.
                if (_isFlash)
                {
                    if (_flashKiller > 0)
                    {
                        Global.ColorChanger(_flash, Color.FromBytes(0, 0, 0, 200), Color.FromBytes(254, 172, 78, 200), 3);
                        _flashKiller--;
                    }

                    if (_flashKiller <= 0) { _flash.RemoveSelf(); }
                }
                #endregion
            }
        }

        /// <summary>
        /// Sets the heading to angleInDegrees minus degreesToChange, so BounceDown(45, 10) gives 35
        /// degrees in radians; BounceUp adds the change instead.
        /// </summary>
        private void BounceDown(float angleInDegrees, float degreesToChange)
        {
            angleInRadians = MathHelper.ToRadians(angleInDegrees - degreesToChange);
        }

        private void BounceUp(float angleInDegrees, float degreesToChange)
        {
            angleInRadians = MathHelper.ToRadians(angleInDegrees + degreesToChange);
        }

        /// <summary>
        /// Sets a fixed heading of 135 degrees (3π/4 radians), which moves left and down on screen.
        /// </summary>
        public void GetRandomStartingAngle()
        {
            angleInRadians = 2.356194490192345;
        }

        /// <summary>
        /// Picks the facing from the heading's quadrant: (0,90] and (270,360] face right and
        /// (90,270] face left, with angry variants when IsAngry. A heading of exactly 0 or outside
        /// 0 to 360 leaves facing and animation as they were.
        /// </summary>
        private void SetAnimationDirection()
        {
            float angleInDegrees90 = MathHelper.ToDegrees(((float)angleInRadians));

            if ((angleInDegrees90 > 0) && (angleInDegrees90 <= 90))
            {
                _amIMovingRight = true;

                if(IsAngry == false)
                {
                    ChangeAnimTo("right");
                }
                else
                {
                    ChangeAnimTo("angryRight");
                }
            }
            else if ((angleInDegrees90 > 90) && (angleInDegrees90 <= 180))
            {
                _amIMovingRight = false;

                if(IsAngry == false)
                {
                    ChangeAnimTo("left");
                }
                else
                {
                    ChangeAnimTo("angryLeft");
                }
            }
            else if ((angleInDegrees90 > 180) && (angleInDegrees90 <= 270))
            {
                _amIMovingRight = false;

                if(IsAngry == false)
                {
                    ChangeAnimTo("left");
                }
                else { ChangeAnimTo("angryLeft"); }
            }
            else if ((angleInDegrees90 > 270) && (angleInDegrees90 <= 360))
            {
                _amIMovingRight = true;

                if(IsAngry == false)
                { ChangeAnimTo("right"); }
                else
                {
                    ChangeAnimTo("angryRight");
                }
            }
        }

        /// <summary>
        /// Reflects the heading off walls found by the four probes, at most once per cooldown. It
        /// brings the angle into 0 to 360 with one turn, then handles only the walls ahead for that
        /// quadrant. Two walls at once send it along the opposite diagonal, a side wall mirrors it
        /// horizontally, and a floor or ceiling mirrors it vertically.
        /// </summary>
        void ChangeDirection2(Collider c_l, Collider c_r, Collider c_u, Collider c_d, Collider c)
        {
            float angleInDegrees = MathHelper.ToDegrees(((float)angleInRadians));

            if (_changeDirection)
            {
                _changeDirection = false;

                // A single correction of 360, e.g. -90 becomes 270; headings more than one turn
                // out stay out of range.
                if (angleInDegrees < 0)
                {
                    angleInDegrees += 360;
                }
                else if (angleInDegrees > 360)
                {
                    angleInDegrees -= 360;
                }

                /*
                * 
                * 0 - 90 degrees
                * 90 - 180
                * 180 - 270
                * 270 - 360
                * 
                */

                #region corner code

                if ((angleInDegrees > 0) && (angleInDegrees <= 90))
                {
                    // e.g. 45 degrees hitting a right wall becomes 180 - 45 = 135, hitting the
                    // floor becomes 360 - 45 = 315, and hitting both gives 225.
                    if ((c_r != null) && (c_d != null))
                    {
                        angleInRadians = MathHelper.ToRadians(225);
                    }
                    else if (c_r != null)
                    {
                        angleInRadians = MathHelper.ToRadians(180 - angleInDegrees);
                    }
                    else if (c_d != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - angleInDegrees);
                    }

                    // The escape heading points away from the corner this quadrant runs into.
                    _abandonShipAngle = MathHelper.ToRadians(225);

                }
                else if ((angleInDegrees > 90) && (angleInDegrees <= 180))
                {
                    if ((c_l != null) && (c_d != null))
                    {
                        angleInRadians = MathHelper.ToRadians(315);
                    }
                    else if (c_l != null)
                    {
                        angleInRadians = MathHelper.ToRadians(180 - angleInDegrees);
                    }
                    else if (c_d != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - angleInDegrees);
                    }

                    _abandonShipAngle = MathHelper.ToRadians(315);
                }
                else if ((angleInDegrees > 180) && (angleInDegrees <= 270))
                {
                    if ((c_l != null) && (c_u != null))
                    {
                        angleInRadians = MathHelper.ToRadians(45);
                    }
                    else if (c_l != null)
                    {
                        // 360 - (a - 180) mirrors horizontally, e.g. 225 becomes 315.
                        angleInRadians = MathHelper.ToRadians(360 - (angleInDegrees - 180));
                    }
                    else if (c_u != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - angleInDegrees);
                    }

                    // In this quadrant the escape heading is a random whole angle from 43 to 47
                    // degrees.
                    _abandonShipAngle = MathHelper.ToRadians(Rand.Int(43, 47));
                }
                else if ((angleInDegrees > 270) && (angleInDegrees <= 360))
                {
                    if ((c_r != null) && (c_u != null))
                    {
                        angleInRadians = MathHelper.ToRadians(135);
                    }
                    else if (c_r != null)
                    {
                        // 270 - (a - 270) mirrors horizontally, e.g. 315 becomes 225.
                        angleInRadians = MathHelper.ToRadians(270 - (angleInDegrees - 270));
                    }
                    else if (c_u != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - angleInDegrees);
                    }

                    _abandonShipAngle = MathHelper.ToRadians(135);
                }
                #endregion

                angleInDegrees = MathHelper.ToDegrees((float)angleInRadians);

                // Releases the forced axis state; the next update forces the new velocity.
                ActualMovement.Axis.ReleaseState();

                // Starts the cooldown, so the probes cannot reflect again at once and flip the
                // boss back.
                _changeDirectionTimer = CHANGETIMERMAX;
            }
            else
            {
                // During the cooldown, a boss still inside a wall takes the escape heading and
                // walls stop being solid so it can leave; Update makes them solid again once no
                // wall overlaps.
                if (c != null)
                {
                    angleInRadians = _abandonShipAngle;

                    if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.BOSSWALLS))
                    {
                        ActualMovement.RemoveCollision((int)Global.Type.BOSSWALLS);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the heading into a velocity of length _speed, e.g. speed .2 at 0 radians gives
        /// (0.2, 0).
        /// </summary>
        void GetVelocity(double originalAngle)
        {
            double angle = MathHelper.ToDegrees(((float)originalAngle));

            _X = _speed * (float)Math.Cos(originalAngle);
            _Y = _speed * (float)Math.Sin(originalAngle);

            velocity = new Vector2(_X, _Y);
        }

        /// <summary>
        /// Runs on each trapped update. Three bubble phases of 100 updates each (trapped, red,
        /// dying) end in the pop animation and SelfPop; any player-popped flag leads to death and
        /// Destroy instead. It also re-heads the bubble at random while it overlaps others, and
        /// wraps the position.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            #region bubbles

            // The overlap check is costly enough to run only once every 1000 to 2000 updates.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);

                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            // Anger takes priority over colour when choosing the trapped animation.
            if (bubbleLife > 0)
            {
                bubbleLife--;

                if (IsAngry == true)
                {
                    ChangeAnimTo("angryTrapped");
                }
                else if (IsGreenTrapped == true)
                { ChangeAnimTo("greenTrapped"); }
                else if (IsCyanTrapped == true)
                { ChangeAnimTo("cyanTrapped"); }
                else if (IsPurpleTrapped == true)
                { ChangeAnimTo("purpleTrapped"); }
                else if (IsOrangeTrapped == true)
                { ChangeAnimTo("orangeTrapped"); }
                else { ChangeAnimTo("trapped"); }
            }

            // Life over: the red phase begins.
            if (bubbleLife <= 0 && bubble == true)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            if (bubbleRed > 0 && isBubbleRed == true)
            {
                bubbleRed--;
            }

            if (bubbleRed <= 0 && isBubbleRed == true)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;
                two = true;
            }

            if (bubbleDying > 0 && isBubbleAlmostDead == true)
            {
                bubbleDying--;
            }

            if (bubbleDying <= 0 && isBubbleAlmostDead == true)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;
                three = true;
            }

            // The one, two and three guards start each animation only at its phase change.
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
            else if (isBubbleDead == true && three == true || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
            {
                // Reached when the dying phase ends or when any player-popped flag is set; &&
                // binds before ||, so the flags enter here in any phase.
                Movement.Freeze = true;

                if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped) { ChangeAnimTo("death"); }
                else { three = false; ChangeAnimTo("pop"); }
            }

            // SelfPop is called while pop shows its first frame.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 0)
            {
                SelfPop();
            }

            // The death animation ends the boss at once: Shared.CheckIfImNextToAnother gets the
            // popped flags and the collider, then Destroy marks the game beaten and starts the
            // level transition.
            if (_spriteMap.CurrentAnim == "death")
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, Collider, this, isLeft, Scene);
                
                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer--;
            }

            // While overlapping other bubbles, a random heading from 0 to 359 degrees is picked
            // every 100 to 200 updates.
            if (firstTimer <= 0 && _amICollidingWithBubbles == true)
            {
                angleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            #endregion

            #region wrap code

            // Both axes wrap here, e.g. Y = -30 becomes 471 and Y = 480 becomes -24.
            int max = 24;

            if (X < -max)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -max;
            }

            if (Y < -max)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -max;
            }

            // Near the top, air pushes 5 pixels up or down; e.g. Y = -22 without upward air
            // becomes -17, and with it becomes -27, which wraps to 471 on the next update.
            if (Y < -20 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (Y < -20)
            {
                Y += 5;
            }

            #endregion
        }

        /// <summary>
        /// Restarts playback only when the animation changes, so calling this on every update does
        /// not keep resetting a running animation.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

        /// <summary>
        /// True when the given collider overlaps a BOSSWALLS collider at the boss's current
        /// position.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            Collider coll = c.Collide((int)X, (int)Y, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The direction probes test the given collider against BOSSWALLS at an offset from the
        /// boss; e.g. AmICollidingRight(3, c) checks 3 pixels to the right.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            Collider coll = c.Collide((int)X + speed, (int)Y, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            Collider coll = c.Collide((int)X - speed, (int)Y, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingUp(int speed, Collider c)
        {
            Collider coll = c.Collide((int)X, (int)Y - speed, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        public bool AmICollidingDown(int speed, Collider c)
        {
            Collider coll = c.Collide((int)X, (int)Y + speed, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The hole probes add 4 pixels downward to the sideways offset.
        /// </summary>
        public bool AmINearARightHole(int speed, Collider c)
        {
            Collider coll = c.Collide((int)X + speed, (int)Y + 4, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        public bool AmINearALeftHole(int speed, Collider c)
        {
            Collider coll = c.Collide((int)X - speed, (int)Y + 4, (int)Global.Type.BOSSWALLS);

            if (coll != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts degrees to radians and also stores the opposite heading in
        /// reverseAngleInRadians; e.g. 30 returns about 0.524 and stores 210 degrees.
        /// </summary>
        public double GetAngle(float angle)
        {
            double originalAngleInRadians = MathHelper.ToRadians(angle);

            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

            return originalAngleInRadians;
        }

        /// <summary>
        /// The air-current probes test the given collider at the current position against one air
        /// type each.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            var coll = c.Collide(X, Y, (int)Global.Type.AIRUP);

            if(coll != null) { return true; }

            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            var coll = c.Collide(X, Y, (int)Global.Type.AIRRIGHT);

            if (coll != null) { return true; }

            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            var coll = c.Collide(X, Y, (int)Global.Type.AIRLEFT);

            if (coll != null) { return true; }

            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            var coll = c.Collide(X, Y, (int)Global.Type.AIRDOWN);

            if (coll != null) { return true; }

            return false;
        }

        /// <summary>
        /// Frees the boss from its bubble as angry and refills Global.BossHealth by player count:
        /// 60, 100, 150 or 200 for one to four players, with any other count leaving it unchanged.
        /// Bubble timers and phase flags return to their starting values, so the next trap runs the
        /// full 300-update cycle again.
        /// </summary>
        public void SelfPop()
        {
            IsTrapped = false;
            IsAngry = true;
            
            Movement.Freeze = false;

            if (Global.NumberOfPlayers == 1) { Global.BossHealth = 60; }
            else if (Global.NumberOfPlayers == 2) { Global.BossHealth = 100; }
            else if (Global.NumberOfPlayers == 3) { Global.BossHealth = 150; }
            else if (Global.NumberOfPlayers == 4) { Global.BossHealth = 200; }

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
        /// Marks the game beaten and the boss dead in Global, adds the LevelTransition, then
        /// removes the boss from its scene.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            Global.gameBeaten = true;
            Global.IsBossDead = true;

            Scene.Add(new LevelTransition());

            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
