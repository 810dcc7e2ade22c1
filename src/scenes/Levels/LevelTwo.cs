/*
 * Builds round 02 as an Otter scene from Tiled maps read with TiledSharp. The constructor loads
 * the main map into four 8-pixel tilemaps and one solid GridCollider. It loads an air map into
 * four 16-pixel direction colliders and then removes their arrow graphics. Six more maps are
 * stacked below, 480 pixels apart, as graphics only. Players, score and lives UI and chompers are
 * then created by player count, the chomper names go into Global.Chompers, the shared music starts
 * and Global flags are set for the shared level code; Begin then positions the camera, and Update
 * adds the global UI once before running Shared.LevelUpdate on every frame in which group 0 is not
 * paused.
 */
using Otter;
using BubbleGame.entities;

using TiledSharp;
using BubbleGame.Utility;
using BubbleGame.entities.Enemies;

namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// All setup happens in the constructor, which fills shared Global state as well as this scene.
    /// Begin and Update depend on Global.cam and the _addGlobalUI flag that the constructor sets.
    /// </summary>
    class LevelTwo : Scene
    {
        #region Fields
        /// <summary>
        /// Pixel width passed to every Tilemap and GridCollider here. With 8-pixel tiles that is
        /// 270 columns; with 16-pixel air cells it is 135 columns.
        /// </summary>
        public const int _width = 2160;
        /// <summary>
        /// Pixel height for the same objects: 180 rows at 8 pixels and 90 rows at 16. The screens
        /// below are spaced 480 pixels apart, so each tilemap is taller than the gap between
        /// screens.
        /// </summary>
        public const int _height = 1440;
        /// <summary>
        /// One-shot flag. It is set in the constructor and cleared the first time Update runs while
        /// group 0 is not paused, so Global.AddAllLevelUI is called once per LevelTwo instance.
        /// </summary>
        private bool _addGlobalUI;

        /// <summary>
        /// The top screen's map. All four of its layers are drawn, and its "Layer 1" also fills the
        /// solid grid.
        /// </summary>
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collision grid with 8-pixel cells. It is set only from the non-empty tiles of
        /// tmxMap's "Layer 1".
        /// </summary>
        public GridCollider grid;
        public Tilemap layerOne, layerTwo, layerThree, layerFour;

        /// <summary>
        /// Air map. Each of its layers named right, left, up and down feeds one of the direction
        /// grids below.
        /// </summary>
        public TmxMap tmxAirMap;
        /// <summary>
        /// One 16-pixel grid per air direction, each tagged with its own Global.Type. A cell is set
        /// wherever the matching air layer has a tile.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps for the air layers. They start as the air entities' graphics and are
        /// cleared from those entities once filled.
        /// </summary>
        public Tilemap layerAirRight, layerAirLeft, layerAirUp, layerAirDown;

        /// <summary>
        /// Maps and tilemaps for six more screens, loaded from the LevelThree through LevelEight
        /// files. They only supply graphics; no collider is built from them.
        /// </summary>
        public TmxMap tmxMap2;
        public Tilemap layerOne2, layerTwo2, layerThree2, layerFour2;
        public TmxMap tmxMap3;
        public Tilemap layerOne3, layerTwo3, layerThree3, layerFour3;
        public TmxMap tmxMap4;
        public Tilemap layerOne4, layerTwo4, layerThree4, layerFour4;
        public TmxMap tmxMap5;
        public Tilemap layerOne5, layerTwo5, layerThree5, layerFour5;
        public TmxMap tmxMap6;
        public Tilemap layerOne6, layerTwo6, layerThree6, layerFour6;
        public TmxMap tmxMap7;
        public Tilemap layerOne7, layerTwo7, layerThree7, layerFour7;
        #endregion

        /// <summary>
        /// Loads everything in one pass, in this order: tile files, main layers and solid grid, air
        /// colliders, the extra screens, then players, chompers, music, camera, round number and
        /// Global flags. Each map must have at least four layers, because Layers[0] to Layers[3]
        /// are read directly for default names.
        /// </summary>
        public LevelTwo() : base()
        {
            _addGlobalUI = true;

            // The main screen uses one NES tile sheet shared by four tilemaps, one per TMX layer,
            // so each layer can be given its own depth.
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwo.tmx");
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            // The air map uses 16-pixel cells and the arrows sheet, matching the 16-pixel air
            // colliders built further down.
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwoAir.tmx");
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            // Screens two to seven reuse the NES sheet and the same sizes; only the TMX file
            // differs.
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelThree.tmx");
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFour.tmx");
            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFive.tmx");
            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSix.tmx");
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap6 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap7 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            #region GridColliders and Entities
            // The solid grid covers the full 2160x1440 area as 270x180 cells of 8 pixels. The
            // entity has no graphic and is there only to place this collider in the scene at the
            // origin.
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);
            var roomOne = new Entity(0, 0, null, grid);
            Add(roomOne);

            // Default names come from fixed indices in reverse: map layer 3 becomes layerOne's
            // default and layer 0 becomes layerFour's.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            // For each TMX layer, register it on one tilemap by name, then copy its tiles. Depth
            // is Count minus the index: with four layers, index 0 gets depth 4 and index 3 gets
            // depth 1.
            for (int layerNumber1 = 0; layerNumber1 < tmxMap.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap.Layers[layerNumber1];
                // The layer name picks the target tilemap. Any name other than the first three
                // falls through to layerFour, both here and in the tile copy below.
                if(layer.Name == "Layer 1")
                {
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - layerNumber1);
                }

                // Columns are the outer loop, but the index below is row-major, so the visit order
                // does not change which tile lands where.
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        // Row-major index into the layer's tile list. For a map 90 tiles wide, x=5
                        // and y=2 give 2*90+5 = 185.
                        int gid = y * tmxMap.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            // A Gid of 0 marks an empty TMX cell and is skipped. Otherwise Gid-1
                            // is the zero-based frame in the sheet, which lines up when the
                            // tileset's first gid is 1.
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);

                            // Only this layer marks solid cells. Blocks placed in layers 2 to 4
                            // are drawn but have no collision.
                            if (layer.Tiles[gid].Gid != 0)
                                grid.SetTile(x, y, true);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }

            // One collider per direction, each tagged with its Global.Type so that overlaps can be
            // tested by type. The 16-pixel cells give a 135x90 grid.
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);

            // Each air entity starts at the origin with its arrow tilemap as its graphic and its
            // grid as its collider.
            var airRight = new Entity(0, 0, layerAirRight, right);
            var airLeft = new Entity(0, 0, layerAirLeft, left);
            var airUp = new Entity(0, 0, layerAirUp, up);
            var airDown = new Entity(0, 0, layerAirDown, down);
            Add(airRight);
            Add(airLeft);
            Add(airUp);
            Add(airDown);

            // Uses the same reversed default-name scheme as the main map, so the air map also
            // needs at least four layers.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
            // Unlike the main loop, this one has no catch-all branch. A layer with any other name
            // is neither registered nor copied, although its cells are still looped over.
            for (int layerNumber = 0; layerNumber < tmxAirMap.Layers.Count; layerNumber++)
            {
                var layer = tmxAirMap.Layers[layerNumber];
                if(layer.Name == "right")
                {
                    layerAirRight.AddLayer(layer.Name, tmxAirMap.Layers.Count - layerNumber);
                }
                else if (layer.Name == "left")
                {
                    layerAirLeft.AddLayer(layer.Name, tmxAirMap.Layers.Count - layerNumber);
                }
                else if (layer.Name == "down")
                {
                    layerAirDown.AddLayer(layer.Name, tmxAirMap.Layers.Count - layerNumber);
                }
                else if (layer.Name == "up")
                {
                    layerAirUp.AddLayer(layer.Name, tmxAirMap.Layers.Count - layerNumber);
                }
                for(int x = 0; x < tmxAirMap.Width; x++)
                {
                    for(int y = 0; y < tmxAirMap.Height; y++)
                    {
                        // Same row-major index as the main map, computed from the air map's width.
                        int gid = y * tmxAirMap.Width + x;
                        if (layer.Name == "right")
                        {
                            // A non-empty cell both draws an arrow and marks that direction's
                            // collider, so the graphic and the collision stay in step.
                            if (layer.Tiles[gid].Gid != 0)
                                layerAirRight.SetTile(x, y, layer.Tiles[gid].Gid -1, layer.Name);

                            if (layer.Tiles[gid].Gid != 0)
                                right.SetTile(x, y, true);
                        }
                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerAirLeft.SetTile(x, y, layer.Tiles[gid].Gid -1, layer.Name);

                            if (layer.Tiles[gid].Gid != 0)
                                left.SetTile(x, y, true);
                        }
                        else if (layer.Name == "down")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerAirDown.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);

                            if (layer.Tiles[gid].Gid != 0)
                                down.SetTile(x, y, true);
                        }
                        else if (layer.Name == "up")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerAirUp.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);

                            if (layer.Tiles[gid].Gid != 0)
                                up.SetTile(x, y, true);
                        }
                    }
                }
            }
            // Clearing the graphics after the tilemaps are filled leaves the air entities with
            // colliders only. The arrows are not drawn, but the air cells still register.
            airRight.ClearGraphics();
            airLeft.ClearGraphics();
            airUp.ClearGraphics();
            airDown.ClearGraphics();

            // add the top block graphics
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            // The top screen's four tilemaps are added at Y 0 in the order four, three, two, one;
            // every later screen repeats that order.
            AddGraphic(layerOne);
            #endregion

            #region Second Screen
            // Second screen: loaded like the first but with no solid grid, and its graphics are
            // placed 480 pixels lower.
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
            // Same registration and depth rule as the main map: depth is Count minus the index,
            // and unrecognised names go to layerFour2.
            for (int layerNumber1 = 0; layerNumber1 < tmxMap2.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap2.Layers[layerNumber1];
                if (layer.Name == "Layer 1")
                {
                    layerOne2.AddLayer(layer.Name, tmxMap2.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo2.AddLayer(layer.Name, tmxMap2.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree2.AddLayer(layer.Name, tmxMap2.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour2.AddLayer(layer.Name, tmxMap2.Layers.Count - layerNumber1);
                }

                for (int x = 0; x < tmxMap2.Width; x++)
                {
                    for (int y = 0; y < tmxMap2.Height; y++)
                    {
                        // Row-major index using this map's own width, which can differ from the
                        // other maps.
                        int gid = y * tmxMap2.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne2.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo2.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree2.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour2.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }
            // AddGraphic returns the graphic, so Y can be set inline. 480 is the view height that
            // Begin passes to the camera, so this screen sits directly below the first.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;
            #endregion

            #region Third Screen
            // Third screen, built with the same pattern.
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;
            for (int layerNumber1 = 0; layerNumber1 < tmxMap3.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap3.Layers[layerNumber1];
                if (layer.Name == "Layer 1")
                {
                    layerOne3.AddLayer(layer.Name, tmxMap3.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo3.AddLayer(layer.Name, tmxMap3.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree3.AddLayer(layer.Name, tmxMap3.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour3.AddLayer(layer.Name, tmxMap3.Layers.Count - layerNumber1);
                }

                for (int x = 0; x < tmxMap3.Width; x++)
                {
                    for (int y = 0; y < tmxMap3.Height; y++)
                    {
                        int gid = y * tmxMap3.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne3.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo3.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree3.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour3.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }
            // Offsets step by 480: screen n sits at (n-1)*480, so the third screen is at 960.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;
            #endregion

            #region Fourth Screen
            // Fourth screen, built with the same pattern.
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;
            for (int layerNumber1 = 0; layerNumber1 < tmxMap4.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap4.Layers[layerNumber1];
                if (layer.Name == "Layer 1")
                {
                    layerOne4.AddLayer(layer.Name, tmxMap4.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo4.AddLayer(layer.Name, tmxMap4.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree4.AddLayer(layer.Name, tmxMap4.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour4.AddLayer(layer.Name, tmxMap4.Layers.Count - layerNumber1);
                }

                for (int x = 0; x < tmxMap4.Width; x++)
                {
                    for (int y = 0; y < tmxMap4.Height; y++)
                    {
                        int gid = y * tmxMap4.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne4.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo4.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree4.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour4.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }
            // The fourth screen's offset of 1440 equals _height.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;
            #endregion

            #region Fifth Screen
            // Fifth screen, same pattern.
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;
            for (int layerNumber1 = 0; layerNumber1 < tmxMap5.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap5.Layers[layerNumber1];
                if (layer.Name == "Layer 1")
                {
                    layerOne5.AddLayer(layer.Name, tmxMap5.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo5.AddLayer(layer.Name, tmxMap5.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree5.AddLayer(layer.Name, tmxMap5.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour5.AddLayer(layer.Name, tmxMap5.Layers.Count - layerNumber1);
                }

                for (int x = 0; x < tmxMap5.Width; x++)
                {
                    for (int y = 0; y < tmxMap5.Height; y++)
                    {
                        int gid = y * tmxMap5.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne5.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo5.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree5.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour5.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }
            // The fifth screen sits at 4*480 = 1920.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;
            #endregion

            #region Sixth Screen
            // Sixth screen, same pattern.
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;
            for (int layerNumber1 = 0; layerNumber1 < tmxMap6.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap6.Layers[layerNumber1];
                if (layer.Name == "Layer 1")
                {
                    layerOne6.AddLayer(layer.Name, tmxMap6.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo6.AddLayer(layer.Name, tmxMap6.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree6.AddLayer(layer.Name, tmxMap6.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour6.AddLayer(layer.Name, tmxMap6.Layers.Count - layerNumber1);
                }

                for (int x = 0; x < tmxMap6.Width; x++)
                {
                    for (int y = 0; y < tmxMap6.Height; y++)
                    {
                        int gid = y * tmxMap6.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne6.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo6.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree6.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour6.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }
            // The sixth screen sits at 5*480 = 2400.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;
            #endregion

            #region Sevent Screen
            // Seventh and last screen, same pattern.
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;
            for (int layerNumber1 = 0; layerNumber1 < tmxMap7.Layers.Count; layerNumber1++)
            {
                var layer = tmxMap7.Layers[layerNumber1];
                if (layer.Name == "Layer 1")
                {
                    layerOne7.AddLayer(layer.Name, tmxMap7.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 2")
                {
                    layerTwo7.AddLayer(layer.Name, tmxMap7.Layers.Count - layerNumber1);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree7.AddLayer(layer.Name, tmxMap7.Layers.Count - layerNumber1);
                }
                else
                {
                    layerFour7.AddLayer(layer.Name, tmxMap7.Layers.Count - layerNumber1);
                }

                for (int x = 0; x < tmxMap7.Width; x++)
                {
                    for (int y = 0; y < tmxMap7.Height; y++)
                    {
                        int gid = y * tmxMap7.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerOne7.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerTwo7.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[gid].Gid != 0)
                                layerThree7.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                        }
                        else
                            layerFour7.SetTile(x, y, layer.Tiles[gid].Gid - 1, layer.Name);
                    }
                }
            }
            // At 2880 the seven screens span 3360 pixels in total, but only the top 480-pixel
            // screen has solid and air collision.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;
            #endregion
            #region Players and Enemies
            // The camera is created here but added to the scene only after the music setup. Begin
            // relies on Global.cam being set by this line.
            Global.cam = new Camera(100f, 2f);
            // The player count picks a fixed layout: one to four players, with 4, 8, 12 or 16
            // chompers. Any other value adds no players, no player UI and no chompers.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every layout.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                // In every Chomper call the first and third arguments are equal. The name passed
                // last must match a string added to Global.Chompers below.
                Add(new Chomper(250, -20, 250, 100, "chomper0"));
                Add(new Chomper(300, -20, 300, 50, "chomper1"));
                Add(new Chomper(400, -20, 400, 50, "chomper2"));
                Add(new Chomper(450, -20, 450, 100, "chomper3"));
                // Registers chomper0 to chomper3. The loop bound must equal the number of Chompers
                // added above. Names are appended to Global.Chompers, not written over what is
                // already there.
                for(int i = 0; i < 4; i++)
                {
                    Global.Chompers.Add("chomper" + i.ToString());
                }
            }
            else if (Global.NumberOfPlayers == 2)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                // With two players, player two starts at x 672, with its score at 580 and lives at
                // 590.
                Global.player2 = new Player2(672, 438);
                Add(Global.player2);
                Add(new ui.Score2(580));
                Add(new ui.Lives2(590));
                // Eight chompers in pairs that share an x value; one of each pair starts at y -60
                // and the other at -20.
                Add(new Chomper(250, -60, 250, 60, "chomper0"));
                Add(new Chomper(250, -20, 250, 100, "chomper1"));
                Add(new Chomper(300, -60, 300, 10, "chomper2"));
                Add(new Chomper(300, -20, 300, 50, "chomper3"));
                Add(new Chomper(400, -60, 400, 10, "chomper4"));
                Add(new Chomper(400, -20, 400, 50, "chomper5"));
                Add(new Chomper(450, -60, 450, 60, "chomper6"));
                Add(new Chomper(450, -20, 450, 100, "chomper7"));
                // i runs 0 to 7, matching chomper0 to chomper7.
                for (int i = 0; i < 8; i++)
                {
                    Global.Chompers.Add("chomper" + i.ToString());
                }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                // With three players, player two moves to x 200 and its UI to 180 and 126, while
                // player three takes x 672.
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new ui.Score2(180));
                Add(new ui.Lives2(126));
                Global.player3 = new Player3(672, 438);
                Add(Global.player3);
                Add(new ui.Score3(580));
                Add(new ui.Lives3(590));
                // Twelve chompers, spaced every 20 pixels from x 250 to 470, all starting at y
                // -20.
                Add(new Chomper(250, -20, 250, 20, "chomper0"));
                Add(new Chomper(270, -20, 270, 60, "chomper1"));
                Add(new Chomper(290, -20, 290, 100, "chomper2"));
                Add(new Chomper(310, -20, 310, 90, "chomper3"));
                Add(new Chomper(330, -20, 330, 10, "chomper4"));
                Add(new Chomper(350, -20, 350, 50, "chomper5"));
                Add(new Chomper(370, -20, 370, 90, "chomper6"));
                Add(new Chomper(390, -20, 390, 10, "chomper7"));
                Add(new Chomper(410, -20, 410, 50, "chomper8"));
                Add(new Chomper(430, -20, 430, 20, "chomper9"));
                Add(new Chomper(450, -20, 450, 60, "chomper10"));
                Add(new Chomper(470, -20, 470, 100, "chomper11"));
                // i runs 0 to 11, matching chomper0 to chomper11.
                for (int i = 0; i < 12; i++)
                {
                    Global.Chompers.Add("chomper" + i.ToString());
                }
            }
            else if (Global.NumberOfPlayers == 4)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new ui.Score(16));
                Add(new ui.Lives(-106));
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new ui.Score2(180));
                Add(new ui.Lives2(126));
                // With four players, player three sits at x 475 and player four takes x 672.
                Global.player3 = new Player3(475, 438);
                Add(Global.player3);
                Add(new ui.Score3(416));
                Add(new ui.Lives3(350));
                Global.player4 = new Player4(672, 438);
                Add(Global.player4);
                Add(new ui.Score4(580));
                Add(new ui.Lives4(590));
                // Sixteen chompers, spaced every 20 pixels from x 210 to 510.
                Add(new Chomper(210, -20, 210, 140, "chomper0"));
                Add(new Chomper(230, -20, 230, 20, "chomper1"));
                Add(new Chomper(250, -20, 250, 60, "chomper2"));
                Add(new Chomper(270, -20, 270, 100, "chomper3"));
                Add(new Chomper(290, -20, 290, 90, "chomper4"));
                Add(new Chomper(310, -20, 310, 70, "chomper5"));
                Add(new Chomper(330, -20, 330, 10, "chomper6"));
                Add(new Chomper(350, -20, 350, 50, "chomper7"));
                Add(new Chomper(370, -20, 370, 90, "chomper8"));
                Add(new Chomper(390, -20, 390, 70, "chomper9"));
                Add(new Chomper(410, -20, 410, 10, "chomper10"));
                Add(new Chomper(430, -20, 430, 50, "chomper11"));
                Add(new Chomper(450, -20, 450, 140, "chomper12"));
                Add(new Chomper(470, -20, 470, 20, "chomper13"));
                Add(new Chomper(490, -20, 490, 60, "chomper14"));
                Add(new Chomper(510, -20, 510, 100, "chomper15"));
                // i runs 0 to 15, matching the sixteen names above.
                for (int i = 0; i < 16; i++)
                {
                    Global.Chompers.Add("chomper" + i.ToString());
                }
            }
            #endregion

            #region music
            // The music is shared through Global. It is created only when absent, so an existing
            // instance is reused.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }

            // Play starts only when the music is not already playing, so entering this level while
            // the theme runs does not restart it. Volume and looping are set only on this path.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.30f;
                Global.music.Loop = true;
            }
            #endregion

            // The camera is added after all players and enemies.
            Add(Global.cam);

            // The round label is drawn one digit at a time: '0' at x 351 and '2' at x 358, each 7
            // pixels right of the last, at y 14.
            string round = "02";
            int offsetx = 0;
            for (int i = 0; i < round.Length; i++)
            {
                Add(new ui.Numbers(351 + offsetx, 14, round[i].ToString(), Color.White, 1, 1));
                offsetx += 7;
            }

            // all things needed for global functions
            Global.DoesLevelHasHoles = false;
            Global.IsAirAtTopGoingUp = true;
            // Chompers are the only enemies added here. Every other enemy kind is marked
            // eliminated from the start, and only the chomper flag begins false.
            Global.areChompersEliminated = false;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;
            Add(new entities.PausePerson());
        }

        /// <summary>
        /// Runs when the scene starts. After the base Begin, it adjusts Global.cam to
        /// Global.PlayerX and Global.PlayerY for a 720x480 view.
        /// </summary>
        public override void Begin()
        {
            base.Begin();

            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// Per-frame update. The base update runs first, then the level logic runs only while group
        /// 0 is not paused.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!IsGroupPaused(0))
            {
                // On the first frame with group 0 unpaused, the global level UI is added. Clearing
                // the flag first keeps the UI from being added again.
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    // This passes Global.GAME.Scene rather than this; the two are the same object
                    // only while LevelTwo is the game's active scene.
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                // Shared level logic runs on every frame in which group 0 is not paused, after the
                // UI check.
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
