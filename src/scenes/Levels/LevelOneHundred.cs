/*
 * Builds a boss arena scene from three Tiled maps. The main map fills four tile layers, and its
 * "Layer 1" tiles also become solid cells in a grid collider. The air map fills four hidden
 * directional colliders, and a second level map is drawn only as scenery 480 pixels lower. The
 * constructor then adds the walls, one to four players with their HUD, a single boss whose health
 * rises with the player count, the boss-health label, the music and camera, and sets shared flags
 * on Global. Begin aims the camera at the player, and Update adds the global level UI once and
 * then runs Shared.LevelUpdate while group 0 is not paused.
 */
using BubbleGame.entities.Enemies;
using BubbleGame.entities.items;
using BubbleGame.ui;
using BubbleGame.ui.BossLevelUI;
using BubbleGame.Utility;
using Otter;
using System;
using TiledSharp;

namespace BubbleGame.scenes.Levels

{
    internal class LevelOneHundred : Scene

    {
        /// <summary>
        /// Pixel size passed to every Tilemap and GridCollider here: with 8x8 cells that is 2160/8
        /// = 270 columns by 1440/8 = 180 rows, and with 16x16 cells it is 135 by 90.
        /// </summary>
        public const int _width = 2160;
        public const int _height = 1440;
        /// <summary>
        /// Stays true until the first unpaused Update, which clears it and adds the global level
        /// UI, so that UI is added only once.
        /// </summary>
        private bool _addGlobalUI;
        /// <summary>
        /// Offset subtracted from the arena centre to place the boss: 360 - 50 = 310 and 240 - 50 =
        /// 190.
        /// </summary>
        private readonly int _bo;
        /// <summary>
        /// Base boss health for one player. Each extra player adds 10, giving 70, 80 and 90 for
        /// two, three and four players.
        /// </summary>
        private readonly int _bH;
        public TmxMap tmxMap;
        public GridCollider grid;
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;
        /// <summary>
        /// Source for the four directional air colliders. Its arrow tiles are cleared from view
        /// once the colliders are filled.
        /// </summary>
        public TmxMap tmxAirMap;
        public GridCollider right, left, up, down;
        public Tilemap layerAirRight, layerAirLeft, layerAirUp, layerAirDown;
        /// <summary>
        /// Second map, drawn only as graphics with a 480 pixel Y offset and no collider.
        /// </summary>
        public TmxMap tmxMap2;
        public Tilemap layerOne2, layerTwo2, layerThree2, layerFour2;

        public LevelOneHundred() : base()

