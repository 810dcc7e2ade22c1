/*
 * Runs the "n" extend-letter bubble. It floats on air currents, is shoved off other bubbles, wraps
 * around the screen, and times out through red, dying and death animations. Other code marks which
 * player popped it through the four public flags. Update then drops its tag, plays pop, and calls
 * Destroy on the animation's second frame. Destroy plays the extend sound and bumps the global
 * counters. For each flagged player it adds 100 points and the letter, completing that player's
 * extend once the list holds six entries.
 */
using System;
using BubbleGame.ui.ExtendScores;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.entities.bubbles
{
    class N : Entity
    {
        private Spritemap<string> _spriteMap;

        private int bubbleLife = 20;
        private int bubbleRed = 30;
        private bool isBubbleRed = false;
        private bool isBubbleAlmostDead = false;
        private int bubbleDying = 40;

        public bool isBubbleDead = false;
        private bool bubble = true;
        public bool one = false;
        public bool two = false;
        public bool three = false;

        private bool _amICollidingWithBubbles = false;

        public BasicMovement Movement;
        private float forcedSpeed = 0.609077f * 15;

        private double angleInRadians;
        private double reverseAngleInRadians;
        private int firstTimer = 0;
        
        private int bubbleTimer = 0;

        public bool isPlayerOnePopped = false;
        public bool isPlayerTwoPopped = false;
        public bool isPlayerThreePopped = false;
        public bool isPlayerFourPopped = false;
        
        public bool isLeft = false;

        /// <summary>
        /// Places the bubble with a 16×16 hitbox tagged N and a looping "main" animation of sheet
        /// frame 52. Red and dying alternate 52 with frames 4 and 5, while pop and death use only
        /// frames 5 and 6.
        /// </summary>
        public N(float x, float y)
        {
            X = x;
            Y = y;

            SetHitbox(16, 16, (int) Global.Type.N);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new[] { 52 }, 10, 10);
            _spriteMap.Add("red", new[] { 52, 4 }, 5, 5);
            _spriteMap.Add("dying", new[] { 52, 5 }, 5, 5);
            _spriteMap.Add("pop", new[] { 6, 6 }, 5, 5);
            _spriteMap.Add("death", new[] { 5, 6 }, 10, 10);

            Graphic = _spriteMap;
            _spriteMap.Play("main", true);

            // Movement and its Axis are added together as components. The air-current checks below
            // steer the bubble through Movement.Axis.ForceState.
            Movement = new BasicMovement(100, 100, 10);
            var axis = new Axis();
            Movement.Axis = axis;
            AddComponents(axis, Movement);
        }


        public override void Update()
        {
            base.Update();
            
            // The overlap test with other bubbles normally runs only when bubbleTimer has counted
            // down, roughly 100 to 1000 frames apart. Once overlapping, the next line repeats it
            // every frame, so the shove stops as soon as the bubbles part.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                var _forcedSpeed = forcedSpeed * 7;
                X -= _forcedSpeed * (float) Math.Cos(angleInRadians);
                Y -= _forcedSpeed * (float) Math.Sin(angleInRadians);
            }


            if (AmICollidingWithAirLeft(Collider))
                Movement.Axis.ForceState(-forcedSpeed, 0);
            else if (AmICollidingWithAirRight(Collider))
                Movement.Axis.ForceState(forcedSpeed, 0);
            else if (AmICollidingWithAirUp(Collider))
                Movement.Axis.ForceState(0, -forcedSpeed);
            else if (AmICollidingWithAirDown(Collider))
                Movement.Axis.ForceState(0, forcedSpeed);

            // bubbleLife, bubbleRed and bubbleDying count frames in turn. Each new stage's counter
            // is also decremented in the frame the stage starts. From a fresh bubble, red begins
            // on update 20, dying on update 49 and death on update 88.
            if (bubbleLife > 0)
                bubbleLife--;
            
            if (bubbleLife <= 0 && bubble)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            if (bubbleRed > 0 && isBubbleRed)
                bubbleRed--;
            if (bubbleRed <= 0 && isBubbleRed)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;
                two = true;
            }

            if (bubbleDying > 0 && isBubbleAlmostDead)
                bubbleDying--;
            if (bubbleDying <= 0 && isBubbleAlmostDead)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;
                three = true;
            }

            // one, two and three are each cleared as their animation starts, so red, dying and
            // death play once instead of restarting every frame.
            if (isBubbleRed && one)
            {
                one = false;
                _spriteMap.Play("red");
            }
            else if (isBubbleAlmostDead && two)
            {
                two = false;
                _spriteMap.Play("dying");
            }
            else if ((isBubbleDead && three) || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped ||
                     isPlayerFourPopped)
            {
                // Removing the N tag here keeps the bubble from being found again under that tag
                // while it animates out.
                Collider.RemoveTag((int) Global.Type.N);
                if (isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
                {
                    if (_spriteMap.CurrentAnim != "pop")
                        _spriteMap.Play("pop");
                }
                else
                {
                    three = false;
                    _spriteMap.Play("death");
                }
            }

            // Both endings call Destroy. A bubble that times out still plays the extend sound and
            // raises blueNBubbles and numOfExtendBubblesCollected, but with no popped flag set it
            // gets no score or letter.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }
            else if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }

            if (firstTimer > 0)
                firstTimer--;
            // While overlapping, a random direction of 0 to 359 degrees is chosen whenever
            // firstTimer runs out, then held for 100 to 200 frames. Until the first pick the shove
            // uses angle 0, which moves the bubble left.
            if (firstTimer <= 0 && _amICollidingWithBubbles == true)
            {
                angleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0)
                bubbleTimer--;
            
            // Horizontally, a bubble more than 24 past the left edge reappears at 711 (800 − 89),
            // and one past 711 goes to −24.
            var offScreenOffset = 24;
            if (X < -offScreenOffset)
                X = (800 - 89);
            else if (X > (800 - 89))
                X = -offScreenOffset;

            if (Y < -offScreenOffset)
                Y = (500 - 29);
            else if (Y > (500 - 29))
                Y = -offScreenOffset + 1;

            // Near the top (Y ≤ −2), the bubble rises 5 more when the top air flows up and
            // otherwise sinks 7. For example, Y = −10 without upward air becomes −3 and then 4.
            if (Y <= -2 && Global.IsAirAtTopGoingUp)
                Y -= 5;
            else if (Y <= -2)
                Y += 7;
        }

        /// <summary>
        /// Converts degrees to radians and also stores the opposite direction (angle + 180) in
        /// reverseAngleInRadians. The local variable shadows the field, so angleInRadians changes
        /// only through the caller's assignment.
        /// </summary>
        public double GetAngle(float angle)
        {
            var angleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

            return angleInRadians;
        }

        /// <summary>
        /// Each air check asks the collider whether it overlaps anything with that air tag at the
        /// entity's current position; a non-null result means yes.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            
            if (c.Collide(X, Y, (int) Global.Type.AIRUP) != null)
                return true;

            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            if (c.Collide(X, Y, (int) Global.Type.AIRRIGHT) != null)
                return true;

            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            if (c.Collide(X, Y, (int) Global.Type.AIRLEFT) != null)
                return true;

            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            if (c.Collide(X, Y, (int) Global.Type.AIRDOWN) != null)
                return true;

            return false;
        }

        public void Destroy()
        {
            // Extend
            SoundManager.PlayRequestedSound("_four", 0.5f);

            Global.blueNBubbles++;
            Global.numOfExtendBubblesCollected++;

            // Each flagged player is handled independently, so more than one can score. Player one
            // gets 100 added to Global.Score. "n" goes into PlayerExtend only if absent, and
            // PlayerExtendScore.AddN is raised alongside.
            if (isPlayerOnePopped)
            {
                Global.Score += 100;
                if (!Global.PlayerExtend.Contains("n"))
                {
                    Global.PlayerExtend.Add("n");
                    PlayerExtendScore.AddN = true;
                }

                // At six or more entries the extend is completed: the global flag is set, that
                // player's list is emptied, and the UI is flagged through DestroyUI.
                if (Global.PlayerExtend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.PlayerExtend.Clear();
                    PlayerExtendScore.DestroyUI = true;
                }
            }
            

            if (isPlayerTwoPopped)
            {
                Global.Score2 += 100;
                if (!Global.Player2Extend.Contains("n"))
                {
                    Global.Player2Extend.Add("n");
                    Player2ExtendScore.AddN = true;
                }

                if (Global.Player2Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player2Extend.Clear();
                    Player2ExtendScore.DestroyUI = true;
                }
            }

            if (isPlayerThreePopped)
            {
                Global.Score3 += 100;
                if (!Global.Player3Extend.Contains("n"))
                {
                    Global.Player3Extend.Add("n");
                    Player3ExtendScore.AddN = true;
                }

                if (Global.Player3Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player3Extend.Clear();
                    Player3ExtendScore.DestroyUI = true;
                }
            }

            if (isPlayerFourPopped)
            {
                Global.Score4 += 100;
                if (!Global.Player4Extend.Contains("n"))
                {
                    // Here the UI flag is raised before the add. Nothing between the two reads
                    // either, so the result matches the other players.
                    Player4ExtendScore.AddN = true;
                    Global.Player4Extend.Add("n");
                }
                    
                if (Global.Player4Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player4Extend.Clear();
                    Player4ExtendScore.DestroyUI = true;
                }
            }

            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
