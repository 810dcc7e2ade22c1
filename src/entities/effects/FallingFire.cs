/*
 * Makes a fire drop that falls straight down, burns any enemy it touches, and on landing spreads
 * into a row of Fire effects to either side. The constructor gives it a PlatformingMovement whose
 * WASD input is locked, so only the values Update writes move it, and records which player
 * released it in one of four owner flags. Each Update first lets the drop pass out of any solid it
 * started inside, then keeps it falling until a solid lies one pixel below, when Destroy spawns
 * the spreading flames. An enemy it hits gets the owner flags, adds to the shared burned counter
 * and is destroyed, and then Shared.AreAllEnemiesDead checks the scene.
 */
using Otter;
using System;
using System.Linq;
using static Otter.Graphic;

namespace BubbleGame.entities.effects
{
    class FallingFire : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Drives all motion; its X speed and gravity are rewritten in Update once the spawn phase
        /// ends.
        /// </summary>
        PlatformingMovement movement;
        /// <summary>
        /// Jump button handed to the movement; nothing in this class presses it.
        /// </summary>
        Button button;
        /// <summary>
        /// Owner flags. The constructor sets at most one of the four from whichPlayer, and Update
        /// copies each set flag onto every enemy this drop burns.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;
        /// <summary>
        /// Passed unchanged to every Fire spawned in Destroy.
        /// </summary>
        bool _isLeft;
        /// <summary>
        /// True until the first Update in which the hitbox overlaps no solid. While it is true the
        /// landing check is skipped, so a drop spawned inside a wall is not destroyed on the spot.
        /// </summary>
        bool _first;
        /// <summary>
        /// The base is built at 0,0 and X and Y are set afterwards. The 8 by 8 hitbox, offset 4 on
        /// each axis, sits centred in the 16 by 16 sprite frame, because 4 + 8 + 4 = 16.
        /// </summary>
        public FallingFire(float x, float y, bool isLeft, string whichPlayer) : base(0, 0)
        {

            movement = new PlatformingMovement(100, 10000, 100);
            button = new Button();
            _first = true;
            X = x;
            Y = y;
            _isLeft = isLeft;
            SetHitbox(8, 8, (int)Global.Type.FIRE);
            Collider.X = 4;
            Collider.Y = 4;
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new int[] { 41, 40 }, 4, 4);
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            // A WASD axis is attached, but it is locked below so keyboard input never steers the
            // drop.
            var axis = Axis.CreateWASD();
            movement.Axis = axis;
            movement.Collider = Collider;
            movement.JumpButton = button;
            movement.JumpStrength = 200;
            movement.VariableJumpHeight = false;
            movement.JumpsMax = 1;
            movement.SpeedScale = 100;
            movement.AddCollision((int)Global.Type.SOLID);
            movement.AddBubbleCollision((int)Global.Type.GREENBUBBLE);
            AddComponents(axis, movement, button);
            
            movement.Acceleration[AccelType.Air] = 25;
            movement.Acceleration[AccelType.Ground] = 65;
            // With the axis locked, only the speeds set in Update move the drop.
            movement.Axis.Locked = true;

