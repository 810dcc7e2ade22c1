/*
 * Builds one playable level scene in the constructor. A Tiled ground map is read into four
 * drawable tile layers and a solid collision grid. A second Tiled map is read into four
 * directional air colliders. Six copies of another map are stacked below as drawing-only tile
 * layers. Players, score and lives displays, chompers and ghosts are then placed for the current
 * player count, each enemy's id is registered in the global lists, the stage music starts, the
 * level number is drawn and the global level flags are set. Begin then fits the shared camera to
 * the player, and Update runs the shared per-frame level logic, adds the global UI once and drops
 * water bubbles on a timer.
 */
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.ui;
using BubbleGame.Utility;
using Otter;
using TiledSharp;


namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// Scene holding every tile layer, collider and entity for this level; all of it is created in
    /// the constructor, and Begin and Update only act on what is already there.
    /// </summary>
    class LevelFifteen : Scene
    {
        /// <summary>
        /// Pixel width shared by every tilemap and collider here: 2160 is 270 columns of 8-pixel
        /// ground tiles or 135 columns of 16-pixel air cells.
        /// </summary>
        public const int _width = 2160;
        /// <summary>
        /// 1440 pixels is 180 rows of 8-pixel tiles or 90 rows of 16-pixel cells; one third of each
        /// dimension, 720 by 480, is what Begin passes to the camera.
        /// </summary>
        public const int _height = 1440;

        /// <summary>
        /// One-shot flag: Update clears it on the first unpaused frame and only then calls
        /// Global.AddAllLevelUI, so the global UI is added once and not during construction.
        /// </summary>
        private bool _addGlobalUI = true;

        /// <summary>
        /// Picks where the next water bubble appears: true spawns at x 411 and flips to false,
        /// false spawns at x 301 and flips back, so spawns alternate and the first one is at 411.
        /// </summary>
        private bool _isSpawnRight = true;
        /// <summary>
        /// Number of unpaused frames between water bubbles after the first; Update resets the
        /// countdown to this value on every spawn.
        /// </summary>
        private const int WATERTIMERMAX = 400;
        /// <summary>
        /// Countdown to the next bubble; starting at 50 makes the first bubble appear on the 50th
        /// unpaused update rather than after the full 400.
        /// </summary>
        private int WaterBubbleTimer = 50;


        /// <summary>
        /// Main ground map; its layer named "Layer 1" supplies both visible tiles and the cells of
        /// the solid grid, while the other layers supply tiles only.
        /// </summary>
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collider in 8-pixel cells tagged SOLID; a cell is set only where "Layer 1" has a
        /// non-empty tile, and nothing in this scene clears a cell again.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// Four ground tilemaps, each filled from the TMX layer with the matching name; layerFour
        /// takes every layer whose name is not "Layer 1", "Layer 2" or "Layer 3".
        /// </summary>
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        /// <summary>
        /// Air-current map; only its layers named right, left, up and down are used, each feeding
        /// one tilemap and one collider.
        /// </summary>
        public TmxMap tmxAirMap;
        /// <summary>
        /// Four directional colliders in 16-pixel cells, each created with its own AIR type from
        /// Global.Type so the directions stay separate collider types.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps for the air map; they are attached to the air entities while the map is
        /// read and then cleared from those entities, so the entities do not draw them.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;

        /// <summary>
        /// Copies two through seven each load the same other map into their own TmxMap and four
        /// tilemaps, get no collider, and are drawn at Y offsets of 480, 960, 1440, 1920, 2400 and
        /// 2880.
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
        /// Builds the whole level in one pass: ground tiles and solid grid, air colliders, six
        /// drawn-only copies, then the roster for the player count, music, level digits and global
        /// flags. Global.Chompers and Global.Ghosts are only appended to here, never cleared.
        /// </summary>
        public LevelFifteen() : base(0,0)
        {
            // The TMX file is parsed here, before any layer names, sizes or tiles are read from it
            // below.
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFifteen.tmx");
            // All four ground tilemaps use the same 8-by-8 sheet and the full level size, so tile
            // (x, y) covers pixels from (8x, 8y) in every layer.
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // The air map is a separate file read on a 16-pixel grid, so one air cell covers a
            // 2-by-2 block of ground cells.
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFifteenAir.tmx");
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            // Each copy parses the file again into a fresh TmxMap and gets four fresh tilemaps, so
            // the six copies share no objects.
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap6 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap7 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            
                // Collider over the whole level in 8-pixel cells, the same size as the ground
                // tiles, so ground tile (x, y) and collider cell (x, y) cover the same pixels.
                grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);
                // The entity gets a null graphic; it only carries the solid collider into the
                // scene.
                Entity gridEntity = new Entity(0, 0, null, grid);

               
                // Added while the grid is still empty; the loop below sets cells on this same
                // collider object after it is in the scene.
                Add(gridEntity);
           
           

            

            //LAYER ONE GROUND
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;



            // The default layer names set just above are taken by position from Layers[3] down to
            // Layers[0], so the map needs at least four layers. Tiles themselves are written under
            // each layer's own name in this loop.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];
                if (layer.Name == "Layer 1")
                {
                    // Depth is the layer count minus the position in the file: with four layers,
                    // the first layer gets depth 4 and the last gets depth 1.
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else if(layer.Name == "Layer 2")
                {
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else if (layer.Name == "Layer 3")
                {
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else
                {
                    // Any name other than the three above ends up here, so a map with extra or
                    // renamed layers puts all of them into layerFour.
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }

                // Visits every cell of the map column by column; the order does not matter because
                // each cell is written on its own.
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {

                        // Tiled stores a layer's tiles row by row, so cell (x, y) is at y times
                        // the map width plus x; in a 90-wide map, (3, 2) is at 2*90+3 = 183.
                        int index = y * tmxMap.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            // Gid 0 marks an empty cell, which is skipped and leaves that tilemap
                            // cell unset.
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                            // Only "Layer 1" feeds the grid, so tiles in the other three layers
                            // are drawn but never make a cell SOLID.
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Uses the same x and y as the tile, which only lines up because
                                // the grid and the ground tiles both use 8-pixel cells.
                                grid.SetTile(x, y, true);
                            }

                        }
                        else if(layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            // Unlike the three branches above, this one writes every cell without
                            // checking the Gid, so an empty cell is passed 0 minus 1, that is -1.
                            layerFour.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // Four level-sized colliders in 16-pixel cells, one per direction, each with a
            // different collider type.
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);
            // Each air entity starts with its arrow tilemap as its graphic and its collider; the
            // graphic is taken off again after filling.
            Entity gridEntityAirRight = new Entity(0, 0, layerAirRight, right);
            Entity gridEntityAirLeft = new Entity(0, 0, layerAirLeft, left);
            Entity gridEntityAirUp = new Entity(0, 0, layerAirUp, up);
            Entity gridEntityAirDown = new Entity(0, 0, layerAirDown, down);
            // Entities go into the scene before their tilemaps and colliders are filled; the loop
            // below writes into these same objects.
            Add(gridEntityAirRight);
            Add(gridEntityAirLeft);
            Add(gridEntityAirUp);
            Add(gridEntityAirDown);
            //LAYER RIGHT
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            //LAYER LEFT
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            //LAYER UP
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            //LAYER DOWN
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;

            // As with the ground map, the default names above are taken by position and need at
            // least four layers. Unlike the ground loop, a layer with any other name matches no
            // branch here and is neither registered nor filled.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxAirMap.Layers[i];
                // Depth follows the same rule as the ground layers: layer count minus position, so
                // the first layer in the file gets the highest value.
                if (layer.Name == "right")
                {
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
                

                // Bounds come from the air map's own width and height, counted in its 16-pixel
                // cells.
                for (int x = 0; x < tmxAirMap.Width; x++)
                {
                    for (int y = 0; y < tmxAirMap.Height; y++)
                    {

                        // Same row-by-row index as the ground map, using the air map's width.
                        int index = y * tmxAirMap.Width + x;

                        if (layer.Name == "right")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerAirRight.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                            // For each direction a non-empty tile both draws an arrow into its
                            // tilemap and sets the matching collider cell, so arrows and air cells
                            // fall on the same cells.
                            if (layer.Tiles[index].Gid != 0)
                            {
                                right.SetTile(x, y, true);
                            }

                        }
                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerAirLeft.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                            if (layer.Tiles[index].Gid != 0)
                            {
                                left.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "up")
                        {
                            // Names are tested here in the order right, left, up, down but
                            // registered above as right, left, down, up; the order does not matter
                            // because a name matches one branch only.
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerAirUp.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                            if (layer.Tiles[index].Gid != 0)
                            {
                                up.SetTile(x, y, true);
                            }
                        }
                        else if(layer.Name == "down")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerAirDown.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                            if (layer.Tiles[index].Gid != 0)
                            {
                                down.SetTile(x, y, true);
                            }
                        }

                    }
                }
            }

            // Runs only after every air tile has been set; it takes the arrow tilemaps off the
            // four entities, while each entity keeps its collider in the scene.
            gridEntityAirRight.ClearGraphics();
            gridEntityAirLeft.ClearGraphics();
            gridEntityAirUp.ClearGraphics();
            gridEntityAirDown.ClearGraphics();

            // The ground tilemaps are added as scene graphics, not to an entity, after all their
            // tiles are set; layerFour is added first and layerOne last.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            //LAYER ONE GROUND
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;

            // Same by-name split and Gid handling as the main ground map, but nothing here touches
            // a collider, so this copy is only drawn.
            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap2.Layers[i];
                if (layer.Name == "Layer 1")
                {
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

                        int index = y * tmxMap2.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            // As in the main map, the fallback branch writes every cell unchecked,
                            // so empty cells are passed -1.
                            layerFour2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // AddGraphic returns the graphic it was given, so Y can be set in the same statement;
            // this copy is shifted 480 pixels down.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;

            //LAYER ONE GROUND
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;

            // Third copy: the same steps on tmxMap3 and its own four tilemaps, drawn 960 pixels
            // down.
            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap3.Layers[i];
                if (layer.Name == "Layer 1")
                {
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

                        int index = y * tmxMap3.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne3.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo3.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree3.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour3.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // Each copy is offset 480 pixels more than the one before, so this one sits at 960.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;

            //LAYER ONE GROUND
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;

            // Fourth copy: the same steps on tmxMap4, drawn at 1440, which equals the level height
            // in pixels.
            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap4.Layers[i];
                if (layer.Name == "Layer 1")
                {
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

                        int index = y * tmxMap4.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne4.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo4.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree4.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour4.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // Offset 1440 is 3 times 480.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;

            //LAYER ONE GROUND
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;

            // Fifth copy: the same steps on tmxMap5, drawn at 1920.
            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap5.Layers[i];
                if (layer.Name == "Layer 1")
                {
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

                        int index = y * tmxMap5.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne5.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo5.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree5.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour5.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // Offset 1920 is 4 times 480.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;

            //LAYER ONE GROUND
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;

            // Sixth copy: the same steps on tmxMap6, drawn at 2400.
            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap6.Layers[i];
                if (layer.Name == "Layer 1")
                {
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

                        int index = y * tmxMap6.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne6.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo6.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree6.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour6.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // Offset 2400 is 5 times 480.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;

            //LAYER ONE GROUND
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            //LAYER TWO GROUND
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            //LAYER THREE GROUND
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            //LAYER FOUR GROUND
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;

            // Seventh and last copy: the same steps on tmxMap7, drawn at 2880.
            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap7.Layers[i];
                if (layer.Name == "Layer 1")
                {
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

                        int index = y * tmxMap7.Width + x;

                        if (layer.Name == "Layer 1")
                        {

                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerOne7.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerTwo7.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Tiled uses 1-based index ([0] for empty), so subtract by one
                                layerThree7.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour7.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }

                    }
                }
            }

            // Offset 2880 is 6 times 480, the last step of the sequence that began at 480.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;

            // A new camera replaces whatever Global.cam held before; it is added to the scene near
            // the end of the constructor and adjusted in Begin.
            Global.cam = new Camera(100, 2);

            // Each supported player count builds its own complete roster; any count outside 1 to 4
            // adds no players, displays or enemies.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every branch, and Begin adjusts the camera
                // using Global.PlayerX and Global.PlayerY.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));

                // Chomper ids are passed as literal strings; the loop below rebuilds the same ids
                // from a counter, so its count must equal the number of chompers added here.
                Add(new Chomper(313, -20f, 313, 42, "chomper0"));
                Add(new Chomper(363, -20f, 363, 39, "chomper1"));
                Add(new Chomper(522, -20f, 522, 43, "chomper2"));
                Add(new Chomper(581, -20f, 581, 43, "chomper3"));
                Add(new Chomper(325, -20f, 325, 253, "chomper4"));
                // Registers chomper0 through chomper4, one name for each of the five chompers
                // above.
                for (int i = 0; i < 5; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                // Ghost ids follow the same rule: the loop count below must equal the number of
                // ghosts added.
                Add(new Ghost(164, -20, 164, 248, "ghost0"));
                Add(new Ghost(512, -20, 512, 251, "ghost1"));
                // Registers ghost0 and ghost1 for the two ghosts above.
                for (int i = 0; i < 2; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }

            }
            else if (Global.NumberOfPlayers == 2)
            {
                // Two players: player two starts at x 672 and the roster grows to 8 chompers and 3
                // ghosts.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                Global.player2 = new Player2(672, 438);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));

                Add(new Chomper(313, -20f, 313, 42, "chomper0"));
                Add(new Chomper(363, -20f, 363, 39, "chomper1"));
                Add(new Chomper(522, -20f, 522, 43, "chomper2"));
                Add(new Chomper(581, -20f, 581, 43, "chomper3"));
                Add(new Chomper(325, -20f, 325, 253, "chomper4"));
                Add(new Chomper(625, -20f, 625, 43, "chomper5"));
                Add(new Chomper(650, -20f, 650, 43, "chomper6"));
                Add(new Chomper(550, -20f, 550, 43, "chomper7"));
                // Count 8 matches chomper0 through chomper7 above.
                for (int i = 0; i < 8; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                Add(new Ghost(164, -20, 164, 248, "ghost0"));
                Add(new Ghost(512, -20, 512, 251, "ghost1"));
                Add(new Ghost(612, -20, 612, 251, "ghost2"));
                // Count 3 matches ghost0 through ghost2 above.
                for (int i = 0; i < 3; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                // Three players: player two moves to x 200 and player three takes x 672, with 9
                // chompers and 6 ghosts.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));
                Global.player3 = new Player3(672, 438);
                Add(Global.player3);
                Add(new Score3(580));
                Add(new Lives3(590));

                Add(new Chomper(313, -20f, 313, 42, "chomper0"));
                Add(new Chomper(363, -20f, 363, 39, "chomper1"));
                Add(new Chomper(522, -20f, 522, 43, "chomper2"));
                Add(new Chomper(581, -20f, 581, 43, "chomper3"));
                Add(new Chomper(325, -20f, 325, 253, "chomper4"));
                Add(new Chomper(625, -20f, 625, 43, "chomper5"));
                Add(new Chomper(650, -20f, 650, 43, "chomper6"));
                Add(new Chomper(550, -20f, 550, 43, "chomper7"));
                Add(new Chomper(500, -20f, 500, 43, "chomper8"));
                // Count 9 matches chomper0 through chomper8 above.
                for (int i = 0; i < 9; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                Add(new Ghost(164, -20, 164, 248, "ghost0"));
                Add(new Ghost(512, -20, 512, 251, "ghost1"));
                Add(new Ghost(612, -20, 612, 251, "ghost2"));
                Add(new Ghost(114, -20, 114, 352, "ghost3"));
                Add(new Ghost(346, -20, 346, 358, "ghost4"));
                Add(new Ghost(635, -20, 635, 353, "ghost5"));
                // Count 6 matches ghost0 through ghost5 above.
                for (int i = 0; i < 6; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }

            }
            else if(Global.NumberOfPlayers == 4)
            {
                // Four players start at x 16, 200, 475 and 672, all at y 438, with 11 chompers and
                // 9 ghosts.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));
                Global.player3 = new Player3(475, 438);
                Add(Global.player3);
                Add(new Score3(416));
                Add(new Lives3(350));
                Global.player4 = new Player4(672, 438);
                Add(Global.player4);
                Add(new Score4(580));
                Add(new Lives4(590));

                Add(new Chomper(313, -20f, 313, 42, "chomper0"));
                Add(new Chomper(363, -20f, 363, 39, "chomper1"));
                Add(new Chomper(522, -20f, 522, 43, "chomper2"));
                Add(new Chomper(581, -20f, 581, 43, "chomper3"));
                Add(new Chomper(325, -20f, 325, 253, "chomper4"));
                // Ids after chomper4 sit at other spots in this branch; chomper5 is at x 300 here
                // but at x 625 in the two- and three-player branches, so an id names a chomper
                // within one roster only.
                Add(new Chomper(300, -20f, 300, 253, "chomper5"));
                Add(new Chomper(350, -20f, 350, 253, "chomper6"));
                Add(new Chomper(625, -20f, 625, 43, "chomper7"));
                Add(new Chomper(650, -20f, 650, 43, "chomper8"));
                Add(new Chomper(550, -20f, 550, 43, "chomper9"));
                Add(new Chomper(500, -20f, 500, 43, "chomper10"));
                // Count 11 matches chomper0 through chomper10 above.
                for (int i = 0; i < 11; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                Add(new Ghost(164, -20, 164, 248, "ghost0"));
                Add(new Ghost(512, -20, 512, 251, "ghost1"));
                Add(new Ghost(612, -20, 612, 251, "ghost2"));
                Add(new Ghost(114, -20, 114, 352, "ghost3"));
                Add(new Ghost(346, -20, 346, 358, "ghost4"));
                Add(new Ghost(635, -20, 635, 353, "ghost5"));
                Add(new Ghost(106, -20, 106, 398, "ghost6"));
                Add(new Ghost(376, -20, 376, 402, "ghost7"));
                Add(new Ghost(630, -20, 630, 400, "ghost8"));
                // Count 9 matches ghost0 through ghost8 above.
                for (int i = 0; i < 9; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }

            // The track is loaded only when Global.music is null; any track already held there is
            // kept and this file is not loaded.
            if(Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }

            // Volume and looping are set only when playback starts here; a track that is already
            // playing keeps its current settings.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            // The camera is added after the players, so it is in the scene before Begin calls
            // adjustToPlayer on it.
            Add(Global.cam);

            // The level number is drawn one character at a time: for "15", '1' goes at x 351 and
            // '5' at x 358, 7 pixels apart, both at y 14.
            string abc = "15";
            int x1 = 0;
            for (int i = 0; i < abc.Length; i++)
            {
                // Prefixing an empty string turns the char into a one-character string for
                // Numbers.
                Add(new Numbers(351 + x1, 14, "" + abc[i], Otter.Color.White, 1, 1));
                x1 += 7;
            }

            // Level-wide flags are written into Global here, during construction, before the
            // scene's first update.
            Global.DoesLevelHasHoles = true;
            Global.IsAirAtTopGoingUp = false;

            // Only chompers and ghosts start as not eliminated, matching the only enemy kinds this
            // level adds; the other six kinds are marked eliminated from the start.
            Global.areChompersEliminated = false;
            Global.areGhostsEliminated = false;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // Added last, after the players, enemies, camera and level digits.
            Add(new PausePerson());
        }

        /// <summary>
        /// Runs when the scene starts, after construction, so the camera reads Global.PlayerX and
        /// Global.PlayerY as they are at that point.
        /// </summary>
        public override void Begin()
        {
            base.Begin();

            // 720 by 480 is one third of the level's 2160 by 1440.
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// Base update always runs first; everything after it is skipped while group 0 is paused,
        /// so the UI add, shared logic and bubble countdown all freeze during a pause.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // The early return also keeps the bubble timer from counting down, so the time spent
            // paused does not bring the next bubble closer.
            if (IsGroupPaused(0))
                return;

            // True only until the first unpaused frame, which is the only frame that adds the
            // global UI.
            if (_addGlobalUI)
            {
                _addGlobalUI = false;
                // Passes Global.GAME.Scene rather than this, as the shared update below also does.
                Global.AddAllLevelUI(Global.GAME.Scene);
            }

            // Runs on every unpaused frame, after the one-time UI add on the first such frame.
            Shared.LevelUpdate(Global.GAME.Scene);

            // Counts down one per unpaused frame and stops at zero.
            if (WaterBubbleTimer > 0) 
            { 
                WaterBubbleTimer--;
            }

            // Fires on the frame the countdown reaches zero: from 50 that is the 50th unpaused
            // update, then every 400th after each reset.
            if (WaterBubbleTimer <= 0)
            {
                // Reset before spawning, so both spawn paths, including the early return below,
                // start the full 400-frame wait.
                WaterBubbleTimer = WATERTIMERMAX;

                if (_isSpawnRight)
                {
                    _isSpawnRight = false;
                    // The bubble starts at y -20; the return skips setting the flag back to true,
                    // so the next spawn goes to x 301.
                    Add(new WaterBubble(411, -20, "default"));
                    return;
                }
                _isSpawnRight = true;
                // Left-side spawn; the flag is already true again, so the spawn after this one
                // returns to x 411.
                Add(new WaterBubble(301, -20, "default"));
            }
        }

        /// <summary>
        /// Only calls the base render; everything drawn comes from the graphics and entities added
        /// in the constructor.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
