/*
 * Sets up one playable stage as an Otter scene. The constructor reads one TMX map into four drawn
 * tile layers and a solid GridCollider. It reads a second TMX map into four direction-tagged air
 * colliders, then removes their arrow graphics. It also stacks six more TMX maps, drawn only, at
 * 480-pixel steps below. It then creates players, score and lives displays and ghosts according to
 * Global.NumberOfPlayers, starts shared music, draws the two-digit level label and sets the Global
 * flags for this stage. Begin points the camera at the stored player position, and Update adds the
 * shared level UI once and then hands each unpaused frame to Shared.LevelUpdate.
 */
using Otter;
using TiledSharp;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.ui;
using BubbleGame.Utility;

namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// Scene subclass whose entire setup runs in its constructor; every field is public, so other
    /// code can reach the maps, tilemaps and colliders directly once construction has finished.
    /// </summary>
    class LevelNine : Scene
    {
        /// <summary>
        /// Pixel size shared by every tilemap and collider here, 2160 by 1440; with 8-pixel cells
        /// that is 270 by 180 cells, and with the 16-pixel air cells it is 135 by 90.
        /// </summary>
        public const int _width = 2160;
        public const int _height = 1440;
        /// <summary>
        /// Set to true in the constructor and cleared on the first unpaused Update, so
        /// Global.AddAllLevelUI runs once per instance of this scene.
        /// </summary>
        private bool _addGlobalUI;
        //top level
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collision for the stage: filled only from the main map's "Layer 1", at 8-pixel
        /// cells, and placed in the scene by the ground entity.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// The four drawn tile layers of the main map; each Tilemap receives the TMX layer whose
        /// name matches, and every unmatched name falls through to layerFour.
        /// </summary>
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;
        //top level air/bubbles
        public TmxMap tmxAirMap;
        /// <summary>
        /// Air colliders, one per direction, at 16-pixel cells with tags 21 for right, 22 for left,
        /// 23 for up and 24 for down; a cell is set wherever the matching air-map layer has a tile.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps used only while the air map is read; they are removed from their entities
        /// before the scene starts, so the air cells are never drawn.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;
        //second level
        public TmxMap tmxMap2;
        /// <summary>
        /// Drawn-only layer sets for the six extra maps; none of them feeds a collider in this
        /// class.
        /// </summary>
        public Tilemap layerOne2;
        public Tilemap layerTwo2;
        public Tilemap layerThree2;
        public Tilemap layerFour2;
        //third level
        public TmxMap tmxMap3;
        public Tilemap layerOne3;
        public Tilemap layerTwo3;
        public Tilemap layerThree3;
        public Tilemap layerFour3;
        //fourth level
        public TmxMap tmxMap4;
        public Tilemap layerOne4;
        public Tilemap layerTwo4;
        public Tilemap layerThree4;
        public Tilemap layerFour4;
        //fifth level
        public TmxMap tmxMap5;
        public Tilemap layerOne5;
        public Tilemap layerTwo5;
        public Tilemap layerThree5;
        public Tilemap layerFour5;
        //sixth level
        public TmxMap tmxMap6;
        public Tilemap layerOne6;
        public Tilemap layerTwo6;
        public Tilemap layerThree6;
        public Tilemap layerFour6;
        //seventh level
        public TmxMap tmxMap7;
        public Tilemap layerOne7;
        public Tilemap layerTwo7;
        public Tilemap layerThree7;
        public Tilemap layerFour7;

        /// <summary>
        /// Does all loading and spawning in a fixed order: tile layers and colliders first, then
        /// players and enemies, then music, camera, level label, Global flags and the pause entity.
        /// Each TMX map needs at least four layers, because the default layer names are read from
        /// Layers[0] to Layers[3] by position.
        /// </summary>
        public LevelNine() : base()
        {
            // Set here and consumed in Update, because the shared UI is added to Global.GAME.Scene
            // rather than to this instance directly.
            _addGlobalUI = true;

            //set up layers
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx");
            // All four main tilemaps use the same tileset image with 8-by-8 cells and span 2160 by
            // 1440 pixels; the cell size must match the TMX tile size for map cell positions to
            // land on the right pixels.
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //set up air bubbles
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNineAir.tmx");
            // Air tilemaps use 16-pixel cells, matching the air colliders created below, so
            // air-map cell (x, y) covers pixels 16x to 16x+15 across and 16y to 16y+15 down.
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            //second
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx");
            // The extra maps reuse the same tileset and size as the main layers; each set is moved
            // down later by a Y offset rather than being sized larger.
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //third
            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");
            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //fourth
            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwelve.tmx");
            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //fifth
            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            // tmxMap5, tmxMap6 and tmxMap7 all read the same file, so the three lowest bands show
            // identical tiles.
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //sixth
            tmxMap6 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //seventh
            tmxMap7 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //Add the floor and walls

            grid = new GridCollider(_width, _height, 8, 8, new int[] { 9 });

            // Entity with no graphic whose only job is to place the solid grid in the scene at the
            // origin, so grid cell (0, 0) is pixel (0, 0) of the stage.
            var ground = new Entity(0, 0, null, grid);
            Add(ground);
            
            // Default layer names are taken by position, Layers[3] down to Layers[0], and are not
            // compared with the "Layer 1" to "Layer 3" names the loop below tests.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            // One pass per TMX layer: the layer's name picks which Tilemap receives it, first as a
            // named layer and then cell by cell.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];
                if (layer.Name == "Layer 1")
                {
                    // The second argument is Layers.Count - i, so with four layers the first layer
                    // in the file gets 4 and the last gets 1; reordering layers in the TMX file
                    // changes these values.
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

                // Walks the map's own width and height in cells; x runs outer and y inner, which
                // does not change the result because each cell is handled on its own.
                for (int x = 0; x < tmxMap.Width; ++x)
                {
                    for (int y = 0; y < tmxMap.Height; ++y)
                    {
                        // Tiled stores a layer's tiles row by row, so the flat index is y * Width
                        // + x; for a map 90 cells wide, cell (3, 2) is tile 2 * 90 + 3 = 183.
                        int i2 = (y * tmxMap.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            // A Gid of 0 marks an empty cell in TMX data and is skipped; otherwise
                            // Gid - 1 turns Tiled's one-based id into a zero-based index into the
                            // tileset image, which lines up when that tileset's first gid is 1.
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                // Every non-empty tile of "Layer 1" in the main map also becomes
                                // solid, so its visible tiles and the collision are the same
                                // cells; no other layer or map adds collision.
                                grid.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }

            // Sized like the tilemaps but with 16-pixel cells; giving each direction its own tag
            // keeps the four sets of air cells apart when colliders are queried by tag.
            right = new GridCollider(_width, _height, 16, 16, new int[] { 21 });
            left = new GridCollider(_width, _height, 16, 16, new int[] { 22 });
            up = new GridCollider(_width, _height, 16, 16, new int[] { 23 });
            down = new GridCollider(_width, _height, 16, 16, new int[] { 24 });
            // Each air entity starts with its arrow tilemap as graphic plus its collider, both at
            // the origin, so collider cells line up with air-map cells.
            var rightEntity = new Entity(0, 0, layerAirRight, right);
            var leftEntity = new Entity(0, 0, layerAirLeft, left);
            var upEntity = new Entity(0, 0, layerAirUp, up);
            var downEntity = new Entity(0, 0, layerAirDown, down);
            Add(rightEntity);
            Add(leftEntity);
            Add(upEntity);
            Add(downEntity);

            // As with the main map, the air map needs at least four layers, and the name taken
            // from each position is not compared with the names tested below.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxAirMap.Layers[i];
                // There is no else branch: a layer named anything other than right, left, down or
                // up is read but adds no tiles and no collision.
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

                for (int x = 0; x < tmxAirMap.Width; ++x)
                {
                    for (int y = 0; y < tmxAirMap.Height; ++y)
                    {
                        // Same row-major index as the main map, but counted in the air map's
                        // cells; the arrow tilemap and the collider both take these cell
                        // coordinates directly, so the air map's tiles have to be 16 pixels for
                        // positions to match.
                        int i2 = (y * tmxAirMap.Width + x);
                        if (layer.Name == "right")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerAirRight.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                // Marks the cell in the right collider; left, down and up below do
                                // the same on their own colliders, so a cell filled in two air
                                // layers is set in both colliders.
                                right.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerAirLeft.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                left.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "down")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerAirDown.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                down.SetTile(x, y, true);
                            }
                        }
                        else if (layer.Name == "up")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerAirUp.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                up.SetTile(x, y, true);
                            }
                        }
                    }
                }
            }
            // Arrow graphics are dropped once reading is done, leaving the four colliders active
            // but invisible; the tilemaps stay reachable through the public fields.
            rightEntity.ClearGraphics();
            leftEntity.ClearGraphics();
            upEntity.ClearGraphics();
            downEntity.ClearGraphics();

            // Main layers are added as scene graphics with no offset, so they sit at Y 0; every
            // band below is added in this same order, layerFour first and layerOne last.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            //second
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;

            // The extra maps are read the same way as the main map, except that "Layer 1" sets no
            // collider cells here, so these bands are drawn but not solid in this class.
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

                for (int x = 0; x < tmxMap2.Width; ++x)
                {
                    for (int y = 0; y < tmxMap2.Height; ++y)
                    {
                        int i2 = (y * tmxMap2.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne2.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo2.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree2.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour2.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }
            // AddGraphic returns the graphic it added, so its Y can be set in the same statement;
            // 480 is the first step, and each later band adds another 480 to reach 960, 1440,
            // 1920, 2400 and 2880.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;

            //third
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;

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

                for (int x = 0; x < tmxMap3.Width; ++x)
                {
                    for (int y = 0; y < tmxMap3.Height; ++y)
                    {
                        int i2 = (y * tmxMap3.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne3.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo3.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree3.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour3.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }
            // Third band at 2 * 480 = 960.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;

            //fourth
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;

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

                for (int x = 0; x < tmxMap4.Width; ++x)
                {
                    for (int y = 0; y < tmxMap4.Height; ++y)
                    {
                        int i2 = (y * tmxMap4.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne4.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo4.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree4.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour4.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }
            // Fourth band at 3 * 480 = 1440, which equals _height, the bottom edge of the
            // colliders and the main tilemaps.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;

            //fifth 
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;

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

                for (int x = 0; x < tmxMap5.Width; ++x)
                {
                    for (int y = 0; y < tmxMap5.Height; ++y)
                    {
                        int i2 = (y * tmxMap5.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne5.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo5.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree5.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour5.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }
            // Fifth band at 4 * 480 = 1920, the first of the three drawn from the same
            // LevelOneHundred.tmx file.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;

            //sixth
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;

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

                for (int x = 0; x < tmxMap6.Width; ++x)
                {
                    for (int y = 0; y < tmxMap6.Height; ++y)
                    {
                        int i2 = (y * tmxMap6.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne6.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo6.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree6.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour6.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }
            // Sixth band at 5 * 480 = 2400, with the same tiles as the fifth.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;


            //seventh
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;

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

                for (int x = 0; x < tmxMap7.Width; ++x)
                {
                    for (int y = 0; y < tmxMap7.Height; ++y)
                    {
                        int i2 = (y * tmxMap7.Width + x);
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerOne7.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerTwo7.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[i2].Gid != 0)
                            {
                                layerThree7.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour7.SetTile(x, y, layer.Tiles[i2].Gid - 1, layer.Name);
                        }
                    }
                }

            }
            // Seventh and last band at 6 * 480 = 2880, beyond the 2160 by 1440 area that the
            // colliders cover.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;

            // A new Camera replaces whatever Global.cam held before; it is added to the scene
            // further down, after the players exist, and Begin positions it.
            Global.cam = new Camera(100, 2);
            //if statement for how many players
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every branch. A NumberOfPlayers value outside
                // 1 to 4 matches no branch and adds no players, score, lives or ghosts.
                Global.player = new Player(16, 438);
                Add(Global.player);
                // Score and Lives each take a single number; player one's Lives always gets -106,
                // which the other branches write as 16-122.
                Add(new Score(16));
                Add(new Lives(-106));
                // Each Ghost gets a unique name, ghost0, ghost1 and so on, and those names must
                // match the strings registered in Global.Ghosts below.
                Add(new Ghost(247, -20, 250, 45, "ghost0"));
                Add(new Ghost(152, -20, 152, 226, "ghost1"));
                Add(new Ghost(100, -20, 100, 320, "ghost2"));
                Add(new Ghost(419, -20, 419, 438, "ghost3"));
                Add(new Ghost(591, -20, 591, 378, "ghost4"));
                Add(new Ghost(559, -20, 559, 224, "ghost5"));
                Add(new Ghost(545, -20, 545, 133, "ghost6"));
                // Registers ghost0 to ghost6; the bound 7 must equal the number of Ghost entities
                // added above, and Global.Ghosts is only added to here, never cleared.
                for (int i = 0; i < 7; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 2)
            {
                // Two players: the same seven ghosts as one player plus ghost7 and ghost8, nine in
                // all.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));//16
                Add(new Lives(16-122));

                // Player two starts at x 672 when it is the last player; with three or four
                // players it starts at x 200 instead.
                Global.player2 = new Player2(672, 438);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));

                Add(new Ghost(247, -20, 250, 45, "ghost0"));
                Add(new Ghost(152, -20, 152, 226, "ghost1"));
                Add(new Ghost(100, -20, 100, 320, "ghost2"));
                Add(new Ghost(419, -20, 419, 438, "ghost3"));
                Add(new Ghost(591, -20, 591, 378, "ghost4"));
                Add(new Ghost(559, -20, 559, 224, "ghost5"));
                Add(new Ghost(545, -20, 545, 133, "ghost6"));
                Add(new Ghost(202, -20, 202, 220, "ghost7"));
                Add(new Ghost(161, -20, 161, 340, "ghost8"));
                // Bound 9 matches ghost0 to ghost8.
                for (int i = 0; i < 9; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                // Three players: ghost9 to ghost11 are added on top of the two-player set, twelve
                // ghosts in all.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(16-122));

                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));

                // Player three takes x 672 here and x 475 with four players, so the
                // highest-numbered player always starts at x 672.
                Global.player3 = new Player3(672, 438);
                Add(Global.player3);
                Add(new Score3(580));
                Add(new Lives3(590));

                Add(new Ghost(247, -20, 250, 45, "ghost0"));
                Add(new Ghost(152, -20, 152, 226, "ghost1"));
                Add(new Ghost(100, -20, 100, 320, "ghost2"));
                Add(new Ghost(419, -20, 419, 438, "ghost3"));
                Add(new Ghost(591, -20, 591, 378, "ghost4"));
                Add(new Ghost(559, -20, 559, 224, "ghost5"));
                Add(new Ghost(545, -20, 545, 133, "ghost6"));
                Add(new Ghost(202, -20, 202, 220, "ghost7"));
                Add(new Ghost(161, -20, 161, 340, "ghost8"));
                Add(new Ghost(126, -20, 126, 443, "ghost9"));
                Add(new Ghost(316, -20, 316, 443, "ghost10"));
                Add(new Ghost(559, -20, 559, 443, "ghost11"));
                // Bound 12 matches ghost0 to ghost11.
                for (int i = 0; i < 12; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 4)
            {
                // Four players get the most ghosts, nineteen: the three-player twelve plus ghost12
                // to ghost18.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(16-122));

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

                Add(new Ghost(247, -20, 250, 45, "ghost0"));
                Add(new Ghost(152, -20, 152, 226, "ghost1"));
                Add(new Ghost(100, -20, 100, 320, "ghost2"));
                Add(new Ghost(419, -20, 419, 438, "ghost3"));
                Add(new Ghost(591, -20, 591, 378, "ghost4"));
                Add(new Ghost(559, -20, 559, 224, "ghost5"));
                Add(new Ghost(545, -20, 545, 133, "ghost6"));
                Add(new Ghost(202, -20, 202, 220, "ghost7"));
                Add(new Ghost(161, -20, 161, 340, "ghost8"));
                Add(new Ghost(126, -20, 126, 443, "ghost9"));
                Add(new Ghost(316, -20, 316, 443, "ghost10"));
                Add(new Ghost(559, -20, 559, 443, "ghost11"));
                Add(new Ghost(308, -20, 308, 37, "ghost12"));
                Add(new Ghost(369, -20, 369, 31, "ghost13"));
                Add(new Ghost(413, -20, 413, 32, "ghost14"));
                Add(new Ghost(450, -20, 450, 31, "ghost15"));
                Add(new Ghost(487, -20, 487, 36, "ghost16"));
                Add(new Ghost(524, -20, 524, 34, "ghost17"));
                Add(new Ghost(559, -20, 559, 29, "ghost18"));
                // Bound 19 matches ghost0 to ghost18.
                for (int i = 0; i < 19; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }

            // Global.music is created only when no track exists yet, so a track left by an earlier
            // scene is reused rather than loaded again.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }

            // Volume and Loop are set only when playback starts here; a track that is already
            // playing keeps its current settings.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = .3f;
                Global.music.Loop = true;
            }

            // The camera joins the scene as an entity after the players, score and ghosts.
            Add(Global.cam);

            //Breaks down the level number into a string so Level:XX can work based on level count
            string level = "09";
            // Each character of "09" becomes its own Numbers entity at y 14, 7 pixels right of the
            // one before: '0' at x 351 and '9' at x 358. The leading zero keeps the label two
            // characters wide.
            int xPos = 0;
            for (var i = 0; i < level.Length; ++i)
            {
                // level[i] + "" turns the char into a one-character string for Numbers.
                Add(new Numbers(351 + xPos, 14, level[i] + "", Color.White, 1, 1));
                xPos = xPos + 7;
            }
            
            // Global flags outlive the scene, so each one is written here instead of keeping
            // whatever the previous level left.
            Global.DoesLevelHasHoles = false;
            Global.IsAirAtTopGoingUp = true;
            Global.areChompersEliminated = true;
            // Ghosts are the only enemy type this constructor spawns, and theirs is the only
            // elimination flag set to false; all the others are set to true.
            Global.areGhostsEliminated = false;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;
            // The pause entity is added last, after every gameplay entity.
            Add(new PausePerson());
        }
        /// <summary>
        /// Runs when the scene starts, after construction: base.Begin first, then the camera is
        /// aimed using 720 by 480 and the position stored in Global.PlayerX and Global.PlayerY, not
        /// one read from Global.player.
        /// </summary>
        public override void Begin()
        {

            base.Begin();
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }
        /// <summary>
        /// base.Update runs every frame; the level-specific work below runs only when the check
        /// that follows passes.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // While group 0 is paused, neither the one-time UI step nor Shared.LevelUpdate runs.
            if (!IsGroupPaused(0))
            {

                // The flag is cleared before the call, so the UI is added only once, even if the
                // game pauses and resumes later.
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    // Adds to Global.GAME.Scene, the scene the game is running, rather than to
                    // this; while the constructor runs, this scene is not yet the running one.
                    Global.AddAllLevelUI(Global.GAME.Scene);

                }

                // Shared per-frame level logic, also given Global.GAME.Scene, runs on every
                // unpaused frame after the one-time UI step.
                Shared.LevelUpdate(Global.GAME.Scene);
            }

        }
        /// <summary>
        /// Adds nothing to the base rendering; all drawing comes from the graphics and entities
        /// added in the constructor.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }

    }
}
