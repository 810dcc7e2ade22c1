/*
 * Apples are thrown across the screen at 6 pixels per update. Each apple destroys enemies it
 * overlaps and pays every active player 6000 per kill. The heading is fixed at construction by
 * GetStartingLocationAngle, measured from the destination to the spawn point. Only an apple
 * created with isFlash owns the full-screen orange flash and raises the shared Global.AppleCounter
 * when it leaves by the left or bottom edge; plain apples just disappear. Killing stops once the
 * counter passes 3, and from 4 on the flash apple adds a full-screen Screenkiller and clears the
 * green-tiara flag.
 */
using BubbleGame.entities.Enemies;
using BubbleGame.ui.FruitScores;
using BubbleGame.ui.PotionScores;
using BubbleGame.Utility;
using Otter;
using System;

namespace BubbleGame.entities.items
{
    class FallingApples : Entity
    {
        private Spritemap<string> _spriteMap;
        private double _angleInRadians;
        private Entity _flash;
        /// <summary>
        /// Marks the apple that drives the flash and the shared counter; _flash stays null when
        /// this is false.
        /// </summary>
        private bool _isFlash;
        private int _flashKiller = 25;
        public FallingApples(float x, float y, float destX, float destY , bool isFlash = false) : base()
        {
            this.X = x;
            this.Y = y;
            // No tags: the hitbox is only used to test against enemy tags.
            SetHitbox( 16, 16, new int[] {});
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[1] { 111 }, 10, 10);
            _spriteMap.Play("main", true);

            SoundManager.PlayRequestedSound("_book", 1f);

            _isFlash = isFlash;
            if (_isFlash)
            {
                _flash = new Entity(0,0);
                _flash.AddGraphic(Image.CreateRectangle(720, 480, Otter.Color.Orange));
                _flash.Layer = 3;
            }

            this.Graphic = _spriteMap;
            GetStartingLocationAngle(destX, destY);
        }

        public override void Added()
        {
            base.Added();

            // Only flash apples create a flash, so only they add one; the scene is available here,
            // not in the constructor.
            if (_isFlash)
            {
                this.Scene.Add(_flash);
            }
          
        }

        public override void Update()
        {
            base.Update();

            // Because the angle points from the destination to the spawn point, subtracting cosine
            // and sine carries the apple toward the destination.
            X -= 6 * (float)(Math.Cos(_angleInRadians));
            Y -= 6 * (float)(Math.Sin(_angleInRadians));

            // RemoveSelf does not end this update, so the collision and counter checks below still
            // run this frame.
            if ((X <= 0) || (Y >=480))
            {
                if (_isFlash) 
                { 
                    Global.AppleCounter++; 
                }

                    RemoveSelf();
            }
            // Kills are allowed until the fourth flash-apple exit, that is while the counter is 0
            // to 3.
            if(Global.AppleCounter <= 3)
            {

                // Each enemy type below follows the same order: last-of-type check, mark as killed
                // by an apple, destroy, then award points.
                Collider hitChomper = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
                if (hitChomper != null)
                {

                    Chomper c = (Chomper)hitChomper.Entity;
                    Global.CheckIfYouAreLastChomper(c);
                    c.IsApple = true;
                    c.Destroy(false);
                    AwardPlayerPoints();
                }



                Collider hitGhost = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
                if (hitGhost != null)
                {
                    Ghost g = (Ghost)hitGhost.Entity;


                    Global.CheckIfYouAreLastGhost(g);

                    g.IsApple = true;
                    g.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitSpringy = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
                if (hitSpringy != null)
                {
                    Springy s = (Springy)hitSpringy.Entity;

                    Global.CheckIfYouAreLastSpringy(s);

                    s.IsApple = true;
                    s.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitGrumpy = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
                if (hitGrumpy != null)
                {
                    Grumpy gr = (Grumpy)hitGrumpy.Entity;



                    Global.CheckIfYouAreLastGrumpy(gr);

                    gr.IsApple = true;
                    gr.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitPulpul = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
                if (hitPulpul != null)
                {
                    Pulpul p = (Pulpul)hitPulpul.Entity;

                    Global.CheckIfYouAreLastPulpul(p);

                    p.IsApple = true;
                    p.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitWhale = Collide((int)X, (int)Y, (int)Global.Type.WHALE);
                if (hitWhale != null)
                {
                    Whale w = (Whale)hitWhale.Entity;


                    Global.CheckIfYouAreLastWhale(w);
                    w.IsApple = true;
                    w.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitInvader = Collide((int)X, (int)Y, (int)Global.Type.INVADER);
                if (hitInvader != null)
                {
                    Invader i = (Invader)hitInvader.Entity;

                    Global.CheckIfYouAreLastInvader(i);

                    i.IsApple = true;
                    i.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitDrunk = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
                if (hitDrunk != null)
                {
                    Drunk d = (Drunk)hitDrunk.Entity;

                    Global.CheckIfYouAreLastDrunk(d);

                    d.IsApple = true;
                    d.Destroy(false);
                    AwardPlayerPoints();
                }



                // This runs after every type has been checked, so kills from this frame are
                // included.
                Shared.AreAllEnemiesDead(Scene);
            }

            // This is not tied to the exit frame: any flash apple that updates while the counter
            // is 4 or more adds a full-screen killer.
            if(Global.AppleCounter >=4 && _isFlash)
            {
                Scene.Add(new Screenkiller(0, 0, 720, 480, "isApple", true));
                Global.IsGreenTiara = false;
            }



            // Plain apples have no flash, so they skip this whole block.
            if(_isFlash)
            {
                if (_flashKiller > 0)
                {
                    // Pulses the flash between translucent black and orange for 25 updates; after
                    // that it is removed.
                    Global.ColorChanger(_flash, Otter.Color.FromBytes(0, 0, 0, 200), Otter.Color.FromBytes(254, 172, 78, 200), 3);
                    _flashKiller--;

                }

                if (_flashKiller <= 0)
                {
                    _flash.RemoveSelf();

                }
            }


        }

        public void GetStartingLocationAngle(float locationX, float locationY)
        {
            Otter.Point start = new Otter.Point((int)locationX, (int)locationY);
            Otter.Point finish = new Otter.Point((int)X, (int)Y);
            // Example: an apple spawned at (710, 10) and aimed at (100, 470) gives Atan2(-456,
            // 614), about -0.64, which becomes about 5.64 below. Before the random addition, it
            // moves about 4.8 left and 3.6 down per update.
            _angleInRadians = Math.Atan2(finish.Y - start.Y + 4, finish.X - start.X + 4) + Rand.Float(0.1f);

            if (_angleInRadians < 0)
            {
                _angleInRadians += (Math.PI * 2);
            }
        }
        /// <summary>
        /// With two players, Score and Score2 each rise by 6000; players 3 and 4 are added by
        /// threshold in the same way.
        /// </summary>
        public void AwardPlayerPoints()
        {
            if (Global.NumberOfPlayers >= 4)
            {
                Global.Score4 += 6000;
            }
            if (Global.NumberOfPlayers >= 3)
            {
                Global.Score3 += 6000;
            }
            if (Global.NumberOfPlayers >= 2)
            {
            Global.Score2 += 6000;
            }
            Global.Score += 6000;
        }
        public override void Render()
        {

        }
    }
}
