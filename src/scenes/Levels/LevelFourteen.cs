/*
 * Builds one level scene from Tiled maps. The constructor reads the main map into four drawn 8x8
 * tile layers and a SOLID grid collider, and reads an air map into four direction colliders whose
 * arrow graphics are then removed. It then stacks six copies of a second map below the first at
 * 480-pixel steps as scenery only. Next it spawns one to four players with their score and lives
 * displays, plus whales and ghosts whose number grows with the player count, and sets up music,
 * camera, level digits and Global flags. Begin adjusts the camera to the stored player position,
 * and Update runs the shared level logic on each unpaused frame after adding the global UI once.
 */
using Otter;
using TiledSharp;
using BubbleGame.Utility;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.ui;

namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// Scene for level 14. All loading happens in the constructor, so building an instance reads
    /// every map file and fills Global with this level's players, enemy names and flags.
    /// </summary>
    class LevelFourteen : Scene
    {
        /// <summary>
        /// One-shot flag. The constructor sets it to true and the first unpaused Update clears it,
        /// so Global.AddAllLevelUI runs once per scene instance rather than every frame.
        /// </summary>
        private bool _addGlobalUI;
        /// <summary>
        /// Pixel size given to every Tilemap and GridCollider here, the extra screens included. At
        /// 8-pixel tiles 2160 by 1440 is 270 by 180 cells; at 16-pixel air tiles it is 135 by 90
        /// cells.
        /// </summary>
        public const int _width = 2160;
        public const int _height = 1440;

        private bool _isSpawnRight;

        /// <summary>
        /// Main map. Only its layer named "Layer 1" feeds the SOLID collider; the other layers are
        /// drawn only.
        /// </summary>
        public TmxMap tmxMap;
        /// <summary>
        /// SOLID collider with 8-pixel cells, filled only from the main map's "Layer 1". It sits on
        /// an entity at the origin with no graphic, so it blocks movement but draws nothing.
        /// </summary>
        public GridCollider grid;
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        /// <summary>
        /// Air map. Its layers named right, left, up and down each fill one of the four 16-pixel
        /// colliders below, which carry the AIRRIGHT, AIRLEFT, AIRUP and AIRDOWN types.
        /// </summary>
        public TmxMap tmxAirMap;
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps that receive the air map's tiles. Their entities have their graphics
        /// cleared once loading is done, and these tilemaps are never passed to AddGraphic, so the
        /// arrows are not drawn by this scene.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;

        //second screen
        public TmxMap tmxMap2;
        /// <summary>
        /// Second-screen tiles, filled from tmxMap2 and drawn 480 pixels below the main map. No
        /// collider is built from them.
        /// </summary>
        public Tilemap layerOne2;
        public Tilemap layerTwo2;
        public Tilemap layerThree2;
        public Tilemap layerFour2;

        //third screen
        public TmxMap tmxMap3;
        /// <summary>
        /// Third-screen tiles, drawn at Y 960 with no collider.
        /// </summary>
        public Tilemap layerOne3;
        public Tilemap layerTwo3;
        public Tilemap layerThree3;
        public Tilemap layerFour3;

        //fourth screen
        public TmxMap tmxMap4;
        /// <summary>
        /// Fourth-screen tiles, drawn at Y 1440 with no collider.
        /// </summary>
        public Tilemap layerOne4;
        public Tilemap layerTwo4;
        public Tilemap layerThree4;
        public Tilemap layerFour4;

        //fifth screen
        public TmxMap tmxMap5;
        /// <summary>
        /// Fifth-screen tiles, drawn at Y 1920 with no collider.
        /// </summary>
        public Tilemap layerOne5;
        public Tilemap layerTwo5;
        public Tilemap layerThree5;
        public Tilemap layerFour5;

        //sixth screen
        public TmxMap tmxMap6;
        /// <summary>
        /// Sixth-screen tiles, drawn at Y 2400 with no collider.
        /// </summary>
        public Tilemap layerOne6;
        public Tilemap layerTwo6;
        public Tilemap layerThree6;
        public Tilemap layerFour6;

        //seventh screen
        public TmxMap tmxMap7;
        /// <summary>
        /// Seventh-screen tiles, drawn at Y 2880 with no collider.
        /// </summary>
        public Tilemap layerOne7;
        public Tilemap layerTwo7;
        public Tilemap layerThree7;
        public Tilemap layerFour7;

        /// <summary>
        /// Setup runs in a fixed order: tile and collider loading, then players and enemies, then
        /// music, camera, level digits, Global flags and finally the pause entity.
        /// </summary>
        public LevelFourteen() : base(0, 0)
        {
            // The UI flag starts true so that the first unpaused Update adds the level UI.
            _addGlobalUI = true;
            _isSpawnRight = true;

            // Every tile layer uses the single NES tile sheet cut into 8x8 cells. Each is sized to
            // the whole 2160 by 1440 area rather than to one screen.
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFourteen.tmx");
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // Air tiles use a 16-pixel grid, twice the solid cell size, so one air cell covers a 2
            // by 2 block of solid cells.
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFourteenAir.tmx");
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            //screen two
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //screen three
            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //screen four
            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //screen five
            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //screen six
            tmxMap6 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //screen seven
            tmxMap7 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // The entity sits at the origin, so solid cell (c, r) covers pixels 8c to 8c+7
            // horizontally and 8r to 8r+7 vertically.
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);
            Entity ent = new Entity(0, 0, null, grid);
            Add(ent);

            // Default layer names are taken by position, index 3 for layerOne down to index 0 for
            // layerFour. The map needs at least four layers, or these indexes throw before
            // anything else loads.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            // The loop index also sets depth: AddLayer receives Count - x, so in a four-layer map
            // the first layer gets 4 and the last gets 1.
            for (int x = 0; x < tmxMap.Layers.Count; x++)
            {
                TmxLayer l = tmxMap.Layers[x];
                // Layers are sorted by exact name. Any name other than the three checked here,
                // including a misspelling, falls through to layerFour.
                if (l.Name == "Layer 1")
                {
                    // The layer is registered under the same name later passed to SetTile, so the
                    // two names must match for the tiles to land in it.
                    layerOne.AddLayer(l.Name, tmxMap.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo.AddLayer(l.Name, tmxMap.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree.AddLayer(l.Name, tmxMap.Layers.Count - x);
                }
                else
                {
                    layerFour.AddLayer(l.Name, tmxMap.Layers.Count - x);
                }
                // Despite the names, idY walks columns up to Width and idX walks rows up to
                // Height. SetTile receives them as column, row.
                for (int idY = 0; idY < tmxMap.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap.Height; idX++)
                    {
                        // Tiles are stored row by row, so the index is row * Width + column. With
                        // a Width of 40, column 3 of row 2 is index 2*40+3 = 83.
                        int id = (idX * tmxMap.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            // Gid 0 marks an empty cell in Tiled maps and is skipped. Other ids
                            // are shifted down by one to give the zero-based tile index, so Gid 1
                            // picks the sheet's first tile.
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                            if (l.Tiles[id].Gid != 0)
                            {
                                // Every drawn tile of "Layer 1" also becomes a solid cell, so the
                                // visible walls and the collision shape come from the same data.
                                grid.SetTile(idY, idX, true);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // Each direction has its own collider with its own Global.Type, so the push direction
            // of a cell is carried by which collider holds it.
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);

            // Each air collider shares an entity at the origin with its arrow tilemap, which lines
            // up cell positions with pixel positions in the same way as the solid grid.
            Entity airright = new Entity(0, 0, layerAirRight, right);
            Entity airleft = new Entity(0, 0, layerAirLeft, left);
            Entity airup = new Entity(0, 0, layerAirUp, up);
            Entity airdown = new Entity(0, 0, layerAirDown, down);
            Add(airright);
            Add(airleft);
            Add(airup);
            Add(airdown);

            // Uses the same positional naming scheme as the main map and again needs at least four
            // layers in the air map.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
            // Unlike the main-map loop, a layer whose name is none of right, left, down or up gets
            // no AddLayer call and no tiles.
            for (int x = 0; x < tmxAirMap.Layers.Count; x++)
            {
                TmxLayer l = tmxAirMap.Layers[x];
                if (l.Name == "right")
                {
                    layerAirRight.AddLayer(l.Name, tmxAirMap.Layers.Count - x);
                }
                else if (l.Name == "left")
                {
                    layerAirLeft.AddLayer(l.Name, tmxAirMap.Layers.Count - x);
                }
                else if (l.Name == "down")
                {
                    layerAirDown.AddLayer(l.Name, tmxAirMap.Layers.Count - x);
                }
                else if (l.Name == "up")
                {
                    layerAirUp.AddLayer(l.Name, tmxAirMap.Layers.Count - x);
                }

                for (int idY = 0; idY < tmxAirMap.Width; idY++)
                {
                    for (int idX = 0; idX < tmxAirMap.Height; idX++)
                    {
                        // Uses the same row-major index as the main map, but with the air map's
                        // own width, since its cells are 16 pixels wide.
                        int id = (idX * tmxAirMap.Width + idY);
                        if (l.Name == "right")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerAirRight.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                            if (l.Tiles[id].Gid != 0)
                            {
                                // Each non-empty tile in the "right" layer marks that 16-pixel
                                // cell as rightward air. The three branches below do the same for
                                // left, down and up.
                                right.SetTile(idY, idX, true);
                            }
                        }
                        else if (l.Name == "left")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerAirLeft.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                            if (l.Tiles[id].Gid != 0)
                            {
                                left.SetTile(idY, idX, true);
                            }
                        }
                        else if (l.Name == "down")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerAirDown.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                            if (l.Tiles[id].Gid != 0)
                            {
                                down.SetTile(idY, idX, true);
                            }
                        }
                        else if (l.Name == "up")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerAirUp.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                            if (l.Tiles[id].Gid != 0)
                            {
                                up.SetTile(idY, idX, true);
                            }
                        }
                    }
                }
            }
            // Clearing the graphics after the tiles are set leaves these four entities with only
            // their colliders, so the air zones still collide but are not drawn.
            airright.ClearGraphics();
            airleft.ClearGraphics();
            airup.ClearGraphics();
            airdown.ClearGraphics();

            // The main map's layers join the scene's own graphics in the order layerFour,
            // layerThree, layerTwo, layerOne. Every extra screen below repeats that order.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);
			
			//screen two
			layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
            for (int x = 0; x < tmxMap2.Layers.Count; x++)
            {
                TmxLayer l = tmxMap2.Layers[x];
                if (l.Name == "Layer 1")
                {
                    layerOne2.AddLayer(l.Name, tmxMap2.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo2.AddLayer(l.Name, tmxMap2.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree2.AddLayer(l.Name, tmxMap2.Layers.Count - x);
                }
                else
                {
                    layerFour2.AddLayer(l.Name, tmxMap2.Layers.Count - x);
                }
                for (int idY = 0; idY < tmxMap2.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap2.Height; idX++)
                    {
                        int id = (idX * tmxMap2.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne2.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo2.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree2.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour2.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // AddGraphic returns the graphic it adds, so its Y is set in place. 480 matches the
            // height passed to the camera in Begin, so this screen starts where one view of the
            // first ends.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;
			
			//screen three
			layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;
            for (int x = 0; x < tmxMap3.Layers.Count; x++)
            {
                TmxLayer l = tmxMap3.Layers[x];
                if (l.Name == "Layer 1")
                {
                    layerOne3.AddLayer(l.Name, tmxMap3.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo3.AddLayer(l.Name, tmxMap3.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree3.AddLayer(l.Name, tmxMap3.Layers.Count - x);
                }
                else
                {
                    layerFour3.AddLayer(l.Name, tmxMap3.Layers.Count - x);
                }
                for (int idY = 0; idY < tmxMap3.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap3.Height; idX++)
                    {
                        int id = (idX * tmxMap3.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne3.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo3.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree3.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour3.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // 960 is 2 * 480, the third slot in the vertical stack.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;
			
			//screen four
			layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;
            for (int x = 0; x < tmxMap4.Layers.Count; x++)
            {
                TmxLayer l = tmxMap4.Layers[x];
                if (l.Name == "Layer 1")
                {
                    layerOne4.AddLayer(l.Name, tmxMap4.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo4.AddLayer(l.Name, tmxMap4.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree4.AddLayer(l.Name, tmxMap4.Layers.Count - x);
                }
                else
                {
                    layerFour4.AddLayer(l.Name, tmxMap4.Layers.Count - x);
                }
                for (int idY = 0; idY < tmxMap4.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap4.Height; idX++)
                    {
                        int id = (idX * tmxMap4.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne4.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo4.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree4.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour4.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // 1440 is 3 * 480, which equals _height.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;
			
			//screen five
			layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;
            for (int x = 0; x < tmxMap5.Layers.Count; x++)
            {
                TmxLayer l = tmxMap5.Layers[x];
                if (l.Name == "Layer 1")
                {
                    layerOne5.AddLayer(l.Name, tmxMap5.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo5.AddLayer(l.Name, tmxMap5.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree5.AddLayer(l.Name, tmxMap5.Layers.Count - x);
                }
                else
                {
                    layerFour5.AddLayer(l.Name, tmxMap5.Layers.Count - x);
                }
                for (int idY = 0; idY < tmxMap5.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap5.Height; idX++)
                    {
                        int id = (idX * tmxMap5.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne5.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo5.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree5.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour5.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // 1920 is 4 * 480.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;

            //screen six
			layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;
            for (int x = 0; x < tmxMap6.Layers.Count; x++)
            {
                TmxLayer l = tmxMap6.Layers[x];
                if (l.Name == "Layer 1")
                {
                    layerOne6.AddLayer(l.Name, tmxMap6.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo6.AddLayer(l.Name, tmxMap6.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree6.AddLayer(l.Name, tmxMap6.Layers.Count - x);
                }
                else
                {
                    layerFour6.AddLayer(l.Name, tmxMap6.Layers.Count - x);
                }
                for (int idY = 0; idY < tmxMap6.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap6.Height; idX++)
                    {
                        int id = (idX * tmxMap6.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne6.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo6.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree6.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour6.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // 2400 is 5 * 480.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;

            //screen seven
			layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;
            for (int x = 0; x < tmxMap7.Layers.Count; x++)
            {
                TmxLayer l = tmxMap7.Layers[x];
                if (l.Name == "Layer 1")
                {
                    layerOne7.AddLayer(l.Name, tmxMap7.Layers.Count - x);
                }
                else if (l.Name == "Layer 2")
                {
                    layerTwo7.AddLayer(l.Name, tmxMap7.Layers.Count - x);
                }
                else if (l.Name == "Layer 3")
                {
                    layerThree7.AddLayer(l.Name, tmxMap7.Layers.Count - x);
                }
                else
                {
                    layerFour7.AddLayer(l.Name, tmxMap7.Layers.Count - x);
                }
                for (int idY = 0; idY < tmxMap7.Width; idY++)
                {
                    for (int idX = 0; idX < tmxMap7.Height; idX++)
                    {
                        int id = (idX * tmxMap7.Width + idY);
                        if (l.Name == "Layer 1")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerOne7.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 2")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerTwo7.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else if (l.Name == "Layer 3")
                        {
                            if (l.Tiles[id].Gid != 0)
                            {
                                layerThree7.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                            }
                        }
                        else
                        {
                            layerFour7.SetTile(idY, idX, l.Tiles[id].Gid - 1, l.Name);
                        }
                    }
                }

            }

            // 2880 is 6 * 480, the last of the six copies.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;

            // A new Camera is stored in Global.cam on every construction, replacing any camera
            // left by an earlier scene. It is added to the scene later, after the players, and
            // used again in Begin.
            Global.cam = new Camera(100, 2);
			// The player count selects one of four fixed layouts. Any other value spawns no
			// players, displays or enemies, but the music, camera, digits and flags are still set.
			if (Global.NumberOfPlayers == 1)
            {
                // Player one spawns at x 16, y 64*7-10 = 438 in every layout, and the other
                // players share that y.
                Global.player = new Player(16, 64 * 7 - 10);
                Add(Global.player);
                Add(new BubbleGame.ui.Score(16));
                // The lives display gets -(4*26+2) = -106 in all four layouts.
                Add(new BubbleGame.ui.Lives(-(4 * 26 + 2)));
                //whales
                Add(new Whale(16 * 25 + 5, -20, 16 * 25 + 5, 80, "whale0"));
                Add(new Whale(16 * 27 + 11, -20, 16 * 27 + 11, 64 * 1 + 39, "whale1"));
                Add(new Whale(16 * 29 + 4, -20, 16 * 29 + 4, 64 * 2 - 2, "whale2"));
                Add(new Whale(16 * 30 + 11, -20, 16 * 30 + 11, 64 * 2 + 25, "whale3"));
                Add(new Whale(16 * 32 + 2, -20, 16 * 32 + 2, 64 * 2 + 53, "whale4"));
                // Registers one name per whale just added, "whale0" to "whale4". The loop bound
                // must equal the number of Whale entities above, or the names and entities stop
                // matching.
                for (int i = 0; i < 5; i++)
                    Global.Whales.Add("whale" + i);
                //ghosts
                Add(new Ghost(16 * 12 + 7, -20, 16 * 12 + 7, 20 + 64 * 2, "ghost0"));
                Add(new Ghost(16 * 33 + 6, -20, 16 * 33 + 6, 64 * 4 + 28, "ghost1"));
                // Two names for the two ghosts above.
                for (int i = 0; i < 2; i++)
                    Global.Ghosts.Add("ghost" + i);
            }
            else if (Global.NumberOfPlayers == 2)
            {
                // The two-player layout keeps player one's spawn and displays, and adds player two
                // on the far side.
                Global.player = new Player(16, 64 * 7 - 10);
                Add(Global.player);
                Add(new BubbleGame.ui.Score(16));
                Add(new BubbleGame.ui.Lives(-(4 * 26 + 2)));
                // Player two spawns at x 16*42 = 672. Its score display is at 16*36+4 = 580 and
                // its lives display at 590.
                Global.player2 = new Player2((float)16 * 42, 64 * 7 - 10);
                Add(Global.player2);
                Add(new BubbleGame.ui.Score2(16 * 36 + 4));
                Add(new BubbleGame.ui.Lives2(16 * 36 + 14));
                //whales
                Add(new Whale(16 * 25 + 5, -20, 16 * 25 + 5, 80, "whale0"));
                Add(new Whale(16 * 27 + 11, -20, 16 * 27 + 11, 64 * 1 + 39, "whale1"));
                Add(new Whale(16 * 29 + 4, -20, 16 * 29 + 4, 64 * 2 - 2, "whale2"));
                Add(new Whale(16 * 30 + 11, -20, 16 * 30 + 11, 64 * 2 + 25, "whale3"));
                Add(new Whale(16 * 32 + 2, -20, 16 * 32 + 2, 64 * 2 + 53, "whale4"));
                Add(new Whale(16 * 34, -20, 16 * 34, 64 * 3 + 48, "whale5"));
                Add(new Whale(16 * 33 + 15, -20, 16 * 33 + 15, 64 * 4 + 33, "whale6"));
                for (int i = 0; i < 7; i++)
                    Global.Whales.Add("whale" + i);
                //ghosts
                Add(new Ghost(16 * 12 + 7, -20, 16 * 12 + 7, 20 + 64 * 2, "ghost0"));
                Add(new Ghost(16 * 33 + 6, -20, 16 * 33 + 6, 64 * 4 + 28, "ghost1"));
                Add(new Ghost(16 * 16 + 7, -20, 16 * 16 + 7, 20 + 64 * 4 + 13, "ghost2"));
                Add(new Ghost(16 * 21 + 15, -20, 16 * 21 + 15, 20 + 64 * 4 + 39, "ghost3"));
                for (int i = 0; i < 4; i++)
                    Global.Ghosts.Add("ghost" + i);
            }
            else if (Global.NumberOfPlayers == 3)
            {
                // The three-player layout moves player two near the middle and gives the
                // right-hand slot to player three.
                Global.player = new Player(16, 64 * 7 - 10);
                Add(Global.player);
                Add(new BubbleGame.ui.Score(16));
                Add(new BubbleGame.ui.Lives(-(4 * 26 + 2)));
                // Player two spawns at x 16*12+8 = 200. Its score x is (int)(16*11.25) = 180 and
                // its lives x is (int)(16*7.875) = 126; both products are whole numbers, so the
                // casts drop nothing.
                Global.player2 = new Player2((float)16 * 12 + 8, 64 * 7 - 10);
                Add(Global.player2);
                Add(new BubbleGame.ui.Score2((int)((float)16 * 11.25)));
                Add(new BubbleGame.ui.Lives2((int)((float)16 * 7.875)));
                Global.player3 = new Player3((float)16 * 42, 64 * 7 - 10);
                Add(Global.player3);
                Add(new BubbleGame.ui.Score3(16 * 36 + 4));
                Add(new BubbleGame.ui.Lives3(16 * 36 + 14));
                //whales
                Add(new Whale(16 * 25 + 5, -20, 16 * 25 + 5, 80, "whale0"));
                Add(new Whale(16 * 27 + 11, -20, 16 * 27 + 11, 64 * 1 + 39, "whale1"));
                Add(new Whale(16 * 29 + 4, -20, 16 * 29 + 4, 64 * 2 - 2, "whale2"));
                Add(new Whale(16 * 30 + 11, -20, 16 * 30 + 11, 64 * 2 + 25, "whale3"));
                Add(new Whale(16 * 32 + 2, -20, 16 * 32 + 2, 64 * 2 + 53, "whale4"));
                Add(new Whale(16 * 34, -20, 16 * 34, 64 * 3 + 48, "whale5"));
                Add(new Whale(16 * 33 + 15, -20, 16 * 33 + 15, 64 * 4 + 33, "whale6"));
                Add(new Whale(16 * 12 + 3, -20, 16 * 12 + 3, 64 * 1 + 55, "whale7"));
                Add(new Whale(16 * 13 + 10, -20, 16 * 13 + 10, 64 * 1 + 16, "whale8"));
                Add(new Whale(16 * 16 + 9, -20, 16 * 16 + 9, 64 * 1 + 10, "whale9"));
                Add(new Whale(16 * 27 + 5, -20, 16 * 27 + 5, 64 * 2 + 56, "whale10"));
                // The bound of 11 matches whale0 to whale10 above.
                for (int i = 0; i < 11; i++)
                    Global.Whales.Add("whale" + i);
                //ghosts
                Add(new Ghost(16 * 12 + 7, -20, 16 * 12 + 7, 20 + 64 * 2, "ghost0"));
                Add(new Ghost(16 * 33 + 6, -20, 16 * 33 + 6, 64 * 4 + 28, "ghost1"));
                Add(new Ghost(16 * 16 + 7, -20, 16 * 16 + 7, 20 + 64 * 4 + 13, "ghost2"));
                Add(new Ghost(16 * 21 + 15, -20, 16 * 21 + 15, 20 + 64 * 4 + 39, "ghost3"));
                Add(new Ghost(16 * 20 + 10, -20, 16 * 20 + 10, 20 + 64 * 4 + 37, "ghost4"));
                Add(new Ghost(16 * 22 + 9, -20, 16 * 22 + 9, 20 + 64 * 4 + 40, "ghost5"));
                for (int i = 0; i < 6; i++)
                    Global.Ghosts.Add("ghost" + i);
            }
            else if (Global.NumberOfPlayers == 4)
            {
                // In the four-player layout players one and two match the three-player layout.
                // Player three moves to x 16*29+11 = 475 with displays at 416 and 350, and player
                // four takes the right side at 672.
                Global.player = new Player(16, 64 * 7 - 10);
                Add(Global.player);
                Add(new BubbleGame.ui.Score(16));
                Add(new BubbleGame.ui.Lives(-(4 * 26 + 2)));
                Global.player2 = new Player2((float)16 * 12 + 8, 64 * 7 - 10);
                Add(Global.player2);
                Add(new BubbleGame.ui.Score2((int)((float)16 * 11.25)));
                Add(new BubbleGame.ui.Lives2((int)((float)16 * 7.875)));
                Global.player3 = new Player3((float)16 * 29 + 11, 64 * 7 - 10);
                Add(Global.player3);
                Add(new BubbleGame.ui.Score3(16 * 26));
                Add(new BubbleGame.ui.Lives3(16 * 21 + 14));
                Global.player4 = new Player4((float)16 * 42, 64 * 7 - 10);
                Add(Global.player4);
                Add(new BubbleGame.ui.Score4(16 * 36 + 4));
                Add(new BubbleGame.ui.Lives4(16 * 36 + 14));
                //whales
                Add(new Whale(16 * 25 + 5, -20, 16 * 25 + 5, 80, "whale0"));
                Add(new Whale(16 * 27 + 11, -20, 16 * 27 + 11, 64 * 1 + 39, "whale1"));
                Add(new Whale(16 * 29 + 4, -20, 16 * 29 + 4, 64 * 2 - 2, "whale2"));
                Add(new Whale(16 * 30 + 11, -20, 16 * 30 + 11, 64 * 2 + 25, "whale3"));
                Add(new Whale(16 * 32 + 2, -20, 16 * 32 + 2, 64 * 2 + 53, "whale4"));
                Add(new Whale(16 * 34, -20, 16 * 34, 64 * 3 + 48, "whale5"));
                Add(new Whale(16 * 33 + 15, -20, 16 * 33 + 15, 64 * 4 + 33, "whale6"));
                Add(new Whale(16 * 12 + 3, -20, 16 * 12 + 3, 64 * 1 + 55, "whale7"));
                Add(new Whale(16 * 25 + 1, -20, 16 * 25 + 1, 64 * 5 + 4, "whale8"));
                Add(new Whale(16 * 14 + 15, -20, 16 * 14 + 15, 64 * 4 + 25, "whale9"));
                Add(new Whale(16 * 13 + 10, -20, 16 * 13 + 10, 64 * 1 + 16, "whale10"));
                Add(new Whale(16 * 16 + 9, -20, 16 * 16 + 9, 64 * 1 + 10, "whale11"));
                Add(new Whale(16 * 27 + 5, -20, 16 * 27 + 5, 64 * 2 + 56, "whale12"));
                // The bound of 13 matches whale0 to whale12 above.
                for (int i = 0; i < 13; i++)
                    Global.Whales.Add("whale" + i);
                //ghosts
                Add(new Ghost(16 * 12 + 7, -20, 16 * 12 + 7, 20 + 64 * 2, "ghost0"));
                Add(new Ghost(16 * 33 + 6, -20, 16 * 33 + 6, 64 * 4 + 28, "ghost1"));
                Add(new Ghost(16 * 16 + 7, -20, 16 * 16 + 7, 20 + 64 * 4 + 13, "ghost2"));
                Add(new Ghost(16 * 21 + 15, -20, 16 * 21 + 15, 20 + 64 * 4 + 39, "ghost3"));
                Add(new Ghost(16 * 20 + 10, -20, 16 * 20 + 10, 20 + 64 * 4 + 37, "ghost4"));
                Add(new Ghost(16 * 22 + 9, -20, 16 * 22 + 9, 20 + 64 * 4 + 40, "ghost5"));
                Add(new Ghost(16 * 14 + 1, -20, 16 * 14 + 1, 20 + 64 * 5 + 17, "ghost6"));
                Add(new Ghost(16 * 15 + 7, -20, 16 * 15 + 7, 20 + 64 * 2 + 13, "ghost7"));
                for (int i = 0; i < 8; i++)
                    Global.Ghosts.Add("ghost" + i);
            }
            // Music is created only when Global.music is null, so a track left by an earlier scene
            // is reused.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }
            // Volume and looping are set only when playback starts here. A track that is already
            // playing keeps whatever settings it had.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }
            //camera and init ui
            Add(Global.cam);

            //display level number
            string levelNumber = "14";
            int nX = 0;
            for (int i = 0; i < levelNumber.Length; i++)
            {
                Add(new Numbers(16 * 21 + 15 + nX, 14, levelNumber[i] + "", Color.White));
                nX += 7;
            }
            // Global flags for this level. Only ghosts and whales are left not eliminated, which
            // matches the only two enemy kinds spawned above.
            Global.DoesLevelHasHoles = true;
            Global.IsAirAtTopGoingUp = true;
            Global.areChompersEliminated = true;
            Global.areGhostsEliminated = false;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = false;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;
            // Added after every other entity in the constructor.
            Add(new BubbleGame.entities.PausePerson());
        }

        /// <summary>
        /// Runs base.Begin first, then adjusts the camera using a 720 by 480 size and the player
        /// position held in Global.PlayerX and Global.PlayerY.
        /// </summary>
        public override void Begin()
        {
            base.Begin();

            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// base.Update runs every frame whether paused or not. The level work below runs only while
        /// group 0 is not paused.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!IsGroupPaused(0))
            {
                // The UI is added on the first unpaused frame rather than in the constructor,
                // passing Global.GAME.Scene. The flag is cleared before the call, so a repeat
                // can't follow on the next frame.
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                // Shared per-frame level logic runs on every unpaused frame, after the one-time UI
                // step.
                Shared.LevelUpdate(Global.GAME.Scene);
            }
        }

        /// <summary>
        /// Only defers to Scene.Render, which draws the graphics added in the constructor.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
