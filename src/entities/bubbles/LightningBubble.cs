/*
 * Runs a floating lightning bubble that drifts on air currents, pushes away from overlapping
 * bubbles, wraps around the play area and ages through timed red, dying and death stages, ending
 * early when a player popped flag is set. At construction it records which player owns it and
 * whether the level is a boss level. Destroy counts the pop in Global.LBubblesPopped, may add a
 * fruit item, and releases a LittleLightningBolt for the owner. On a boss level, a bubble that
 * leaves through the top is instead removed with disappear set, which skips the count and the
 * bolt.
 */
using System;
using Otter;

namespace BubbleGame.entities.bubbles
{
    class LightningBubble : Entity
    {
        private Spritemap<string> _spriteMap;
        private int bubbleLife = 356;
        private int bubbleRed = 30;
        private bool isBubbleRed = false;
        private bool isBubbleAlmostDead = false;
        private int bubbleDying = 30;
        public bool isBubbleDead = false;
        private bool bubble = true;
        public bool one = false;
        public bool two = false;
        public bool three = false;
        private bool _amICollidingWithBubbles;

        public BasicMovement Movement;
        private float forcedSpeed = 1f;
        private double angleInRadians;
        private double reverseAngleInRadians;
        private int firstTimer = -1;
        private int bubbleTimer = -1;

        /// <summary>
        /// Owner name passed in by the spawner and handed to the bolt released in Destroy.
        /// </summary>
        private string _whichPlayer;
        public bool isPlayerOnePopped = false;
        public bool isPlayerTwoPopped = false;
        public bool isPlayerThreePopped = false;
        public bool isPlayerFourPopped = false;
        public bool isLeft = false;
        /// <summary>
        /// Read once in the constructor, so a later change to Global.IsBossLevel does not affect a
        /// bubble already in play.
        /// </summary>
        private readonly bool _isBossLevel;

        public LightningBubble(float x, float y, string whichPlayer)
        {
            X = x;
            Y = y;
            _whichPlayer = whichPlayer;
            _isBossLevel = Global.IsBossLevel;

            SetHitbox(16, 16, (int)Global.Type.LIGHTNINGBUBBLE);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 37 }, 10, 10);
            _spriteMap.Add("red", new[] { 37, 4 }, 5, 5);
            _spriteMap.Add("dying", new[] { 37, 5 }, 5, 5);
            _spriteMap.Add("pop", new[] { 6, 6 }, 5, 5);
            _spriteMap.Add("death", new[] { 5, 6 }, 10, 10);

            Graphic = _spriteMap;
            _spriteMap.Play("main", true);

