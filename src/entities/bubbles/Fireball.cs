/*
 * Moves a projectile horizontally in one of two modes chosen at construction. A fireball from a
 * Grumpy moves by the shared static speed and is removed when it meets a SOLID collider. A player
 * fireball moves by the speed passed in, destroys each of eight enemy kinds it overlaps on every
 * frame, and then calls Shared.AreAllEnemiesDead. Either kind is removed once X leaves 0 to 720.
 */
using BubbleGame.entities.Enemies;
using BubbleGame.Utility;
using Otter;
using System;

namespace BubbleGame.entities.bubbles
{
    class Fireball : Entity
    {
        Spritemap<String> _spriteMap;
        bool _isLeft;
        bool _isFromGrumpy;
        public static bool IsBlueCandyActive = false;

        int _playerBubbleSpeed;
        /// <summary>
        /// Static, so every Fireball shares it: once an angry one sets it to 4, later fireballs
        /// also move at 4, because nothing in this class sets it back to 3.
        /// </summary>
        static float _speed = 3f;

        public Fireball(float x, float y, bool isLeft, int playerBubbleSpeed, bool isFromGrumpy = false, bool isAngry = false)
        {
            _playerBubbleSpeed = playerBubbleSpeed;

            if (isFromGrumpy)
            {
                // Grumpy shots start 4 pixels ahead in their direction of travel; player shots use
                // the same (8, 7) offset whichever way they face.
                if (isLeft)
                {
                    X = x - 4;
                }
                else
                {
                    X = x + 4;
                }
                Y = y;
            }
            else
            {
                if (isLeft)
                {
                    X = x + 8;
                    Y = y + 7;
                }
                else
                {
                    X = x + 8;
                    Y = y + 7;
                }
            }

            _isFromGrumpy = isFromGrumpy;
            _isLeft = isLeft;

            if (isAngry)
            {
                _speed = 4;
            }

            if (isFromGrumpy)
            {
                // The 8x8 box offset by 4 sits centered in the 16x16 sprite frame; the player
                // fireball's 16x16 box covers the whole frame.
                SetHitbox(8, 8, new int[] { (int)Global.Type.GRUMPYFIREBALL });
                SoundManager.PlayRequestedSound("_fireBlast", 0.2f);
                base.Collider.X = 4;
                base.Collider.Y = 4;
            }
            else
            {
                SetHitbox(16, 16, new int[] { (int)Global.Type.FIREBALL });
            }

            _spriteMap = new Spritemap<String>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[] { 112 }, 10f, 10f);

            // The single frame is mirrored only for rightward shots, so its facing follows the
            // direction of travel.
            if (isLeft == false)
            {
                _spriteMap.FlippedX = true;
            }

            Graphic = _spriteMap;
            _spriteMap.Play("main");
        }

        public override void Update()
        {
            base.Update();

            if (_isFromGrumpy)
            {
                if (_isLeft)
                {
                    X -= _speed;
                }
                else
                {
                    X += _speed; 
                }

                if (AmICollidingWithWalls(Collider))
                {
                    RemoveSelf();
                }
            }
            else
            {
                if (_isLeft)
                {
                    X -= _playerBubbleSpeed;
                }
                else
                {
                    X += _playerBubbleSpeed;
                }

                // Collide returns one collider per tag, so at most one enemy of each kind is hit
                // per frame, and the fireball is not removed on a hit and keeps going. Each cast
                // assumes only that class carries the tag; any other class with the tag would
                // throw InvalidCastException.
                var enemy1 = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);

                if (enemy1 != null)
                {
                    // For each kind, the order is the same: report to the matching
                    // Global.CheckIfYouAreLast method, set IsFireball, then call Destroy, so the
                    // flag is already set when Destroy runs.
                    Chomper entity = (Chomper)enemy1.Entity;
                    Global.CheckIfYouAreLastChomper(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                var enemy2 = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);

                if (enemy2 != null)
                {
                    Ghost entity = (Ghost)enemy2.Entity;
                    Global.CheckIfYouAreLastGhost(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                var enemy3 = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);

                if (enemy3 != null)
                {
                    Springy entity = (Springy)enemy3.Entity;
                    Global.CheckIfYouAreLastSpringy(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                var enemy4 = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);

                if (enemy4 != null)
                {
                    Grumpy entity = (Grumpy)enemy4.Entity;
                    Global.CheckIfYouAreLastGrumpy(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                var enemy5 = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);

                if (enemy5 != null)
                {
                    Pulpul entity = (Pulpul)enemy5.Entity;
                    Global.CheckIfYouAreLastPulpul(entity);
                    entity.IsFireball = true;
                    entity.Destroy();

                }

                var enemy6 = Collide((int)X, (int)Y, (int)Global.Type.WHALE);

                if (enemy6 != null)
                {
                    Whale entity = (Whale)enemy6.Entity;
                    Global.CheckIfYouAreLastWhale(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                var enemy7 = Collide((int)X, (int)Y, (int)Global.Type.INVADER);

                if (enemy7 != null)
                {
                    Invader entity = (Invader)enemy7.Entity;
                    Global.CheckIfYouAreLastInvader(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                var enemy8 = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);

                if (enemy8 != null)
                {
                    Drunk entity = (Drunk)enemy8.Entity;
                    Global.CheckIfYouAreLastDrunk(entity);
                    entity.IsFireball = true;
                    entity.Destroy();
                }

                // Runs on every frame of a player fireball, whether or not it hit anything this
                // frame.
                Shared.AreAllEnemiesDead(Scene);
            }

            if (X < 0 || X > 720)
            {
                RemoveSelf();
            }
        }

        /// <summary>
        /// Calls Play only when the animation changes, so asking again for the running animation
        /// does not call Play a second time.
        /// </summary>
        public void ChangeAnimTo(String desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation);
            }
        }

        /// <summary>
        /// Tests the given collider at the entity's current X and Y against SOLID and reports
        /// whether anything overlaps; only Grumpy fireballs call it from Update.
        /// </summary>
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
