/*
 * Runs one floating bubble entity from spawn to removal. On each update it pushes itself away from
 * overlapping bubbles, follows air-current tiles, counts down through its main, red and dying
 * phases, and wraps at the playfield edges. Nothing in this class sets the four public popped
 * flags. Once one of them is set, or the dying countdown ends, Update removes the collision tag
 * and plays a pop or death animation. Destroy runs when that animation reaches its second frame.
 * It plays a sound, raises global counters and credits each popping player with score and an
 * "ered" extend entry.
 */
using System;
using BubbleGame.ui.FruitScores;
using Otter;
using BubbleGame.ui.ExtendScores;

namespace BubbleGame.entities.bubbles
{
    class Ered : Entity
    {
        Spritemap<string> _spriteMap;

        /// <summary>
        /// Three countdowns run one after another, one step per update: bubbleLife 200, then
        /// bubbleRed 200, then bubbleDying 90. An untouched bubble therefore starts dying after
        /// roughly 490 updates.
        /// </summary>
        int bubbleLife = 200;
        int bubbleRed = 200;
        bool isBubbleRed;
        bool isBubbleAlmostDead;
        int bubbleDying = 90;

        public bool isBubbleDead;
        bool bubble;
        /// <summary>
        /// one, two and three are one-shot flags. Each is raised when its phase begins and cleared
        /// once that phase's animation has started, so Play is not called again on every update.
        /// </summary>
        public bool one;
        public bool two;
        public bool three;

        /// <summary>
        /// Cached overlap result. While it is true it is re-tested on every update; while it is
        /// false it is only refreshed when bubbleTimer runs out.
        /// </summary>
        bool _amICollidingWithBubbles;

        public BasicMovement Movement;
        float forcedSpeed = 0.5f;

        double angleInRadians;
        double reverseAngleInRadians;

        int firstTimer;
        int bubbleTimer = 0;

        /// <summary>
        /// Only outside code sets these flags. Any one being true sends Update down the pop path
        /// and decides which players Destroy credits.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;
        public bool isLeft;

        public Ered(float x, float y)
        {
            X = x;
            Y = y;
            bubble = true;

            // This is the tag that Update later removes from the collider once the bubble pops or
            // dies.
            SetHitbox(16, 16, (int)Global.Type.ERED);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            // Every animation except main has two frames. CurrentFrameIndex reaching 1 therefore
            // means the first frame has finished, and Update uses that as the signal to call
            // Destroy.
            _spriteMap.Add("main", new[] { 48 }, 10, 10);
            _spriteMap.Add("red", new[] { 48, 4 }, 5, 5);
            _spriteMap.Add("dying", new[] { 48, 5 }, 5, 5);
            _spriteMap.Add("pop", new[] { 6, 6 }, 5, 5);
            _spriteMap.Add("death", new[] { 5, 6 }, 10, 10);

            Graphic = _spriteMap;
            _spriteMap.Play("main", true);

            Movement = new BasicMovement(100, 100, 10);
            var axis = new Axis();
            Movement.Axis = axis;
            AddComponents(axis, Movement);
        }

        public override void Update()
        {
            base.Update();

            // bubbleTimer starts at 0, so the very first update rolls an interval of 100 to 1000
            // updates and tests for overlap straight away.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            // Once an overlap is found, the test repeats on every update so the push stops as soon
            // as the bubbles separate.
            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            // Moves 3.5 pixels (0.5 × 7) per update against the current angle; at 0 radians, X
            // drops by 3.5 and Y does not change. The angle is picked further down, so on the
            // first overlapping update it is still 0.
            if (_amICollidingWithBubbles)
            {
                float speed = forcedSpeed * 7;

                X -= speed * (float)Math.Cos(angleInRadians);
                Y -= speed * (float)Math.Sin(angleInRadians);
            }

            // Only the first matching air direction is applied, checked in the order left, right,
            // up, down, at a forced speed of 0.5.
            if (AmICollidingWithAirLeft(Collider)) Movement.Axis.ForceState(-forcedSpeed, 0f);
            else if (AmICollidingWithAirRight(Collider)) Movement.Axis.ForceState(forcedSpeed, 0f);
            else if (AmICollidingWithAirUp(Collider)) Movement.Axis.ForceState(0f, -forcedSpeed);
            else if (AmICollidingWithAirDown(Collider)) Movement.Axis.ForceState(0f, forcedSpeed);

            if (bubbleLife > 0) bubbleLife--;
            // The bubble flag makes the switch to the red phase happen only once after bubbleLife
            // reaches 0.
            if (bubbleLife <= 0 && bubble == true)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            // bubbleRed also counts down in the same update that turns red on, so the red phase
            // lasts 200 updates including that one.
            if (bubbleRed > 0 && isBubbleRed == true) bubbleRed--;
            if (bubbleRed <= 0 && isBubbleRed == true)
            {
                isBubbleRed = false;
                isBubbleAlmostDead = true;

                two = true;
            }

            if (bubbleDying > 0 && isBubbleAlmostDead == true) bubbleDying--;
            if (bubbleDying <= 0 && isBubbleAlmostDead == true)
            {
                isBubbleAlmostDead = false;
                isBubbleDead = true;

                three = true;
            }

            // A phase change sets both its state and its one-shot flag in the same update, so the
            // matching animation starts in that very update.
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
            else if (isBubbleDead == true && three == true || isPlayerOnePopped == true || isPlayerTwoPopped == true || isPlayerThreePopped == true || isPlayerFourPopped == true)
            {
                // && binds tighter than ||, so this branch runs in two cases: the dying countdown
                // ended while three was still set, or any popped flag is true, even during an
                // earlier phase.
                Collider.RemoveTag((int)Global.Type.ERED);

                if (isPlayerOnePopped == true || isPlayerTwoPopped == true || isPlayerThreePopped == true || isPlayerFourPopped == true)
                {
                    // The popped flags stay true, so without this check pop would restart on every
                    // update and never reach frame 1.
                    if (_spriteMap.CurrentAnim != "pop") _spriteMap.Play("pop", true);
                }
                else
                {
                    // Clearing three keeps this branch from replaying death on later updates.
                    three = false;

                    _spriteMap.Play("death", true);
                }
            }
            // The natural death and a pop both end in Destroy once their animation moves on to its
            // second frame.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1) Destroy();
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1) Destroy();

