using BubbleGame.Utility;
using Otter;
using System.Linq;

namespace BubbleGame.entities.items
{
  /// <summary>
  /// Reusable power-up. Any player who touches it gets shoes, lightning bubbles and a fire timer of
  /// 15. The bottle then hides for 100 updates and returns.
  /// </summary>
  public class LightningBottle : Entity
    {
        private Spritemap<string> _spriteMap;
        private bool _isVisible = true;
        private int _reappearTimer = 100;


        public LightningBottle(float x, float y) : base()
        {
            this.X = x;
            this.Y = y;
            SetHitbox(14, 14, new int[] { (int)Global.Type.LIGHTNINGBOTTLE });
            base.Collider.X = 1;
            base.Collider.Y = 1;
            _spriteMap = new Spritemap<string>("assets/gfx/originalNesStuff/NESItemsPng.png", 16, 16);
            _spriteMap.Add("main", new int[1] { 127 }, 7, 7);
            _spriteMap.Add("hide", new int[1] { 113 }, 7, 7);
            _spriteMap.Play("main", true);
            this.Graphic = _spriteMap;

        }
        public override void Update()
        {
            base.Update();

            if (_isVisible)
            {
                // Hide turns collision off, so it is switched back on here on the first visible
                // update.
                Collidable = true;
                ChangeAnimTo("main");


                // The flags are set on the player types themselves rather than on an instance. All
                // four checks run in one update, so players touching it together all get the
                // power-up.
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER) != null)
                {
                    SoundManager.PlayRequestedSound("_five", 0.5f);

                    Player.IsShoesActive = true;
                    //set fire bubbles to Lightning type. 
                    Player.BlowLightningBubbles = true;
                    //change timer for firing to 15.

                    Player.FireTimerMax = 15;

                   
                    Hide();
                }

                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER2) != null)
                {
                    SoundManager.PlayRequestedSound("_five", 0.5f);

                    Player2.IsShoesActive = true;
                    //set fire bubbles to Lightning type. 
                    Player2.BlowLightningBubbles = true;
                    //change timer for firing to 15.

                    Player2.FireTimerMax = 15;

                   
                    Hide();
                }
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER3) != null)
                {
                    SoundManager.PlayRequestedSound("_five", 0.5f);

                    Player3.IsShoesActive = true;
                    //set fire bubbles to Lightning type. 
                    Player3.BlowLightningBubbles = true;
                    //change timer for firing to 15.

                    Player3.FireTimerMax = 15;
                   

                    Hide();
                }
                if (base.Collider.Collide((int)X, (int)Y, (int)Global.Type.PLAYER4) != null)
                {
                    SoundManager.PlayRequestedSound("_five", 0.5f);

                    Player4.IsShoesActive = true;
                    //set fire bubbles to Lightning type. 
                    Player4.BlowLightningBubbles = true;
                    //change timer for firing to 15.

                    Player4.FireTimerMax = 15;

                   
                    Hide();
                }
            }
            else //if its not visible, then stop collisions, give it an off  image and reappear in 100 counter. 
            {
                 // Counts down from 100. At 0 only the flag flips; collision and the main frame
                 // return on the following update through the visible branch.
                 if(_reappearTimer > 0)
                {
                    _reappearTimer--;
                }

                if(_reappearTimer <= 0)
                {
                    _isVisible = true;
                }
                
            }
                       
        }

        public override void Render()
        {
            base.Render();
        }

        public void Hide()
        {
            //basically hide it from collision and turn off its image by having marker.
            _isVisible = false;
            Collidable = false;
            // Every hide restarts the full 100-update wait.
            _reappearTimer = 100;
            ChangeAnimTo("hide");
            //hide image by changing to hide state. 


        }

        /// <summary>
        /// Plays only on a change, so calling this every update does not restart the animation.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
            {
                _spriteMap.Play(desiredAnimation, true);
            }

        }



        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
