/*
 * Runs one floating bubble entity through the same per-update cycle as the other bubbles: it
 * separates from overlapping bubbles, follows air tiles, counts down its main, red and dying
 * phases, and wraps at the playfield edges. When outside code sets a popped flag, Update removes
 * the ORANGEBUBBLE tag and plays pop. Update then passes the popped flags, the collider, the
 * entity, isLeft and the scene to Shared.CheckIfImNextToAnother before calling Destroy. A bubble
 * left alone plays death instead and reaches Destroy without that call. Destroy spawns at most one
 * item, chosen by the first global drop flag that is set, and then removes the entity.
 */
using System;
using BubbleGame.ui.FruitScores;
using Otter;

namespace BubbleGame.entities.bubbles
{
    class OrangeBubble : Entity
    {
        Spritemap<string> _spriteMap;

        /// <summary>
        /// The main, red and dying phases last 200, 200 and 90 updates and run in that order, one
        /// step per update.
        /// </summary>
        int bubbleLife = 200;
        int bubbleRed = 200;
        bool isBubbleRed;
        bool isBubbleAlmostDead;
        int bubbleDying = 90;

        public bool isBubbleDead;
        bool bubble;
        /// <summary>
        /// One-shot flags that make each phase's animation start exactly once instead of restarting
        /// on every update.
        /// </summary>
        public bool one;
        public bool two;
        public bool three;

        /// <summary>
        /// While true, the overlap test is repeated on every update; while false, it waits for
        /// bubbleTimer to expire.
        /// </summary>
        bool _amICollidingWithBubbles;

        public BasicMovement Movement;
        float forcedSpeed = 0.5f;

        double angleInRadians;
        double reverseAngleInRadians;

        int firstTimer;
        int bubbleTimer = 0;

        /// <summary>
        /// Outside code sets these; they are passed on unchanged to Shared.CheckIfImNextToAnother
        /// when the pop finishes.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;
        public bool isLeft;