            // A new random direction is drawn only while overlapping and after firstTimer has run
            // out, and is then held for 100 to 200 updates.
            if (firstTimer > 0) firstTimer--;
            if (firstTimer <= 0 && _amICollidingWithBubbles == true)
            {
                angleInRadians = GetAngle(Rand.Float(0f, 359f));
                firstTimer = Rand.Int(100, 200);
            }
            if (bubbleTimer > 0) bubbleTimer--;

            // The margin lets a bubble travel 24 pixels past the left edge before it wraps. For
            // example, X = -25 jumps to 711 and X = 712 jumps to -24.
            var screenExtention = 24;

            // wrap bubbles around the edges of the playfield
            if (this.X < -screenExtention)
                this.X = 711f;

            else if (this.X > 711)
                this.X = -screenExtention;

            // Vertical wrap: Y = -25 jumps to 471, and Y = 472 jumps to -23.
            if (Y < -screenExtention)
                Y = 471f;

            else if (Y > 471)
                Y = -screenExtention + 1;

            // With the rising-air flag set, a bubble near the top moves up 5 per update until it
            // wraps to the bottom; without the flag it is pushed down 7. For example, Y = -23
            // becomes -16, then -9, -2 and 5 without the flag. With the flag it becomes -28 and
            // wraps to 471 on the next update.
            if (Y <= -2f && Global.IsAirAtTopGoingUp == true) Y -= 5f;

            else if (Y <= -2f) Y += 7f;
        }

        /// <summary>
        /// Converts degrees to radians and returns the forward angle. As a side effect it stores
        /// the angle 180 degrees further on in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            float angleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180f);
            return angleInRadians;
        }

        /// <summary>
        /// Each air test asks whether this collider, placed at the bubble's current position,
        /// overlaps any collider carrying that air tag.
        /// </summary>
        public bool AmICollidingWithAirUp(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRUP) != null) return true;

            return false;
        }

        public bool AmICollidingWithAirRight(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRRIGHT) != null) return true;

            return false;
        }

        public bool AmICollidingWithAirLeft(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRLEFT) != null) return true;

            return false;
        }

        public bool AmICollidingWithAirDown(Collider c)
        {
            if (c.Collide(X, Y, (int)Global.Type.AIRDOWN) != null) return true;

            return false;
        }

        /// <summary>
        /// This is also reached on the natural death path, where no popped flag is set: the sound
        /// plays and both counters rise, but no score or extend entry is awarded.
        /// </summary>
        public void Destroy()
        {
            Utility.SoundManager.PlayRequestedSound("_four", 0.5f);

            Global.redEBubbles = Global.redEBubbles + 1;
            Global.numOfExtendBubblesCollected = Global.numOfExtendBubblesCollected + 1;

            // Each popping player gets 100 points, and every flag that is set is credited.
            if (isPlayerOnePopped == true)
            {
                Global.Score = Global.Score + 100;

                // Contains keeps "ered" in each player's list at most once, so the UI add flag is
                // only raised the first time.
                if (!Global.PlayerExtend.Contains("ered"))
                {
                    Global.PlayerExtend.Add("ered");

                    PlayerExtendScore.AddEred = true;
                }
                // Six entries complete the set. Reaching it raises CompleteExtend, empties the
                // list for the next round and tells that player's extend UI to tear down.
                if (Global.PlayerExtend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.PlayerExtend.Clear();
                    PlayerExtendScore.DestroyUI = true;
                }
            }
            if (isPlayerTwoPopped == true)
            {
                Global.Score2 = Global.Score2 + 100;

                if (!Global.Player2Extend.Contains("ered"))
                {
                    Global.Player2Extend.Add("ered");
                    Player2ExtendScore.AddEred = true;
                }
                if (Global.Player2Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player2Extend.Clear();
                    Player2ExtendScore.DestroyUI = true;
                }
            }
            if (isPlayerThreePopped == true)
            {
                Global.Score3 = Global.Score3 + 100;

                if (!Global.Player3Extend.Contains("ered"))
                {
                    Global.Player3Extend.Add("ered");

                    Player3ExtendScore.AddEred = true;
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
                Global.Score4 = Global.Score4 + 100;

                if (!Global.Player4Extend.Contains("ered"))
                {
                    Player4ExtendScore.AddEred = true;
                    Global.Player4Extend.Add("ered");
                }
                if (Global.Player4Extend.Count >= 6)
                {
                    Global.CompleteExtend = true;
                    Global.Player4Extend.Clear();
                    Player4ExtendScore.DestroyUI = true;
                }
            }

            // Runs after every scoring branch, so the bubble leaves the scene whichever players
            // popped it.
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
