/*
 * Builds the level-ten scene. The constructor reads seven Tiled maps and a separate arrow map, and
 * copies their tile ids into tilemaps stacked 480 pixels apart from top to bottom. It fills one
 * solid-block grid collider and four arrow-direction grid colliders. It then creates the camera,
 * the players, the HUD pieces, the chompers and the whales according to Global.NumberOfPlayers,
 * starts the shared music, draws the level number, and sets the Global flags that tell other code
 * which enemy kinds are absent. Begin places the camera from the player position held in Global.
 * Each unpaused Update adds the common level UI once, runs the shared level logic and counts down
 * a timer that drops water bubbles from alternating sides.
 */
namespace BubbleGame.scenes.Levels
{
    using BubbleGame.entities;
    using BubbleGame.entities.bubbles;
    using BubbleGame.entities.Enemies;
    using BubbleGame.ui;
    using BubbleGame.Utility;
    using Otter;
    using TiledSharp;

    /// <summary>
    /// A level ten scene.
    /// </summary>
    class LevelTen : Scene
    {
        /// <summary>
        /// Scene width in pixels that sizes every tilemap and grid collider below: the 8-pixel
        /// solid grid is 2160 / 8 = 270 cells wide and each 16-pixel arrow grid is 2160 / 16 = 135
        /// cells wide.
        /// </summary>
        public const int _width = 2160;
        /// <summary>
        /// Evaluates to 15 * 16 * 6 = 1440 pixels, which gives the 8-pixel solid grid 1440 / 8 =
        /// 180 rows and each 16-pixel arrow grid 1440 / 16 = 90 rows.
        /// </summary>
        public const int _height = 15 * 16 * 6;

        //global UI bool
        private bool _addGlobalUI = true;

        // tiles
        public TmxMap tmxMap;
        /// <summary>
        /// Solid-block collider tagged 9. Only the first map's layer named "Layer 1" sets its
        /// cells, so the six screens stacked below add graphics but no solid cells.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// Four draw layers for the first screen, each filled from one Tiled layer chosen by name.
        /// They are added to the scene in the order layerFour, layerThree, layerTwo, layerOne.
        /// </summary>
        public Tilemap layerOne, layerTwo, layerThree, layerFour;

        // get the tile arrayws for the arrow tileset
        public TmxMap tmxAirMap;

        // arrow tiles
        public GridCollider right, left, up, down;
        /// <summary>
        /// Tilemaps that hold the arrow tiles only while the four direction colliders are being
        /// filled. Their entities' graphics are cleared afterwards, so arrow cells keep their
        /// colliders but are not drawn.
        /// </summary>
        public Tilemap layerAirRight, layerAirLeft, layerAirUp, layerAirDown;

        //------Add additional tilemaps here. 5, 6, 7, 8 etc. (for each screen level)-------
        //Screen 2, level 11
        public TmxMap tmxMap2;
        /// <summary>
        /// Second screen layers, filled from tmxMap2 the same way as the first screen and drawn at
        /// Y 480.
        /// </summary>
        public Tilemap layerOne2, layerTwo2, layerThree2, layerFour2;
        //Screen 3, level 12
        public TmxMap tmxMap3;
        /// <summary>
        /// Third screen layers, filled from tmxMap3 and drawn at Y 960.
        /// </summary>
        public Tilemap layerOne3, layerTwo3, layerThree3, layerFour3;
        //Screen 4, level 21
        public TmxMap tmxMap4;
        /// <summary>
        /// Fourth screen layers, drawn at Y 1440. This screen and the next three all load the same
        /// map file.
        /// </summary>
        public Tilemap layerOne4, layerTwo4, layerThree4, layerFour4;
        //Screen 5, level 22
        public TmxMap tmxMap5;
        /// <summary>
        /// Fifth screen layers, drawn at Y 1920.
        /// </summary>
        public Tilemap layerOne5, layerTwo5, layerThree5, layerFour5;
        //Screen 6, level 23
        public TmxMap tmxMap6;
        /// <summary>
        /// Sixth screen layers, drawn at Y 2400.
        /// </summary>
        public Tilemap layerOne6, layerTwo6, layerThree6, layerFour6;
        //Screen 7, level 24
        public TmxMap tmxMap7;
        /// <summary>
        /// Seventh and last screen layers, drawn at Y 2880, which is six 480-pixel steps below the
        /// first screen.
        /// </summary>
        public Tilemap layerOne7, layerTwo7, layerThree7, layerFour7;
        //-------------------------------------------------------------------------------

