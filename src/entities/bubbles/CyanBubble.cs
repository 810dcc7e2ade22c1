/*
 * Runs one floating cyan bubble through a timed life, one frame per Update call. Each frame it
 * pushes itself away from overlapping bubbles, lets air-current colliders set its movement axis,
 * counts down through normal, red, dying and dead phases, and wraps around the screen edges. The
 * phase flags pick which animation starts, and reaching the second frame of the death or pop
 * animation calls Destroy. Destroy spawns at most one item, chosen by global drop flags, and
 * removes the entity. The player-popped flags are public and set from outside; once any is true,
 * the bubble heads for its pop animation instead of aging out.
 */
using BubbleGame.Utility;
using BubbleGame.ui.FruitScores;
using System;
using Otter;

namespace BubbleGame.entities.bubbles
{
    class CyanBubble : Entity
    {
        private Spritemap<string> _spriteMap;
        /// <summary>
        /// Countdowns for the normal and red phases. With bubbleDying they give a natural lifespan
        /// of 414 updates: 356 frames, then 29 more to end red, then 29 more to end dying. Each
        /// next counter takes its first step on the same frame the previous one reaches zero.
        /// </summary>
        private int bubbleLife, bubbleRed;
        private bool isBubbleRed, isBubbleAlmostDead;
        private int bubbleDying;
        public bool isBubbleDead;
        private bool bubble;
        /// <summary>
        /// One-shot triggers, each raised when its phase starts and cleared when its animation is
        /// started. This makes Play run once per phase instead of restarting the animation every
        /// frame.
        /// </summary>
        public bool one, two, three;
        /// <summary>
        /// Cached overlap result. It is refreshed every frame only while true, and otherwise only
        /// when bubbleTimer runs out.
        /// </summary>
        private bool _amICollidingWithBubbles;
        public BasicMovement Movement;
        private float forcedSpeed;
        /// <summary>
        /// Direction in radians that the bubble is pushed against while overlapping. It starts at
        /// 0, so the first push, made before a random angle is picked, moves the bubble 7 pixels
        /// left.
        /// </summary>
        private double angleInRadians, reverseAngleInRadians;
        /// <summary>
        /// Frames until a new random push angle may be chosen. Starting at -1 lets the first
        /// overlap choose one in the same update.
        /// </summary>
        private int firstTimer;
        /// <summary>
        /// Frames until the next forced overlap check. Starting at -1 forces a check on the first
        /// update.
        /// </summary>
        private int bubbleTimer;
        /// <summary>
        /// Set from outside this class to mark who popped the bubble. Any one of them starts the
        /// pop path, and all four are handed to the shared helper when the pop finishes.
        /// </summary>
        public bool isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped;
        public bool isLeft;

        public CyanBubble(float x, float y)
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

            // The hitbox carries the CYANBUBBLE tag. Update removes the tag once the bubble is
            // dead or popped, so lookups by that tag no longer find it.
            SetHitbox(16, 16, (int)Global.Type.CYANBUBBLE);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            // Frame indices into the shared bubble sheet. For death and pop only the second listed
            // frame matters, because Update destroys the bubble when those animations reach index
            // 1.
            _spriteMap.Add("main", new[] { 10 }, 10, 10);
            _spriteMap.Add("red", new[] { 10, 11 }, 5, 5);
            _spriteMap.Add("dying", new[] { 11, 12 }, 5, 5);
            _spriteMap.Add("pop", new[] { 12, 12 }, 5, 5);
            _spriteMap.Add("death", new[] { 11, 12 }, 10, 10);

            Graphic = _spriteMap;
            _spriteMap.Play("main", true);

            // The Axis is both assigned to Movement and added as a component, so the ForceState
            // calls in Update act as the movement input.
            Movement = new BasicMovement(100, 100, 10);
            var axis = new Axis();
            Movement.Axis = axis;
            AddComponents(axis, Movement);
        }

        public override void Update()
        {
            base.Update();

            // On the first update, and whenever the timer has run out, test for overlap and then
            // wait a random 100 to 1000 frames before the next forced test.
            if (bubbleTimer <= 0)
            {
                bubbleTimer = Rand.Int(100, 1000);
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);
            }

            // While overlapping, test again every frame so the push stops on the frame the bubbles
            // separate.
            if (_amICollidingWithBubbles)
                _amICollidingWithBubbles = Shared.AmICollidingWithOtherBubbles(Collider, X, Y);

            if (_amICollidingWithBubbles)
            {
                // Moves 7 pixels per frame opposite the chosen angle. For example, at 90 degrees
                // cos is 0 and sin is 1, so X is unchanged and Y drops by 7.
                var move = forcedSpeed * 7f;
                X -= move * (float)Math.Cos(angleInRadians); 
                Y -= move * (float)Math.Sin(angleInRadians);
            }

