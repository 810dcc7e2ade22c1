/*
 * A two-frame sprite particle that circles one of four player positions, read from Global on each
 * update. It turns in a direction picked at random at construction, at a per-instance speed. The
 * colour flags are applied in the order red, cyan, green, so a later flag overrides an earlier
 * one. Destroy removes the particle from its scene.
 */
using System;

namespace BubbleGame.particles
{
    class Particle : Otter.Entity
    {
        Otter.Spritemap<string> _spriteMap;
        public bool IsPlayer, IsPlayer2, IsPlayer3, IsPlayer4;

        float _angle;
        float _radius = 10;
        /// <summary>
        /// Degrees added to or taken from the angle on each update, rolled separately for each
        /// particle.
        /// </summary>
        float _rotationSpeed = Otter.Rand.Float(2.5f, 5);
        bool _isPositive;

        public Particle(float x, float y, bool isRed = false, bool isGreen = false, bool isBlue = false, bool isPlayer = false, bool isPlayer2 = false, bool isPlayer3 = false, bool isPlayer4 = false)
        {
            X = x;
            Y = y;
            IsPlayer = isPlayer;
            IsPlayer2 = isPlayer2;
            IsPlayer3 = isPlayer3;
            IsPlayer4 = isPlayer4;

            _spriteMap = new Otter.Spritemap<string>("assets/gfx/particles/particle.png", 2, 2);
            _spriteMap.Add("main", new int[] { 0, 1 }, new float[] { 10, 10 });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;

            if (isRed)
            {
                _spriteMap.Color = Otter.Color.Red;
            }
            if (isBlue)
            {
                _spriteMap.Color = Otter.Color.Cyan;
            }
            if (isGreen)
            {
                _spriteMap.Color = Otter.Color.Green;
            }
            SetDirection();
        }

        public override void Update()
        {
            base.Update();

            // Only the first player flag that is set is followed, checked in the order player 1 to
            // 4.
            if (IsPlayer)
            {
                // The orbit centre is the player's position plus 15 on each axis, and the angle is
                // converted from degrees to radians. For example, with angle 90 and radius 10 the
                // particle sits at PlayerX + 15, PlayerY + 25.
                X = Global.PlayerX + 15 + _radius * (float)Math.Cos(_angle * Math.PI / 180);
                Y = Global.PlayerY + 15 + _radius * (float)Math.Sin(_angle * Math.PI / 180);
            }
            else if (IsPlayer2)
            {
                X = Global.Player2X + 15 + _radius * (float)Math.Cos(_angle * Math.PI / 180);
                Y = Global.Player2Y + 15 + _radius * (float)Math.Sin(_angle * Math.PI / 180);
            }
            else if (IsPlayer3)
            {
                X = Global.Player3X + 15 + _radius * (float)Math.Cos(_angle * Math.PI / 180);
                Y = Global.Player3Y + 15 + _radius * (float)Math.Sin(_angle * Math.PI / 180);
            }
            else if (IsPlayer4)
            {
                X = Global.Player4X + 15 + _radius * (float)Math.Cos(_angle * Math.PI / 180);
                Y = Global.Player4Y + 15 + _radius * (float)Math.Sin(_angle * Math.PI / 180);
            }
            else
            {
                // With no player flag set, a message is printed and the position is left where it
                // was.
                Console.WriteLine("there isn't anymore");
            }

            if (_isPositive)
            {
                // When _isPositive is true the angle decreases on each update, and otherwise it
                // increases.
                _angle -= _rotationSpeed;
            }
            else
            {
                _angle += _rotationSpeed;
            }

            // Outside the 9 to 11 band the radius steps back toward it by 0.2 per update, but from
            // its starting value of 10 neither branch applies.
            if (_radius > 11)
            {
                _radius -= 0.2f;
            }

            if (_radius <= 9)
            {
                _radius += 0.2f;
            }
        }

        void SetDirection()
        {
            // Only a roll of 1 sets _isPositive, and any other value turns the particle the other
            // way.
            int randomSide = Otter.Rand.Int(1, 3);

            if (randomSide == 1)
            {
                _isPositive = true;
            }
            else
            {
                _isPositive = false;
            }
        }

        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
