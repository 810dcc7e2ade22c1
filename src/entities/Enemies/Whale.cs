/*
 * Drives a flying enemy that first sinks to a spawn height, then flies on a fixed heading, bounces
 * off solid tiles, and can be caught in one of four coloured fired bubbles. Each update, Update
 * picks one of three modes. A trapped whale runs RunBubbleMovementCode, which moves it with air
 * currents and counts the bubble down to a pop. A whale that is not yet in place keeps sinking
 * toward destinY. A free whale turns angleInRadians into a forced axis state through GetVelocity,
 * and ChangeDirection2 picks a new heading on contact. All three movement components share one
 * collider, and each mode freezes or zeroes the ones it does not use. A bubble that runs out frees
 * the whale angry through SelfPop, while a player-popped flag makes a trapped whale call Destroy,
 * which spawns one Fruit chosen by the flags and removes the entity.
 */
using Otter;
using System;
using BubbleGame.entities.fruit;
using BubbleGame.entities.bubbles;
using TiledSharp;

namespace BubbleGame.entities.Enemies
{
    class Whale : Entity
    {
        /// <summary>
        /// All frames are 16 by 16 cells of one sheet; the names added in the constructor are the
        /// only ones ChangeAnimTo is ever given.
        /// </summary>
        Spritemap<string> _spriteMap;

        /// <summary>
        /// The platforming movement carries the spawn descent, is zeroed while trapped or frozen by
        /// a clock, and gets gravity under the flashing heart so the whale drops onto solids.
        /// </summary>
        PlatformingMovement movement;
        /// <summary>
        /// Update compares Y with destinY to decide when the spawn descent is over.
        /// </summary>
        float destinX;
        float destinY;
        /// <summary>
        /// Set once Y reaches destinY; it is private and nothing here clears it, so the descent
        /// happens only once per whale.
        /// </summary>
        private bool _amIInPosition = false;
        /// <summary>
        /// Facing chosen by SetAnimationDirection; the flashing-heart state reads it to show the
        /// blue frame facing the same way.
        /// </summary>
        private bool _amIMovingRight;

        /// <summary>
        /// Handed to the platforming movement as its jump button.
        /// </summary>
        Button button;

        //running into things angle change variables
        double angleInRadians;

        /// <summary>
        /// IsTrapped switches Update into the bubble branch; the capture checks keep the four
        /// colour flags exclusive, and the colour picks the trapped frame.
        /// </summary>
        public bool IsTrapped = false;
        public bool IsGreenTrapped = false;
        public bool IsCyanTrapped = false;
        public bool IsPurpleTrapped = false;
        public bool IsOrangeTrapped = false;
        /// <summary>
        /// Angry whales fly at speed 0.2 instead of 0.1 and use the angry animations; SelfPop is
        /// what sets it.
        /// </summary>
        public bool IsAngry = false;


        //bubble variables
        int bubbleLife = 100;
        /// <summary>
        /// Together with bubbleLife these make a three-phase countdown of about 100 trapped updates
        /// each (normal, red, dying), after which the bubble pops, so a bubble lasts roughly 300
        /// trapped updates.
        /// </summary>
        int bubbleRed = 100;
        bool isBubbleRed = false;
        bool isBubbleAlmostDead = false;
        int bubbleDying = 100;
        bool isBubbleDead = false;
        /// <summary>
        /// Lets the normal phase end only once; cleared when bubbleLife reaches zero and set again
        /// by SelfPop.
        /// </summary>
        bool bubble = false;
        /// <summary>
        /// one, two and three are one-shot flags, so the red, dying and pop animations are each
        /// started once when their phase begins rather than every update.
        /// </summary>
        bool one = false;
        bool two = false;
        bool three = false;
        /// <summary>
        /// Cached result of Shared.AmICollidingWithOtherBubbles; rechecked every update while true,
        /// otherwise only when bubbleTimer runs out.
        /// </summary>
        private bool _amICollidingWithBubbles;
        /// <summary>
        /// Drift movement used only while trapped and steered by air-current tiles; every other
        /// state freezes it.
        /// </summary>
        private BasicMovement Movement;
        /// <summary>
        /// Flight movement whose axis is forced to the heading's velocity each update; its SOLID
        /// collision is removed while trapped, while descending, and while escaping a wall, then
        /// added back once clear.
        /// </summary>
        private BasicMovement ActualMovement;

