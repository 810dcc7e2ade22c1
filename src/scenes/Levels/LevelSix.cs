/*
 * Builds a playable scene from Tiled maps. The first map supplies four drawn tile layers, and its
 * "Layer 1" also fills the solid collision grid. A second map fills four direction grids, whose
 * arrow graphics are removed after loading. Six further maps are only drawn, each placed 480
 * pixels further down than the one before. The constructor then adds players, score and lives
 * displays, and named enemies in amounts set by Global.NumberOfPlayers, and writes the Global
 * flags, music and enemy name lists that other code reads. Begin aligns the camera to the stored
 * player position; Update, while group 0 is unpaused, adds the global UI once, runs the shared
 * level update and drops water bubbles on alternating sides on a countdown.
 */
using System;
using Otter;
using TiledSharp;
using BubbleGame.Utility;

namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// Every map, collider and entity is created in the constructor, so constructing the scene
    /// reads all eight TMX files at once; Begin and Update only align the camera, run shared logic
    /// and drive timed bubble spawning.
    /// </summary>
    class LevelSix:Scene
    {
        /// <summary>
        /// Pixel size used for every Tilemap and GridCollider here: 2160 by 1440 is 270 by 180
        /// cells with 8-pixel tiles, or 135 by 90 with 16-pixel tiles. One third of each, 720 and
        /// 480, is passed to the camera in Begin.
        /// </summary>
        public const int _width = 2160;
        /// <summary>
        /// Also divided by 3 to place the extra maps: 1440 / 3 = 480, so the k-th extra map is
        /// drawn at Y = k * 480, from 480 for map 2 up to 2880 for map 7.
        /// </summary>
        public const int _height = 1440;
        /// <summary>
        /// One-shot flag: true from construction until the first unpaused Update, which clears it
        /// and adds the global level UI, so that UI is added once per scene instance.
        /// </summary>
        private bool _addGlobalUI;
        /// <summary>
        /// First ground map; its four layers are drawn at Y = 0, and its layer named "Layer 1" is
        /// the only source of solid cells for grid.
        /// </summary>
        public TmxMap tmxMap;
        /// <summary>
        /// Solid-cell grid of 8-by-8 cells tagged 9. A cell is set true only where "Layer 1" of
        /// tmxMap has a nonzero gid, so the drawn tiles and the solid cells share coordinates.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// Four drawing layers for the first map, each filled from the TMX layer of the matching
        /// name; layerFour also takes any layer whose name is not "Layer 1", "Layer 2" or "Layer
        /// 3".
        /// </summary>
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;
        /// <summary>
        /// Direction map read from its own TMX file. Layers named "right", "left", "up" and "down"
        /// fill the four 16-by-16 grids below, and a layer with any other name is skipped.
        /// </summary>
        public TmxMap tmxAirMap;
        /// <summary>
        /// Direction grids tagged 21 (right), 22 (left), 23 (up) and 24 (down). A cell is true
        /// wherever the matching air layer has a nonzero gid.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps with 16-pixel tiles. They are filled while attached to the direction
        /// entities and then cleared from them, so those entities keep only their colliders.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;
        /// <summary>
        /// Maps 2 to 7 and their layers are only drawn; none of them writes to grid or to any other
        /// collider.
        /// </summary>
        public TmxMap tmxMap2;
        public Tilemap layerOne2;
        public Tilemap layerTwo2;
        public Tilemap layerThree2;
        public Tilemap layerFour2;
        public TmxMap tmxMap3;
        public Tilemap layerOne3;
        public Tilemap layerTwo3;
        public Tilemap layerThree3;
        public Tilemap layerFour3;
        public TmxMap tmxMap4;
        public Tilemap layerOne4;
        public Tilemap layerTwo4;
        public Tilemap layerThree4;
        public Tilemap layerFour4;
        public TmxMap tmxMap5;
        public Tilemap layerOne5;
        public Tilemap layerTwo5;
        public Tilemap layerThree5;
        public Tilemap layerFour5;
        public TmxMap tmxMap6;
        public Tilemap layerOne6;
        public Tilemap layerTwo6;
        public Tilemap layerThree6;
        public Tilemap layerFour6;
        public TmxMap tmxMap7;
        public Tilemap layerOne7;
        public Tilemap layerTwo7;
        public Tilemap layerThree7;
        public Tilemap layerFour7;
        /// <summary>
        /// Number of unpaused Update calls between water bubble spawns once the first bubble has
        /// appeared.
        /// </summary>
        const int WATERTIMERMAX = 500;
        /// <summary>
        /// Countdown in unpaused Update calls. It starts at 100, so the first bubble appears on the
        /// 100th unpaused update and each later one 500 updates after the last.
        /// </summary>
        private int WaterBubbleTimer;
        /// <summary>
        /// Chooses the column of the next water bubble. It starts true, so the first spawn is at X
        /// = _width / 4 + 7 = 547, and the sides then alternate.
        /// </summary>
        private Boolean _isSpawnRight;

        /// <summary>
        /// Each TMX map here must hold at least four layers, because Layers[0] through Layers[3]
        /// are indexed directly to set the default layer names, and fewer would throw.
        /// </summary>
        public LevelSix() : base()
        {
            _addGlobalUI = true;
            _isSpawnRight = true;
            // The first countdown is shorter than WATERTIMERMAX, so the first bubble comes after
            // 100 unpaused updates instead of 500.
            WaterBubbleTimer = 100;

            // load the map
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSix.tmx");
            // instantiate the tilemap
            //              image to set                    width, height, tileWidth, tileHeight
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            // Each drawing layer is a separate Tilemap over the same tile sheet, sized to the
            // whole scene in 8-pixel tiles.
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // The air map uses a different sheet and 16-pixel tiles, so air cell (x, y) covers
            // pixels 16x to 16x+15, twice the span of a ground cell.
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSixAir.tmx");
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            // Maps 2 to 7 reuse the same sheet and 8-pixel tiles. They differ only in the file
            // read and in the Y offset applied when they are added.
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx");
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx");
            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx");
            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx");
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap6 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap7 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwelve.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);



            //loop through layers and add them to our tilemap using the SetTile method
            grid = new GridCollider(_width, _height, 8, 8, new[] { 9 });
            // The entity carries only the collider, with no graphic, at (0, 0). Grid cell (x, y)
            // therefore covers pixels 8x to 8x+7 on each axis, matching the drawn tiles.
            var collider = new Entity(0, 0, null, grid);
            Add(collider);

            //Layer 1
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            //Layer 2
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            //Layer 3
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            //Layer 4
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            // Each TMX layer, taken in file order, gets a named sublayer on the Tilemap chosen by
            // its name, and its tiles are then copied there cell by cell. The default layer names
            // set just above pair layerOne with Layers[3] and layerFour with Layers[0].
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];

                // Layer choice goes by exact name, not by position, so renaming a layer in the map
                // file changes which Tilemap receives it.
                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    // The depth passed is Count - i; with four layers, the first layer in the file
                    // gets 4 and the last gets 1.
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else
                {
                    // Any layer not named "Layer 1" to "Layer 3" falls here, so a map with more
                    // than four layers puts each extra one into layerFour as its own named
                    // sublayer.
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }

                // Cells are visited column by column, and curPos converts each (x, y) into the
                // row-major position of the TMX tile list.
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        // Row-major index: in a map 10 cells wide, cell (x = 3, y = 2) is at 2 *
                        // 10 + 3 = 23.
                        int curPos = (y * tmxMap.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            // Gid 0 marks an empty TMX cell, so nothing is drawn there.
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                // TMX gids count from the tileset's first gid, which is 1 for a
                                // single tileset, so subtracting 1 gives the zero-based tile
                                // index: gid 5 draws tile 4 of the sheet.
                                layerOne.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                // Only this layer of the first map marks solid cells; tiles on the
                                // other three layers are drawn but have no collision.
                                grid.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            // Unlike the other branches, this one calls SetTile for every cell of
                            // the layer, without a gid test.
                            layerFour.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //AIR grabs!!
            right = new GridCollider(_width, _height, 16, 16, new[] { 21 });
            // Each direction grid has its own tag, so other code can tell from the tag alone which
            // direction a touched cell belongs to.
            left = new GridCollider(_width, _height, 16, 16, new[] { 22 });
            up = new GridCollider(_width, _height, 16, 16, new[] { 23 });
            down = new GridCollider(_width, _height, 16, 16, new[] { 24 });

            // The arrow tilemap is given to the entity as its graphic while the grids are filled,
            // and is removed from it after the loop.
            var colliderRight = new Entity(0, 0, layerAirRight, right);
            var colliderLeft = new Entity(0, 0, layerAirLeft, left);
            var colliderUp = new Entity(0, 0, layerAirUp, up);
            var colliderDown = new Entity(0, 0, layerAirDown, down);
            Add(colliderRight);
            Add(colliderLeft);
            Add(colliderUp);
            Add(colliderDown);

            //right layer
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            //left layer
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            //up layer
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            //down layer
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;

            // Same layer walk as the ground map, but each of the four named layers feeds both a
            // tilemap and its own collider, and a layer with another name is neither registered
            // nor copied.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxAirMap.Layers[i];

                if (layer.Name == "right")
                {
                    //add layer and index it, use the tile layer draw order
                    layerAirRight.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                }
                else if (layer.Name == "left")
                {
                    layerAirLeft.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                }
                else if (layer.Name == "down")
                {
                    layerAirDown.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                }
                else if (layer.Name == "up")
                {
                    layerAirUp.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                }

                for (int x = 0; x < tmxAirMap.Width; x++)
                {
                    for (int y = 0; y < tmxAirMap.Height; y++)
                    {
                        // Row-major index into the air map's tile list, using the air map's own
                        // width.
                        int curPos = (y * tmxAirMap.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "right")
                        {
                            // The arrow tile and the collider cell depend on the same nonzero-gid
                            // test, so the arrows and the active cells match one to one.
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerAirRight.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                // Sets the cell in the grid tagged 21; left, down and up below
                                // follow the same pattern with their own grids.
                                right.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerAirLeft.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                left.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "down")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerAirDown.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                down.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "up")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerAirUp.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                up.SetTile(x, y, true);
                            }
                        }
                    }
                }
            }
            //clear graphics
            colliderRight.ClearGraphics();
            // Removes the arrow tilemaps from the four entities, so they are not drawn through
            // them; the colliders set above stay in place.
            colliderLeft.ClearGraphics();
            colliderUp.ClearGraphics();
            colliderDown.ClearGraphics();

            // The first map's layers are added to the scene at Y = 0, in the order four, three,
            // two, one.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            //Level 7 Map
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            //Layer 2
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            //Layer 3
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            //Layer 4
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
            // Same layer walk as the first map, but it writes no collision data.
            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap2.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                }
                else
                {
                    layerFour2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                }

                for (int x = 0; x < tmxMap2.Width; x++)
                {
                    for (int y = 0; y < tmxMap2.Height; y++)
                    {
                        int curPos = (y * tmxMap2.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerOne2.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo2.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree2.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour2.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //adding extra maps
            Tilemap g1 = AddGraphic(layerFour2);
            // 1440 / 3 = 480, so map 2 is drawn 480 pixels below the first. The tilemap returned
            // by AddGraphic is the one passed in, so setting Y on it moves that layer.
            g1.Y = _height / 3;
            Tilemap g2 = AddGraphic(layerThree2);
            g2.Y = _height / 3;
            Tilemap g3 = AddGraphic(layerTwo2);
            g3.Y = _height / 3;
            Tilemap g4 = AddGraphic(layerOne2);
            g4.Y = _height / 3;

            //Level 8 Map
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            //Layer 2
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            //Layer 3
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            //Layer 4
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;
            // Layer walk for map 3, read from its own TMX file; again drawing only.
            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap3.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                }
                else
                {
                    layerFour3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                }

                for (int x = 0; x < tmxMap3.Width; x++)
                {
                    for (int y = 0; y < tmxMap3.Height; y++)
                    {
                        int curPos = (y * tmxMap3.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerOne3.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo3.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree3.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour3.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //adding extra maps
            Tilemap g5 = AddGraphic(layerFour3);
            // 2 * 1440 / 3 = 960. Multiplication comes before division, so the integer result is
            // exact.
            g5.Y = 2 * _height / 3;
            Tilemap g6 = AddGraphic(layerThree3);
            g6.Y = 2 * _height / 3;
            Tilemap g7 = AddGraphic(layerTwo3);
            g7.Y = 2 * _height / 3;
            Tilemap g8 = AddGraphic(layerOne3);
            g8.Y = 2 * _height / 3;

            //Level 9 Map
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            //Layer 2
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            //Layer 3
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            //Layer 4
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;
            // Layer walk for map 4, drawing only.
            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap4.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                }
                else
                {
                    layerFour4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                }

                for (int x = 0; x < tmxMap4.Width; x++)
                {
                    for (int y = 0; y < tmxMap4.Height; y++)
                    {
                        int curPos = (y * tmxMap4.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerOne4.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo4.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree4.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour4.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //adding extra maps
            Tilemap g9 = AddGraphic(layerFour4);
            // 3 * 1440 / 3 = 1440, so map 4 starts at the bottom edge of the scene size set by
            // _height.
            g9.Y = 3 * _height / 3;
            Tilemap g10 = AddGraphic(layerThree4);
            g10.Y = 3 * _height / 3;
            Tilemap g11 = AddGraphic(layerTwo4);
            g11.Y = 3 * _height / 3;
            Tilemap g12 = AddGraphic(layerOne4);
            g12.Y = 3 * _height / 3;

            //Level 10 Map
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            //Layer 2
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            //Layer 3
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            //Layer 4
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;
            // Layer walk for map 5, drawing only.
            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap5.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                }
                else
                {
                    layerFour5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                }

                for (int x = 0; x < tmxMap5.Width; x++)
                {
                    for (int y = 0; y < tmxMap5.Height; y++)
                    {
                        int curPos = (y * tmxMap5.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerOne5.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo5.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree5.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour5.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //adding extra maps
            Tilemap g13 = AddGraphic(layerFour5);
            // 4 * 1440 / 3 = 1920.
            g13.Y = 4 * _height / 3;
            Tilemap g14 = AddGraphic(layerThree5);
            g14.Y = 4 * _height / 3;
            Tilemap g15 = AddGraphic(layerTwo5);
            g15.Y = 4 * _height / 3;
            Tilemap g16 = AddGraphic(layerOne5);
            g16.Y = 4 * _height / 3;

            //Level 11 Map
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            //Layer 2
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            //Layer 3
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            //Layer 4
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;
            // Layer walk for map 6, drawing only.
            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap6.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                }
                else
                {
                    layerFour6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                }

                for (int x = 0; x < tmxMap6.Width; x++)
                {
                    for (int y = 0; y < tmxMap6.Height; y++)
                    {
                        int curPos = (y * tmxMap6.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerOne6.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo6.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree6.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour6.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //adding extra maps
            Tilemap g17 = AddGraphic(layerFour6);
            // 5 * 1440 / 3 = 2400.
            g17.Y = 5 * _height / 3;
            Tilemap g18 = AddGraphic(layerThree6);
            g18.Y = 5 * _height / 3;
            Tilemap g19 = AddGraphic(layerTwo6);
            g19.Y = 5 * _height / 3;
            Tilemap g20 = AddGraphic(layerOne6);
            g20.Y = 5 * _height / 3;

            //Level 12 Map
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            //Layer 2
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            //Layer 3
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            //Layer 4
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;
            // Layer walk for map 7, drawing only.
            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap7.Layers[i];

                if (layer.Name == "Layer 1")
                {
                    //add layer and index it, use the tile layer draw order
                    layerOne7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                }
                else
                {
                    layerFour7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                }

                for (int x = 0; x < tmxMap7.Width; x++)
                {
                    for (int y = 0; y < tmxMap7.Height; y++)
                    {
                        int curPos = (y * tmxMap7.Width) + x;


                        //ONLY CHANGE THE NAME TO THE LAYER IN QUESTION
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerOne7.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerTwo7.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[curPos].Gid != 0)
                            {
                                layerThree7.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour7.SetTile(x, y, layer.Tiles[curPos].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            //adding extra maps
            Tilemap g21 = AddGraphic(layerFour7);
            // 6 * 1440 / 3 = 2880, the lowest of the stacked maps.
            g21.Y = 6 * _height / 3;
            Tilemap g22 = AddGraphic(layerThree7);
            g22.Y = 6 * _height / 3;
            Tilemap g23 = AddGraphic(layerTwo7);
            g23.Y = 6 * _height / 3;
            Tilemap g24 = AddGraphic(layerOne7);
            g24.Y = 6 * _height / 3;

            //Adding Needed Entities to scene
            //start camera and have it follow the bubble player
            Global.cam = new Camera(100, 2);

            // Each player count has its own block; a NumberOfPlayers outside 1 to 4 matches none,
            // so no player, score, lives display or enemy is added.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every block and is stored in Global.player for
                // other code to reach.
                Global.player = new entities.Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));

                //enemies
                Add(new entities.Enemies.Chomper(500, -20, 500, 50, "chomper0"));
                // Each enemy is given a name string, and the loops below push the same names into
                // Global.Chompers and Global.Ghosts, so the constructors and the loop counts must
                // change together.
                Add(new entities.Enemies.Chomper(600, -20, 600, 150, "chomper1"));
                Add(new entities.Enemies.Ghost(400, -20, 400, 100, "ghost0"));
                Add(new entities.Enemies.Ghost(500, -20, 500, 150, "ghost1"));

                // Adds "chomper0" and "chomper1", matching the two Chompers above. These lists are
                // only added to here, never cleared.
                for (int i = 0; i < 2; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 2; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }

            // Two players double the enemies to four Chompers and four Ghosts.
            if (Global.NumberOfPlayers == 2)
            {
                Global.player = new entities.Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                // Player two starts at X = 672, with its score and lives displays placed further
                // right.
                Global.player2 = new entities.Player2(672, 438);
                Add(Global.player2);
                Add(new ui.Score2(580));
                Add(new ui.Lives2(590));

                //enemies
                Add(new entities.Enemies.Chomper(500, -20, 500, 50, "chomper0"));
                Add(new entities.Enemies.Chomper(600, -20, 600, 150, "chomper1"));
                Add(new entities.Enemies.Chomper(150, -20, 150, 50, "chomper2"));
                Add(new entities.Enemies.Chomper(200, -20, 200, 200, "chomper3"));
                Add(new entities.Enemies.Ghost(400, -20, 400, 100, "ghost0"));
                Add(new entities.Enemies.Ghost(500, -20, 500, 150, "ghost1"));
                Add(new entities.Enemies.Ghost(200, -20, 200, 100, "ghost2"));
                Add(new entities.Enemies.Ghost(150, -20, 150, 150, "ghost3"));

                // 2 * NumberOfPlayers is 4 inside this block, giving "chomper0" to "chomper3" to
                // match the four Chompers above.
                for (int i = 0; i < 2*Global.NumberOfPlayers; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 2 * Global.NumberOfPlayers; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }


            // Three players get five of each enemy; player two moves to X = 200 and player three
            // takes X = 672.
            if (Global.NumberOfPlayers == 3)
            {
                Global.player = new entities.Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                Global.player2 = new entities.Player2(200, 438);
                Add(Global.player2);
                Add(new ui.Score2(180));
                Add(new ui.Lives2(126));
                Global.player3 = new entities.Player3(672, 438);
                Add(Global.player3);
                Add(new ui.Score3(580));
                Add(new ui.Lives3(590));

                //enemies
                Add(new entities.Enemies.Chomper(500, -20, 500, 50, "chomper0"));
                Add(new entities.Enemies.Chomper(600, -20, 600, 150, "chomper1"));
                Add(new entities.Enemies.Chomper(150, -20, 150, 50, "chomper2"));
                Add(new entities.Enemies.Chomper(200, -20, 200, 200, "chomper3"));
                Add(new entities.Enemies.Chomper(300, -20, 300, 300, "chomper4"));
                Add(new entities.Enemies.Ghost(400, -20, 400, 100, "ghost0"));
                Add(new entities.Enemies.Ghost(500, -20, 500, 150, "ghost1"));
                Add(new entities.Enemies.Ghost(200, -20, 200, 100, "ghost2"));
                Add(new entities.Enemies.Ghost(150, -20, 150, 150, "ghost3"));
                Add(new entities.Enemies.Ghost(350, -20, 350, 250, "ghost4"));

                // The fixed count of 5 gives "chomper0" to "chomper4", matching the constructors
                // above.
                for (int i = 0; i < 5; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 5; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }

            // Four players get seven of each enemy, with players at X = 16, 200, 475 and 672.
            if (Global.NumberOfPlayers == 4)
            {
                Global.player = new entities.Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                Global.player2 = new entities.Player2(200, 438);
                Add(Global.player2);
                Add(new ui.Score2(180));
                Add(new ui.Lives2(126));
                Global.player3 = new entities.Player3(475, 438);
                Add(Global.player3);
                Add(new ui.Score3(416));
                Add(new ui.Lives3(350));
                Global.player4 = new entities.Player4(672, 438);
                Add(Global.player4);
                Add(new ui.Score4(580));
                Add(new ui.Lives4(590));

                //enemies
                Add(new entities.Enemies.Chomper(500, -20, 500, 50, "chomper0"));
                Add(new entities.Enemies.Chomper(600, -20, 600, 150, "chomper1"));
                Add(new entities.Enemies.Chomper(150, -20, 150, 50, "chomper2"));
                Add(new entities.Enemies.Chomper(200, -20, 200, 200, "chomper3"));
                Add(new entities.Enemies.Chomper(300, -20, 300, 300, "chomper4"));
                Add(new entities.Enemies.Chomper(150, -20, 150, 350, "chomper5"));
                Add(new entities.Enemies.Chomper(200, -20, 200, 250, "chomper6"));
                Add(new entities.Enemies.Ghost(400, -20, 400, 100, "ghost0"));
                Add(new entities.Enemies.Ghost(500, -20, 500, 150, "ghost1"));
                Add(new entities.Enemies.Ghost(200, -20, 200, 100, "ghost2"));
                Add(new entities.Enemies.Ghost(150, -20, 150, 150, "ghost3"));
                Add(new entities.Enemies.Ghost(350, -20, 350, 250, "ghost4"));
                Add(new entities.Enemies.Ghost(450, -20, 450, 350, "ghost5"));
                Add(new entities.Enemies.Ghost(550, -20, 550, 350, "ghost6"));


                // The count of 7 gives names 0 to 6, matching the seven Chompers and seven Ghosts
                // above.
                for (int i = 0; i < 7; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 7; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }

            // Global.music is shared across scenes. It is created only if none exists and started
            // only if not already playing, so entering this level leaves a running track alone.
            if (Global.music == null) Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg");
            if (Global.music.IsPlaying == false)
            {
                Global.music.Play();
                // Volume and looping are set only when playback is started here, not on a track
                // that was already running.
                Global.music.Volume = .3f;
                Global.music.Loop = true;
            }

            // The camera created earlier is added to the scene only at this point, after the
            // players and enemies.
            Add(Global.cam);

            //ADD OUR LEVEL NUMBER ON TOP
            string level = "06";
            // Draws the level label one character at a time, 7 pixels apart: "06" puts a "0" at X
            // = 351 and a "6" at X = 358, both at Y = 14 in white.
            int xDistRight = 0;
            for (int i = 0; i < level.Length; ++i)
            {
                Add(new ui.Numbers(351 + xDistRight, 14, level[i].ToString(), Color.White, 1, 1));
                xDistRight += 7;
            }

            //add conditionals
            Global.DoesLevelHasHoles = true;
            //air going up is on?
            Global.IsAirAtTopGoingUp = false;

            //level enemies
            Global.areChompersEliminated = false;
            // Only Chompers and Ghosts are marked as not eliminated, matching the only two enemy
            // types added above.
            Global.areGhostsEliminated = false;
            Global.areSpringysEliminated = true;

            // Every other enemy type is marked eliminated from the start, since none of them is
            // placed in this level.
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // Added last, after the players, enemies, camera and UI.
            Add(new entities.PausePerson());
        }

        /// <summary>
        /// Runs when the scene starts: base.Begin first, then the camera is aligned to the player.
        /// </summary>
        public override void Begin()
        {
            base.Begin();


            // Passes one third of the scene size, 720 by 480, with the player position kept in
            // Global.PlayerX and Global.PlayerY.
            Global.cam.adjustToPlayer(_width / 3, _height / 3, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// base.Update runs on every call; everything else here runs only while pause group 0 is
        /// not paused.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (IsGroupPaused(0) == false)
            {
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    // The UI and the shared level update act on Global.GAME.Scene, the game's
                    // current scene, rather than on this instance directly.
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                // Runs on every unpaused update, before the water bubble countdown.
                Shared.LevelUpdate(Global.GAME.Scene);

                // Decrements only while above zero, so the timer never drops below 0.
                if (WaterBubbleTimer > 0)
                {
                    WaterBubbleTimer--;
                }

                // When the timer reaches 0, it is reset to WATERTIMERMAX and a bubble spawns in
                // the same update. Starting from 100, spawns land on unpaused updates 100, 600,
                // 1100 and so on.
                if (WaterBubbleTimer <= 0)
                {
                    WaterBubbleTimer = WATERTIMERMAX;

                    //spawns water bubble
                    if (_isSpawnRight)
                    {
                        _isSpawnRight = false;
                        // _width / 4 + 7 = 540 + 7 = 547. Bubbles start at Y = -20, above the top
                        // of the scene.
                        Add(new entities.bubbles.WaterBubble(_width / 4 + 7, -20, "default"));
                    }
                    else
                    {
                        _isSpawnRight = true;
                        // The other spawn column is X = 167, also at Y = -20. The flip on each
                        // spawn makes the two columns take turns.
                        Add(new entities.bubbles.WaterBubble(167, -20, "default"));
                    }
                }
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
