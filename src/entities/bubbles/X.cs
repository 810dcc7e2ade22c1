/*
 * Runs a floating bubble tagged Global.Type.X that drifts, separates from overlapping bubbles,
 * wraps around the play area and ages through timed red, dying and death stages, starting from
 * sprite frame 49. When one of the four popped flags is set, it plays the pop animation and is
 * destroyed on that animation's second frame, with no neighbour check. Destroy is also reached on
 * timeout. It plays a sound and bumps two global counters, then for each popped flag credits that
 * player with 100 points and an "x" entry in their extend list. The extend completes when that
 * list reaches six entries.
 */
using System;
using Otter;

namespace BubbleGame.entities.bubbles
{
    class X : Entity
    {
        private Spritemap<string> _spriteMap;
        private int bubbleLife = 356;
        private int bubbleRed = 30;
        private bool isBubbleRed = false;
        private bool isBubbleAlmostDead = false;
        private int bubbleDying = 30;
        public bool isBubbleDead = false;
        private bool bubble = true;
        /// <summary>
        /// One-shot flags, so the red, dying and death animations each start once.
        /// </summary>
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
        /// Each flag that is set earns its player the reward in Destroy. Several can be set at
        /// once, and each one is credited.
        /// </summary>
        public bool isPlayerOnePopped = false;
        public bool isPlayerTwoPopped = false;
        public bool isPlayerThreePopped = false;
        public bool isPlayerFourPopped = false;

        public bool isLeft = false;

        public X(float x, float y)
        {
            X = x;
            Y = y;

            SetHitbox(16, 16, (int)Global.Type.X);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 49 }, 10, 10);
            _spriteMap.Add("red", new[] { 49, 4 }, 5, 5);
            _spriteMap.Add("dying", new[] { 49, 5 }, 5, 5);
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

            // bubbleTimer starts at -1, so the first update checks for overlap at once. After that
            // it checks every 100 to 1000 updates, or every update while overlapping.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Pushes 7 pixels per update away along angleInRadians. The first push, with the
                // angle still 0, moves straight left.
                var speed = forcedSpeed * 7;
                X -= speed * (float)Math.Cos(angleInRadians);
                Y -= speed * (float)Math.Sin(angleInRadians);
            }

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

            // Timed life: red on the 356th update, dying on the 385th and death on the 414th,
            // after which entry 1 of "death" calls Destroy.
            if (bubbleLife > 0)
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
            else if ((isBubbleDead && three) || (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped))
            {
                // Removes the X tag so collision queries for it stop finding the bubble while it
                // pops or dies.
                Collider.RemoveTag((int)Global.Type.X);

                if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
                {
                    // Guards against restarting pop every update, since this branch repeats while
                    // a popped flag stays set.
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
            
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }

            // The pop path goes straight to Destroy, where all the scoring happens.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }

            if (firstTimer > 0)
            {
                firstTimer--;
            }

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
            // Wrap: X past -24 or 711 jumps to the other edge; Y below -24 goes to 471 and Y above
            // 471 to -23.
            if (X < bubbleLimit) X = 711;
            else if (X > 711) X = bubbleLimit;

            if (Y < bubbleLimit) Y = 471;
            else if (Y > 471) Y = bubbleLimit + 1;

            // Near the top, rising air carries the bubble up and out so it wraps to the bottom.
            // Otherwise it is pulled back down 7 pixels per update.
            if (Y <= -2 && Global.IsAirAtTopGoingUp)
            { 
                Y -= 5;
            } 
            else if (Y <= -2)
            {
                Y += 7;
            }
        }

        /// <summary>
        /// Turns degrees into radians for the push and keeps the opposite direction in
        /// reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            var angleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians((angle + 180));
            return angleInRadians;
        }

        /// <summary>
        /// Air tests put the collider at the current position and report any overlap with that air
        /// tag. Update applies only the first match.
        /// </summary>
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

        public void Destroy()
        {
            // The sound and both counters run on every Destroy, including a timeout with no popped
            // flag, which gives no points.
            Utility.SoundManager.PlayRequestedSound("_four", 0.5f);

            Global.orangeXBubbles++;
            Global.numOfExtendBubblesCollected++;

            // Player1 gets points if he popped it.
            if (isPlayerOnePopped)
            {
                Global.Score += 100;

                // Contains keeps the "x" entry unique, so popping a second such bubble still adds
                // 100 points but does not grow the list.
                if (!Global.PlayerExtend.Contains("x"))
                {
                    Global.PlayerExtend.Add("x");
                    ui.ExtendScores.PlayerExtendScore.AddX = true;
                }

                // Example: a list already holding five other entries reaches six when "x" is
                // added. The extend then completes, the list is cleared and its UI is told to go.
                if (Global.PlayerExtend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.PlayerExtend.Clear();
                    ui.ExtendScores.PlayerExtendScore.DestroyUI = true;
                }
            }

            // Player2 gets points if he popped it.
            if (isPlayerTwoPopped)
            {
                // The second, third and fourth players follow the same steps with their own score,
                // list and UI class, and each credit checks its own list's count.
                Global.Score2 += 100;

                if (!Global.Player2Extend.Contains("x"))
                {
                    Global.Player2Extend.Add("x");
                    ui.ExtendScores.Player2ExtendScore.AddX = true;
                }

                if (Global.Player2Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player2Extend.Clear();
                    ui.ExtendScores.Player2ExtendScore.DestroyUI = true;
                }
            }

            // Player3 gets points if he popped it.
            if (isPlayerThreePopped)
            {
                Global.Score3 += 100;

                if (!Global.Player3Extend.Contains("x"))
                {
                    Global.Player3Extend.Add("x");
                    ui.ExtendScores.Player3ExtendScore.AddX = true;
                }

                if (Global.Player3Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player3Extend.Clear();
                    ui.ExtendScores.Player3ExtendScore.DestroyUI = true;
                }
            }

            // Player4 gets points if he popped it.
            if (isPlayerFourPopped)
            {
                Global.Score4 += 100;

                if (!Global.Player4Extend.Contains("x"))
                {
                    ui.ExtendScores.Player4ExtendScore.AddX = true;
                    Global.Player4Extend.Add("x");
                }

                if (Global.Player4Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player4Extend.Clear();
                    ui.ExtendScores.Player4ExtendScore.DestroyUI = true;
                }
            }

            // Removal comes after every credit, so each set flag is handled.
            RemoveSelf();
        }

        // ReSharper disable once RedundantOverriddenMember
        public override void Render()
        {
            base.Render();
        }
    }
}