        //running into things variables
        float _forcedBubbleSpeed = 1;
        /// <summary>
        /// Direction used to separate overlapping bubbles; the whale is pushed the opposite way.
        /// </summary>
        double bubbleAngleInRadians;
        /// <summary>
        /// GetAngle stores here the angle opposite to the one it was asked for.
        /// </summary>
        double reverseAngleInRadians;
        /// <summary>
        /// Updates left before another random push angle may be picked.
        /// </summary>
        private int firstTimer;
        /// <summary>
        /// Updates left before the next overlap check while no overlap is known.
        /// </summary>
        private int bubbleTimer;

        //death variables
        public bool isPlayerOnePopped;
        /// <summary>
        /// With isPlayerOnePopped above, these make a trapped whale play its death animation, and
        /// they decide which player number, 1 to 4, Destroy passes to the Fruit it spawns.
        /// </summary>
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;
        /// <summary>
        /// Both stop flight: the clock holds the whale where it is with no gravity, while the
        /// flashing heart lets it fall onto solids and shows a blue frame.
        /// </summary>
        public bool IsClock = false;
        public bool IsFlashingHeart = false;

        /// <summary>
        /// Item flags pick the Fruit name Destroy spawns when no player flag is set; they are
        /// tested in a fixed order, so the first true one wins.
        /// </summary>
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
        /// Passed on to Shared.CheckIfImNextToAnother just before the death animation destroys the
        /// whale.
        /// </summary>
        public bool isLeft;

        /// <summary>
        /// Second, full 16 by 16 collider of type BUBBLEDENEMY, made collidable only while the
        /// whale is trapped.
        /// </summary>
        private Collider bubbledEnemy;
        /// <summary>
        /// Flight collider size and offset; Update restores them after a trap shrank the main
        /// collider to 10 by 12 at (3, 2).
        /// </summary>
        private readonly int _cW;
        private readonly int _cH;
        private readonly int _cOffsetX;
        private readonly int _cOffsetY;
        public string ID;
        /// <summary>
        /// Makes Destroy spawn a fruit and remove the entity at most once, since the death
        /// animation calls it on every update.
        /// </summary>
        private bool _areYouDeadYet;

        //random fruit movement variables
        float _speed = 0.1f;
        /// <summary>
        /// Velocity from GetVelocity, forced onto the flight axis each update.
        /// </summary>
        Vector2 velocity;
        /// <summary>
        /// While false, ChangeDirection2 will not pick a new heading. Update sets it again when no
        /// solid is near or after CHANGETIMERMAX updates, so one wall does not trigger a bounce
        /// every frame.
        /// </summary>
        private bool _changeDirection;
        private const int CHANGETIMERMAX = 6;
        private int _changeDirectionTimer;
        /// <summary>
        /// Escape heading for the quadrant of the last bounce, taken if the whale ends up inside a
        /// solid during the cool-down.
        /// </summary>
        private double _abandonShipAngle;
        /// <summary>
        /// Components of the last computed velocity.
        /// </summary>
        private float _X;
        private float _Y;

        /// <summary>
        /// Builds the animations, two colliders and three movements, then places the entity at the
        /// start point facing left on a 135 degree heading; the first update begins the descent
        /// toward destinationY.
        /// </summary>
        public Whale(float startX, float startY, float destinationX, float destinationY, string id) : base()
        {
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);

            _spriteMap.Add("right", new int[] { 40, 41 }, 15, true);
            _spriteMap.Add("left", new int[] { 42, 43 }, 15, true);
            _spriteMap.Add("angryRight", new int[] { 44, 45 }, 10, true);
            _spriteMap.Add("angryLeft", new int[] { 46, 47 }, 10, true);

            _spriteMap.Add("greenTrapped", new int[] { 48 }, 5, true);
            _spriteMap.Add("cyanTrapped", new int[] { 49 }, 5, true);
            _spriteMap.Add("purpleTrapped", new int[] { 50 }, 5, true);
            _spriteMap.Add("orangeTrapped", new int[] { 51 }, 5, true);
            _spriteMap.Add("angryTrapped", new int[] { 52 }, 5, true);