            // A whichPlayer string other than these four leaves every flag false, and GrabPlayer
            // then falls back to "player4".
            if (whichPlayer == "player")
            {
                isPlayerOnePopped = true;


            }
            else if (whichPlayer == "player2")
            {
                isPlayerTwoPopped = true;


            }
            else if (whichPlayer == "player3")
            {
                isPlayerThreePopped = true;


            }
            else if (whichPlayer == "player4")
            {
                isPlayerFourPopped = true;
            }
        }
        
        public override void Update()
        {
            base.Update();

            // During the spawn phase, an overlap with a solid removes SOLID collision, so the
            // movement does not block the drop while it falls out of the wall.
            if (AmICollidingWithWalls(Collider) && _first)
            {
             movement.RemoveCollision((int)Global.Type.SOLID);
            }
            else if (!AmICollidingWithWalls(Collider) && _first)
            {


                // Collision is added back only if it is missing, so a drop that never started in a
                // wall does not get SOLID registered twice.
                if (!movement.CollisionsSolid.Contains((int)Global.Type.SOLID))
                {
                    movement.AddCollision((int)Global.Type.SOLID);
                }
                _first = false;
            }

            // After the spawn phase, while nothing solid is one pixel below, X speed and both
            // accelerations are zeroed so the drop falls straight. The first frame with ground
            // beneath it ends in Destroy, which spreads the fire.
            if (!AmICollidingDown(1, Collider) && !_first)
            {
                movement.Acceleration[AccelType.Ground] = 0;
                movement.Speed.X = 0;
                movement.Gravity = 10;
                movement.Acceleration[AccelType.Air] = 0;

            }
            else if(!_first)
            {
                Destroy();
            }
            // Each enemy type is tested with its own type tag at the current position, and the hit
            // entity is cast to the class for that tag. Owner flags are copied onto the enemy
            // before its Destroy is called, so they are already set when it is destroyed.
            var col = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
            if (col != null)
            {
                Enemies.Chomper chomper = (Enemies.Chomper) col.Entity;
                // Marks this enemy as killed by fire, unlike the water path, which never sets
                // IsFire.
                chomper.IsFire = true;
                Global.CheckIfYouAreLastChomper(chomper);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    chomper.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    chomper.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    chomper.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    chomper.isPlayerFourPopped = true;
                }
                chomper.Destroy();
            }
            // Ghosts follow the same sequence as chompers: mark as fire, last-of-type check,
            // counter, owner flags, destroy.
            var col2 = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
            if (col2 != null)
            {
                Enemies.Ghost ghost = (Enemies.Ghost) col2.Entity;
                ghost.IsFire = true;
                Global.CheckIfYouAreLastGhost(ghost);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    ghost.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    ghost.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    ghost.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    ghost.isPlayerFourPopped = true;
                }
                ghost.Destroy();
            }
            // The same sequence for springy enemies.
            var col3 = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
            if (col3 != null)
            {
                Enemies.Springy springy = (Enemies.Springy) col3.Entity;
                springy.IsFire = true;
                Global.CheckIfYouAreLastSpringy(springy);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    springy.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    springy.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    springy.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    springy.isPlayerFourPopped = true;
                }
                springy.Destroy();
            }
            // The same sequence for grumpy enemies.
            var col4 = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
            if (col4 != null)
            {
                Enemies.Grumpy grump = (Enemies.Grumpy) col4.Entity;
                grump.IsFire = true;
                Global.CheckIfYouAreLastGrumpy(grump);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    grump.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    grump.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    grump.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    grump.isPlayerFourPopped = true;
                }
                grump.Destroy();
            }
            // The same sequence for pulpul enemies.
            var col5 = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
            if (col5 != null)
            {
                Enemies.Pulpul pulpul = (Enemies.Pulpul) col5.Entity;
                pulpul.IsFire = true;
                Global.CheckIfYouAreLastPulpul(pulpul);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    pulpul.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    pulpul.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    pulpul.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    pulpul.isPlayerFourPopped = true;
                }
                pulpul.Destroy();
            }
            // The same sequence for whales.
            var col6 = Collide((int)X, (int)Y, (int)Global.Type.WHALE);
            if (col6 != null)
            {
                Enemies.Whale whale = (Enemies.Whale) col6.Entity;
                whale.IsFire = true;
                Global.CheckIfYouAreLastWhale(whale);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    whale.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    whale.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    whale.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    whale.isPlayerFourPopped = true;
                }
                whale.Destroy();
            }
            // The same sequence for invaders.
            var col7 = Collide((int)X, (int)Y, (int)Global.Type.INVADER);
            if (col7 != null)
            {
                Enemies.Invader invader = (Enemies.Invader) col7.Entity;
                invader.IsFire = true;
                Global.CheckIfYouAreLastInvader(invader);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    invader.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    invader.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    invader.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    invader.isPlayerFourPopped = true;
                }
                invader.Destroy();
            }
            // The same sequence for drunk enemies. This is the last type checked before the
            // scene-wide check.
            var col8 = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
            if (col8 != null)
            {
                Enemies.Drunk drunk = (Enemies.Drunk) col8.Entity;
                drunk.IsFire = true;
                Global.CheckIfYouAreLastDrunk(drunk);
                Global.burnedEnemies++;
                if (isPlayerOnePopped)
                {
                    drunk.isPlayerOnePopped = true;
                }
                if (isPlayerTwoPopped)
                {
                    drunk.isPlayerTwoPopped = true;
                }
                if (isPlayerThreePopped)
                {
                    drunk.isPlayerThreePopped = true;
                }
                if (isPlayerFourPopped)
                {
                    drunk.isPlayerFourPopped = true;
                }
                drunk.Destroy();
            }
            // Runs every frame, after all eight hit checks, so kills made this frame are already
            // applied when it runs.
            Shared.AreAllEnemiesDead(Scene);

            // Leaving the X range 0 to 720 removes the drop without spawning flames, because
            // RemoveSelf is used here rather than Destroy.
            if (X < 0 || X > 720)
            {
                RemoveSelf();
            }

            // Falling past Y 480 calls Destroy, so flames still spread wherever the drop is at
            // that moment.
            if (Y > 480)
            {
                Destroy();
            }
            // The vertical speed is reset to 100 at the end of every frame, which keeps the fall
            // rate constant whatever the movement computed.
            movement.Speed.Y = 100;
        }

        /// <summary>
        /// Tests the hitbox at the current position against the SOLID tag. Update uses it for the
        /// spawn-phase check.
        /// </summary>
        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the hitbox shifted speed pixels to the right. Destroy passes the growing spawn
        /// offset here, not a speed.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The mirror of AmICollidingRight, used by the leftward spread in Destroy.
        /// </summary>
        public bool AmICollidingLeft(int speed, Collider c)
        {
            if (c.Collide((int)X - speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the hitbox shifted speed pixels upward; nothing in this class calls it.
        /// </summary>
        public bool AmICollidingUp(int speed, Collider c)
        {
            if (c.Collide((int)X, (int)Y - speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Update calls this with 1 to tell whether a solid lies directly below the drop.
        /// </summary>
        public bool AmICollidingDown(int speed, Collider c)
        {
            if (c.Collide((int)X, (int)Y + speed, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With disappear left false, fire spreads before removal; passing true only removes the
        /// drop. Each side places Fire entities 8 pixels apart (the hitbox width) and stops at the
        /// first solid. For example, from X 100 going left it places Fire at 100, 92 and 84, and
        /// stops before 76 if a wall is found there.
        /// </summary>
        public void Destroy(bool disappear = false)
        {
            if (!disappear)
            {
                int offset = 0;
                for (int i = 0; i < Rand.Int(2, 5); i++)
                {
                    if (AmICollidingLeft(offset, Collider))
                    {
                        break;
                    }
                    // Every Fire is given the owner string from GrabPlayer, so kills made by the
                    // spread are credited like the drop's own.
                    Scene.Add(new effects.Fire(X - offset, Y, _isLeft, GrabPlayer()));
                    offset += 8;
                }
                int offset2 = 0;
                for (int i = 0; i < Rand.Int(2, 5); i++)
                {
                    if (AmICollidingRight(offset2, Collider))
                    {
                        break;
                    }
                    Scene.Add(new effects.Fire(X + offset2, Y, _isLeft, GrabPlayer()));
                    offset2 += 8;
                }
            }
            RemoveSelf();

        }

        /// <summary>
        /// Returns the first owner flag that is set, checked in order one to four. If no flag is
        /// set, the result is "player4".
        /// </summary>
        public string GrabPlayer()
        {
            if (isPlayerOnePopped)
            {
                return "player";
            }
            else if (isPlayerTwoPopped)
            {
                return "player2";
            }
            else if (isPlayerThreePopped)
            {
                return "player3";
            }
            else
            {
                return "player4";
            }
        }
        public override void Render()
        {
            base.Render();
        }
    }
}
