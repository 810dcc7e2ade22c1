/*
 * Moves a blinking white underline left and right for player one in 8-pixel steps, limited by X
 * checks against 254 and 420. If it moves after the shared player-one high-score flag was set, it
 * clears that flag. LetterSelector tests its raised hitbox to find which selector is under the
 * cursor.
 */
using System;
using System.Threading;
using Otter;

namespace BubbleGame.ui.Leaderboards
{
    class Cursor : Entity
    {
        Image image = Image.CreateRectangle(8, 2, Color.White);
        int _delay = 15;
        bool _switch = false;
        bool _isSet = false;

        public Cursor(float x, float y) : base(0, 0)
        {
            X = x;
            Y = y;
            // The 4x4 box is offset 2 right and 8 up from the entity, so it sits above the 8x2
            // underline, over the character being pointed at.
            SetHitbox(4, 4, Global.Type.CURSOR);
            Collider.X = 2;
            Collider.Y = -8;
            Graphic = AddGraphic(image);

        }
        public override void Update()
        {
            base.Update();
            var controller = Global.PlayerSession.Controller;

            if (controller.Button("P1Right").Pressed && X < 420)
            {
                // Resetting the delay before the held check below stops the press update from also
                // taking a repeat step; holding repeats after about 15 updates, then moves 8
                // pixels every update.
                _delay = 15;
                X += 8;
                
                if (_isSet)
                {
                    Global.PlayerOneHighScoreSet = false;
                    _isSet = false;
                    BubbleGame.Utility.SoundManager.PlayRequestedSound("_zap", .2f);
                }
            }
            if (controller.Button("P1Right").Down && X < 420 && _delay <= 0)
            {
                X += 8;

                
            }
            if (controller.Button("P1Left").Pressed && X > 254)
            {
                _delay = 15;
                X -= 8;
                if (_isSet)
                {
                    Global.PlayerOneHighScoreSet = false;
                    _isSet = false;
                    BubbleGame.Utility.SoundManager.PlayRequestedSound("_zap", .2f);
                }
            }
            if (controller.Button("P1Left").Down && X > 254 && _delay <= 0)
            {
                X -= 8;

                
            }
            if(_delay > 0)
            {
                _delay--;
            }
            

            // Toggles whenever Timer is a multiple of 18, so the line alternates between shown and
            // hidden spans.
            if(Timer % 18 == 0)
            {
                if(_switch == true)
                {
                    _switch = false;
                }
                else
                {
                    _switch = true;
                }
            }

            if(_switch == true)
            {
                image.Alpha = 0;
            }
            else
            {
                image.Alpha = 1;
            }

            // Latched last, so a flag set during this update is only cleared by the next fresh
            // press.
            if(Global.PlayerOneHighScoreSet == true)
            {
                _isSet = true;
            }
            
        }
        public override void Render()
        {
            base.Render();
        }
    }
}
