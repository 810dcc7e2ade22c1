/*
 * An enemy that cycles between walking toward one chosen player and standing still. Each walk
 * lasts one update shorter than the last and moves faster, and each pause also gets shorter, until
 * both reach a floor. Update runs the cycle through shared timers and flags. When a walk starts,
 * SetDirectionBasedOnPlayerLocation and GoInDirectionOfPlayer choose one of four direction codes,
 * which the walk switch turns into forced axis values. Setting IsDead plays the disappear
 * animation, and the skull removes itself once that animation reaches its second frame.
 */
using System;
using Otter;

namespace BubbleGame.entities.Enemies
{
    public class Skulls : Entity
    {
        /// <summary>
        /// With default numbering, up through left have the values 1 to 4, the same codes that dir
        /// holds and the walk switch reads.
        /// </summary>
        private enum Move
        {
            nothing,
            up,
            right,
            down,
            left
        }

        private Spritemap<string> _spriteMap;

        private BasicMovement Movement;
        private Button button;
        private float _forcedSpeedIncreaser;
        private float forcedSpeed;

        private bool _isItTimeToMove;

        private bool _isStanding;

        /// <summary>
        /// The standing and walk timers count down by one per Update. Their Max fields set the
        /// starting count for the next stand or walk.
        /// </summary>
        private int _isStandingTimer;
        private int walkTimer;
        private int dir;

        private int _isStandingTimerMax;
        private int walkTimerMax;

        public bool IsDead;

        public string WhatPlayer;


        public Skulls(float x, float y, string whatPlayer)
        {
            Movement = new BasicMovement(1600f,1600f,1600f);
            button = new Button();
            _forcedSpeedIncreaser = 0.03f;
            _isStandingTimerMax = 20;
            // The walk length starts at a random count near 50 to 60 updates and shrinks by one
            // per walk, down to a floor of 2.
            walkTimerMax = Rand.Int(50, 60);
            WhatPlayer = "player1";
            WhatPlayer = whatPlayer;
            X = x;
            Y = y;

            // A 14x14 hitbox offset by 1 on each axis leaves a one-pixel margin inside the 16x16
            // frame (1 + 14 + 1 = 16).
            SetHitbox(14,14,(int)Global.Type.SKULLS);
            Collider.X = 1f;
            Collider.Y = 1f;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);
            _spriteMap.Add("left", new[] {160,161}, 7f, 7f);
            _spriteMap.Add("right", new[] { 232,233 }, 7f, 7f);
            _spriteMap.Add("appear", new[] { 163,162 }, 15f, 15f);
            _spriteMap.Add("disappear", new[] { 162,163}, 15f, 15f);

            _spriteMap.Play("left", true);

            Graphic = _spriteMap;

            var axis = new Axis();
            Movement.Axis = axis;
            Movement.Collider = Collider;
            // A locked axis is driven only by the ForceState calls in Update.
            Movement.Axis.Locked = true;

            
            AddComponents(button,axis, Movement);
        }

