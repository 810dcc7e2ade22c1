/*
 * Shows the title screen: a scaled backdrop, 150 bubbles at random positions, and a Title entity
 * that starts above the view. When Title.DropTime reaches 0, Update adds three lines of text once.
 * Pressing player one's start opens MenuScreen. An idle countdown instead enters demo mode and
 * opens the one-player leaderboard.
 */
using System;
using Otter;
using BubbleGame.ui;
using BubbleGame.scenes.Leaderboards;

using BubbleGame.entities;

namespace BubbleGame.scenes
{
    class TitleScreen : Scene
    {
        // Tilesets
        public Image titleImage = new Image("assets/gfx/menus/TitleScreen.png");

        /// <summary>
        /// One-shot flag so that the text is added only on the first frame where DropTime is at or
        /// below 0.
        /// </summary>
        private bool IsTime = true;

        private int _isDemoModeTimer = 18500;
        public TitleScreen()
            : base(0, 0)
        {
            titleImage.ScaleY = 0.8f;
            AddGraphic(titleImage);

            for (int i = 0; i < 150; i++)
            {
                Add(new IntroBubble(Rand.Int(0, 720), Rand.Int(0, 480)));
            }

            base.Add(new Title(150, -460));

            if(Global.music != null)
            {
                Global.music.Stop();
            }

            // When the screen is entered from the demo cycle, the stay is cut to 925 frames and no
            // title music starts.
            if(Global.IsDemoMode == true)
            {
                _isDemoModeTimer = 925;
            }
            else
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicTitleTheme.ogg", true);
                Global.music.Play();
                Global.music.Loop = false;
            }
            
            Add(new PausePerson());
        }

        public override void Update()
        {
            base.Update();
          
            if (!this.IsGroupPaused(0))
            {
                if ((Title.DropTime <= 0) && IsTime == true)
                {
                    IsTime = false;
                    string text = "By PixelSmith";
                    int count = 0;
                    for (int i = 0; i < text.Length; i++)
                    {

                        Add(new Numbers(250 + count, 370, text[i].ToString(), Color.White));
                        // Characters in these two lines sit 10 pixels apart; the small blue line
                        // uses 5.
                        count += 10;
                    }

                    string text2 = "Press Enter to Start!";
                    int count2 = 0;
                    for (int i = 0; i < text2.Length; i++)
                    {

                        Add(new Numbers(240 + count2, 420, text2[i].ToString(), Color.White));
                        count2 += 10;
                    }

                    string text3 = "Version: 0002";
                    int count3 = 0;
                    for (int i = 0; i < text3.Length; i++)
                    {

                        Add(new SmallNumbers(500 + count3, 460, text3[i].ToString(), Color.Blue));
                        count3 += 5;
                    }
                    
                }
                if (_isDemoModeTimer <= 0)
                {
                    // Title.DropTime is reset to 200 on both exit paths, so the next TitleScreen
                    // waits for a fresh drop before adding its text.
                    Title.DropTime = 200;
                    Global.IsDemoMode = true;
                    Global.GAME.RemoveScene();
                    Global.GAME.AddScene(new OnePlayerLeaderboards());
                }
                if(_isDemoModeTimer > 0)
                {
                    _isDemoModeTimer--;
                }

                if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
                {
                    Title.DropTime = 200;
                    // Start clears demo mode before MenuScreen opens.
                    Global.IsDemoMode = false;
                    Global.GAME.RemoveScene();
                    Global.GAME.AddScene(new MenuScreen());
                }
            }
        }

    }
}
