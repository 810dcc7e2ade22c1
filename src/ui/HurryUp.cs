/*
 * Floats a warning graphic upward, holds it in place for a while, then makes every enemy of the
 * listed types angry and lets the graphic rise off screen. Update runs this as a frame-counted
 * sequence: rise for _riseTime frames, set Global.IsHurryAlarm and hold for _displayTimer frames,
 * then resume rising while setting IsAngry each frame. When Y reaches -200 the entity removes
 * itself.
 */
namespace BubbleGame.ui
{
    using System.Collections.Generic;
    using Otter;
    
    using BubbleGame.entities.Enemies;

    public class HurryUp : Entity
    {
        public Image titleImage = new Image("assets/gfx/originalNesStuff/NESEnemiesPng.png");

        public HurryUp(float x, float y)
        {
            X = x;
            Y = y;
            // Only the 48x16 region at (64, 128) of the sheet is drawn.
            this.titleImage.ClippingRegion = new Rectangle(64, 128, 48, 16);
            
            this.AddGraphic(titleImage);
        }

        private bool _isDisplayPointReached;
        private int _riseTime = 85;
        /// <summary>
        /// Lets the hold happen only once; after it, _riseTime stays at 0 and would otherwise stop
        /// the rise again.
        /// </summary>
        private bool one = true;
        public override void Update()
        {
            
            base.Update();

            // Rises 6 px per frame; with _riseTime at 85 the hold starts on the 85th frame, 510 px
            // above the start.
            if (!_isDisplayPointReached)
            {
                this.Y -= 6.0f;
            }
            
            else
            {
                this.Y += 0;
            }

            if (_riseTime > 0)
            {
                this._riseTime -= 1;
            }
            
            // The timer is reset to 100 on the frame the hold starts, and the countdown below
            // takes one off in that same frame.
            if (_riseTime <= 0 && !_isDisplayPointReached && one)
            {
                _isDisplayPointReached = true;
                Global.IsHurryAlarm = true;
                this._displayTimer = 100;

            }

            if (this._displayTimer > 0)
            {
                if (_isDisplayPointReached)
                {
                    this._displayTimer -= 1;
                }
            }

            // Once the timer reaches 0 it stays there, so from then on this block runs every
            // frame, resuming the rise and marking every enemy present as angry, including enemies
            // added later.
            if (this._displayTimer <= 0)
            {
                _isDisplayPointReached = false;
                one = false;

                List<Chomper> chomper = this.Scene.GetEntities<Chomper>();
                if (chomper.Count > 0)
                {
                    foreach (Chomper c in chomper)
                    {
                        c.IsAngry = true;
                    }
                }
                
                List<Ghost> ghost = this.Scene.GetEntities<Ghost>();
                if (ghost.Count > 0)
                {
                    foreach (Ghost g in ghost)
                    {
                        g.IsAngry = true;
                    }
                }
                
                List<Springy> springy = this.Scene.GetEntities<Springy>();
                if (springy.Count > 0)
                {
                    foreach (Springy s in springy)
                    {
                        s.IsAngry = true;
                    }
                }
                
                List<Grumpy> grumpy = this.Scene.GetEntities<Grumpy>();
                if (grumpy.Count > 0)
                {
                    foreach (Grumpy s in grumpy)
                    {
                        s.IsAngry = true;
                    }
                }
                
                List<Pulpul> pulpul = this.Scene.GetEntities<Pulpul>();
                if (pulpul.Count > 0)
                {
                    foreach (Pulpul p in pulpul)
                    {
                        p.IsAngry = true;
                    }
                }

                List<Whale> whale = this.Scene.GetEntities<Whale>();
                if (whale.Count > 0)
                {
                    foreach (Whale w in whale)
                    {
                        w.IsAngry = true;
                    }
                }

                List<Invader> invader = this.Scene.GetEntities<Invader>();
                if (invader.Count > 0)
                {
                    foreach (Invader x in invader)
                    {
                        x.IsAngry = true;
                    }
                }

                List<Drunk> drunk = this.Scene.GetEntities<Drunk>();
                if (drunk.Count > 0)
                {
                    foreach (Drunk y in drunk)
                    {
                        y.IsAngry = true;
                    }
                }

            }

            // Removal waits until the graphic is well above the top edge.
            if (this.Y <= -200.0f)
            {
                this.Destroy();
            }

        }

        private int _displayTimer = 100;
        
        public void Destroy()
        {
            this.RemoveSelf();
        }
        
        
    }
}
