/*
 * A star streaks across the screen toward a target point and kills any enemy it touches, giving
 * 1500 points to every active player per kill. The constructor aims the star and, for the flash
 * variant, builds a full-screen orange overlay that Added puts into the scene. Each Update moves
 * the star 6 pixels and removes it once it passes the left or bottom edge. It keeps killing only
 * while Global.StarCounter is 3 or below. Flash stars advance that counter as they exit, and once
 * it reaches 4 a flash star adds a Screenkiller and clears Global.IsBlueTiara.
 */
using System;
using Otter;
using BubbleGame.entities.Enemies;

namespace BubbleGame.entities.items
{
    class FallingStars : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Heading in radians, kept between 0 and 2π. Movement subtracts its cosine and sine, so
        /// the star travels from its start toward the destination.
        /// </summary>
        double _angleInRadians = 0.0;
        Entity _flash;
        /// <summary>
        /// Only flash stars own the overlay, count toward StarCounter and can add the Screenkiller.
        /// </summary>
        bool _isFlash;
        /// <summary>
        /// Number of updates the overlay keeps changing colour before it is removed.
        /// </summary>
        int _flashKiller = 25;
        public FallingStars(float x, float y, float destX, float destY, bool isFlash = false)
        {
            X = x;
            Y = y;

            SetHitbox(16, 16);

            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[4] { 107,108,109,110 }, new float[2] { 7,7 });
            _spriteMap.Play("main");
            Utility.SoundManager.PlayRequestedSound("_book", 1);

            _isFlash = isFlash;
            if (_isFlash)
            {
                _flash = new Entity();
                // Covers the whole 720x480 screen on layer 3.
                _flash.AddGraphic(Image.CreateRectangle(720, 480, Color.Orange));
                _flash.Layer = 3;
            }

            Graphic = _spriteMap;

            GetStartingLocationAngle(destX, destY);
        }

        public override void Added()
        {
            base.Added();

            // The overlay joins the scene only after the star itself has been added.
            if (_isFlash)
            {
                Scene.Add(_flash);
            }
        }

        public override void Update()
        {
            base.Update();
            X -= (6) * (float)(Math.Cos(_angleInRadians));
            Y -= (6) * (float)(Math.Sin(_angleInRadians));
            // Exit test for a star travelling left and down. Execution continues after RemoveSelf,
            // so the kill and flash checks below still run in this update.
            if (X <= 0 || Y >= 480)
            {
                if (_isFlash)
                {
                    Global.StarCounter++;
                }
                RemoveSelf();
            }
            
            // Kills are allowed until the fourth flash star has left the screen.
            if (Global.StarCounter <= 3)
            {
                // Each enemy type is handled the same way: cast to its class, report to the
                // matching Global last-enemy check, set IsStar, destroy with false, and award
                // points. The all-dead check runs once, after all eight types.
                Collider c3 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.ENEMY);
                if (c3 != null)
                {
                    Chomper chomper = (Chomper)c3.Entity;
                    Global.CheckIfYouAreLastChomper(chomper);
                    chomper.IsStar = true;
                    chomper.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Collider c4 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.ENEMYGHOST);
                if (c4 != null)
                {
                    Ghost ghost = (Ghost)c4.Entity;
                    Global.CheckIfYouAreLastGhost(ghost);
                    ghost.IsStar = true;
                    ghost.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Collider c5 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.SPRINGY);
                if (c5 != null)
                {
                    Springy springy = (Springy)c5.Entity;
                    Global.CheckIfYouAreLastSpringy(springy);
                    springy.IsStar = true;
                    springy.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Collider c6 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.GRUMPY);
                if (c6 != null)
                {
                    Grumpy grumpy = (Grumpy)c6.Entity;
                    Global.CheckIfYouAreLastGrumpy(grumpy);
                    grumpy.IsStar = true;
                    grumpy.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Collider c7 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.PULPUL);
                if (c7 != null)
                {
                    Pulpul pulpul = (Pulpul)c7.Entity;
                    Global.CheckIfYouAreLastPulpul(pulpul);
                    pulpul.IsStar = true;
                    pulpul.Destroy(false);
                    this.AwardPlayerPoints();
                }

                Collider c8 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.WHALE);
                if (c8 != null)
                {
                    Whale whale = (Whale)c8.Entity;
                    Global.CheckIfYouAreLastWhale(whale);
                    whale.IsStar = true;
                    whale.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Collider c9 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.INVADER);
                if (c9 != null)
                {
                    Invader invader = (Invader)c9.Entity;
                    Global.CheckIfYouAreLastInvader(invader);
                    invader.IsStar = true;
                    invader.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Collider c10 = this.Collide((int)(float)this.X, (int)(float)this.Y, (int)Global.Type.DRUNK);
                if (c10 != null)
                {
                    Drunk drunk = (Drunk)c10.Entity;
                    Global.CheckIfYouAreLastDrunk(drunk);
                    drunk.IsStar = true;
                    drunk.Destroy(false);
                    this.AwardPlayerPoints();
                }
                Shared.AreAllEnemiesDead(this.Scene);
            }

            // Runs on every update of a flash star while the counter is 4 or more.
            if (Global.StarCounter >= 4 && _isFlash)
            {
                Scene.Add(new Screenkiller(0, 0, 720, 480, "isStar", true));
                Global.IsBlueTiara = false;
            }

            if (_isFlash)
            {
                // For 25 updates the overlay is recoloured between a dark tint and orange; after
                // that it is removed.
                if (_flashKiller > 0)
                {
                    Global.ColorChanger(_flash, Color.FromBytes(0, 0, 0 ,200), Color.FromBytes(254, 172, 78, 200), 3);
                    _flashKiller--;
                }

                if (_flashKiller <= 0)
                {
                    _flash.RemoveSelf();
                }
            }
        }

        /// <summary>
        /// Aims at the target offset by 4 pixels, plus up to 0.1 rad of random spread. Example: a
        /// start of (700,0) and a target of (100,400) give atan2(-396, 604) ≈ -0.58, shifted to ≈
        /// 5.70 rad. The star then moves about 5 pixels left and 3.3 pixels down per update.
        /// </summary>
        public void GetStartingLocationAngle(float locationX, float locationY)
        {
            var desiredLocationPoint = new Point((int)locationX, (int)locationY);
            var currentLocation = new Point((int)X, (int)Y);

            _angleInRadians = Math.Atan2((currentLocation.Y - desiredLocationPoint.Y + 4), (currentLocation.X - desiredLocationPoint.X + 4))
                               + Rand.Float(0.1f);

            if (_angleInRadians < 0)
            {
                _angleInRadians += 2 * Math.PI;
            }
        }

        /// <summary>
        /// The checks cascade: with 3 players, Score3, Score2 and Score each gain 1500. Player 1
        /// always scores.
        /// </summary>
        public void AwardPlayerPoints()
        {
            if (Global.NumberOfPlayers >= 4)
            {
                Global.Score4 += 1500;
            }
            if (Global.NumberOfPlayers >= 3)
            {
                Global.Score3 += 1500;
            }
            if (Global.NumberOfPlayers >= 2)
            {
                Global.Score2 += 1500;
            }
            Global.Score += 1500;
        }

        public override void Render()
        {
        }
    }
}
