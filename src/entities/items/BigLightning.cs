/*
 * A lightning bolt flies from its spawn point toward a target at 8 pixels per update. It destroys
 * any enemy it overlaps and pays every active player 5000 per kill. The constructor fixes the
 * heading once through GetStartingLocationAngle and creates a full-screen orange flash, which
 * Added puts into the scene and Update pulses for 25 updates. When a bolt leaves by the left or
 * bottom edge it raises the shared Global.LightningCounter. That counter limits the killing and
 * starts later stages: Screenkillers over the right half, then the left half, then the whole
 * screen, and finally the green-cross reset.
 */
using BubbleGame.entities.Enemies;
using BubbleGame.ui.FruitScores;
using BubbleGame.Utility;
using Otter;
using System;

namespace BubbleGame.entities.items
{
    class BigLightning : Entity
    {
        private Spritemap<string> _spriteMap;
        private double _angleInRadians;
        /// <summary>
        /// Full-screen overlay kept as its own entity, so it sits on its own layer and can be
        /// removed apart from the bolt once _flashKiller runs out.
        /// </summary>
        private Entity _flash;
        /// <summary>
        /// Number of updates the flash keeps pulsing before it is removed.
        /// </summary>
        private int _flashKiller = 25;
        public BigLightning(float x, float y, float destX, float destY) : base()
        {
            this.X = x;
            this.Y = y;
            // The hitbox has no tags of its own; Update only uses it to test against enemy tags.
            SetHitbox(48, 48, new int[] { });
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/Lightning.png", 46, 46);
            _spriteMap.Add("main", new int[1] { 0 }, 10, 10);
            _spriteMap.Play("main", true);

            SoundManager.PlayRequestedSound("_book", 1f);

            // The flash covers the whole 720 by 480 play area and is placed on layer 3.
            _flash = new Entity(0, 0);
            _flash.AddGraphic(Image.CreateRectangle(720, 480, Otter.Color.Orange));
            _flash.Layer = 3;

            this.Graphic = _spriteMap;
            // This runs after X and Y are set because the heading is measured from the current
            // position.
            GetStartingLocationAngle(destX, destY);
        }

        public override void Added()
        {
            base.Added();
            // The flash is added here rather than in the constructor, because the bolt only has a
            // Scene once it has itself been added.
            this.Scene.Add(_flash);
        }