        bool _isSpawnRight = true;
        /// <summary>
        /// Reload value for WaterBubbleTimer. After each bubble spawns, 400 unpaused updates pass
        /// before the next one.
        /// </summary>
        const int WATERTIMERMAX = 400;
        /// <summary>
        /// First countdown value, shorter than WATERTIMERMAX, so the first bubble appears after 50
        /// unpaused updates instead of 400.
        /// </summary>
        int WaterBubbleTimer = 50;

        // initilize the level and verything thats in it
        public LevelTen() : base()
        {
            // add first TiledMap file

            // tiles
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx");
            // All first-screen layers share the 8 x 8 tile sheet and the full scene size, so a
            // non-zero Tiled id n is drawn as tile n - 1 of this image.
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // get the tile arrayws for the arrow tileset
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTenAir.tmx");

            // arrow tiles
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            // The arrow sheet is cut into 16 x 16 tiles, twice the block tile size, so one arrow
            // cell covers the area of four block cells.
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            //------Add additional tilemaps here. 5, 6, 7, 8 etc. (for each screen level)-------
            //Screen 2, level 11
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");
            // The second screen loads its own map but uses the same tile sheet and dimensions as
            // the first screen, so the same id-to-tile rule applies.
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //Screen 3, level 12
            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwelve.tmx");
            // The third screen follows the same pattern with its own map file.
            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //Screen 4, level 21
            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            // Screens four to seven all read one shared map file, each into its own set of four
            // tilemaps, so they show the same layout at four different heights.
            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //Screen 5, level 22
            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //Screen 6, level 23
            tmxMap6 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //Screen 7, level 24
            tmxMap7 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            //-------------------------------------------------------------------------------



            grid = new GridCollider(_width, _height, 8, 8, new int[] { 9 });


            //add grid entity with collider
            Entity gridEntity = new Entity(0, 0, null, grid);
            // The grid entity sits at the origin with no graphic, so grid cell (x, y) covers scene
            // pixels x*8 to x*8+7 horizontally, and the same way vertically.
            Add(gridEntity);

            //enumerate through tmx layers and get gid numbers
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            // Default layer names are taken in reverse map order: map layer 3 names layerOne and
            // map layer 0 names layerFour. These fixed indexes need the map to have at least four
            // layers, or the list access throws.
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            // Each Tiled layer is sent by name to one Otter tilemap. A named sub-layer is
            // registered first, then the tiles are copied into it under that same name.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {

                // The same layer object serves both the sub-layer registration and the cell loop,
                // so a layer's name decides both where it is drawn and whether it adds collision.
                TmxLayer layer = tmxMap.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    // The depth is Count - i. With four map layers, the first one listed gets
                    // depth 4 and the last gets depth 1, so the stacking follows the layer order
                    // in the Tiled file, not the layer names.
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                        }
                        else
                        {
                            // Any layer not named "Layer 1", "Layer 2" or "Layer 3" lands in
                            // layerFour. If several layers have other names, each becomes its own
                            // named sub-layer there.
                            layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                        }
                    }
                }

                // The loops use the map's own size in tiles rather than _width and _height, so
                // only the area the Tiled file covers is written. Cells beyond it stay as the
                // tilemap's defaults.
                for (int y = 0; y < tmxMap.Height; y++)
                {
                    for (int x = 0; x < tmxMap.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap.Width + x;
                        // Row-major lookup. For example, on a map 90 tiles wide, cell x 5, y 2
                        // reads Tiles[2 * 90 + 5], which is Tiles[185].
                        if (layer.Name == "Layer 1")
                        {
                            // Tiled stores 0 for an empty cell, so 0 is skipped. Any other id is
                            // shifted down by one for the zero-based tilemap: Gid 1 becomes tile 0
                            // and Gid 12 becomes tile 11.
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }

                            //Add collision tile to collision array
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // Only "Layer 1" cells become solid. Layers 2 to 4 never touch the
                                // grid, so moving a block to another layer in the map file removes
                                // its collision but keeps its picture.
                                grid.SetTile(x, y, true);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    // The tile is written into the sub-layer named after the map
                                    // layer, the name registered above, so SetTile targets the
                                    // right depth.
                                    layerTwo.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
                                        layerThree.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                    }
                                }
                                else
                                {
                                    // This branch receives every layer whose name matched none of
                                    // the three checks above.
                                    layerFour.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }

                        }
                    }
                }
            }

            //air arrows
            right = new GridCollider(_width, _height, 16, 16, new int[] { 21 });
            // Each arrow direction has its own 16-pixel grid and tag: 21 right, 22 left, 23 up and
            // 24 down. Other code can test a single direction by its tag.
            left = new GridCollider(_width, _height, 16, 16, new int[] { 22 });
            up = new GridCollider(_width, _height, 16, 16, new int[] { 23 });
            down = new GridCollider(_width, _height, 16, 16, new int[] { 24 });

            // Each entity pairs an arrow tilemap with its collider at the origin, so arrow cells
            // line up with scene pixels. For example, cell x 3 spans pixels 48 to 63.
            Entity entityRight = new Entity(0, 0, layerAirRight, right);
            Entity entityLeft = new Entity(0, 0, layerAirLeft, left);
            Entity entityUp = new Entity(0, 0, layerAirUp, up);
            Entity entityDown = new Entity(0, 0, layerAirDown, down);

            // The entities are added before their colliders are filled. The loop below writes into
            // the same collider objects through the right, left, up and down fields.
            Add(entityRight);
            Add(entityLeft);
            Add(entityUp);
            Add(entityDown);

            // Same reversed-index naming as the block layers: map layer 3 names right, 2 names
            // left, 1 names up and 0 names down. The arrow map therefore needs at least four
            // layers.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;

            // Unlike the block loop, a layer whose name is not one of the four directions is
            // ignored entirely. It gets no sub-layer and no tiles.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxAirMap.Layers[i];

                //add additional block tiles to layer. depth is important.
                if (layer.Name == "right")
                {
                    // As with the blocks, the depth is Count - i, so the first arrow layer in the
                    // file gets the highest value.
                    layerAirRight.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "left")
                    {
                        layerAirLeft.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "down")
                        {
                            layerAirDown.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                        }
                        else
                        {
                            if (layer.Name == "up")
                            {
                                layerAirUp.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                            }
                        }
                    }
                }

                // Every arrow layer both draws its tile and marks its own direction collider. For
                // example, a non-empty cell at x 4, y 7 in "up" calls up.SetTile(4, 7, true).
                for (int y = 0; y < tmxAirMap.Height; y++)
                {
                    for (int x = 0; x < tmxAirMap.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxAirMap.Width + x;

                        // Layer names here are the lowercase words "right", "left", "down" and
                        // "up", and the comparison is exact, so a differently cased name in the
                        // map falls through every branch.
                        if (layer.Name == "right")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerAirRight.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                            //Add collision tile to collision array
                            if (layer.Tiles[index].Gid != 0)
                            {
                                // The collider cell is set whenever the cell is non-empty,
                                // separately from the drawing step. The steering area therefore
                                // matches the arrows painted in the map file.
                                right.SetTile(x, y, true);
                            }
                        }
                        else
                        {
                            if (layer.Name == "left")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerAirLeft.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                                //Add collision tile to collision array
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    left.SetTile(x, y, true);
                                }
                            }
                            else
                            {
                                if (layer.Name == "down")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
                                        layerAirDown.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                    }
                                    //Add collision tile to collision array
                                    if (layer.Tiles[index].Gid != 0)
                                    {
                                        down.SetTile(x, y, true);
                                    }
                                }
                                else
                                {
                                    if (layer.Name == "up")
                                    {
                                        if (layer.Tiles[index].Gid != 0)
                                        {
                                            layerAirUp.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                        }
                                        //Add collision tile to collision array
                                        if (layer.Tiles[index].Gid != 0)
                                        {
                                            up.SetTile(x, y, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //remove arrow tilemaps from graphics
            entityRight.ClearGraphics();
            // Clearing the graphics leaves the entities and their colliders in the scene. Code
            // that checks tags 21 to 24 still sees the arrows, but nothing is rendered for them.
            entityLeft.ClearGraphics();
            entityUp.ClearGraphics();
            entityDown.ClearGraphics();

            //add in the tilemap(s)
            AddGraphic(layerFour);
            // The first-screen layers enter the scene's graphic list in the order layerFour,
            // layerThree, layerTwo, layerOne, so swapping these lines changes that order.
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            //-------------------------------------------------------------------------------
            //add in the tilemap to the border if level with border

            //enumerate through tmx layers and get gid numbers
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            // The second screen repeats the first screen's name routing, but none of its cells are
            // written to grid, so its blocks are visual only.
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;

            // Same depth rule as before: map layer i gets depth tmxMap2.Layers.Count - i.
            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap2.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    layerOne2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                        }
                        else
                        {
                            layerFour2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                        }
                    }
                }

                for (int y = 0; y < tmxMap2.Height; y++)
                {
                    for (int x = 0; x < tmxMap2.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap2.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerTwo2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
                                        layerThree2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                    }
                                }
                                else
                                {
                                    layerFour2.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }

                        }
                    }
                }
            }

            // AddGraphic returns the graphic, so Y can be set on the same line. Y 480 places the
            // second screen one 480-pixel step below the first.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;
            //-------------------------------------
            //add in the tilemap to the border if level with border

            //enumerate through tmx layers and get gid numbers
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;

            // The third screen uses the same routing as the others, again without collision.
            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap3.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    layerOne3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                        }
                        else
                        {
                            layerFour3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                        }
                    }
                }

                for (int y = 0; y < tmxMap3.Height; y++)
                {
                    for (int x = 0; x < tmxMap3.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap3.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne3.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerTwo3.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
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
                }
            }

            // Y 960 is 2 * 480, directly under the second screen.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;
            //-------------------------------------
            //add in the tilemap to the border if level with border

            //enumerate through tmx layers and get gid numbers
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;

            // The fourth screen is the first of the four copies of the shared map.
            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap4.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    layerOne4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                        }
                        else
                        {
                            layerFour4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                        }
                    }
                }

                for (int y = 0; y < tmxMap4.Height; y++)
                {
                    for (int x = 0; x < tmxMap4.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap4.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne4.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerTwo4.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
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
                }
            }

            // Y 1440 is 3 * 480, which equals _height.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;
            //-------------------------------------
            //add in the tilemap to the border if level with border

            //enumerate through tmx layers and get gid numbers
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;

            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap5.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    layerOne5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                        }
                        else
                        {
                            layerFour5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                        }
                    }
                }

                for (int y = 0; y < tmxMap5.Height; y++)
                {
                    for (int x = 0; x < tmxMap5.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap5.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne5.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerTwo5.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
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
                }
            }
            // Y 1920 is 4 * 480, the fifth screen.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;
            //-------------------------------------

            //enumerate through tmx layers and get gid numbers
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;

            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap6.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    layerOne6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                        }
                        else
                        {
                            layerFour6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                        }
                    }
                }

                for (int y = 0; y < tmxMap6.Height; y++)
                {
                    for (int x = 0; x < tmxMap6.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap6.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne6.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerTwo6.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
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
                }
            }
            // Y 2400 is 5 * 480, the sixth screen.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;
            //-------------------------------------

            //enumerate through tmx layers and get gid numbers
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;

            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap7.Layers[i];
                //add additional block tiles to layer. depth is important.
                if (layer.Name == "Layer 1")
                {
                    layerOne7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                }
                else
                {
                    if (layer.Name == "Layer 2")
                    {
                        layerTwo7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                    }
                    else
                    {
                        if (layer.Name == "Layer 3")
                        {
                            layerThree7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                        }
                        else
                        {
                            layerFour7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                        }
                    }
                }

                for (int y = 0; y < tmxMap7.Height; y++)
                {
                    for (int x = 0; x < tmxMap7.Width; x++)
                    {
                        //index of 1d array from xy coord
                        //converting into 2d array
                        int index = y * tmxMap7.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[index].Gid != 0)
                            {
                                layerOne7.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            if (layer.Name == "Layer 2")
                            {
                                if (layer.Tiles[index].Gid != 0)
                                {
                                    layerTwo7.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                                }
                            }
                            else
                            {
                                if (layer.Name == "Layer 3")
                                {
                                    if (layer.Tiles[index].Gid != 0)
                                    {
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
                }
            }
            // Y 2880 is 6 * 480, the seventh and lowest screen.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;




            //-------------------------------------------------------------------------------

            //-------------------------------------------------------------------------------

            //Create the camera
            Global.cam = new Camera(100, 2);
            //add game objects
            if (Global.NumberOfPlayers == 1)
            {
                // Every player-count branch starts with the same Player at x 16, y 438.
                // Global.player is assigned before Add, so code that reads the global finds this
                // instance.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));

                //add Enemies
                Add(new Chomper(193, -20, 193, 94, "chomper0"));
                // Each chomper gets its x twice, a start y of -20 above the top edge, a second y,
                // and a unique name.
                Add(new Chomper(516, -20, 516, 92, "chomper1"));
                Add(new Chomper(318, -20, 318, 442, "chomper2"));
                Add(new Chomper(407, -20, 407, 443, "chomper3"));
                // The loop registers the same names passed to the constructors, so its count must
                // match the chompers added: 4 here gives chomper0 to chomper3.
                for (int i = 0; i < 4; i++)
                    Global.Chompers.Add("chomper" + i);

                //Add whales
                Add(new Whale(291, -20, 291, 274, "whale0"));
                // The second y is 114 * 2 = 228.
                Add(new Whale(352, -20, 352, 114 * 2, "whale1"));
                Add(new Whale(419, -20, 419, 138 * 2, "whale2"));
                // Three whales were added, so the loop registers whale0 to whale2.
                for (int i = 0; i < 3; i++)
                    Global.Whales.Add("whale" + i);
            }
            // These are separate if blocks, but the player counts 1 to 4 exclude each other, so at
            // most one block runs. Any other value adds no players, HUD or enemies.
            if (Global.NumberOfPlayers == 2)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));

                // The second player starts at 112 * 6 = 672 on the same row, y 438, as the first
                // player.
                Global.player2 = new Player2(112 * 6, 438);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));

                //add Enemies
                Add(new Chomper(193, -20, 193, 94, "chomper0"));
                Add(new Chomper(516, -20, 516, 92, "chomper1"));
                Add(new Chomper(318, -20, 318, 442, "chomper2"));
                Add(new Chomper(407, -20, 407, 443, "chomper3"));
                // Two players add chomper4 and chomper5 to the single-player four, and the
                // registration loop rises to 6.
                Add(new Chomper(218, -20, 218, 135, "chomper4"));
                Add(new Chomper(491, -20, 491, 137, "chomper5"));
                for (int i = 0; i < 6; i++)
                    Global.Chompers.Add("chomper" + i);

                //Add whales
                Add(new Whale(291, -20, 291, 274, "whale0"));
                Add(new Whale(352, -20, 352, 114 * 2, "whale1"));
                Add(new Whale(419, -20, 419, 138 * 2, "whale2"));
                // whale3 adds a fourth whale with second y 146 * 2 = 292, and the loop count
                // becomes 4.
                Add(new Whale(360, -20, 360, 146 * 2, "whale3"));
                for (int i = 0; i < 4; i++)
                    Global.Whales.Add("whale" + i);
            }
            if (Global.NumberOfPlayers == 3)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));

                // With three players, Player2 moves to x 200 and Player3 takes the x 672 position
                // used by Player2 in the two-player case.
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));

                Global.player3 = new Player3(112 * 6, 438);
                Add(Global.player3);
                Add(new Score3(580));
                Add(new Lives3(590));

                //add Enemies
                Add(new Chomper(193, -20, 193, 94, "chomper0"));
                Add(new Chomper(516, -20, 516, 92, "chomper1"));
                Add(new Chomper(318, -20, 318, 442, "chomper2"));
                Add(new Chomper(407, -20, 407, 443, "chomper3"));
                Add(new Chomper(218, -20, 218, 135, "chomper4"));
                Add(new Chomper(491, -20, 491, 137, "chomper5"));
                // Three players bring the chompers to eight (chomper0 to chomper7), and the loop
                // below registers 8.
                Add(new Chomper(242, -20, 242, 181, "chomper6"));
                Add(new Chomper(470, -20, 470, 183, "chomper7"));
                for (int i = 0; i < 8; i++)
                    Global.Chompers.Add("chomper" + i);

                //Add whales
                Add(new Whale(291, -20, 291, 274, "whale0"));
                Add(new Whale(352, -20, 352, 114 * 2, "whale1"));
                Add(new Whale(419, -20, 419, 138 * 2, "whale2"));
                Add(new Whale(360, -20, 360, 146 * 2, "whale3"));
                // whale4's second y, 131, is written directly rather than as a doubled value.
                Add(new Whale(357, -20, 357, 131, "whale4"));
                for (int i = 0; i < 5; i++)
                    Global.Whales.Add("whale" + i);
            }
            if (Global.NumberOfPlayers == 4)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));

                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));

                // With four players, the starting x values are 16, 200, 475 and 672, all on row
                // 438.
                Global.player3 = new Player3(475, 438);
                Add(Global.player3);
                Add(new Score3(416));
                Add(new Lives3(350));

                Global.player4 = new Player4(112 * 6, 438);
                Add(Global.player4);
                Add(new Score4(580));
                Add(new Lives4(590));

                //add Enemies
                Add(new Chomper(193, -20, 193, 94, "chomper0"));
                Add(new Chomper(516, -20, 516, 92, "chomper1"));
                Add(new Chomper(318, -20, 318, 442, "chomper2"));
                Add(new Chomper(407, -20, 407, 443, "chomper3"));
                Add(new Chomper(218, -20, 218, 135, "chomper4"));
                Add(new Chomper(491, -20, 491, 137, "chomper5"));
                Add(new Chomper(242, -20, 242, 181, "chomper6"));
                Add(new Chomper(470, -20, 470, 183, "chomper7"));
                // Each extra player adds two chompers and one whale, so four players give ten
                // chompers and six whales, matching the loop counts 10 and 6.
                Add(new Chomper(265, -20, 265, 232, "chomper8"));
                Add(new Chomper(445, -20, 445, 230, "chomper9"));
                for (int i = 0; i < 10; i++)
                    Global.Chompers.Add("chomper" + i);

                //Add whales
                Add(new Whale(291, -20, 291, 274, "whale0"));
                Add(new Whale(352, -20, 352, 114 * 2, "whale1"));
                Add(new Whale(419, -20, 419, 138 * 2, "whale2"));
                Add(new Whale(360, -20, 360, 146 * 2, "whale3"));
                Add(new Whale(357, -20, 357, 131, "whale4"));
                Add(new Whale(360, -20, 360, 99, "whale5"));
                for (int i = 0; i < 6; i++)
                    Global.Whales.Add("whale" + i);
            }

            // The music object lives in Global and is created only while none exists. A track
            // already loaded by an earlier scene is kept rather than replaced.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }
            //play music if not playing
            if (!Global.music.IsPlaying)
            {
                // Only a stopped track is restarted, set to volume 0.3 and set to loop. A track
                // already playing keeps its current volume and position.
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            //add Camera
            Add(Global.cam);

            //add level Numbers
            //screen:level digits
            string levelNum = "10";
            // Each character of levelNum becomes one Numbers entity, 7 pixels to the right of the
            // previous one. "1" goes at x 351 and "0" at x 358, both at y 14.
            int digitSpacing = 0;
            for (int i = 0; i < levelNum.Length; i++)
            {
                //add this for levels with and without border
                Add(new Numbers(351 + digitSpacing, 14 + 0, levelNum[i].ToString(), Color.White, 1, 1));
                // The spacing grows after each digit, so a three-character string would put its
                // third digit at x 365.
                digitSpacing += 7;
            }

            //set which enemies the level has
            Global.DoesLevelHasHoles = true;
            // The level has holes, and the air is not marked as rising at the top.
            Global.IsAirAtTopGoingUp = false;
            // Chompers and whales are the only kinds marked as not eliminated, matching the two
            // enemy types created above. Every kind this level never creates is set to true.
            Global.areChompersEliminated = false;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = false;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // The pause entity is added last, after players, enemies, camera and HUD.
            Add(new PausePerson());

        }//close constructor

        /// <summary>
        /// Begin the scene.
        /// </summary>
        public override void Begin()
        {
            // base.Begin runs first, then the camera is adjusted with 720 and 480, which are 2160
            // / 3 and 1440 / 3, and the player position stored in Global.
            base.Begin();

            //Start and set the camera
            //first num is offset
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }//close begin

        /// <summary>
        /// Update the scene.
        /// </summary>
        public override void Update()
        {
            // The engine update runs before the level logic, including while paused. Everything
            // after it runs only when group 0 is not paused.
            base.Update();

            //------------
            //if not paused
            if (!IsGroupPaused(0))
            {
                // This flag makes AddAllLevelUI run only on the first unpaused update, when the
                // constructor has finished and the game's current scene can receive the UI.
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }

                // The shared per-level logic receives the game's current scene, not a direct
                // reference to this object.
                Shared.LevelUpdate(Global.GAME.Scene);

                // The timer sits inside the pause check, so it freezes while group 0 is paused.
                if(WaterBubbleTimer > 0)
                {
                    WaterBubbleTimer--;
                }
                // A trace with the starting values: the timer reaches 0 after 50 updates, resets
                // to 400 and spawns a bubble. The next bubbles follow every 400 unpaused updates.
                if (WaterBubbleTimer <= 0)
                {
                    WaterBubbleTimer = WATERTIMERMAX;

                    // _isSpawnRight starts true, so the first bubble drops at x 547 and the next
                    // at x 167. The side alternates on every spawn, always from y -20 above the
                    // top edge.
                    if (_isSpawnRight)
                    {
                        _isSpawnRight = false;
                        Add(new WaterBubble(547, -20, "default"));
                    }
                    else
                    {
                        _isSpawnRight = true;
                        Add(new WaterBubble(167, -20, "default"));
                    }
                }
                

            }//close pause
            //----------


        }//close update

        /// <summary>
        /// Render the scene, use Draw methods inside.
        /// </summary>
        public override void Render()
        {
            // Rendering is left entirely to the base scene, which draws the graphics and entities
            // added in the constructor.
            base.Render();
        }//close render

    }//close class 
}//close namespace
