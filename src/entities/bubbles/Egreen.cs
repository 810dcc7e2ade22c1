/*
 * Runs one floating extend bubble that awards the letter stored as "egreen". It shares the bubble
 * behaviour: each frame it is pushed away from overlapping bubbles, steered by air-current
 * colliders through its own tag checks, aged through red, dying and dead phases, and wrapped
 * around the screen. When the death or pop animation reaches its second frame, Destroy plays a
 * sound and raises the global counters. It then adds 100 points and the letter for each flagged
 * player, and a player's list reaching six entries completes the extend and resets that player's
 * list and display.
 */
using BubbleGame.Utility;
using BubbleGame.ui.FruitScores;
using System;
using Otter;
using BubbleGame.ui.ExtendScores;

namespace BubbleGame.entities.bubbles
{
    class Egreen : Entity
    {
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Countdowns for the normal and red phases. With bubbleDying, an unpopped bubble starts
        /// its death animation on update 414, since each counter starts on the frame the previous
        /// one reaches zero.
        /// </summary>
        private int bubbleLife, bubbleRed;
        private bool isBubbleRed, isBubbleAlmostDead;
        private int bubbleDying;
        public bool isBubbleDead;
        private bool bubble;
        /// <summary>
        /// Phase triggers: raised when a phase begins and cleared when its animation starts, so
        /// each animation is started exactly once.
        /// </summary>
        public bool one, two, three;
        /// <summary>
        /// Overlap result kept between frames. It is re-tested every frame while true, and
        /// otherwise only when bubbleTimer expires.
        /// </summary>
        private bool _amICollidingWithBubbles;
        public BasicMovement Movement;
        private float forcedSpeed;
        /// <summary>
        /// Push angle in radians. It starts at 0, so an overlap before the first random pick pushes
        /// 7 pixels left.
        /// </summary>
        private double angleInRadians, reverseAngleInRadians;
        private int firstTimer;
        /// <summary>
        /// Initial -1 means the first update always runs the overlap check.
        /// </summary>
        private int bubbleTimer;
        /// <summary>
        /// Public popper flags written from outside this class. Destroy gives score and the letter
        /// to each one that is set.
        /// </summary>
        public bool isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped;
        public bool isLeft;

        public Egreen(float x, float y)
        {
            X = x;
            Y = y;
            bubbleLife = 356;
            bubbleRed = 30;
            bubbleDying = 30;
            bubble = true;
            forcedSpeed = 1f;
            firstTimer = -1;
            bubbleTimer = -1;

            // Tagged EGREEN until the bubble is dead or popped, when Update removes the tag.
            SetHitbox(16, 16, (int)Global.Type.EGREEN);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            // Sheet frame indices. Death and pop end the bubble at their second frame, index 1.
            _spriteMap.Add("main", new[] { 51 }, 10, 10);
            _spriteMap.Add("red", new[] { 51, 4 }, 5, 5);
            _spriteMap.Add("dying", new[] { 51, 5 }, 5, 5);
            _spriteMap.Add("pop", new[] { 6, 6 }, 5, 5);
            _spriteMap.Add("death", new[] { 5, 6 }, 10, 10);

            Graphic = _spriteMap;
            _spriteMap.Play("main", true);

            // The Axis is shared between Movement and the component list, so ForceState in Update
            // drives movement.
            Movement = new BasicMovement(100, 100, 10);
            var axis = new Axis();
            Movement.Axis = axis;
            AddComponents(axis, Movement);
        }

        public override void Update()
        {
            base.Update();

            // Probe for overlap now, then wait a random 100 to 1000 frames; while an overlap
            // persists, the check below repeats every frame.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Pushes 7 pixels per frame opposite the angle. At 270 degrees sin is -1, so Y
                // grows by 7 and X is unchanged.
                var move = forcedSpeed * 7f;
                X -= move * (float)Math.Cos(angleInRadians); 
                Y -= move * (float)Math.Sin(angleInRadians);
            }

            // Only the first air current found applies, in the order left, right, up, down, using
            // this class's own tag checks.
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

            if (bubbleLife > 0)
                bubbleLife--;

            // Enters the red phase once, on the frame bubbleLife reaches zero; bubbleRed starts
            // counting on that same frame.
            if (bubbleLife <= 0 && bubble == true)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            if (bubbleRed > 0 && isBubbleRed == true)
                bubbleRed--;

            if (bubbleRed <= 0 && isBubbleRed == true)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;
                two = true;
            }

            if (bubbleDying > 0 && isBubbleAlmostDead == true)
                bubbleDying--;