            _spriteMap.Add("red", new int[] { 52, 53 }, 5, true);
            _spriteMap.Add("dying", new int[] { 53, 54 }, 10, true);
            _spriteMap.Add("pop", new int[] { 54, 55 }, 15, false);
            _spriteMap.Add("death", new int[] { 56, 57, 58, 59 }, 10, false);
            _spriteMap.Add("blueRight", new int[] { 40 }, 5, true);
            _spriteMap.Add("blueLeft", new int[] { 42 }, 5, true);

            AddGraphic(_spriteMap);
            button = new Button();

            _cW = 14;
            _cH = 14;
            _cOffsetX = 1;
            _cOffsetY = 1;

            // The main collider is 14 by 14, inset one pixel from the 16 by 16 sprite on the left
            // and top.
            AddCollider(new BoxCollider(_cW, _cH, (int)Global.Type.WHALE));
            Collider.X = _cOffsetX;
            Collider.Y = _cOffsetY;

            bubbledEnemy = new BoxCollider(16, 16, (int)Global.Type.BUBBLEDENEMY);
            AddCollider(bubbledEnemy);
            // The enemy-bubble collider stays off until Update sees IsTrapped.
            bubbledEnemy.Collidable = false;

            // Values are passed straight to the PlatformingMovement constructor; the axis and jump
            // button must be assigned before the movement is used.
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

            // Axes are added as components next to their movements so the scene updates them with
            // the entity.
            AddComponents(button, movement.Axis, Movement.Axis, ActualMovement.Axis, Movement, ActualMovement, movement);

            // Arms the bubble countdown for the first capture.
            bubble = true;
            GetRandomStartingAngle();

            X = startX;
            Y = startY;
            destinX = destinationX;
            destinY = destinationY;
            ID = id;

            ChangeAnimTo("left");
        }


        public override void Update()
        {
            // The branch order matters: a trap wins over everything, then the spawn descent, then
            // free flight.
            base.Update();

            // Speed is reapplied every update, so an IsAngry set by SelfPop takes effect on the
            // next flight frame.
            if (IsAngry)
            {
                _speed = 0.2f; 
            }
            else
            {
                _speed = 0.1f;
            }


            if (IsTrapped)
            {
                bubbledEnemy.Collidable = true;

                // Shrinks the collider to 10 by 12 once; the width test keeps the resize from
                // repeating.
                if (Collider.Width != 10)
                {
                    Collider.X = 3;
                    Collider.Y = 2;
                    Collider.Width = 10;
                    Collider.Height = 12;
                }
                ActualMovement.Freeze = true;

                ActualMovement.Speed.X = 0;
                ActualMovement.Speed.Y = 0;
                // Without solid collision a bubble drifts through walls; the flight movement gets
                // it back in free flight once the whale is clear of walls.
                if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    ActualMovement.RemoveCollision((int)Global.Type.SOLID);
                }

                movement.Speed.X = 0;
                movement.Speed.Y = 0;
                Movement.Freeze = false;
                if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.RemoveCollision((int)Global.Type.SOLID);
                }
                // Zero air acceleration and gravity stop the platforming movement from dragging a
                // bubble down.
                movement.Acceleration[AccelType.Air] = 0;
                movement.Gravity = 0;

