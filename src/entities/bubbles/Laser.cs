/*
 * Moves a projectile vertically and ends it with a three-frame "death" animation instead of
 * removing it at once. An Invader laser falls by the shared static speed and starts dying at Y
 * 456. A player laser adds Global.PlayerBubbleSpeed to Y, starts dying on a SOLID collider, and
 * destroys each of eight enemy kinds it overlaps before calling Shared.AreAllEnemiesDead. Once
 * dying it stops moving, and the entity is removed when the animation reaches frame index 2.
 */
using BubbleGame.entities.Enemies;
using BubbleGame.Utility;
using Otter;
using System;

namespace BubbleGame.entities.bubbles
{
    class Laser : Entity
    {
        Spritemap<String> _spriteMap;
        bool _isLeft;
        bool _isFromInvader;
        /// <summary>
        /// Static, so all lasers share it: an angry laser sets it to 4 for every laser that
        /// follows, because nothing here restores 3.
        /// </summary>
        static float _speed = 3f;

        public Laser(float x, float y, bool isLeft, bool isFromInvader = false, bool isAngry = false)
        {
            if (isFromInvader)
            {
                X = x;
                Y = y + 8;
            }
            else
            {
                X = x + 8;
                Y = y + 14;
            }

            _isFromInvader = isFromInvader;
            _isLeft = isLeft;

            if (isAngry)
            {
                _speed = 4;
            }

            if (isFromInvader)
            {
                // Invader lasers get a 9x9 box offset by 3; player lasers get an 8x8 box offset by
                // 4, centered in the 16x16 frame.
                SetHitbox(9, 9, new int[] { (int)Global.Type.INVADERLASER });
                base.Collider.X = 3;
                base.Collider.Y = 3;
            }
            else
            {
                SetHitbox(8, 8, new int[] { (int)Global.Type.LASER });
                base.Collider.X = 4;
                base.Collider.Y = 4;
            }

            _spriteMap = new Spritemap<String>("assets/gfx/originalNesStuff/NESEnemiesPng.png", 16, 16);
            _spriteMap.Add("main", new int[] { 168, 169 }, 10f, 10f);
            // Frame index 2 of this animation, the third listed frame, is the point at which
            // Update removes the laser.
            _spriteMap.Add("death", new int[] { 170, 171, 331 }, 10f, 10f);

            Graphic = _spriteMap;
            _spriteMap.Play("main");

            // Sets the draw layer to -1, which changes the order the laser is drawn in relative to
            // entities on other layers.
            Layer = -1;

            // Every laser, from either side, plays this sound when it is created.
            SoundManager.PlayRequestedSound("_stealLife", 0.2f);
        }

        public override void Update()
        {
            base.Update();

            if (_isFromInvader)
            {
                // Movement stops once dying, so the death animation plays in place.
                if (_spriteMap.CurrentAnim != "death")
                {
                    Y += _speed;
                }

                if (Y >= 456)
                {
                    ChangeAnimTo("death");
                }

                if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 2)
                {
                    RemoveSelf();
                }
            }
            else
            {
                if (_spriteMap.CurrentAnim != "death")
                {
                    Y += Global.PlayerBubbleSpeed;
                }

                if (AmICollidingWithWalls(Collider))
                {
                    ChangeAnimTo("death");
                }

                // These checks are not gated on the death animation, so a dying player laser still
                // destroys enemies it overlaps. Collide returns one collider per tag, so at most
                // one enemy of each kind is hit per frame. Each cast throws InvalidCastException
                // if another class carries that tag.
                var enemy1 = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);

                if (enemy1 != null)
                {
                    Chomper entity = (Chomper)enemy1.Entity;
                    Global.CheckIfYouAreLastChomper(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy2 = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);

                if (enemy2 != null)
                {
                    Ghost entity = (Ghost)enemy2.Entity;
                    Global.CheckIfYouAreLastGhost(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy3 = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);

                if (enemy3 != null)
                {
                    Springy entity = (Springy)enemy3.Entity;
                    Global.CheckIfYouAreLastSpringy(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy4 = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);

                if (enemy4 != null)
                {
                    Grumpy entity = (Grumpy)enemy4.Entity;
                    Global.CheckIfYouAreLastGrumpy(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy5 = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);

                if (enemy5 != null)
                {
                    Pulpul entity = (Pulpul)enemy5.Entity;
                    Global.CheckIfYouAreLastPulpul(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy6 = Collide((int)X, (int)Y, (int)Global.Type.WHALE);

                if (enemy6 != null)
                {
                    Whale entity = (Whale)enemy6.Entity;
                    Global.CheckIfYouAreLastWhale(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy7 = Collide((int)X, (int)Y, (int)Global.Type.INVADER);

                if (enemy7 != null)
                {
                    Invader entity = (Invader)enemy7.Entity;
                    Global.CheckIfYouAreLastInvader(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                var enemy8 = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);

                if (enemy8 != null)
                {
                    Drunk entity = (Drunk)enemy8.Entity;
                    Global.CheckIfYouAreLastDrunk(entity);
                    entity.IsPlayerLaser = true;
                    entity.Destroy();
                }

                Shared.AreAllEnemiesDead(Scene);
            }

            // Applies to both modes, so a laser above 0 or below 456 also starts dying; for
            // Invader lasers this repeats the 456 check above.
            if (Y < 0 || Y > 456)
            {
                ChangeAnimTo("death");
            }
            if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 2)
            {
                RemoveSelf();
            }
        }

        /// <summary>
        /// Update may request "death" on every frame; calling Play only on a change lets the
        /// running animation advance toward frame index 2 instead of being asked to start again.
        /// </summary>
        public void ChangeAnimTo(String desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        public bool AmICollidingWithWalls(Collider c)
        {
            if (c.Collide((int)X, (int)Y, (int)Global.Type.SOLID) != null)
            {
                return true;
            }

            return false;
        }

        public void Destroy()
        {
            RemoveSelf();
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
