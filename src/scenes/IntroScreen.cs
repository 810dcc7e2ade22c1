/*
 * Builds the scrolling intro shown before play. It fills four tilemaps from a Tiled map and spells
 * a five-line message with one character entity per letter. It also adds one Player entity for
 * each configured player and starts the game-start music. The map graphics sit 480 pixels below
 * the scene origin. Update counts IntroTimer down and then sets Global.IsRoundWon, which makes the
 * camera scroll down 4 pixels per frame until CameraY reaches 480 and the map fills the view.
 * Shared level UI is added on the first unpaused update, and player readiness is polled on every
 * unpaused frame.
 */
using Otter;
using BubbleGame.Utility;
using TiledSharp;

using BubbleGame.entities;

using BubbleGame.ui;

namespace BubbleGame.scenes
{
    class IntroScreen : Scene
    {
        /// <summary>
        /// Frames left before the scroll starts; it is decremented once per unpaused Update and
        /// held at 0. Being static, its value is shared by every IntroScreen instance.
        /// </summary>
        public static int IntroTimer = 350;

        /// <summary>
        /// Pixel size of each tilemap; with 8x8 tiles this is a grid 270 tiles wide and 120 tiles
        /// high.
        /// </summary>
        public const int _width = 2160;
        public const int _height = 960;

        // Tilesets
        public Image titleImage = new Image("assets/gfx/menus/TitleScreen.png");

        /// <summary>
        /// One-shot guard so that Global.AddAllLevelUI runs on only the first unpaused Update.
        /// </summary>
        private bool _addGlobalUI = true;

        // Tilemap
        public TmxMap tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelOne.tmx");
        /// <summary>
        /// Each TMX layer is copied into one of these four tilemaps, all of which draw from the
        /// same 8x8 tile sheet.
        /// </summary>
        public Otter.Tilemap layerOne =
            new Otter.Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
        public Otter.Tilemap layerTwo = 
            new Otter.Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
        public Otter.Tilemap layerThree = 
            new Otter.Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
        public Otter.Tilemap layerFour = 
            new Otter.Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

        /// <summary>
        /// Needs the TMX map to have at least four layers, because Layers[0] to Layers[3] are read
        /// before the copy loop and a smaller count throws.
        /// </summary>
        public IntroScreen() : base(0, 0) 
        {
            // Set Rendering for Level
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            // Routes each TMX layer by name: layers named "Layer 1" to "Layer 3" go to their own
            // tilemaps, and every other name lands in layerFour. The depth passed is Count - i, so
            // with four layers the first one in the file gets 4 and the last gets 1.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else
                {
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        // Tiled stores tiles row by row, so cell (x, y) is at y * Width + x; for
                        // example, on a 32-wide map, cell (5, 2) is index 69.
                        int index = y * tmxMap.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            // Gid 0 marks an empty cell and is skipped. Other gids are 1-based, so
                            // 1 is subtracted to get the tilemap's 0-based tile index.
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerTwo.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerThree.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // The map is placed one 480-pixel screen below the origin and stays out of view until
            // the camera scrolls down to CameraY 480.
            AddGraphic(layerFour).Y = 480;
            AddGraphic(layerThree).Y = 480;
            AddGraphic(layerTwo).Y = 480;
            AddGraphic(layerOne).Y = 480;

            Global.cam = new BubbleGame.Utility.Camera(100, 2);

            AddLine1();
            AddLine2();
            AddLine3();
            AddLine4();
            AddLine5();

            // Adds one Player entity for each configured player at fixed spawn points; a player
            // count outside 1 to 4 adds none.
            if(Global.NumberOfPlayers == 1)
            {
                Add(new Player(220, 220));
            }
            
            if (Global.NumberOfPlayers == 2)
            {
                Add(new Player(220, 220));
                Add(new Player2(320, 320));
            }

            if (Global.NumberOfPlayers == 3)
            {
                Add(new Player(220, 220));
                Add(new Player2(320, 320));
                Add(new Player3(420, 220));
            }

            if (Global.NumberOfPlayers == 4)
            {
                Add(new Player(220, 220));
                Add(new Player2(320, 320));
                Add(new Player3(420, 220));
                Add(new Player4(420, 120));
            }

            // Stops whatever track is playing before Global.music is replaced, because only the
            // newest reference is kept.
            if (Global.music != null)
            {
                Global.music.Stop();
            }
            
            Global.music = new Music("assets/sfx/originalsfx/MusicGameStart.ogg", true);
            Global.music.Play();

            // Plays the start jingle once, at 30% volume.
            Global.music.Volume = 0.3f;
            Global.music.Loop = false;

            Add(Global.cam);
            Add(new PausePerson());
        }


        public override void Update()
        {
            base.Update();
            // Everything below is skipped while pause group 0 is paused, so the timer and the
            // scrolling freeze during a pause.
            if (!this.IsGroupPaused(0))
            {
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    // Adds the shared level UI to whatever scene the game currently holds.
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                
                // Once the timer hits 0, marking the round as won starts the camera scroll below.
                if(IntroTimer <= 0)
                {
                    Global.IsRoundWon = true;
                }
                
                // Scrolling stops only when CameraY equals 480 exactly. Starting from 0 in steps
                // of 4, it lands on 480 after 120 frames, which is about 470 frames after the
                // scene opens when nothing else sets IsRoundWon earlier.
                if (CameraY == 480)
                {
                    CameraY += 0;
                }
                else if (Global.IsRoundWon)
                {
                    // Whenever Global.IsRoundWon is true and the camera is not yet at 480, it
                    // moves down 4 pixels per frame.
                    CameraY += 4f;
                }
                   
                if (IntroTimer > 0)
                {
                    IntroTimer--;
                }
                // Polled on every unpaused frame, including during the countdown and the scroll.
                Global.CheckIfPlayersAreReady();
            }
        }
        /// <summary>
        /// Each AddLine method spells its text as one Numbers entity per character, spaces
        /// included, placed 8 pixels apart from a fixed start x. This 26-character line runs from x
        /// 220 to x 420 at y 50.
        /// </summary>
        public void AddLine1()
        {
            string text = "NOW IT IS THE BEGINNING OF";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(220 + count, 50, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        public void AddLine2()
        {
            string text = "A FANTASIC STORY! LET US";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(230 + count, 70, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        public void AddLine3()
        {
            string text = "MAKE A JOURNEY TO";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(270 + count, 90, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        public void AddLine4()
        {
            string text = "THE CAVE OF MONSTERS!";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(250 + count, 110, text[i].ToString(), Color.White));
                count += 8;
            }
        }
        /// <summary>
        /// The shortest line starts furthest right; its 10 characters run from x 300 to x 372 at y
        /// 150.
        /// </summary>
        public void AddLine5()
        {
            string text = "GOOD LUCK!";
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Add(new Numbers(300 + count, 150, text[i].ToString(), Color.White));
                count += 8;
            }
        }
    }
}