        {
            _addGlobalUI = true;
            _bo = 50;
            _bH = 60;
            tmxMap = new TmxMap(@"assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxAirMap = new TmxMap(@"assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundredAir.tmx");
            layerAirRight = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            tmxMap2 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelTwo.tmx");
            layerOne2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // Only "Layer 1" tiles of the main map mark cells in this collider, tagged SOLID. The
            // entity at the origin carries no graphic.
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);
            Entity gridEnt = new Entity(0, 0, null, grid);
            Add(gridEnt);

            // Default names are read by fixed index 3 to 0, so each map given to this pattern
            // needs at least four layers.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            for (int k = 0; k < tmxMap.Layers.Count; k++)
            {
                var tloop = tmxMap.Layers[k];
                if (tloop.Name == "Layer 1")
                {
                    // The layer value is Count - k, so with four map layers k = 0 gets 4 and k = 3
                    // gets 1. Earlier map layers get larger values.
                    layerOne.AddLayer(tloop.Name, tmxMap.Layers.Count - k);
                }
                else if (tloop.Name == "Layer 2")
                {
                    layerTwo.AddLayer(tloop.Name, tmxMap.Layers.Count - k);
                }
                else if (tloop.Name == "Layer 3")
                {
                    layerThree.AddLayer(tloop.Name, tmxMap.Layers.Count - k);
                }
                else
                {
                    // Any layer name other than the first three lands here, so several unnamed
                    // layers would all share layerFour.
                    layerFour.AddLayer(tloop.Name, tmxMap.Layers.Count - k);
                }
                for (int i = 0; i < tmxMap.Width; i++)
                {
                    for (int j = 0; j < tmxMap.Height; j++)
                    {
                        // Tiled stores tiles row-major, so cell (i, j) sits at j * Width + i. For
                        // example, in a map 90 wide, cell (3, 2) is index 183.
                        int index = j * tmxMap.Width + i;
                        if (tloop.Name == "Layer 1")
                        {
                            // In Tiled a Gid of 0 means an empty cell. Gid - 1 turns the global id
                            // into a zero-based tile index in the sheet.
                            if (tloop.Tiles[index].Gid != 0)
                                layerOne.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                            // Solid collision comes from this layer alone. Layers 2 to 4 are
                            // visual only.
                            if (tloop.Tiles[index].Gid != 0)
                                grid.SetTile(i, j);
                        }
                        else if (tloop.Name == "Layer 2")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerTwo.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                        else if (tloop.Name == "Layer 3")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerThree.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                        else
                        {
                            layerFour.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                    }
                }
            }

            // Four separate colliders on a coarser 16x16 grid. Each has its own type tag, so an
            // entity can tell which way the air pushes by which type it overlaps.
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);
            // The arrow tilemaps start as each entity's graphic, are filled in the loop below, and
            // are then cleared from the entities.
            Entity rightE = new Entity(0, 0, layerAirRight, right);
            Entity leftE = new Entity(0, 0, layerAirLeft, left);
            Entity upE = new Entity(0, 0, layerAirUp, up);
            Entity downE = new Entity(0, 0, layerAirDown, down);
            Add(rightE);
            Add(leftE);
            Add(upE);
            Add(downE);

            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
            for (int k = 0; k < tmxAirMap.Layers.Count; k++)
            {
                var tloop = tmxAirMap.Layers[k];
                // Only layers named right, left, down or up are used. Any other layer in the air
                // map is skipped both here and in the cell loop.
                if (tloop.Name == "right")
                {
                    layerAirRight.AddLayer(tloop.Name, tmxAirMap.Layers.Count - k);
                }
                else if (tloop.Name == "left")
                {
                    layerAirLeft.AddLayer(tloop.Name, tmxAirMap.Layers.Count - k);
                }
                else if (tloop.Name == "down")
                {
                    layerAirDown.AddLayer(tloop.Name, tmxAirMap.Layers.Count - k);
                }
                else if (tloop.Name == "up")
                {
                    layerAirUp.AddLayer(tloop.Name, tmxAirMap.Layers.Count - k);
                }
                for (int i = 0; i < tmxAirMap.Width; i++)
                {
                    for (int j = 0; j < tmxAirMap.Height; j++)
                    {
                        int index = j * tmxAirMap.Width + i;
                        if (tloop.Name == "right")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerAirRight.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                            // A non-empty arrow tile marks the matching cell of that direction's
                            // collider.
                            if (tloop.Tiles[index].Gid != 0)
                                right.SetTile(i, j);
                        }
                        else if (tloop.Name == "left")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerAirLeft.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                            if (tloop.Tiles[index].Gid != 0)
                                left.SetTile(i, j);
                        }
                        else if (tloop.Name == "down")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerAirDown.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                            if (tloop.Tiles[index].Gid != 0)
                                down.SetTile(i, j);
                        }
                        else if (tloop.Name == "up")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerAirUp.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                            if (tloop.Tiles[index].Gid != 0)
                                up.SetTile(i, j);
                        }
                    }
                }
            }
            // Removes the arrow graphics so the air currents are invisible. The colliders filled
            // above stay on the entities.
            rightE.ClearGraphics();
            leftE.ClearGraphics();
            upE.ClearGraphics();
            downE.ClearGraphics();

            // The main map's tilemaps are added straight to the scene as graphics, not through
            // entities, so they carry no collision.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            // Same layer pattern as the main map but with no collider set, so this map is scenery
            // only.
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
            for (int k = 0; k < tmxMap2.Layers.Count; k++)
            {
                var tloop = tmxMap2.Layers[k];
                if (tloop.Name == "Layer 1")
                {
                    layerOne2.AddLayer(tloop.Name, tmxMap2.Layers.Count - k);
                }
                else if (tloop.Name == "Layer 2")
                {
                    layerTwo2.AddLayer(tloop.Name, tmxMap2.Layers.Count - k);
                }
                else if (tloop.Name == "Layer 3")
                {
                    layerThree2.AddLayer(tloop.Name, tmxMap2.Layers.Count - k);
                }
                else
                {
                    layerFour2.AddLayer(tloop.Name, tmxMap2.Layers.Count - k);
                }
                for (int i = 0; i < tmxMap2.Width; i++)
                {
                    for (int j = 0; j < tmxMap2.Height; j++)
                    {
                        int index = j * tmxMap2.Width + i;
                        if (tloop.Name == "Layer 1")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerOne2.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                        else if (tloop.Name == "Layer 2")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerTwo2.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                        else if (tloop.Name == "Layer 3")
                        {
                            if (tloop.Tiles[index].Gid != 0)
                                layerThree2.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                        else
                        {
                            layerFour2.SetTile(i, j, tloop.Tiles[index].Gid - 1, tloop.Name);
                        }
                    }
                }
            }
            // AddGraphic returns the graphic it added, so setting Y moves the second map 480
            // pixels down, just below the 720x480 walled arena.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;

            // Four walls enclose 720x480: a 24-high top, a 16-wide right wall at x 704 (704 + 16 =
            // 720), a left wall at x 0, and a 16-high floor at y 464 (464 + 16 = 480).
            Add(new BubbleGame.entities.BossWalls(0, 0, 720, 24));
            Add(new BubbleGame.entities.BossWalls(704, 0, 16, 480));
            Add(new BubbleGame.entities.BossWalls(0, 0, 16, 480));
            Add(new BubbleGame.entities.BossWalls(0, 464, 720, 16));

            // Replaces the shared camera for this level. It is added to the scene further down,
            // after the HUD and music.
            Global.cam = new Camera(100f, 2f);
            // Each player gets a Score, Lives, LightningBottle and Girl HUD set, and starts at y
            // 478 - 40 = 438. The x positions move as the player count grows so the sets do not
            // overlap. A count outside 1 to 4 adds no player and no boss.
            if (Global.NumberOfPlayers == 1)
            {
                Global.player = new BubbleGame.entities.Player(16, 478 - 40);
                Add(Global.player);
                Add(new Score(16));

                Add(new Lives(-106));

                Add(new LightningBottle(135, 64));
                Add(new Girl(90, 64));

                // Each branch adds one Boss named "boss0". The loop runs once (f = 0) and records
                // that same name in Global.Bosses.
                Add(new Boss(360 - _bo, 240 - _bo, 360 - _bo, 240 - _bo, "boss0"));
                for (int f = 0; f < 1; f++)
                    Global.Bosses.Add("boss" + f);
                Global.BossHealth = _bH;
            }
            if (Global.NumberOfPlayers == 2)
            {
                Global.player = new BubbleGame.entities.Player(16, 478 - 40);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                Add(new LightningBottle(135, 64));
                Add(new Girl(90, 64));

                Global.player2 = new BubbleGame.entities.Player2(672, 478 - 40);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));
                Add(new LightningBottle(583, 64));
                Add(new Girl2(540, 64));

                Add(new Boss(360 - _bo, 240 - _bo, 360 - _bo, 240 - _bo, "boss0"));
                for (int f = 0; f < 1; f++)
                    Global.Bosses.Add("boss" + f);
                // 60 + 10 = 70 health for two players.
                Global.BossHealth = _bH + 10;
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new BubbleGame.entities.Player(16, 478 - 40);
                Add(Global.player);
                Add(new Score(16));

                Add(new Lives(-106));

                Add(new LightningBottle(135, 64));
                Add(new Girl(90, 64));
                Global.player2 = new BubbleGame.entities.Player2(200, 478 - 40);
                Add(Global.player2);
                Add(new Score2(180));

                Add(new Lives2(126));

                Add(new LightningBottle(295, 64));
                Add(new Girl2(250, 64));
                Global.player3 = new BubbleGame.entities.Player3(672, 478 - 40);
                Add(Global.player3);
                Add(new Score3(580));

                Add(new Lives3(590));

                Add(new LightningBottle(583, 64));
                Add(new Girl3(540, 64));

                Add(new Boss(360 - _bo, 240 - _bo, 360 - _bo, 240 - _bo, "boss0"));
                for (int f = 0; f < 1; f++)
                    Global.Bosses.Add("boss" + f);
                Global.BossHealth = _bH + 20;
            }
            else if (Global.NumberOfPlayers == 4)
            {
                Global.player = new BubbleGame.entities.Player(16, 478 - 40);
                Add(Global.player);
                Add(new Score(16));

                Add(new Lives(-106));

                Add(new LightningBottle(135, 64));
                Add(new Girl(90, 64));
                Global.player2 = new BubbleGame.entities.Player2(200, 478 - 40);
                Add(Global.player2);
                Add(new Score2(180));

                Add(new Lives2(126));

                Add(new LightningBottle(295, 64));
                Add(new Girl2(250, 64));
                Global.player3 = new BubbleGame.entities.Player3(475, 478 - 40);
                Add(Global.player3);
                Add(new Score3(416));

                Add(new Lives3(350));

                Add(new LightningBottle(423, 64));
                Add(new Girl3(380, 64));
                Global.player4 = new BubbleGame.entities.Player4(672, 478 - 40);
                Add(Global.player4);
                Add(new Score4(580));

                Add(new Lives4(590));

                Add(new LightningBottle(583, 64));
                Add(new Girl4(540, 64));

                Add(new Boss(360 - _bo, 240 - _bo, 360 - _bo, 240 - _bo, "boss0"));
                for (int f = 0; f < 1; f++)
                    Global.Bosses.Add("boss" + f);
                Global.BossHealth = _bH + 30;
            }

            // The label is built one character per Numbers entity, 8 pixels apart from x 330. Its
            // 12 characters end at x 330 + 88 = 418.
            var h = "Boss Health:";
            int j2 = 0;
            for (int i = 0; i < h.Length; i++)
            {
                Add(new Numbers(330 + j2, 4, h[i].ToString(), Color.FromBytes(0, 130, 43, 255), 1, 1));
                j2 += 8;
            }
            // The health readout shares the label's origin and colour.
            Add(new BossHealthUI(330, 4, Color.FromBytes(0, 130, 43, 255)));

            // If no music exists, a looping track is created but not yet started. Otherwise the
            // old track is stopped and replaced with a new one that plays at once.
            if (Global.music == null)
            {
                Global.music = new Music(@"assets/sfx/originalsfx/MusicBossBattle.ogg", true);
                Global.music.Volume = 0.3f;
            }
            else
            {
                Global.music.Stop();
                Global.music = new Music(@"assets/sfx/originalsfx/MusicBossBattle.ogg", true);
                Global.music.Volume = 0.3f;
                Global.music.Play();
            }
            // This catches the first branch above, where the new music was created but not
            // started, so the boss track plays either way.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            Add(Global.cam);

            // Draws the digits of 100 as separate Numbers entities 7 pixels apart, at x 351, 358
            // and 365, y 14.
            var s = 100;
            string c = s.ToString();
            int b = 0;
            foreach (Char d in c)
            {
                Add(new Numbers(351 + b, 14, d.ToString(), Color.White, 1, 1));
                b += 7;
            }
            // Marks the level as a boss level for code reading these shared flags.
            Global.IsBossLevel = true;

            Global.DoesLevelHasHoles = false;
            Global.IsAirAtTopGoingUp = true;
            // Every enemy-type flag except the boss flag is set to true, so the boss is the only
            // kind left marked uneliminated.
            Global.areChompersEliminated = true;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;
            Global.areBossesEliminated = false;
            // Added last, after all other entities.
            Add(new BubbleGame.entities.PausePerson());
        }

        public override void Begin()
        {
            base.Begin();
            // Uses a 720x480 view and the player position held in Global to place the camera when
            // the scene begins.
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        public override void Update()
        {
            base.Update();
            // While group 0 is paused, only base.Update runs. The UI and shared level logic wait
            // until the pause ends.
            if (!IsGroupPaused(0))
            {
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    // Adds the UI through Global.GAME.Scene rather than this, on the first
                    // unpaused frame instead of in the constructor.
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                // Shared per-frame level logic for the active scene, run on every unpaused frame.
                Shared.LevelUpdate(Global.GAME.Scene);
            }
        }

        /// <summary>
        /// Adds nothing to the base rendering.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