        public OrangeBubble(float x, float y)
        {
            X = x;
            Y = y;
            bubble = true;

            SetHitbox(16, 16, (int)Global.Type.ORANGEBUBBLE);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            // main has one frame and every other animation has two, so Update treats
            // CurrentFrameIndex 1 as the end of the pop or death animation.
            _spriteMap.Add("main", new[] { 22 }, 10, 10);
            _spriteMap.Add("red", new[] { 22, 23 }, 5, 5);
            _spriteMap.Add("dying", new[] { 23, 24 }, 5, 5);
            _spriteMap.Add("pop", new[] { 24, 24 }, 5, 5);
            _spriteMap.Add("death", new[] { 23, 24 }, 10, 10);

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

            // bubbleTimer starts at 0, so overlap is tested on the first update and then again
            // every 100 to 1000 updates while the bubble is clear.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            // The push is 3.5 pixels per update, away from the direction angleInRadians points to.
            // Until firstTimer logic first picks an angle, the angle is 0, so the first push is
            // 3.5 pixels to the left.
            if (_amICollidingWithBubbles)
            {
                float speed = forcedSpeed * 7;

                X -= speed * (float)Math.Cos(angleInRadians);
                Y -= speed * (float)Math.Sin(angleInRadians);
            }

            // The air tests are checked in priority order, and the first match forces the axis to
            // 0.5 in that direction.
            if (AmICollidingWithAirLeft(Collider)) Movement.Axis.ForceState(-forcedSpeed, 0f);
            else if (AmICollidingWithAirRight(Collider)) Movement.Axis.ForceState(forcedSpeed, 0f);
            else if (AmICollidingWithAirUp(Collider)) Movement.Axis.ForceState(0f, -forcedSpeed);
            else if (AmICollidingWithAirDown(Collider)) Movement.Axis.ForceState(0f, forcedSpeed);

            if (bubbleLife > 0) bubbleLife--;
            if (bubbleLife <= 0 && bubble == true)
            {
                bubble = false;
                one = true;
                isBubbleRed = true;
            }

            // Because bubbleRed is checked after the red phase is switched on, it starts counting
            // down in that same update.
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
                // Runs when death ended with three still set, or while any popped flag is true,
                // since && is evaluated before ||. Removing the tag hides the bubble from later
                // lookups by this type.
                Collider.RemoveTag((int)Global.Type.ORANGEBUBBLE);

                if (isPlayerOnePopped == true || isPlayerTwoPopped == true || isPlayerThreePopped == true || isPlayerFourPopped == true)
                {
                    // Without this guard the still-true popped flags would restart pop on every
                    // update, and it would never reach its second frame.
                    if (_spriteMap.CurrentAnim != "pop") _spriteMap.Play("pop", true);
                }
                else
                {
                    three = false;

                    _spriteMap.Play("death", true);
                }
            }
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1) Destroy();
            // Only the pop path calls Shared.CheckIfImNextToAnother, and it does so while this
            // bubble's collider is still in the scene, before Destroy removes it.
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1) 
            {
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped,
                                           isPlayerFourPopped, Collider, this, isLeft, Scene);

                Destroy();
            }

            if (firstTimer > 0) firstTimer--;
            // Direction changes happen only during an overlap, and no more often than once every
            // 100 to 200 updates.
            if (firstTimer <= 0 && _amICollidingWithBubbles == true)
            {
                angleInRadians = GetAngle(Rand.Float(0f, 359f));
                firstTimer = Rand.Int(100, 200);
            }
            if (bubbleTimer > 0) bubbleTimer--;

            // Horizontal wrap with a 24-pixel margin: X = -25 becomes 711, and X = 712 becomes
            // -24.
            var screenExtention = 24;

            // wrap bubbles around the edges of the playfield
            if (this.X < -screenExtention)
                this.X = 711f;

            else if (this.X > 711)
                this.X = -screenExtention;

            // Y = -25 becomes 471, and Y = 472 becomes -23.
            if (Y < -screenExtention)
                Y = 471f;

            else if (Y > 471)
                Y = -screenExtention + 1;

            // Only bubbles at -20 or above the top are affected. For example, Y = -23 after a
            // bottom wrap becomes -16 without the rising-air flag and is then left alone. With the
            // flag it becomes -28, which wraps to 471 on the next update.
            if (Y <= -20f && Global.IsAirAtTopGoingUp == true) Y -= 5f;

            else if (Y <= -20f) Y += 7f;
        }

        /// <summary>
        /// Returns the given degree value in radians, and also stores the opposite direction in
        /// reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            float angleInRadians = MathHelper.ToRadians(angle);
            reverseAngleInRadians = MathHelper.ToRadians(angle + 180f);
            return angleInRadians;
        }

        /// <summary>
        /// True when the bubble's collider overlaps anything tagged AIRUP at its current position;
        /// the three tests below work the same way with their own tags.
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
        /// Reached after both pop and death, so a drop can appear either way.
        /// </summary>
        public void Destroy()
        {
            // The flags are tested in a fixed priority order, and only the first one that is set
            // spawns an item, placed 30 pixels right of and 2 pixels below the bubble. If no flag
            // is set, isFruitDrop included, nothing drops.
            if(Global.isYellowGemDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 72, 1000, true, 1000));
            }
            else if (Global.isPinkCrownDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 53, 700, true, 1000));
            }
            else if (Global.isRedCrownDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 52, 700, true, 1000));
            }
            else if (Global.isBlueCrownDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 51, 700, true, 1000));
            }
            else if (Global.isGreenCrownDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 50, 700, true, 1000));
            }
            else if (Global.isPinkGemDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 37, 700, true, 1000));
            }
            else if (Global.isRedGemDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 36, 700, true, 1000));
            }
            else if (Global.isBlueGemDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 35, 700, true, 1000));
            }
            else if (Global.isGreenGemDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 34, 700, true, 1000));
            }
            else if (Global.isOrangeAppleDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 1, 700, true, 1000));
            }
            else if (Global.isRedAppleDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 71, 700, true, 1000));
            }
            else if (Global.isGreenPopsicleDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 26, 700, true, 1000));
            }
            else if (Global.isPinkPopsicleDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 29, 700, true, 1000));
            }
            else if (Global.isRedPopsicleDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 28, 700, true, 1000));
            }
            else if (Global.isPinkDinoDropAllowed)
            {
                Scene.Add(new Item(X + 30, Y + 2, 65, 300, true, 1000));
            }
            else if (Global.isFruitDrop)
            {
                // The fallback fills the same argument slots with Global.FruitNumber and
                // Global.FruitScore, where the other branches use fixed literals.
                Scene.Add(new Item(X + 30, Y + 2, Global.FruitNumber, Global.FruitScore, true, 1000));
            }

            // The entity is removed whether or not an item was spawned.
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