        public override void Update()
        {
            base.Update();
            // While disappearing, the skull is frozen and starts no new walk.
            if (_spriteMap.CurrentAnim == "disappear")
            {
                Movement.Freeze = true;
            }
            else
            {
                // start moving code if we aint suposed to stand
                if (_isItTimeToMove)
                {
                    _isItTimeToMove = false;
                    walkTimer = walkTimerMax;
                    if (walkTimerMax >= 3)
                    {
                        walkTimerMax -= 1;
                    }

                    // Speed grows by 0.01 per walk with no cap: the first walk uses 0.03, the
                    // second 0.04, the third 0.05.
                    forcedSpeed = _forcedSpeedIncreaser;
                    _forcedSpeedIncreaser += .01f;
                    dir = SetDirectionBasedOnPlayerLocation();
                    Movement.Freeze = false;
                }

                if (walkTimer > 0)
                {
                    walkTimer -= 1;
                    // Only horizontal moves change the animation, so vertical moves keep whichever
                    // facing was shown last.
                    switch (dir)
                    {
                        case 1:
                            Movement.Axis.ForceStateY(-forcedSpeed);
                            Movement.Axis.ForceStateX(0f);
                            break;
                        case 2:
                            Movement.Axis.ForceStateX(+forcedSpeed);
                            Movement.Axis.ForceStateY(0f);
                            ChangeAnimTo("right");
                            break;
                        case 3:
                            Movement.Axis.ForceStateY(+forcedSpeed);
                            Movement.Axis.ForceStateX(0f);
                            break;
                        case 4:
                            Movement.Axis.ForceStateX(-forcedSpeed);
                            Movement.Axis.ForceStateY(0f);
                            ChangeAnimTo("left");
                            break;
                    }
                }
            }

            // On the very first Update, walkTimer is 0, so a new skull stands for 20 updates
            // before its first walk.
            if (!_isStanding && walkTimer <= 0)
            {
                _isStanding = true;
                Movement.Axis.ReleaseState();
                _isStandingTimer = _isStandingTimerMax;
                // Standing time drops by one per pause and stops at 1: 20, 19, and so on down to
                // 1.
                if (_isStandingTimerMax >= 2)
                {
                    _isStandingTimerMax -= 1;
                }
            }

            if (_isStanding && _isStandingTimer > 0)
            {
                Movement.Freeze = true;
                _isStandingTimer -= 1;
            }

            // Clearing _isStanding here lets the next Update start a walk through _isItTimeToMove.
            if (_isStanding && _isStandingTimer <= 0)
            {
                _isStanding = false;
                _isItTimeToMove = true;
            }

            if (IsDead)
            {
                ChangeAnimTo("disappear");
            }

            // Frame index 1 is the second frame of the disappear animation, so removal happens
            // partway through it.
            if (_spriteMap.CurrentAnim == "disappear" && _spriteMap.CurrentFrameIndex == 1)
            {
                Destroy();
            }

        }

        /// <summary>
        /// GetEntity fetches an entity of the matching player type. A WhatPlayer value other than
        /// the four checked falls through and moves the skull up.
        /// </summary>
        private int SetDirectionBasedOnPlayerLocation()
        {
            if (WhatPlayer == "player1")
            {
                var player = GetEntity<Player>(); 
                return GoInDirectionOfPlayer(player);
                
            } else if (WhatPlayer == "player2")
            {
                var player = GetEntity<Player2>();
                return GoInDirectionOfPlayer(player);
            }

            else if (WhatPlayer == "player3")
            {
                var player = GetEntity<Player3>();
                return GoInDirectionOfPlayer(player);
            }

            else if (WhatPlayer == "player4")
            {
                var player = GetEntity<Player4>();
                return GoInDirectionOfPlayer(player);
            }

            Console.WriteLine(
                "why is the ELSE HAPPENING. this shouldn't happen like EVER. Really seriously never. why? more than 4 players?");
            return 1; // just in case
        }

        private int GoInDirectionOfPlayer(Entity player)
        {
            var dis = Math.Abs(player.Y - Y);
            var randCheck = Rand.Int(1, 3); // has to do with giving the enemies more a mind of there own.

            // Horizontal movement is chosen when the player is within 8 pixels vertically, or on a
            // random draw of 1 even when the player is farther off.
            if (dis <= 8 || randCheck == 1)
            {
                // The skull goes left only if the player is at least 8 pixels to its left.
                // Otherwise it goes right, even when the player is directly above or below.
                if (player.X <= X - 8)
                {
                    return 4;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                // Equal heights count as up, but that case is normally caught by the horizontal
                // branch above.
                if (player.Y <= Y)
                {
                    return 1;
                }
                else
                {
                    return 3;
                }
            }
        }


        public void ChangeAnimTo(string desiredAnimation)
        {
            // Calling this every frame restarts the animation only when it changes, so a running
            // animation is not reset each update.
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }
        }

        public override void Render()
        {
            base.Render();
        }

        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