        public override void Update()
        {
            base.Update();

            // The angle points from the destination to the bolt, so subtracting its cosine and
            // sine moves the bolt toward the destination.
            X -= 8 * (float)(Math.Cos(_angleInRadians));
            Y -= 8 * (float)(Math.Sin(_angleInRadians));

            bool countedThisFrame = false;
            // RemoveSelf does not end this update, so the rest of the method still runs this
            // frame; countedThisFrame lets the stage checks below act only in the frame when this
            // bolt raised the counter.
            if ((X <= 0) || (Y >= 480))
            {
                Global.LightningCounter++;
                countedThisFrame = true;
                RemoveSelf();
            }
            // Enemies are only killed while no more than two bolts have left the screen.
            if (Global.LightningCounter <= 2)
            {

                // Collide returns one collider per call, so a bolt removes at most one enemy of
                // each type per frame. Every type below follows the same order: last-of-type
                // check, mark as killed by lightning, destroy, then award points.
                Collider hitChomper = Collide((int)X, (int)Y, (int)Global.Type.ENEMY);
                if (hitChomper != null)
                {

                    Chomper c = (Chomper)hitChomper.Entity;


                    Global.CheckIfYouAreLastChomper(c);


                    c.IsLightning = true;
                    c.Destroy(false);
                    AwardPlayerPoints();
                }



                Collider hitGhost = Collide((int)X, (int)Y, (int)Global.Type.ENEMYGHOST);
                if (hitGhost != null)
                {
                    Ghost g = (Ghost)hitGhost.Entity;


                    Global.CheckIfYouAreLastGhost(g);

                    g.IsLightning = true;
                    g.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitSpringy = Collide((int)X, (int)Y, (int)Global.Type.SPRINGY);
                if (hitSpringy != null)
                {
                    Springy s = (Springy)hitSpringy.Entity;

                    Global.CheckIfYouAreLastSpringy(s);

                    s.IsLightning = true;
                    s.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitGrumpy = Collide((int)X, (int)Y, (int)Global.Type.GRUMPY);
                if (hitGrumpy != null)
                {
                    Grumpy gr = (Grumpy)hitGrumpy.Entity;


                    Global.CheckIfYouAreLastGrumpy(gr);

                    gr.IsLightning = true;
                    gr.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitPulpul = Collide((int)X, (int)Y, (int)Global.Type.PULPUL);
                if (hitPulpul != null)
                {
                    Pulpul p = (Pulpul)hitPulpul.Entity;


                    Global.CheckIfYouAreLastPulpul(p);

                    p.IsLightning = true;
                    p.Destroy(false);
                    AwardPlayerPoints();
                    

                }

                Collider hitWhale = Collide((int)X, (int)Y, (int)Global.Type.WHALE);
                if (hitWhale != null)
                {
                    Whale w = (Whale)hitWhale.Entity;


                    Global.CheckIfYouAreLastWhale(w);


                    w.IsLightning = true;
                    w.Destroy(false);
                    AwardPlayerPoints();
                }

                Collider hitInvader = Collide((int)X, (int)Y, (int)Global.Type.INVADER);
                if (hitInvader != null)
                {
                    Invader i = (Invader)hitInvader.Entity;


                   Global.CheckIfYouAreLastInvader(i);

                    i.IsLightning = true;
                    i.Destroy(false);
                    AwardPlayerPoints();

                    

                }

                Collider hitDrunk = Collide((int)X, (int)Y, (int)Global.Type.DRUNK);
                if (hitDrunk != null)
                {
                    Drunk d = (Drunk)hitDrunk.Entity;


                    Global.CheckIfYouAreLastDrunk(d);

                    d.IsLightning = true;
                    d.Destroy(false);
                    AwardPlayerPoints();


                }



                // This runs after every enemy type has been checked, so kills made in this frame
                // count toward the end check.
                Shared.AreAllEnemiesDead(Scene);
            }
            //screen removal 

            if (countedThisFrame && Global.LightningCounter == 3)
            {
                // Only the bolt whose exit produced the matching counter value acts, so each stage
                // fires once: the third exit covers x 360 to 720, the fourth covers 0 to 360, and
                // the fifth covers the whole screen.
                Scene.Add(new Screenkiller(360, 0, 360, 480, "isLightning", false));
            }

            if (countedThisFrame && Global.LightningCounter == 4)
            {
                Scene.Add(new Screenkiller(0, 0, 360, 480, "isLightning", false));
            }

            if (countedThisFrame && Global.LightningCounter == 5)
            {
                Scene.Add(new Screenkiller(0, 0, 720, 480, "isLightning", false));
            }


            // The sixth exit ends the effect: it clears the green-cross flag and counts one more
            // green cross.
            if (countedThisFrame && Global.LightningCounter == 6)
            {
                Global.IsGreenCross = false;
                Global.greenCrosses++;
            }




            //orange loop. 
            if (_flashKiller > 0)
            {
                // Pulses the flash between translucent black and orange on each of the first 25
                // updates.
                Global.ColorChanger(_flash, Otter.Color.FromBytes(0, 0, 0, 200), Otter.Color.FromBytes(254, 172, 78, 200), 3);
                _flashKiller--;

            }

            if (_flashKiller <= 0)
            {
                _flash.RemoveSelf();

            }
        }

        /// <summary>
        /// Each active player gets 5000 here: player 1 always, and players 2 to 4 by threshold.
        /// With three players, Score, Score2 and Score3 each rise by 5000.
        /// </summary>
        private void AwardPlayerPoints()
        {
            if(Global.NumberOfPlayers >= 4)
            {
                Global.Score4 += 5000;
            }
            if (Global.NumberOfPlayers >= 3)
            {
                Global.Score3 += 5000;
            }
            if (Global.NumberOfPlayers >= 2)
            {
                Global.Score2 += 5000;
            }

            Global.Score += 5000;
        }


        public void GetStartingLocationAngle(float locationX, float locationY)
        {
            Otter.Point start = new Otter.Point((int)locationX, (int)locationY);
            Otter.Point finish = new Otter.Point((int)X, (int)Y);
            // The +4 offsets and a small random addition vary the heading slightly. Example: a
            // bolt at (700, 0) aimed at (0, 480) gives Atan2(-476, 704), about -0.59. That becomes
            // about 5.69 after the correction below, so Update moves the bolt about 6.6 left and
            // 4.5 down per frame.
            _angleInRadians = Math.Atan2(finish.Y - start.Y + 4, finish.X - start.X + 4) + Rand.Float(0.1f);

            // Moves the heading into the range 0 to 2π; cosine and sine don't change, so the
            // movement is the same either way.
            if (_angleInRadians < 0)
            {
                _angleInRadians += (Math.PI * 2);
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