            // Only the first matching current applies each frame, checked in the order left,
            // right, up, down.
            if (Shared.AmICollidingWithAirLeft(Collider,X, Y))
            {
                Movement.Axis.ForceState(-forcedSpeed, 0);
            }
            else if (Shared.AmICollidingWithAirRight(Collider, X, Y))
            {
                Movement.Axis.ForceState(forcedSpeed, 0);
            }
            else if (Shared.AmICollidingWithAirUp(Collider, X, Y))
            {
                Movement.Axis.ForceState(0, -forcedSpeed);
            }
            else if (Shared.AmICollidingWithAirDown(Collider, X, Y))
            {
                Movement.Axis.ForceState(0, forcedSpeed);
            }
            
            if (bubbleLife > 0)
                bubbleLife--;

            // The bubble flag makes this run once. It starts the red phase on the frame bubbleLife
            // hits zero, and that same frame bubbleRed is counted down to 29.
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

            // Only one branch runs per frame, so a pop that arrives on the frame a red or dying
            // animation starts is handled on the next frame. Because && binds tighter than ||, any
            // player flag on its own enters the last branch.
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
                Collider.RemoveTag((int)Global.Type.CYANBUBBLE);
                // A natural death plays "death" and clears three so it is not restarted. A player
                // pop plays "pop" only if it is not already running, so the animation is not reset
                // each frame.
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

            // Index 1 is the second listed frame, so the bubble is destroyed as soon as an end
            // animation advances past its first frame.
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 1)
                Destroy();

            
            if (_spriteMap.CurrentAnim == "pop" && _spriteMap.CurrentFrameIndex == 1)
            {
                // On the pop path only, the player flags, the facing and the scene go to the
                // shared helper before the item drop and removal.
                Shared.CheckIfImNextToAnother(isPlayerOnePopped, isPlayerTwoPopped, isPlayerThreePopped, isPlayerFourPopped, Collider, this, isLeft, Scene);
                Destroy();
            }

            if (firstTimer > 0)
                firstTimer--;

            
            // A new random angle from 0 to 359 degrees is chosen only while overlapping and after
            // firstTimer has run out. It is then held for 100 to 200 frames.
            if (firstTimer <= 0 && _amICollidingWithBubbles == true)
            {
                angleInRadians = GetAngle(Rand.Float(0, 359));
                firstTimer = Rand.Int(100, 200);
            }

            if (bubbleTimer > 0) { bubbleTimer--; }


            // Leaving more than 24 pixels past the left edge jumps to X 711, and passing 711 jumps
            // to -24. Y beyond 471 reappears at -23 and Y under -24 reappears at 471. A Y of -23
            // then steps -16, -9, -2, 5 through the last line unless Global.IsAirAtTopGoingUp is
            // set.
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
        /// Converts degrees to radians for the push angle, and also stores the opposite direction,
        /// angle plus 180 degrees, in reverseAngleInRadians.
        /// </summary>
        public double GetAngle(float angle)
        {
            float angleInRadiansB = MathHelper.ToRadians(angle);

            reverseAngleInRadians = MathHelper.ToRadians(angle + 180);

            return angleInRadiansB;
        }

        /// <summary>
        /// Drop flags are tested in a fixed priority order, so at most one item spawns, 30 pixels
        /// right of and 2 below the bubble. The third and fourth arguments differ per flag, and the
        /// last two are the same in every branch. With no flag set, nothing drops and the bubble is
        /// only removed.
        /// </summary>
        public void Destroy()
        {

            if (Global.isYellowGemDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 72, 1000, true, 1000));
            else if (Global.isPinkCrownDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 53, 700, true, 1000));
            else if (Global.isRedCrownDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 52, 700, true, 1000));
            else if (Global.isBlueCrownDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 51, 700, true, 1000));
            else if (Global.isGreenCrownDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 50, 700, true, 1000));
            else if (Global.isPinkGemDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 37, 700, true, 1000));
            else if (Global.isRedGemDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 36, 700, true, 1000));
            else if (Global.isBlueGemDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 35, 700, true, 1000));
            else if (Global.isGreenGemDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 34, 700, true, 1000));
            else if (Global.isOrangeAppleDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 1, 700, true, 1000));
            else if (Global.isRedAppleDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 71, 700, true, 1000));
            else if (Global.isGreenPopsicleDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 26, 700, true, 1000));
            else if (Global.isPinkPopsicleDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 29, 700, true, 1000));
            else if (Global.isRedPopsicleDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 28, 700, true, 1000));
            else if (Global.isPinkDinoDropAllowed)
                Scene.Add<Item>(new Item(X + 30, Y + 2, 65, 300, true, 1000));
            else if (Global.isFruitDrop)
                Scene.Add<Item>(new Item(X + 30, Y + 2, Global.FruitNumber, Global.FruitScore, true, 1000));

            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