            Movement = new BasicMovement(100, 100, 10);
            var axis = new Axis();
            Movement.Axis = axis;
            AddComponents(axis, Movement);
        }

        // ReSharper disable once RedundantOverriddenMember
        public override void Update()
        {
            base.Update();

            // The first update runs the overlap test at once because bubbleTimer starts at -1.
            // Later tests come every 100 to 1000 updates unless the bubble is already overlapping.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // The first push uses an angle of 0, moving 7 pixels left, before a random angle
                // is picked at the end of the update.
                var speed = forcedSpeed * 7;
                X -= speed * (float)Math.Cos(angleInRadians);
                Y -= speed * (float)Math.Sin(angleInRadians);
            }

            // The first matching air tag wins, in left, right, up, down order.
            if (AmICollidingWithAirLeft(Collider))
            {
                Movement.Axis.ForceState(-forcedSpeed, 0);
            }
            else if (AmICollidingWithAirRight(Collider))
            {
                Movement.Axis.ForceState(forcedSpeed, 0);
            }
            else if (AmICollidingWithAirUp(Collider))
            {
                Movement.Axis.ForceState(0, -forcedSpeed);
            }
            else if (AmICollidingWithAirDown(Collider))
            {
                Movement.Axis.ForceState(0, forcedSpeed);
            }

            // Counts down only while bubble is true. Red starts on the 356th update, dying on the
            // 385th and death on the 414th.
            if (bubbleLife > 0 && bubble)
            {
                bubbleLife--;
            }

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
                _spriteMap.Play("red", true);
            }
            else if (isBubbleAlmostDead && two)
            {
                two = false;
                _spriteMap.Play("dying", true);
            }
            else if ((isBubbleDead && three) ||
                  isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
            {
                // Removing the tag hides the bubble from LIGHTNINGBUBBLE collision queries while
                // it finishes. The guard below keeps the pop animation from restarting every
                // update.
                Collider.RemoveTag((int)Global.Type.LIGHTNINGBUBBLE);

                if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
                {
                    if (_spriteMap.CurrentAnim != "pop")
                    {
                        _spriteMap.Play("pop", true);
                    }
                }
                else
                {
                    three = false;
                    _spriteMap.Play("death", true);
                }
            }


            // Timed-out bubbles also call Destroy with its default argument, so they still count
            // as popped and release a bolt.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }

            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                // The shared helper gets all four popped flags, this entity, isLeft and the scene
                // while the bubble is still in it.
                Shared.CheckIfImNextToAnother(
                    isPlayerOnePopped,
                    isPlayerTwoPopped,
                    isPlayerThreePopped,
                    isPlayerFourPopped,
                    Collider, this,
                    isLeft,
                    Scene);

                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer--;
            }

            // While the bubble overlaps others, a new random push angle is chosen every 100 to 200
            // updates.
            if (firstTimer <= 0 && _amICollidingWithBubbles)
            {
                angleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0)
            {
                bubbleTimer--;
            }

            const int bubbleLimit = -24;
            if (X < bubbleLimit) X = 711;
            else if (X > 711) X = bubbleLimit;

            // On a boss level the top edge is an exit. With air going up, a bubble at -23 moves to
            // -28 and is removed on the next update's edge check, without counting or firing a
            // bolt; on other levels it wraps to 471.
            if (Y < bubbleLimit && !_isBossLevel) Y = 471;
            else if (Y < bubbleLimit && _isBossLevel) Destroy(true);
            else if (Y > 471) Y = bubbleLimit + 1;

            if (Y <= -2 && Global.IsAirAtTopGoingUp)
            {
                Y -= 5;
            }
            else if (Y <= -2)
            {
                Y += 7;
            }
        }

        public double GetAngle(float angle)
        {
            var angleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians((angle + 180));
            return angleInRadians;
        }

        public bool AmICollidingWithAirUp(Collider c)
        {
            return c.Collide(X, Y, (int)Global.Type.AIRUP) != null;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            return c.Collide(X, Y, (int)Global.Type.AIRRIGHT) != null;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            return c.Collide(X, Y, (int)Global.Type.AIRLEFT) != null;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            return c.Collide(X, Y, (int)Global.Type.AIRDOWN) != null;
        }

        /// <summary>
        /// disappear is true only for the boss-level top exit; the fruit check still runs in that
        /// case.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            if (!disappear)
            {
                Global.LBubblesPopped++;
            }

            // Only the general fruit flag is consulted here, adding the current Global.FruitNumber
            // item 30 pixels right and 2 down.
            if (Global.isFruitDrop)
            {
                Scene.Add<ui.FruitScores.Item>(new ui.FruitScores.Item(
                                                            X + 30,
                                                            Y + 2,
                                                            Global.FruitNumber,
                                                            Global.FruitScore,
                                                            true,
                                                            1000));
            }

            if (!disappear)
            {
                // The bolt is given the inverse of isLeft and the owner name recorded at
                // construction.
                Scene.Add<bullets.LittleLightningBolt>(new bullets.LittleLightningBolt(X, Y, !isLeft, _whichPlayer));
            }

            RemoveSelf();
        }

        // ReSharper disable once RedundantOverriddenMember
        public override void Render()
        {
            base.Render();
        }
    }
}
