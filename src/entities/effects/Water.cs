/*
 * Makes a blue water stream that drops, runs along floors, turns back at walls, and drowns any
 * enemy it touches. Like the fire drop, it drives a PlatformingMovement with locked input, but
 * while grounded Update forces the axis X state each frame, and while airborne it zeroes
 * horizontal motion and applies stronger gravity. Each drowned enemy adds to the shared drowned
 * counter, receives the owner flags, is destroyed with true, and raises _oreToSpawn by one.
 * Destroy is reached when the stream overlaps a wall before ever clearing one, or falls past Y
 * 480. It drops that many Items at random X positions before removing the stream.
 */
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.scenes.Levels;
using BubbleGame.ui.FruitScores;
using Otter;
using static Otter.Graphic;

namespace BubbleGame.entities.effects
{
    class Water : Entity
    {
        Spritemap<string> _spriteMap;
        PlatformingMovement movement;
        Button button;
        /// <summary>
        /// The magnitude fed to ForceStateX each grounded frame. Its sign comes from _isLeft.
        /// </summary>
        float forcedSpeed = 12; 
        /// <summary>
        /// Owner flags. At most one is set by the constructor, and every set flag is copied onto
        /// each drowned enemy.
        /// </summary>
        public bool isPlayerOnePopped;
        public bool isPlayerTwoPopped;
        public bool isPlayerThreePopped;
        public bool isPlayerFourPopped;
        /// <summary>
        /// True pushes the stream toward increasing X. It becomes true after touching a solid on
        /// the left and false after touching one on the right.
        /// </summary>
        bool _isLeft;
        /// <summary>
        /// Counts the enemies drowned so far. Destroy spawns exactly this many Items.
        /// </summary>
        int _oreToSpawn;
        /// <summary>
        /// Stays true until the first frame the stream overlaps a solid, so the wall check in
        /// Update can destroy it at most once.
        /// </summary>
        bool _first;
        /// <summary>
        /// Replaces the SpeedScale of 100 set earlier in the constructor: 14 normally, or 33 when a
        /// LevelTwelve scene exists.
        /// </summary>
        int _adjustedSpeedScale = 14;
        public Water(float x, float y, bool isLeft, string whichPlayer) : base(0, 0)
        {

            movement = new PlatformingMovement(100, 10000, 100);
            button = new Button();
            _first = true;
            X = x;
            Y = y;
            _isLeft = isLeft;
            // An 8 by 8 hitbox, offset 4 on each axis, centred in the 16 by 16 frame (4 + 8 + 4 =
            // 16).
            SetHitbox(8, 8, (int)Global.Type.WATER);
            Collider.X = 4;
            Collider.Y = 4;
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESBubblesPng.png", 16, 16);
            _spriteMap.Add("main", new int[] { 28, 45}, 2, 2);
            _spriteMap.Color = Color.Blue;
            Graphic = _spriteMap;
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
            movement.Acceleration[AccelType.Ground] = 102;
            movement.Axis.Locked = true;
            // Whenever the game has a LevelTwelve scene, the stream runs with the larger speed
            // scale.
            if(Global.GAME.GetScene<LevelTwelve>() != null)
            {
                _adjustedSpeedScale = 33;
            }
            movement.SpeedScale = _adjustedSpeedScale;
            _spriteMap.Play("main", true);
            // An unrecognised whichPlayer leaves all four owner flags false.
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

            // The first frame the stream overlaps a solid clears _first and calls Destroy, which
            // spawns any Items earned so far and removes the stream.
            if (AmICollidingWithWalls(Collider) && _first)
            {
                _first = false;
                Destroy();
            }


            // On the ground, gravity is 10 and the locked axis is forced to +12 or -12, so the
            // stream keeps running in its current direction with no input.
            if (AmICollidingDown(1, Collider) && _isLeft)
            {
                movement.Acceleration[AccelType.Ground] = 102;
                movement.Acceleration[AccelType.Air] = 50;
                movement.Gravity = 10;
                
                movement.Axis.ForceStateX(forcedSpeed);
                
                
            }
            else if (AmICollidingDown(1, Collider) && !_isLeft)
            {
                movement.Acceleration[AccelType.Ground] = 102;
                movement.Acceleration[AccelType.Air] = 50;
                movement.Gravity = 10;
                movement.Axis.ForceStateX(-forcedSpeed);
                
            }
            else
            {
                // The airborne case. The block below also zeroes ground acceleration and X speed
                // and raises gravity to 20, so the stream drops straight down.
                movement.Acceleration[AccelType.Air] = 0;
                
            }
            if (!AmICollidingDown(1, Collider))
            {
                movement.Acceleration[AccelType.Ground] = 0;
                movement.Speed.X = 0;
                movement.Gravity = 20;
                movement.Acceleration[AccelType.Air] = 0;
                
            }
            // Walls are tested one pixel to each side. If both sides touch in one frame, the
            // right-side check runs last and wins, leaving _isLeft false.
            if (AmICollidingLeft(1, Collider))
            {
                _isLeft = true;
            }

            if (AmICollidingRight(1, Collider))
            {
                _isLeft = false;
            }

            // Each enemy type is tested with its own type tag and cast to the class for that tag.
            // Owner flags are copied before Destroy(true), and IsFire is never set here, unlike
            // the fire path.
            var col = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
            if (col != null)
            {
                Enemies.Chomper chomper = (Enemies.Chomper) col.Entity;
                Global.CheckIfYouAreLastChomper(chomper);
                Global.drownedEnemies++;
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
                chomper.Destroy(true);
                // Each kill earns one Item, which is released only when this stream's Destroy
                // runs.
                _oreToSpawn++;
            }
            // Ghosts go through the same last-of-type check, drowned count, owner flags,
            // Destroy(true) and Item count as chompers.
            var col2 = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
            if (col2 != null)
            {
                Enemies.Ghost ghost = (Enemies.Ghost) col2.Entity;
                Global.CheckIfYouAreLastGhost(ghost);
                Global.drownedEnemies++;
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
                ghost.Destroy(true);
                _oreToSpawn++;
            }
            // The same sequence for springy enemies.
            var col3 = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
            if (col3 != null)
            {
                Enemies.Springy springy = (Enemies.Springy) col3.Entity;
                Global.CheckIfYouAreLastSpringy(springy);
                Global.drownedEnemies++;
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
                springy.Destroy(true);
                _oreToSpawn++;
            }
            // The same sequence for grumpy enemies.
            var col4 = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
            if (col4 != null)
            {
                Enemies.Grumpy grump = (Enemies.Grumpy) col4.Entity;
                Global.CheckIfYouAreLastGrumpy(grump);
                Global.drownedEnemies++;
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
                grump.Destroy(true);
                _oreToSpawn++;
            }
            // The same sequence for pulpul enemies.
            var col5 = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
            if (col5 != null)
            {
                Enemies.Pulpul pulpul = (Enemies.Pulpul) col5.Entity;
                Global.CheckIfYouAreLastPulpul(pulpul);
                Global.drownedEnemies++;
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
                pulpul.Destroy(true);
                _oreToSpawn++;
            }
            // The same sequence for whales.
            var col6 = Collide((int)X, (int)Y, (int)Global.Type.WHALE);
            if (col6 != null)
            {
                Enemies.Whale whale = (Enemies.Whale) col6.Entity;
                Global.CheckIfYouAreLastWhale(whale);
                Global.drownedEnemies++;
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
                whale.Destroy(true);
                _oreToSpawn++;
            }
            // The same sequence for invaders.
            var col7 = Collide((int)X, (int)Y, (int)Global.Type.INVADER);
            if (col7 != null)
            {
                Enemies.Invader invader = (Enemies.Invader) col7.Entity;
                Global.CheckIfYouAreLastInvader(invader);
                Global.drownedEnemies++;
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
                invader.Destroy(true);
                _oreToSpawn++;
            }
            // The same sequence for drunk enemies. This is the last type checked before the
            // scene-wide check.
            var col8 = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
            if (col8 != null)
            {
                Enemies.Drunk drunk = (Enemies.Drunk) col8.Entity;
                Global.CheckIfYouAreLastDrunk(drunk);
                Global.drownedEnemies++;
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
                drunk.Destroy(true);
                _oreToSpawn++;
            }
            // Runs every frame, after all eight hit checks.
            Shared.AreAllEnemiesDead(Scene);

            // Leaving the X range 0 to 720 removes the stream through RemoveSelf, so any Items it
            // earned are not spawned.
            if (X < 0 || X > 720)
            {
                RemoveSelf();
            }

            // Falling past Y 480 goes through Destroy, so the earned Items are released.
            if (Y > 480)
            {
                Destroy();
            }
        }

        /// <summary>
        /// Tests the hitbox at the current position against the SOLID tag. It drives the one-time
        /// wall destroy in Update.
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
        /// Tests the hitbox shifted speed pixels right. Update passes 1 to detect a wall beside the
        /// stream.
        /// </summary>
        public bool AmICollidingRight(int speed, Collider c)
        {
            if (c.Collide((int)X + speed, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }
            return false;
        }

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
        /// Update calls this with 1 to choose between the grounded and airborne settings.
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
        /// Spawns one Item per drowned enemy, each at a random X from Rand.Float(64, 656) and at Y
        /// -32, then removes the stream. If no enemy was drowned, the loop does not run and only
        /// the removal happens.
        /// </summary>
        public void Destroy()
        {
            for (int i = 0; i < _oreToSpawn; i++)
            {
                Scene.Add(new Item(Rand.Float(64, 656), -32, 0x38, 7000, false, 1000));
            }
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