            if (bubbleDying <= 0 && isBubbleAlmostDead == true)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;
                three = true;
            }

            // && binds tighter than ||, so any popper flag reaches the last branch unless a red or
            // dying animation is being started this frame.
            if (isBubbleRed == true && one == true)
            {
                one = false;
                _spriteMap.Play("red", true);
            }
            else if (isBubbleAlmostDead == true && two == true)
            {
                two = false;
                _spriteMap.Play("dying", true);
            }
            else if (isBubbleDead == true && three == true || isPlayerOnePopped || isPlayerTwoPopped || isPlayerThreePopped || isPlayerFourPopped)
            {
                Collider.RemoveTag((int)Global.Type.EGREEN);
                // With no popper, play "death" once and clear three. With a popper, only start
                // "pop" if it is not already running.
                if (isPlayerOnePopped == false && isPlayerTwoPopped == false && isPlayerThreePopped == false && isPlayerFourPopped == false)
                {
                    three = false;
                    _spriteMap.Play("death", true);
                }
                else
                {
                    if (_spriteMap.CurrentAnim != "pop")
                        _spriteMap.Play("pop", true);
                }
            }

            // Index 1 is the second listed frame, where both end animations hand off to Destroy.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
                Destroy();
            
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
                Destroy();

            if (firstTimer > 0)
                firstTimer--;

            // A new random 0 to 359 degree angle is chosen only while overlapping and after
            // firstTimer runs out, then held 100 to 200 frames.
            if (firstTimer <= 0 && _amICollidingWithBubbles == true)
            {
                angleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0) { bubbleTimer--; }


            // Wrap: X beyond -24 or 711 jumps to the other side. Y over 471 reappears at -23 and Y
            // under -24 at 471. The final line then shifts a Y at or below -2 by +7 per frame, for
            // example -23 to -16 to -9 to -2 to 5, or by -5 while Global.IsAirAtTopGoingUp is set.
            int TotalOffset = 24;
            if (X < -TotalOffset)
            {
                X = 711;
            }
            else if (X > 711)
            {
                X = -TotalOffset;
            }
            if (Y < -TotalOffset)
            {
                Y = 471;
            }
            else if (Y > 471)
            {
                Y = -TotalOffset + 1;
            }


            //Make the bubbles go back down to the floor if not touching something
            if (Y <= -2 && Global.IsAirAtTopGoingUp == true) { Y -= 5; }  else if (Y <= -2) { Y += 7; }
        }

        /// <summary>
        /// Converts the degree angle to radians and also saves the reverse direction, 180 degrees
        /// on, in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            float angleInRadiansB = MathHelper.ToRadians(angle);

            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

            return angleInRadiansB;
        }

        /// <summary>
        /// Each air check tests the hitbox at the current position for one fixed tag and returns
        /// whether a collider was found.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 23 }) != null)
                return true;
            
            return false;
        }
        public bool AmICollidingWithAirRight(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 21 }) != null)
                return true;
            
            return false;
        }
        public bool AmICollidingWithAirLeft(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 22 }) != null)
                return true;
            
            return false;
        }
        public bool AmICollidingWithAirDown(Collider c)
        {
            if (c.Collide(X, Y, new int[] { 24 }) != null)
                return true;
            
            return false;
        }

        public void Destroy()
        {
            // The sound and both global counters update on every destruction, whether or not a
            // player flag is set.
            SoundManager.PlayRequestedSound("_four", .5f);
            Global.greenEBubbles += 1;
            Global.numOfExtendBubblesCollected += 1;

            // Each flagged player is handled on its own, so two flags mean two score awards and
            // two list updates.
            if (isPlayerOnePopped == true)
            {
                Global.Score += 100;

                // The letter is added only if absent. A duplicate still earns 100 points but
                // leaves the list and the display flag alone.
                if (!Global.PlayerExtend.Contains("egreen"))
                {
                    Global.PlayerExtend.Add("egreen");

                    PlayerExtendScore.AddEgreen = true;
                }

                // Completion at six entries. For example, five stored letters plus "egreen" make
                // Count 6: CompleteExtend is raised, the list is emptied and the display is told
                // to clear.
                if (Global.PlayerExtend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.PlayerExtend.Clear();
                    PlayerExtendScore.DestroyUI = true;
                }
            }
            if (isPlayerTwoPopped == true)
            {
                Global.Score2 += 100;

                if (!Global.Player2Extend.Contains("egreen"))
                {
                    Global.Player2Extend.Add("egreen");

                    Player2ExtendScore.AddEgreen = true;
                }

                // Player two follows the same rule; CompleteExtend is shared, but only player
                // two's list and display are reset.
                if (Global.Player2Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player2Extend.Clear();
                    Player2ExtendScore.DestroyUI = true;
                }
            }
            if (isPlayerThreePopped == true)
            {
                Global.Score3 += 100;

                if (!Global.Player3Extend.Contains("egreen"))
                {
                    Global.Player3Extend.Add("egreen");
                    Player3ExtendScore.AddEgreen = true;
                }

                if (Global.Player3Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player3Extend.Clear();
                    Player3ExtendScore.DestroyUI = true;
                }
            }
            if (isPlayerFourPopped == true)
            {
                Global.Score4 += 100;

                if (!Global.Player4Extend.Contains("egreen"))
                {
                    Player4ExtendScore.AddEgreen = true;
                    Global.Player4Extend.Add("egreen");
                }

                if (Global.Player4Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player4Extend.Clear();
                    Player4ExtendScore.DestroyUI = true;
                }
            }

            // Removal happens only after every flagged player has been credited.
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
