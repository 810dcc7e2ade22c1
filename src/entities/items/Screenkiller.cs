/*
 * Creates an invisible rectangular area that, after a countdown or at once, destroys every enemy
 * overlapping it in a single update and then removes itself. That update checks eight collision
 * types, each paired with its own enemy class. For each enemy it finds, it calls the matching
 * Global last-of-type check, sets one flag chosen by the killer type string, and calls
 * Destroy(false). When all eight types are done it calls Shared.AreAllEnemiesDead on the scene and
 * removes itself, so the sweep runs only once.
 */
using BubbleGame.entities.Enemies;
using Otter;
using static Otter.Graphic;

namespace BubbleGame.entities.items
{
    /// <summary>
    /// This is a special item that was added in where when running certain levels,
    /// they can sometimes just be trial runs with nasty bosses in them, such as
    /// VeryHard with BubbleBobble's Skull. This was implemented in 0.4.2 where once
    /// the boss enemy dies, like when all of the tunnel enemies are gone, you're supposed
    /// to automatically win the level. Except that was a thing I couldn't do, but then I
    /// found out I was able to create items that would do that, and thus, here we go.
    /// Screenkiller definitely goes nuts when you play level 999 from Hack Bubble Bobble,
    /// and even in Road To Revenge mode where the lightning kill will take down all of the
    /// enemies such as Pulpul, Springy and Whale from the last boss battle.
    /// </summary>
    class Screenkiller : Otter.Entity
    {
        /// <summary>
        /// Counted down by one per Update. Starting from 75, the sweep runs on the 76th Update.
        /// </summary>
        private int _deathTimer = 75;
        /// <summary>
        /// Compared against "isLightning", "isFillWater", "isApple" and "isStar". Any other value
        /// sets no flag, but overlapping enemies are still destroyed.
        /// </summary>
        private string _typeOfKiller;
        /// <summary>
        /// When true, the sweep runs on the first Update and the countdown is ignored.
        /// </summary>
        private bool _skipDeathTimer;

        public Screenkiller(float x, float y, int sizeX, int sizeY, string typeOfKiller = "isLightning", bool skipDeathtimer = false)
        {
            X = x;
            Y = y;

            _typeOfKiller = typeOfKiller;
            _skipDeathTimer = skipDeathtimer;

            // Only the size is given here, so the overlap tests below depend only on this box's
            // bounds and the enemy collision types.
            SetHitbox(sizeX, sizeY);
            // Color.None gives a graphic of the same size that draws nothing visible.
            AddGraphic(Image.CreateRectangle(sizeX, sizeY, Color.None));

            Layer = 1;
        }

        public override void Update()
        {
            base.Update();

            // The countdown check and the skip flag are alternatives; either one starts the sweep.
            if (_deathTimer <= 0 || _skipDeathTimer == true)
            {
                // We will only kill if we see that an Enemy is detected.
                // Why? Because special states can't be applied on normal regular enemies or special items.
                foreach (Collider enemyFound in Collider.CollideList(X, Y, (int)Global.Type.ENEMY))
                {
                    if (enemyFound is Otter.Collider)
                    {
                        // Every entity found with the ENEMY collision type is cast to Chomper, and
                        // the cast throws if it is any other class.
                        Chomper enemy = (Chomper)enemyFound.Entity;

                        // The last-of-type check runs for each enemy before it is flagged and
                        // destroyed.
                        Global.CheckIfYouAreLastChomper(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        // The flag is set before Destroy is called, so Destroy already sees the
                        // chosen kill type.
                        enemy.Destroy(false);
                    }
                }

                // Ghosts use the ENEMYGHOST type with the Ghost class and its own last-of-type
                // check; otherwise the steps match the Chomper loop.
                foreach (Collider ghostFound in Collider.CollideList(X, Y, (int)Global.Type.ENEMYGHOST))
                {
                    if (ghostFound is Otter.Collider)
                    {
                        Ghost enemy = (Ghost)ghostFound.Entity;
                        Global.CheckIfYouAreLastGhost(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // SPRINGY colliders are cast to Springy, so anything else with that type would
                // throw.
                foreach (Collider springyFound in Collider.CollideList(X, Y, (int)Global.Type.SPRINGY))
                {
                    if (springyFound is Otter.Collider)
                    {
                        Springy enemy = (Springy)springyFound.Entity;
                        Global.CheckIfYouAreLastSpringy(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // GRUMPY colliders are cast to Grumpy, and the Grumpy last-of-type check runs
                // before the enemy is flagged.
                foreach (Collider grumpyFound in Collider.CollideList(X, Y, (int)Global.Type.GRUMPY))
                {
                    if (grumpyFound is Otter.Collider)
                    {
                        Grumpy enemy = (Grumpy)grumpyFound.Entity;
                        Global.CheckIfYouAreLastGrumpy(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // PULPUL colliders are cast to Pulpul.
                foreach (Collider pulpulFound in Collider.CollideList(X, Y, (int)Global.Type.PULPUL))
                {
                    if (pulpulFound is Otter.Collider)
                    {
                        Pulpul enemy = (Pulpul)pulpulFound.Entity;
                        Global.CheckIfYouAreLastPulpul(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // WHALE colliders are cast to Whale, following the same check, flag and destroy
                // order.
                foreach (Collider whaleFound in Collider.CollideList(X, Y, (int)Global.Type.WHALE))
                {
                    if (whaleFound is Otter.Collider)
                    {
                        Whale enemy = (Whale)whaleFound.Entity;
                        Global.CheckIfYouAreLastWhale(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // INVADER colliders are cast to Invader.
                foreach (Collider invaderFound in Collider.CollideList(X, Y, (int)Global.Type.INVADER))
                {
                    if (invaderFound is Otter.Collider)
                    {
                        Invader enemy = (Invader)invaderFound.Entity;
                        Global.CheckIfYouAreLastInvader(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // DRUNK colliders are cast to Drunk; this is the last of the eight types checked.
                foreach (Collider DrunkFound in Collider.CollideList(X, Y, (int)Global.Type.DRUNK))
                {
                    if (DrunkFound is Otter.Collider)
                    {
                        Drunk enemy = (Drunk)DrunkFound.Entity;
                        Global.CheckIfYouAreLastDrunk(enemy);

                        if (_typeOfKiller == "isLightning")
                        {
                            enemy.IsLightning = true;
                        }
                        else if (_typeOfKiller == "isFillWater")
                        {
                            enemy.IsFillWater = true;
                        }
                        else if (_typeOfKiller == "isApple")
                        {
                            enemy.IsApple = true;
                        }
                        else if (_typeOfKiller == "isStar")
                        {
                            enemy.IsStar = true;
                        }

                        enemy.Destroy(false);
                    }
                }

                // This call comes after all eight loops, so every enemy destroyed in this sweep
                // has already been handled before the scene-wide check.
                Shared.AreAllEnemiesDead(Scene);
                // Removing itself in the same update as the sweep keeps it from sweeping again on
                // later updates.
                Destroy();
            }

            // The decrement comes after the check, so with 75 the timer reaches 0 at the end of
            // the 75th Update and the sweep runs on the 76th. The guard stops the value from going
            // below zero.
            if (_deathTimer > 0)
            {
                _deathTimer--;
            }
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
