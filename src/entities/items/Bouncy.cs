/*
 * A small bouncing projectile flies in a straight line at a fixed speed, wraps around the screen
 * edges and destroys any enemy it touches. The constructor picks a random heading. Each Update
 * wraps the position, moves along the heading and tests eight enemy collision types. It then
 * probes for solid tiles in four directions and turns the heading by roughly a right angle on
 * contact. Every kill marks the enemy as hit by this item, removes it, and asks Shared whether all
 * enemies in the scene are gone.
 */
using System;
using Otter;
using BubbleGame.entities.Enemies;

namespace BubbleGame.entities.items
{
    public class Bouncy : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Heading in radians. Movement subtracts its cosine and sine, so the item travels opposite
        /// to the direction the angle points.
        /// </summary>
        private double angleInRadians = 1.000;
        /// <summary>
        /// Pixels moved per update. It is also the distance used by the solid-tile probes.
        /// </summary>
        private int _speed = 5;
        public Bouncy(float x, float y)
        {
            X = x ;
            Y = y ;

            // A 4x4 hitbox placed at offset 6,7 inside the 16x16 frame.
            SetHitbox(4, 4, (int)Global.Type.BOUNCY);
            Collider.X = 6;
            Collider.Y = 7;

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[4] { 104, 105, 104, 106 }, new float[2] { 8, 8 });
            _spriteMap.Play("main");

            Graphic = _spriteMap;
            Layer = 1;

            GetRandomStartingAngle();
        }

        public override void Update()
        {
            base.Update();

            // Wraps around a 720x480 play area with a 16-pixel margin; for example, X = 721
            // becomes -16. Wrapping runs before the move, so for one update the item may sit just
            // past an edge.
            if (X > 720)
            {
                X = -16;
            }
            if (X < -16)
            {
                X = 720;
            }
            if (Y > 480)
            {
                Y = -16;
            }
            if (Y < -16)
            {
                Y = 480;
            }

            // Example: at angle 0 the item moves 5 pixels left, and at π/2 it moves 5 pixels up.
            X -= (this._speed) * (float)(Math.Cos(angleInRadians));
            Y -= (this._speed) * (float)(Math.Sin(angleInRadians));

            // Each enemy block follows the same order: cast the hit entity to its class, report it
            // to the matching Global last-enemy check, set IsBouncy, destroy it with false, then
            // test whether all enemies are dead. The cast depends on each collision type belonging
            // to that one class.
            Collider collider3 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.ENEMY);
            if (collider3 != null)
            {
                Chomper chomper = (Chomper)collider3.Entity;
                Global.CheckIfYouAreLastChomper(chomper);
                chomper.IsBouncy = true;
                chomper.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider4 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.ENEMYGHOST);
            if (collider4 != null)
            {
                Ghost ghost = (Ghost)collider4.Entity;
                Global.CheckIfYouAreLastGhost(ghost);
                ghost.IsBouncy = true;
                ghost.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider5 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.SPRINGY);
            if (collider5 != null)
            {
                Springy springy = (Springy)collider5.Entity;
                Global.CheckIfYouAreLastSpringy(springy);
                springy.IsBouncy = true;
                springy.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider6 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.GRUMPY);
            if (collider6 != null)
            {
                Grumpy grumpy = (Grumpy)collider6.Entity;
                Global.CheckIfYouAreLastGrumpy(grumpy);
                grumpy.IsBouncy = true;
                grumpy.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider7 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.PULPUL);
            if (collider7 != null)
            {
                Pulpul pulpul = (Pulpul)collider7.Entity;
                Global.CheckIfYouAreLastPulpul(pulpul);
                pulpul.IsBouncy = true;
                pulpul.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider8 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.WHALE);
            if (collider8 != null)
            {
                Whale whale = (Whale)collider8.Entity;
                Global.CheckIfYouAreLastWhale(whale);
                whale.IsBouncy = true;
                whale.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider9 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.INVADER);
            if (collider9 != null)
            {
                Invader invader = (Invader)collider9.Entity;
                Global.CheckIfYouAreLastInvader(invader);
                invader.IsBouncy = true;
                invader.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            Collider collider10 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.DRUNK);
            if (collider10 != null)
            {
                Drunk drunk = (Drunk)collider10.Entity;
                Global.CheckIfYouAreLastDrunk(drunk);
                drunk.IsBouncy = true;
                drunk.Destroy(false);
                Shared.AreAllEnemiesDead(this.Scene);
            }

            // Probes one step in each direction plus the current spot, so a wall is detected
            // before the item moves into it.
            Collider verticalUp = this.Collide((int)X, (int)Y - _speed, (int)Global.Type.SOLID);
            Collider verticalDown = this.Collide((int)X, (int)Y + _speed, (int)Global.Type.SOLID);
            Collider horizontalLeft = this.Collide((int)X - _speed, (int)Y, (int)Global.Type.SOLID);
            Collider horizontalRight = this.Collide((int)X + _speed, (int)Y, (int)Global.Type.SOLID);
            Collider directionLessCollider = this.Collide((int)X, (int)Y, (int)Global.Type.SOLID);

            if (verticalUp != null || verticalDown != null || horizontalLeft != null || horizontalRight != null || directionLessCollider != null)
            {
                // Any hit turns the heading clockwise by 89 to 91 degrees; for example, 45°
                // becomes about -45°. The angle is not wrapped afterwards, which cosine and sine
                // tolerate.
                float degrees = MathHelper.ToDegrees((float)angleInRadians);
                angleInRadians = MathHelper.ToRadians(degrees - Rand.Int(89,91));
                Utility.SoundManager.PlayRequestedSound("_itemBounce", .1f);
            }

        }

        /// <summary>
        /// Takes a random angle, treats it as radians, and shifts negative results into the 0 to
        /// 360 degree range; for example, -30° becomes 330°.
        /// </summary>
        public void GetRandomStartingAngle()
        {
            angleInRadians = Rand.Angle;

            float degrees = MathHelper.ToDegrees((float)angleInRadians);

            if (degrees < 0.00)
            {
                degrees += 360;
                angleInRadians = MathHelper.ToRadians(degrees);
            }
        }

        public void Destroy()
        {
            this.RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