                RunBubbleMovementCode();
            }
            else if (_amIInPosition == false)
            {
                // While Y is above destinY the whale moves at 100 toward larger Y, ignoring solids
                // and with its horizontal speed zeroed.
                if (Y < destinY)
                {
                    if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        movement.RemoveCollision((int)Global.Type.SOLID);
                    }
                    if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                    {
                        ActualMovement.RemoveCollision((int)Global.Type.SOLID);
                    }

                    movement.Speed.X = 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Gravity = 0;
                    movement.Speed.Y = 100;
                }
                // Reaching destinY ends the descent for good and restores solid collision on both
                // the platforming and flight movements.
                if (Y >= destinY)
                {
                    _amIInPosition = true;
                    if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID) == false)
                    {
                        movement.AddCollision((int)Global.Type.SOLID);
                    }
                    if (ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID) == false)
                    {
                        ActualMovement.AddCollision((int)Global.Type.SOLID);
                    }
                }
            }
            else if (IsTrapped == false)
            {
                // Outside a trap the enemy-bubble collider must not be hit.
                bubbledEnemy.Collidable = false;

                // Clock or flashing heart: flight and drift are frozen, and the platforming
                // movement loses speed and acceleration on the ground and in the air.
                if (IsClock || IsFlashingHeart)
                {
                    Movement.Freeze = true;
                    ActualMovement.Freeze = true;
                    movement.Speed.X = 0;
                    movement.Speed.Y = 0;
                    X += 0;
                    Y += 0;
                    movement.Acceleration[AccelType.Air] = 0;
                    movement.Acceleration[AccelType.Ground] = 0;
                    if (IsFlashingHeart)
                    {
                        if (movement.CollisionsSolid.Contains((int)Global.Type.SOLID) == false)
                        {
                            movement.AddCollision((int)Global.Type.SOLID);
                        }

                        // Gravity 10 with solid collision makes a heart-struck whale drop and
                        // land, while the clock keeps gravity at 0.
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
                    Movement.Freeze = true;
                    ActualMovement.Freeze = false;
                    //restore collider
                    if (Collider.Width != _cW)
                    {
                        // A previous trap left the collider shrunk; this puts back the 14 by 14
                        // flight box.
                        Collider.X = _cOffsetX;
                        Collider.Y = _cOffsetY;
                        Collider.Width = _cW;
                        Collider.Height = _cH;
                    }

                    // The heading becomes a velocity; for example, 135 degrees at speed 0.1 gives
                    // about (-0.071, 0.071).
                    GetVelocity(angleInRadians);

                    ActualMovement.Axis.ForceState(velocity);
                    SetAnimationDirection();

                    // Each side is probed just past the collider, at the speed plus one pixel
                    // (about 1.07 at speed 0.1), while c tests whether the current spot is already
                    // inside a solid.
                    float colOffsetX = Math.Abs(velocity.X) + 1;
                    float colOffsetY = Math.Abs(velocity.Y) + 1;

                    Collider c_u = Collide((int)X, (int)Y - colOffsetY, (int)Global.Type.SOLID);
                    Collider c_d = Collide((int)X, (int)Y + colOffsetY, (int)Global.Type.SOLID);
                    Collider c_l = Collide((int)X - colOffsetX, (int)Y, (int)Global.Type.SOLID);
                    Collider c_r = Collide((int)X + colOffsetX, (int)Y, (int)Global.Type.SOLID);
                    Collider c = Collide((int)X, (int)Y, (int)Global.Type.SOLID);

                    // Any contact on the four sides asks ChangeDirection2 for a bounce.
                    if (c_u != null || c_d != null || c_l != null || c_r != null)
                    {
                        ChangeDirection2(c_l, c_r, c_u, c_d, c);
                        //above the screen, from the top of a corner back down to the open middle
                        if (Y < 0 && c_d != null)
                        {
                            // Only reached above the top edge with a solid below: X under 360
                            // turns to 45 degrees (+X, +Y), otherwise 135 degrees (-X, +Y).
                            angleInRadians = MathHelper.ToRadians(X < 360 ? 45 : 135);
                        }
                    }
                    else
                    {
                        // With nothing nearby another bounce is allowed, and once the whale no
                        // longer overlaps a solid the flight movement gets solid collision back
                        // after an escape.
                        _changeDirection = true;
                        if (AmICollidingWithWalls(Collider) == false)
                        {
                            if (!ActualMovement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                            {
                                ActualMovement.AddCollision((int)Global.Type.SOLID);
                            }
                        }
                    }

                    // Cool-down started by a bounce; when it expires a new bounce is allowed even
                    // while still touching a wall.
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


            // Wrap: X below -24 jumps to 711 and X above 711 jumps to -24; likewise Y below -24
            // jumps to 471 and Y above 471 jumps to -24.
            int offScreen = 24;

            //screen warping
            if (X < -offScreen)
            {
                X = 1024 - 313;
            }
            else if (X > 1024 - 313)
            {
                X = -offScreen;
            }

            if (Y < -offScreen)
            {
                Y = 1024 - 553;
            }
            else if (Y > 1024 - 553)
            {
                Y = -offScreen;
            }


            // Capture: each fired-bubble type is tested in turn and destroyed on overlap. If
            // several overlap in one update, all of them are destroyed and the last one tested,
            // orange, sets the colour.
            if (IsTrapped == false)
            {
                //green bubble
                Collider greenBubble = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEGREEN);
                if (greenBubble != null)
                {
                    IsTrapped = true;
                    IsGreenTrapped = true;
                    IsCyanTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    (greenBubble.Entity as FiredBubble).Destroy();
                }
                //cyan bubble
                Collider cyanBubble = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLECYAN);
                if (cyanBubble != null)
                {
                    IsTrapped = true;
                    IsCyanTrapped = true;
                    IsGreenTrapped = false;
                    IsPurpleTrapped = false;
                    IsOrangeTrapped = false;
                    (cyanBubble.Entity as FiredBubble2).Destroy();
                }
                //purple bubble
                Collider purpleBubble = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEPURPLE);
                if (purpleBubble != null)
                {
                    IsTrapped = true;
                    IsPurpleTrapped = true;
                    IsCyanTrapped = false;
                    IsGreenTrapped = false;
                    IsOrangeTrapped = false;
                    (purpleBubble.Entity as FiredBubble3).Destroy();
                }
                //orange bubble
                Collider orangeBubble = this.Collider.Collide((int)X, (int)Y, (int)Global.Type.FIREDBUBBLEORANGE);
                if (orangeBubble != null)
                {
                    IsTrapped = true;
                    IsOrangeTrapped = true;
                    IsCyanTrapped = false;
                    IsGreenTrapped = false;
                    IsPurpleTrapped = false;
                    (orangeBubble.Entity as FiredBubble4).Destroy();
                }
            }
        }

        /// <summary>
        /// Sets the heading to angleInDegrees minus degreesToChange; for example, (45, 10) gives 35
        /// degrees.
        /// </summary>
        private void BounceDown(float angleInDegrees, float degreesToChange)
        {
            angleInRadians = MathHelper.ToRadians(angleInDegrees - degreesToChange);
        }

        /// <summary>
        /// Sets the heading to angleInDegrees plus degreesToChange; for example, (45, 10) gives 55
        /// degrees.
        /// </summary>
        private void BounceUp(float angleInDegrees, float degreesToChange)
        {
            angleInRadians = MathHelper.ToRadians(angleInDegrees + degreesToChange);
        }

        /// <summary>
        /// Always sets a heading of 135 degrees, which moves toward -X and +Y.
        /// </summary>
        public void GetRandomStartingAngle()
        {
            angleInRadians = 135 * (Math.PI / 180.0);
        }

        /// <summary>
        /// Maps the heading to a facing: (0, 90] and (270, 360] face right, (90, 270] face left, so
        /// 135 picks "left". A heading of exactly 0 or outside 0 to 360 leaves the facing and
        /// animation unchanged.
        /// </summary>
        private void SetAnimationDirection()
        {
            var realAngleDegrees = MathHelper.ToDegrees((float)angleInRadians);

            if (realAngleDegrees > 0 && realAngleDegrees <= 90)
            {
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
            else if (realAngleDegrees > 90 && realAngleDegrees <= 180)
            {
                _amIMovingRight = false;
                if (IsAngry)
                {
                    ChangeAnimTo("angryLeft");
                }
                else
                {
                    ChangeAnimTo("left");
                }
            }
            else if (realAngleDegrees > 180 && realAngleDegrees <= 270)
            {
                _amIMovingRight = false;
                if (IsAngry)
                {
                    ChangeAnimTo("angryLeft");
                }
                else
                {
                    ChangeAnimTo("left");
                }
            }
            else if (realAngleDegrees > 270 && realAngleDegrees <= 360)
            {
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
        }

        /// <summary>
        /// Picks a new heading from the quadrant of the current heading and which of the probes
        /// hit. It then starts a cool-down, during which contact only triggers the escape heading
        /// if the whale is inside a solid.
        /// </summary>
        private void ChangeDirection2(Collider c_l, Collider c_r, Collider c_u, Collider c_d, Collider c)
        {
            var ProblemeAngle = MathHelper.ToDegrees((float)angleInRadians);

            if (_changeDirection)
            {
                _changeDirection = false;

                // Wraps the angle into range once; for example, -45 becomes 315.
                if (ProblemeAngle < 0)
                {
                    ProblemeAngle += 360f;
                }
                else if (ProblemeAngle > 360)
                {
                    ProblemeAngle -= 360f;
                }

                // Heading toward +X and +Y. Hitting right and below at once sends it back to 225.
                // A right wall mirrors X, so 30 becomes 150, and a floor mirrors Y, so 30 becomes
                // 330. Hits only on the other sides leave the heading as it is.
                if ((ProblemeAngle > 0 && ProblemeAngle <= 90))
                {
                    if (c_r != null && c_d != null)
                    {
                        angleInRadians = MathHelper.ToRadians(180 + 45);
                    }
                    else if (c_r != null)
                    {
                        angleInRadians = MathHelper.ToRadians(180 - ProblemeAngle);
                    }
                    else if (c_d != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - ProblemeAngle);
                    }
                    _abandonShipAngle = MathHelper.ToRadians(180 + 45);
                }
                else if ((ProblemeAngle > 90 && ProblemeAngle <= 180))
                {
                    // Heading toward -X and +Y: a left-and-below corner gives 315, a left wall
                    // turns 135 into 45, and a floor turns 135 into 225.
                    if (c_l != null && c_d != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - 45);
                    }
                    else if (c_l != null)
                    {
                        angleInRadians = MathHelper.ToRadians(180 - ProblemeAngle);
                    }
                    else if (c_d != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - ProblemeAngle);
                    }
                    _abandonShipAngle = MathHelper.ToRadians(360 - 45);
                    
                }
                else if ((ProblemeAngle > 180 && ProblemeAngle <= 270))
                {
                    // Heading toward -X and -Y: a left-and-above corner gives 45, a left wall
                    // turns 225 into 315, and a ceiling turns 225 into 135. The escape heading
                    // here is a random whole degree from Rand.Int(43, 47).
                    if (c_l != null && c_u != null)
                    {
                        angleInRadians = MathHelper.ToRadians(90 - 45);
                    }
                    else if (c_l != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - (ProblemeAngle - 180));
                    }
                    else if (c_u != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - ProblemeAngle);
                    }
                    _abandonShipAngle = MathHelper.ToRadians(Rand.Int(43, 47));
                }
                else if ((ProblemeAngle > 270 && ProblemeAngle <= 360))
                {
                    // Heading toward +X and -Y: a right-and-above corner gives 135, a right wall
                    // turns 315 into 225, and a ceiling turns 315 into 45.
                    if (c_r != null && c_u != null)
                    {
                        angleInRadians = MathHelper.ToRadians(45 + 90);
                    }
                    else if (c_r != null)
                    {
                        angleInRadians = MathHelper.ToRadians(270 - (ProblemeAngle - 270));
                    }
                    else if (c_u != null)
                    {
                        angleInRadians = MathHelper.ToRadians(360 - ProblemeAngle);
                    }
                    _abandonShipAngle = MathHelper.ToRadians(90 + 45);
                }

                // Releases the forced axis state so the next update can force the new heading's
                // velocity, then starts the CHANGETIMERMAX cool-down.
                ActualMovement.Axis.ReleaseState();

                _changeDirectionTimer = CHANGETIMERMAX;

            }
            else
            {
                // Inside a solid during the cool-down: the whale takes the escape heading and the
                // flight movement drops solid collision so it can pass out; Update restores the
                // collision once the whale is clear.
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
        /// Velocity is _speed times the cosine and sine of the angle, so its length is 0.1, or 0.2
        /// when angry.
        /// </summary>
        private void GetVelocity(double originalAngle)
        {
            _X = _speed * (float)Math.Cos(originalAngle);
            _Y = _speed * (float)Math.Sin(originalAngle);

            velocity = new Vector2(_X, _Y);
        }

        #region Bubble Movement

        /// <summary>
        /// Runs each trapped update. It pushes apart overlapping bubbles, follows air-current
        /// tiles, advances the normal, red and dying countdown, starts the pop or death animation,
        /// and keeps the bubble within the screen wrap and the top edge.
        /// </summary>
        private void RunBubbleMovementCode()
        {
            // The first trapped update checks for overlap at once, since bubbleTimer starts at 0;
            // after that the check waits 1000 to 2000 updates unless an overlap is already known.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(1000, 2000);

                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Each update while overlapping moves the whale 7 pixels opposite
                // bubbleAngleInRadians; an angle of 0 moves X by -7.
                var pushDistance = _forcedBubbleSpeed * 7;

                X -= pushDistance * (float)Math.Cos(bubbleAngleInRadians);
                Y -= pushDistance * (float)Math.Sin(bubbleAngleInRadians);
            }


            // Air currents are tested in the order left, right, up, down, and the first match
            // forces the drift axis to one unit that way.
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


            {
                // Normal phase: decrements bubbleLife and keeps the angry or colour-matched
                // trapped frame.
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
                // bubbleLife reaching zero starts the red phase once; bubbleRed then counts its
                // own 100 updates, and bubbleDying counts 100 more before the bubble is dead.
                if (bubbleLife <= 0 && bubble)
                {
                    bubble = false;
                    one = true;
                    isBubbleRed = true;
                }

                if (bubbleRed > 0 && isBubbleRed == true)
                {
                    bubbleRed -= 1;
                }
                if (bubbleRed <= 0 && isBubbleRed == true)
                {
                    isBubbleRed = false;
                    isBubbleAlmostDead = true;
                    two = true;
                }

                if (bubbleDying > 0 && isBubbleAlmostDead == true)
                {
                    bubbleDying -= 1;
                }
                if (bubbleDying <= 0 && isBubbleAlmostDead == true)
                {
                    isBubbleAlmostDead = false;
                    isBubbleDead = true;
                    three = true;
                }

                // Only one animation change per update; each phase's one-shot flag is cleared when
                // its animation starts.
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

                else if ((isBubbleDead == true && three == true) || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)

                {
                    Movement.Freeze = true;
                    // A player pop wins over the timed pop and plays death. The timed pop clears
                    // three so "pop" is started only once.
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

                // On the second frame of "pop" the whale breaks free through SelfPop and becomes
                // angry.
                if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
                {
                    SelfPop();
                }
                // Shared handles neighbours first; Destroy then spawns the fruit. The
                // _areYouDeadYet guard makes later calls do nothing.
                if (_spriteMap.CurrentAnim == "death")
                {
                    Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped,
                                                        Collider, this, isLeft, Scene);

                    Destroy();
                }

                //only change directions when not in a bubble & first time in bubble
                if (firstTimer > 0)
                {
                    // Push-direction timer: while overlapping, a new random angle from 0 to 359
                    // degrees is picked every 100 to 200 updates.
                    firstTimer--;
                }
                if (firstTimer <= 0 && _amICollidingWithBubbles)
                {
                    bubbleAngleInRadians = GetAngle(Rand.Float(0, 359));
                    firstTimer = Rand.Int(100, 200);
                }

                if (bubbleTimer > 0)
                {
                    bubbleTimer--;
                }
            }


            //screen warping
            int offScreen = 24;

            // Same wrap as in Update, except that Y equal to -24 also wraps and a wrap from the
            // bottom lands at -23.
            if (X < -offScreen)
            {
                X = 1024 - 313;
            }
            else if (X > 1024 - 313)
            {
                X = -offScreen;
            }

            if (Y <= -offScreen)
            {
                Y = 1024 - 553;
            }
            else if (Y > 1024 - 553)
            {
                Y = -offScreen + 1;
            }

            // Above the top edge, a trapped whale keeps rising 5 per update while
            // Global.IsAirAtTopGoingUp is set, until the wrap moves it to the bottom; otherwise it
            // is nudged down 5 per update.
            if (IsTrapped && Y < -2 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            //bounce down at top of screen
            else if (IsTrapped && Y < -2)
            {
                Y += 5;
            }
        }

        /// <summary>
        /// Plays an animation only when it differs from the current one, so calling this every
        /// update does not restart it.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// True when the collider, placed at the entity position, overlaps any SOLID.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            {
                var what = c.Collide((int)X, (int)Y, (int)Global.Type.SOLID);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The AmIColliding direction checks move the test point speed pixels that way and report
        /// whether a SOLID is there; for example, speed 2 tests X + 2.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            {
                var what = c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AmICollidingLeft(int speed, Collider c)
        {
            {
                var what = c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AmICollidingUp(int speed, Collider c)
        {
            {
                var what = c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AmICollidingDown(int speed, Collider c)
        {
            {
                var what = c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Tests a point speed pixels to the right and 4 pixels toward larger Y, and returns true
        /// when a SOLID is found there.
        /// </summary>
        public bool AmINearARightHole(int speed, Collider c)
        {
            {
                var what2 = c.Collide((int)X + speed, (int)Y + 4, (int)Global.Type.SOLID);

                if (what2 != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same as AmINearARightHole, but speed pixels to the left.
        /// </summary>
        public bool AmINearALeftHole(int speed, Collider c)
        {
            {
                var what2 = c.Collide((int)X - speed, (int)Y + 4, (int)Global.Type.SOLID);

                if (what2 != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Converts degrees to radians and also stores the angle turned by 180 degrees; for
        /// example, 30 returns 30 degrees in radians and stores 210.
        /// </summary>
        public double GetAngle(float angle)
        {
            var bubbleSpeedAngle = MathHelper.ToRadians(angle);

            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);
            return bubbleSpeedAngle;
        }

        /// <summary>
        /// The AmICollidingWithAir checks test for an air-current tile of one direction at the
        /// entity position; RunBubbleMovementCode uses them to steer the bubble.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            {
                var what = c.Collide(X, Y, (int)Global.Type.AIRUP);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            {
                var what = c.Collide(X, Y, (int)Global.Type.AIRRIGHT);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            {
                var what = c.Collide(X, Y, (int)Global.Type.AIRLEFT);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            {
                var what = c.Collide(X, Y, (int)Global.Type.AIRDOWN);
                if (what != null)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Frees the whale from its bubble as angry and restores every countdown value and flag to
        /// its constructor state, so a later capture starts a full 300-update bubble. The colour
        /// flags and the shrunk collider are left for the next Update to override.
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
        /// With disappear set, the whale is only removed. Otherwise it spawns exactly one Fruit at
        /// its position and then removes itself. The _areYouDeadYet guard makes repeated calls do
        /// nothing.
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
                else
                {
                    // Player pops come first, in order 1 to 4, and pass that number. Flashing
                    // heart, lightning bolt and fire choose the item name, and an empty name is
                    // used otherwise.
                    if (isPlayerOnePopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 1, "redBishop", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 1, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 1, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 1, "", true));
                        }
                    }
                    else if (isPlayerTwoPopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 2, "redBishop", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 2, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 2, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 2, "", true));
                        }
                    }
                    else if (isPlayerThreePopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 3, "redBishop", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 3, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 3, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 3, "", true));
                        }
                    }
                    else if (isPlayerFourPopped)
                    {
                        if (IsFlashingHeart)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 4, "redBishop", true));
                        }
                        else if (IsLightningBolt)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 4, "purpleOre", true));
                        }
                        else if (IsFire)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 4, "orangeOre", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 4, "", true));
                        }
                    }

                    else if (IsBomb)
                    {
                        // Without a player pop, the item flags give player number 0 and a name
                        // that depends on whether the whale was trapped. Only the bomb passes
                        // false as the last Fruit argument.
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "cherryPopsicle", false));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "pinkGem", false));
                        }
                    }
                    else if (IsLightning)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "greenSlice", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "greenGem", true));
                        }
                    }
                    else if (IsApple)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "redMedallion", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "greenRupee", true));
                        }
                    }
                    else if (IsStar)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "pinkMedallion", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "redGem", true));
                        }
                    }
                    else if (IsFillWater)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "bluePopsicle", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "blueGem", true));
                        }
                    }
                    else if (IsFireball)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "redIceCream", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "redGem", true));
                        }
                    }
                    else if (IsBook)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "hamburger", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "pinkRupee", true));
                        }
                    }
                    else if (IsBouncy)
                    {
                        if (IsTrapped)
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "blueSlice", true));
                        }
                        else
                        {
                            Scene.Add(new Fruit(X, Y, "whale", 0, "bouncyBlueGem", true));
                        }
                    }
                    else
                    {
                        // No flag set: an unnamed fruit is spawned with player number 0.
                        Scene.Add(new Fruit(X, Y, "whale", 0, "", true));
                    }

                    // Removal follows the spawn so the fruit appears at the whale's final
                    // position.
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
