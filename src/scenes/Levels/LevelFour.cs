/*
 * Builds a playable stage as an Otter scene. The constructor parses eight Tiled maps, copies their
 * tile ids into sets of four tilemaps each, and marks solid and airflow cells in grid colliders.
 * The first map supplies both the base stage graphics and the only solid grid, while a separate
 * air map fills four direction colliders whose arrow graphics are then cleared so only their
 * collision stays. The other six maps are only drawn, at Y offsets from 480 to 2880. The
 * constructor then replaces the camera, spawns players, HUD and chompers by the global player
 * count, starts shared music and sets global level flags. Update adds the global level UI once and
 * runs a shared per-frame routine while group 0 is unpaused.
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
    /// Scene for the level shown as "04". All setup is done in the constructor, and much of its
    /// state goes into static Global fields rather than staying here.
    /// </summary>
    class LevelFour : Scene
    {
        // scene Attributes
        public const int _width = 2160; // Add to _SceneDimensions for GetCamPos() Purposes / Scene Defaults
        /// <summary>
        /// Scene height in pixels, giving 180 rows of 8-pixel tiles or 90 rows of 16-pixel tiles
        /// for the tilemaps and colliders built from it.
        /// </summary>
        public const int _height = 1440; // Add to _SceneDimensions for GetCamPos() Purposes / Scene Defaults

        // Restart Stuff
        private bool _addGlobalUI; // Restart Stuff

        // tmx Attributes
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collision grid with 8-pixel cells. Only tiles from the first map's layer named
        /// "Layer 1" set cells in it.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// The first map is drawn through four tilemaps: layerOne takes "Layer 1", layerTwo "Layer
        /// 2", layerThree "Layer 3", and layerFour every layer with any other name.
        /// </summary>
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;
        /// <summary>
        /// Separate map with airflow layers named right, left, up and down, laid out on a 16-pixel
        /// grid.
        /// </summary>
        public TmxMap tmxAirMap;
        /// <summary>
        /// One collider per airflow direction. Each is filled only from the air-map layer of the
        /// same name, and each carries its own tag (21 to 24) so the four can be told apart.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps for the air layers. They are filled like the others, but their entities'
        /// graphics are cleared, so they never render.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;
        /// <summary>
        /// The six maps with suffixes 2 to 7 repeat the four-tilemap pattern of the first map but
        /// only feed graphics, never colliders.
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
        /// Loads and wires everything before the scene starts. Each map file must hold at least
        /// four layers, because Layers[0] to Layers[3] are read by position before any name is
        /// checked.
        /// </summary>
        public LevelFour() : base()
        {
            // Arms the one-time call to Global.AddAllLevelUI that Update makes on the first
            // unpaused frame.
            this._addGlobalUI = true; // Restart Stuff

            // tmx
            this.tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFour.tmx"); //filepath to .tmx file
            // Every 8-pixel tilemap in this scene uses the same sprite sheet, so a tile id from
            // any of the seven stage maps indexes into that one sheet.
            this.layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            this.tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFourAir.tmx"); //filepath to .tmx file
            // Air arrows use their own sheet with 16-pixel tiles, matching the 16-pixel cells of
            // the four direction colliders.
            this.layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", LevelFour._width, LevelFour._height, 16, 16); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", LevelFour._width, LevelFour._height, 16, 16); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", LevelFour._width, LevelFour._height, 16, 16); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", LevelFour._width, LevelFour._height, 16, 16); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            // All eight map files are parsed when the scene object is constructed, not when it
            // begins, so every file must be readable at that point.
            this.tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFive.tmx"); //filepath to .tmx file
            this.layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            this.tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSix.tmx"); //filepath to .tmx file
            this.layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            this.tmxMap4 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx"); //filepath to .tmx file
            this.layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            this.tmxMap5 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx"); //filepath to .tmx file
            this.layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            this.tmxMap6 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx"); //filepath to .tmx file
            this.layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            this.tmxMap7 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx"); //filepath to .tmx file
            this.layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions
            this.layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", LevelFour._width, LevelFour._height, 8, 8); //filepath to .png sprite sheet used // Dimensions of Scene (in pixels) // tile dimensions

            // Uses 8-pixel cells to line up with the first map's tiles, so tile (j, k) covers
            // pixels 8j to 8j+7 across and 8k to 8k+7 down. The collider is tagged 9.
            this.grid = new GridCollider(LevelFour._width, LevelFour._height, 8, 8, new int[] { 9 }); // Collision Stuff
            // Wraps the solid grid in an entity at the origin with no graphic, so solid cells
            // collide without drawing anything themselves.
            Entity __gridEntity = new Entity(0, 0, null, this.grid); // Collision Stuff
            this.Add(__gridEntity); // Collision Stuff

            // tmx layering Stuff
            layerOne.DefaultLayerName = this.tmxMap.Layers[3].Name;
            // Default layer names are taken by position, counting back from index 3, so layerOne
            // pairs with the fourth layer in the file and layerFour with the first. A map with
            // fewer than four layers throws here.
            layerTwo.DefaultLayerName = this.tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = this.tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = this.tmxMap.Layers[0].Name;
            // Walks the layers in file order. Each layer is registered on its tilemap before its
            // cells are written in the same pass, so SetTile always targets a layer that already
            // exists.
            for (int i = 0; i < this.tmxMap.Layers.Count; i++)
            {
                // Routing is by exact, case-sensitive layer name. Anything other than "Layer 1",
                // "Layer 2" or "Layer 3" falls through to layerFour, including a misspelled name.
                TmxLayer __TmxLayer = this.tmxMap.Layers[i];
                if (__TmxLayer.Name == "Layer 1")
                {
                    // The depth Layers.Count - i reverses file order: with four layers, index 0
                    // gets depth 4 and index 3 gets depth 1.
                    this.layerOne.AddLayer(__TmxLayer.Name, this.tmxMap.Layers.Count - i);
                }
                else if (__TmxLayer.Name == "Layer 2")
                {
                    this.layerTwo.AddLayer(__TmxLayer.Name, this.tmxMap.Layers.Count - i);
                }
                else if (__TmxLayer.Name == "Layer 3")
                {
                    this.layerThree.AddLayer(__TmxLayer.Name, this.tmxMap.Layers.Count - i);
                }
                else
                {
                    this.layerFour.AddLayer(__TmxLayer.Name, this.tmxMap.Layers.Count - i);
                }
                // Columns are the outer loop and rows the inner. Both bounds come from the map's
                // own size in tiles, not from the tilemap's pixel size.
                for (int j = 0; j < this.tmxMap.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap.Height; k++)
                    {
                        // TMX stores tiles row by row, so cell (j, k) is at k * Width + j. In a
                        // map 270 tiles wide, column 3 of row 2 is 2 * 270 + 3 = 543.
                        int index = k * this.tmxMap.Width + j;
                        if (__TmxLayer.Name == "Layer 1")
                        {
                            // In TMX, gid 0 means an empty cell, so empty cells are skipped and
                            // keep whatever the tilemap already holds.
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                // Gids count from 1 when a map has a single tileset whose first
                                // gid is 1, so subtracting 1 gives a zero-based index into the
                                // sheet: gid 1 draws tile 0, gid 10 draws tile 9.
                                this.layerOne.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                            // The same non-empty test is used again to mark collision. Only this
                            // branch touches the solid grid, so tiles on the other layers never
                            // block movement.
                            if (__TmxLayer.Tiles[index].Gid != 0) // Collision Stuff
                            {
                                // Marks cell (j, k) solid. For j = 4 and k = 10 that spans pixels
                                // 32 to 39 across and 80 to 87 down.
                                this.grid.SetTile(j, k, true); // Collision Stuff
                            }
                        }
                        else if (__TmxLayer.Name == "Layer 2")
                        {
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                this.layerTwo.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                        }
                        else if (__TmxLayer.Name == "Layer 3")
                        {
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                this.layerThree.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                        }
                        else
                        {
                            this.layerFour.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                        }
                    }
                }
            }

            // AirMap parts
            this.right = new GridCollider(LevelFour._width, LevelFour._height, 16, 16, new int[] { 21 }); // Collision Stuff
            // All four direction colliders use 16-pixel cells, twice the size of the solid grid's.
            // Air tile (j, k) covers pixels 16j to 16j+15 in each axis.
            this.left = new GridCollider(LevelFour._width, LevelFour._height, 16, 16, new int[] { 22 }); // Collision Stuff
            this.up = new GridCollider(LevelFour._width, LevelFour._height, 16, 16, new int[] { 23 }); // Collision Stuff
            this.down = new GridCollider(LevelFour._width, LevelFour._height, 16, 16, new int[] { 24 }); // Collision Stuff
            // Each direction entity starts with its arrow tilemap as its graphic and its collider
            // as its hitbox. The graphic is removed later, after the tilemap has been filled.
            Entity gridAirRight = new Entity(0, 0, this.layerAirRight, this.right); // Collision Stuff
            Entity gridAirLeft = new Entity(0, 0, this.layerAirLeft, this.left); // Collision Stuff
            Entity gridAirUp = new Entity(0, 0, this.layerAirUp, this.up); // Collision Stuff
            Entity gridAirDown = new Entity(0, 0, this.layerAirDown, this.down); // Collision Stuff
            // The four direction entities go into the scene before any of their cells are set by
            // the loop below.
            this.Add(gridAirRight); // Collision Stuff
            this.Add(gridAirLeft); // Collision Stuff
            this.Add(gridAirUp); // Collision Stuff
            this.Add(gridAirDown); // Collision Stuff

            // tmxAirMap layering Stuff 
            layerAirRight.DefaultLayerName = this.tmxAirMap.Layers[3].Name;
            // As with the first map, these positional reads need at least four layers in the air
            // map or they throw.
            layerAirLeft.DefaultLayerName = this.tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = this.tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = this.tmxAirMap.Layers[0].Name;
            // Same single pass as the first map, but there is no fallback branch. A layer whose
            // name is not one of the four direction words is neither registered nor read, and its
            // tiles are ignored.
            for (int i = 0; i < this.tmxAirMap.Layers.Count; i++)
            {
                TmxLayer __TmxLayer = this.tmxAirMap.Layers[i];

                // Down is tested before up here, which has no effect because each name can reach
                // only one branch.
                if (__TmxLayer.Name == "right")
                {
                    // Same reversing depth rule as the stage layers: with four air layers, index 0
                    // gets depth 4.
                    this.layerAirRight.AddLayer(__TmxLayer.Name, this.tmxAirMap.Layers.Count - i);
                }
                else if (__TmxLayer.Name == "left")
                {
                    this.layerAirLeft.AddLayer(__TmxLayer.Name, this.tmxAirMap.Layers.Count - i);
                }
                else if (__TmxLayer.Name == "down")
                {
                    this.layerAirDown.AddLayer(__TmxLayer.Name, this.tmxAirMap.Layers.Count - i);
                }
                else if (__TmxLayer.Name == "up")
                {
                    this.layerAirUp.AddLayer(__TmxLayer.Name, this.tmxAirMap.Layers.Count - i);
                }

                
                // Same row-major indexing, using the air map's own width and height in tiles.
                for (int j = 0; j < this.tmxAirMap.Width; j++)
                {
                    for (int k = 0; k < this.tmxAirMap.Height; k++)
                    {
                        int index = k * this.tmxAirMap.Width + j;

                        // Each direction branch both draws the arrow and marks its own collider,
                        // so a tile in the "right" layer sets cells only in the right collider.
                        if (__TmxLayer.Name == "right")
                        {
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                this.layerAirRight.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                            if (__TmxLayer.Tiles[index].Gid != 0) // Collision Stuff
                            {
                                // Coordinates are in 16-pixel units: j = 5, k = 3 marks pixels 80
                                // to 95 across and 48 to 63 down.
                                this.right.SetTile(j, k, true); // Collision Stuff
                            }
                        }
                        else if (__TmxLayer.Name == "left")
                        {
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                this.layerAirLeft.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                            if (__TmxLayer.Tiles[index].Gid != 0) // Collision Stuff
                            {
                                this.left.SetTile(j, k, true); // Collision Stuff
                            }
                        }                        
                        else if (__TmxLayer.Name == "down")
                        {
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                this.layerAirDown.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                            if (__TmxLayer.Tiles[index].Gid != 0) // Collision Stuff
                            {
                                this.down.SetTile(j, k, true); // Collision Stuff
                            }
                        }
                        else if (__TmxLayer.Name == "up")
                        {
                            if (__TmxLayer.Tiles[index].Gid != 0)
                            {
                                this.layerAirUp.SetTile(j, k, (__TmxLayer.Tiles[index].Gid - 1), __TmxLayer.Name);
                            }
                            if (__TmxLayer.Tiles[index].Gid != 0) // Collision Stuff
                            {
                                this.up.SetTile(j, k, true); // Collision Stuff
                            }
                        }
                    }
                }
            }
            // silent fix for the "up" colliders when player is facing up and in the air
            gridAirRight.ClearGraphics();
            // These four calls strip the arrow graphics from the direction entities while leaving
            // their colliders in place. Airflow still acts through the colliders, but no arrows
            // are drawn.
            gridAirLeft.ClearGraphics();
            gridAirUp.ClearGraphics();
            gridAirDown.ClearGraphics();
            // Silent Fix


            this.AddGraphic(layerFour);
            this.AddGraphic(layerThree);
            this.AddGraphic(layerTwo);
            this.AddGraphic(layerOne);
            // Add graphic second Layer
            this.layerOne2.DefaultLayerName = this.tmxMap2.Layers[3].Name;
            // Second map: the same default-name, registration and fill steps as the first, but no
            // branch writes to any collider, so these tiles are visual only.
            this.layerTwo2.DefaultLayerName = this.tmxMap2.Layers[2].Name;
            this.layerThree2.DefaultLayerName = this.tmxMap2.Layers[1].Name;
            this.layerFour2.DefaultLayerName = this.tmxMap2.Layers[0].Name;
            // Same name routing and depth rule as the first map. Each layer is registered on its
            // tilemap, then its cells are filled.
            for (int i = 0; i < this.tmxMap2.Layers.Count; i++)
            {
                TmxLayer __TmxLayer2 = this.tmxMap2.Layers[i];
                if (__TmxLayer2.Name == "Layer 1")
                {
                    this.layerOne2.AddLayer(__TmxLayer2.Name, this.tmxMap2.Layers.Count - i);
                }
                else if (__TmxLayer2.Name == "Layer 2")
                {
                    this.layerTwo2.AddLayer(__TmxLayer2.Name, this.tmxMap2.Layers.Count - i);
                }
                else if (__TmxLayer2.Name == "Layer 3")
                {
                    this.layerThree2.AddLayer(__TmxLayer2.Name, this.tmxMap2.Layers.Count - i);
                }
                else
                {
                    this.layerFour2.AddLayer(__TmxLayer2.Name, this.tmxMap2.Layers.Count - i);
                }
                for (int j = 0; j < this.tmxMap2.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap2.Height; k++)
                    {
                        // Same row-major index. In a map 270 tiles wide, cell (0, 1) reads index
                        // 270, the first tile of the second row.
                        int index = k * this.tmxMap2.Width + j;
                        if (__TmxLayer2.Name == "Layer 1")
                        {
                            if (__TmxLayer2.Tiles[index].Gid != 0)
                            {
                                // Gid 1 becomes tile 0 of the shared sheet. Empty cells are
                                // skipped as before.
                                this.layerOne2.SetTile(j, k, (__TmxLayer2.Tiles[index].Gid - 1), __TmxLayer2.Name);
                            }
                        }
                        else if (__TmxLayer2.Name == "Layer 2")
                        {
                            if (__TmxLayer2.Tiles[index].Gid != 0)
                            {
                                this.layerTwo2.SetTile(j, k, (__TmxLayer2.Tiles[index].Gid - 1), __TmxLayer2.Name);
                            }
                        }
                        else if (__TmxLayer2.Name == "Layer 3")
                        {
                            if (__TmxLayer2.Tiles[index].Gid != 0)
                            {
                                this.layerThree2.SetTile(j, k, (__TmxLayer2.Tiles[index].Gid - 1), __TmxLayer2.Name);
                            }
                        }
                        else
                        {
                            this.layerFour2.SetTile(j, k, (__TmxLayer2.Tiles[index].Gid - 1), __TmxLayer2.Name);
                        }
                    }
                }
            }
            // Shift Up 480 
            (this.AddGraphic(layerFour2)).Y = 480;
            (this.AddGraphic(layerThree2)).Y = 480;
            (this.AddGraphic(layerTwo2)).Y = 480;
            (this.AddGraphic(layerOne2)).Y = 480;

            // Add graphic third Layer
            this.layerOne3.DefaultLayerName = this.tmxMap3.Layers[3].Name;
            // Each later map is placed 480 pixels further along Y than the one before: map n sits
            // at 480 × (n − 1), so map 2 is at 480, map 3 at 960 and map 7 at 2880. AddGraphic
            // returns the graphic it added, and Y is set on that returned graphic.
            this.layerTwo3.DefaultLayerName = this.tmxMap3.Layers[2].Name;
            this.layerThree3.DefaultLayerName = this.tmxMap3.Layers[1].Name;
            this.layerFour3.DefaultLayerName = this.tmxMap3.Layers[0].Name;
            // Every layer of this map is visited, including ones with unknown names, which are
            // routed to layerFour3.
            for (int i = 0; i < this.tmxMap3.Layers.Count; i++)
            {
                TmxLayer __TmxLayer3 = this.tmxMap3.Layers[i];
                if (__TmxLayer3.Name == "Layer 1")
                {
                    this.layerOne3.AddLayer(__TmxLayer3.Name, this.tmxMap3.Layers.Count - i);
                }
                else if (__TmxLayer3.Name == "Layer 2")
                {
                    this.layerTwo3.AddLayer(__TmxLayer3.Name, this.tmxMap3.Layers.Count - i);
                }
                else if (__TmxLayer3.Name == "Layer 3")
                {
                    this.layerThree3.AddLayer(__TmxLayer3.Name, this.tmxMap3.Layers.Count - i);
                }
                else
                {
                    this.layerFour3.AddLayer(__TmxLayer3.Name, this.tmxMap3.Layers.Count - i);
                }
                for (int j = 0; j < this.tmxMap3.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap3.Height; k++)
                    {
                        // Index for cell (j, k) in this map, using its own width.
                        int index = k * this.tmxMap3.Width + j;
                        if (__TmxLayer3.Name == "Layer 1")
                        {
                            if (__TmxLayer3.Tiles[index].Gid != 0)
                            {
                                this.layerOne3.SetTile(j, k, (__TmxLayer3.Tiles[index].Gid - 1), __TmxLayer3.Name);
                            }
                        }
                        else if (__TmxLayer3.Name == "Layer 2")
                        {
                            if (__TmxLayer3.Tiles[index].Gid != 0)
                            {
                                this.layerTwo3.SetTile(j, k, (__TmxLayer3.Tiles[index].Gid - 1), __TmxLayer3.Name);
                            }
                        }
                        else if (__TmxLayer3.Name == "Layer 3")
                        {
                            if (__TmxLayer3.Tiles[index].Gid != 0)
                            {
                                this.layerThree3.SetTile(j, k, (__TmxLayer3.Tiles[index].Gid - 1), __TmxLayer3.Name);
                            }
                        }
                        else
                        {
                            this.layerFour3.SetTile(j, k, (__TmxLayer3.Tiles[index].Gid - 1), __TmxLayer3.Name);
                        }
                    }
                }
            }
            // Shift Up 960 
            (this.AddGraphic(layerFour3)).Y = 960;
            (this.AddGraphic(layerThree3)).Y = 960;
            (this.AddGraphic(layerTwo3)).Y = 960;
            (this.AddGraphic(layerOne3)).Y = 960;

            // Add graphic fourth Layer
            this.layerOne4.DefaultLayerName = this.tmxMap4.Layers[3].Name;
            // Fourth map, placed at Y 1440 after filling. Its first four layers must exist for
            // these default-name reads.
            this.layerTwo4.DefaultLayerName = this.tmxMap4.Layers[2].Name;
            this.layerThree4.DefaultLayerName = this.tmxMap4.Layers[1].Name;
            this.layerFour4.DefaultLayerName = this.tmxMap4.Layers[0].Name;
            // Same depth rule: with four layers, depths run 4, 3, 2, 1 in file order.
            for (int i = 0; i < this.tmxMap4.Layers.Count; i++)
            {
                TmxLayer __TmxLayer4 = this.tmxMap4.Layers[i];
                if (__TmxLayer4.Name == "Layer 1")
                {
                    this.layerOne4.AddLayer(__TmxLayer4.Name, this.tmxMap4.Layers.Count - i);
                }
                else if (__TmxLayer4.Name == "Layer 2")
                {
                    this.layerTwo4.AddLayer(__TmxLayer4.Name, this.tmxMap4.Layers.Count - i);
                }
                else if (__TmxLayer4.Name == "Layer 3")
                {
                    this.layerThree4.AddLayer(__TmxLayer4.Name, this.tmxMap4.Layers.Count - i);
                }
                else
                {
                    this.layerFour4.AddLayer(__TmxLayer4.Name, this.tmxMap4.Layers.Count - i);
                }
                for (int j = 0; j < this.tmxMap4.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap4.Height; k++)
                    {
                        // Row-major index, as for every map in this scene.
                        int index = k * this.tmxMap4.Width + j;
                        if (__TmxLayer4.Name == "Layer 1")
                        {
                            if (__TmxLayer4.Tiles[index].Gid != 0)
                            {
                                this.layerOne4.SetTile(j, k, (__TmxLayer4.Tiles[index].Gid - 1), __TmxLayer4.Name);
                            }
                        }
                        else if (__TmxLayer4.Name == "Layer 2")
                        {
                            if (__TmxLayer4.Tiles[index].Gid != 0)
                            {
                                this.layerTwo4.SetTile(j, k, (__TmxLayer4.Tiles[index].Gid - 1), __TmxLayer4.Name);
                            }
                        }
                        else if (__TmxLayer4.Name == "Layer 3")
                        {
                            if (__TmxLayer4.Tiles[index].Gid != 0)
                            {
                                this.layerThree4.SetTile(j, k, (__TmxLayer4.Tiles[index].Gid - 1), __TmxLayer4.Name);
                            }
                        }
                        else
                        {
                            this.layerFour4.SetTile(j, k, (__TmxLayer4.Tiles[index].Gid - 1), __TmxLayer4.Name);
                        }
                    }
                }
            }
            // Shift Up 1440 
            (this.AddGraphic(layerFour4)).Y = 1440;
            (this.AddGraphic(layerThree4)).Y = 1440;
            (this.AddGraphic(layerTwo4)).Y = 1440;
            (this.AddGraphic(layerOne4)).Y = 1440;

            // Add graphic fifth Layer
            this.layerOne5.DefaultLayerName = this.tmxMap5.Layers[3].Name;
            // Fifth map, placed at Y 1920 once its four tilemaps are filled.
            this.layerTwo5.DefaultLayerName = this.tmxMap5.Layers[2].Name;
            this.layerThree5.DefaultLayerName = this.tmxMap5.Layers[1].Name;
            this.layerFour5.DefaultLayerName = this.tmxMap5.Layers[0].Name;
            for (int i = 0; i < this.tmxMap5.Layers.Count; i++)
            {
                TmxLayer __TmxLayer5 = this.tmxMap5.Layers[i];
                if (__TmxLayer5.Name == "Layer 1")
                {
                    this.layerOne5.AddLayer(__TmxLayer5.Name, this.tmxMap5.Layers.Count - i);
                }
                else if (__TmxLayer5.Name == "Layer 2")
                {
                    this.layerTwo5.AddLayer(__TmxLayer5.Name, this.tmxMap5.Layers.Count - i);
                }
                else if (__TmxLayer5.Name == "Layer 3")
                {
                    this.layerThree5.AddLayer(__TmxLayer5.Name, this.tmxMap5.Layers.Count - i);
                }
                else
                {
                    this.layerFour5.AddLayer(__TmxLayer5.Name, this.tmxMap5.Layers.Count - i);
                }
                for (int j = 0; j < this.tmxMap5.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap5.Height; k++)
                    {
                        // Row-major index into this map's tile list.
                        int index = k * this.tmxMap5.Width + j;
                        if (__TmxLayer5.Name == "Layer 1")
                        {
                            if (__TmxLayer5.Tiles[index].Gid != 0)
                            {
                                this.layerOne5.SetTile(j, k, (__TmxLayer5.Tiles[index].Gid - 1), __TmxLayer5.Name);
                            }
                        }
                        else if (__TmxLayer5.Name == "Layer 2")
                        {
                            if (__TmxLayer5.Tiles[index].Gid != 0)
                            {
                                this.layerTwo5.SetTile(j, k, (__TmxLayer5.Tiles[index].Gid - 1), __TmxLayer5.Name);
                            }
                        }
                        else if (__TmxLayer5.Name == "Layer 3")
                        {
                            if (__TmxLayer5.Tiles[index].Gid != 0)
                            {
                                this.layerThree5.SetTile(j, k, (__TmxLayer5.Tiles[index].Gid - 1), __TmxLayer5.Name);
                            }
                        }
                        else
                        {
                            this.layerFour5.SetTile(j, k, (__TmxLayer5.Tiles[index].Gid - 1), __TmxLayer5.Name);
                        }
                    }
                }
            }
            // Shift Up 1920 
            (this.AddGraphic(layerFour5)).Y = 1920;
            (this.AddGraphic(layerThree5)).Y = 1920;
            (this.AddGraphic(layerTwo5)).Y = 1920;
            (this.AddGraphic(layerOne5)).Y = 1920;

            // Add graphic sixth Layer
            this.layerOne6.DefaultLayerName = this.tmxMap6.Layers[3].Name;
            // Sixth map, placed at Y 2400 once filled.
            this.layerTwo6.DefaultLayerName = this.tmxMap6.Layers[2].Name;
            this.layerThree6.DefaultLayerName = this.tmxMap6.Layers[1].Name;
            this.layerFour6.DefaultLayerName = this.tmxMap6.Layers[0].Name;
            for (int i = 0; i < this.tmxMap6.Layers.Count; i++)
            {
                TmxLayer __TmxLayer6 = this.tmxMap6.Layers[i];
                if (__TmxLayer6.Name == "Layer 1")
                {
                    this.layerOne6.AddLayer(__TmxLayer6.Name, this.tmxMap6.Layers.Count - i);
                }
                else if (__TmxLayer6.Name == "Layer 2")
                {
                    this.layerTwo6.AddLayer(__TmxLayer6.Name, this.tmxMap6.Layers.Count - i);
                }
                else if (__TmxLayer6.Name == "Layer 3")
                {
                    this.layerThree6.AddLayer(__TmxLayer6.Name, this.tmxMap6.Layers.Count - i);
                }
                else
                {
                    this.layerFour6.AddLayer(__TmxLayer6.Name, this.tmxMap6.Layers.Count - i);
                }
                for (int j = 0; j < this.tmxMap6.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap6.Height; k++)
                    {
                        // Row-major index into this map's tile list.
                        int index = k * this.tmxMap6.Width + j;
                        if (__TmxLayer6.Name == "Layer 1")
                        {
                            if (__TmxLayer6.Tiles[index].Gid != 0)
                            {
                                this.layerOne6.SetTile(j, k, (__TmxLayer6.Tiles[index].Gid - 1), __TmxLayer6.Name);
                            }
                        }
                        else if (__TmxLayer6.Name == "Layer 2")
                        {
                            if (__TmxLayer6.Tiles[index].Gid != 0)
                            {
                                this.layerTwo6.SetTile(j, k, (__TmxLayer6.Tiles[index].Gid - 1), __TmxLayer6.Name);
                            }
                        }
                        else if (__TmxLayer6.Name == "Layer 3")
                        {
                            if (__TmxLayer6.Tiles[index].Gid != 0)
                            {
                                this.layerThree6.SetTile(j, k, (__TmxLayer6.Tiles[index].Gid - 1), __TmxLayer6.Name);
                            }
                        }
                        else
                        {
                            this.layerFour6.SetTile(j, k, (__TmxLayer6.Tiles[index].Gid - 1), __TmxLayer6.Name);
                        }
                    }
                }
            }
            // Shift Up 2400 
            (this.AddGraphic(layerFour6)).Y = 2400;
            (this.AddGraphic(layerThree6)).Y = 2400;
            (this.AddGraphic(layerTwo6)).Y = 2400;
            (this.AddGraphic(layerOne6)).Y = 2400;

            // Add graphic seventh Layer
            this.layerOne7.DefaultLayerName = this.tmxMap7.Layers[3].Name;
            // Seventh and last stacked map, placed at Y 2880, the largest offset in the scene.
            this.layerTwo7.DefaultLayerName = this.tmxMap7.Layers[2].Name;
            this.layerThree7.DefaultLayerName = this.tmxMap7.Layers[1].Name;
            this.layerFour7.DefaultLayerName = this.tmxMap7.Layers[0].Name;
            for (int i = 0; i < this.tmxMap7.Layers.Count; i++)
            {
                TmxLayer __TmxLayer7 = this.tmxMap7.Layers[i];
                if (__TmxLayer7.Name == "Layer 1")
                {
                    this.layerOne7.AddLayer(__TmxLayer7.Name, this.tmxMap7.Layers.Count - i);
                }
                else if (__TmxLayer7.Name == "Layer 2")
                {
                    this.layerTwo7.AddLayer(__TmxLayer7.Name, this.tmxMap7.Layers.Count - i);
                }
                else if (__TmxLayer7.Name == "Layer 3")
                {
                    this.layerThree7.AddLayer(__TmxLayer7.Name, this.tmxMap7.Layers.Count - i);
                }
                else
                {
                    this.layerFour7.AddLayer(__TmxLayer7.Name, this.tmxMap7.Layers.Count - i);
                }
                for (int j = 0; j < this.tmxMap7.Width; j++)
                {
                    for (int k = 0; k < this.tmxMap7.Height; k++)
                    {
                        // Row-major index into this map's tile list.
                        int index = k * this.tmxMap7.Width + j;
                        if (__TmxLayer7.Name == "Layer 1")
                        {
                            if (__TmxLayer7.Tiles[index].Gid != 0)
                            {
                                this.layerOne7.SetTile(j, k, (__TmxLayer7.Tiles[index].Gid - 1), __TmxLayer7.Name);
                            }
                        }
                        else if (__TmxLayer7.Name == "Layer 2")
                        {
                            if (__TmxLayer7.Tiles[index].Gid != 0)
                            {
                                this.layerTwo7.SetTile(j, k, (__TmxLayer7.Tiles[index].Gid - 1), __TmxLayer7.Name);
                            }
                        }
                        else if (__TmxLayer7.Name == "Layer 3")
                        {
                            if (__TmxLayer7.Tiles[index].Gid != 0)
                            {
                                this.layerThree7.SetTile(j, k, (__TmxLayer7.Tiles[index].Gid - 1), __TmxLayer7.Name);
                            }
                        }
                        else
                        {
                            this.layerFour7.SetTile(j, k, (__TmxLayer7.Tiles[index].Gid - 1), __TmxLayer7.Name);
                        }
                    }
                }
            }
            // Shift Up 2880 
            (this.AddGraphic(layerFour7)).Y = 2880;
            (this.AddGraphic(layerThree7)).Y = 2880;
            (this.AddGraphic(layerTwo7)).Y = 2880;
            (this.AddGraphic(layerOne7)).Y = 2880;

            // Fix Camera Speed Scene spawning Stuff
            Global.cam = new Camera(100, 2);
            // Branches on the global player count. Only the values 1 to 4 are handled; any other
            // value adds no players, HUD or chompers.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every branch, with Score at 16 and Lives at
                // -106.
                Global.player = new Player(16, 438);
                this.Add(Global.player);
                this.Add(new Score(16));
                this.Add(new Lives(-106));
                // Each chomper gets a unique name, and the loop below pushes the same names into
                // Global.Chompers. The names added and the loop bound must stay in step.
                this.Add(new Chomper(82, -20, 82, 60, "chomper0"));
                this.Add(new Chomper(82, -20, 82, 251, "chomper1"));
                this.Add(new Chomper(82, -20, 82, 399, "chomper2"));
                this.Add(new Chomper(639, -20, 639, 60, "chomper3"));
                this.Add(new Chomper(639, -20, 639, 251, "chomper4"));
                this.Add(new Chomper(639, -20, 639, 399, "chomper5"));
                // The inclusive bound 5 registers six names, chomper0 to chomper5, one for each
                // chomper above.
                for (int i = 0; i <= 5; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            else if (Global.NumberOfPlayers == 2)
            {
                // Each extra player adds two chompers to the six from the one-player set, one with
                // 82 and one with 639 as the first argument, giving 6, 8, 10 and 12 chompers for
                // one to four players.
                Global.player = new Player(16, 438);
                this.Add(Global.player);
                this.Add(new Score(16));
                this.Add(new Lives(-106));
                // With two players, player two takes the right-hand start (672, 438) and the
                // right-hand HUD positions 580 and 590.
                Global.player2 = new Player2(672, 438);
                this.Add(Global.player2);
                this.Add(new Score2(580));
                this.Add(new Lives2(590));
                this.Add(new Chomper(82, -20, 82, 60, "chomper0"));
                this.Add(new Chomper(82, -20, 82, 251, "chomper1"));
                this.Add(new Chomper(82, -20, 82, 399, "chomper2"));
                this.Add(new Chomper(639, -20, 639, 60, "chomper3"));
                this.Add(new Chomper(639, -20, 639, 251, "chomper4"));
                this.Add(new Chomper(639, -20, 639, 399, "chomper5"));
                this.Add(new Chomper(82, -20, 82, 200, "chomper6"));
                this.Add(new Chomper(639, -20, 639, 200, "chomper7"));
                // The inclusive bound 7 registers eight names, chomper0 to chomper7.
                for (int i = 0; i <= 7; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new Player(16, 438);
                this.Add(Global.player);
                this.Add(new Score(16));
                this.Add(new Lives(-106));
                // With three or more players, player two moves to x 200 and its HUD to 180 and
                // 126, so the right-hand positions go to the last player.
                Global.player2 = new Player2(200, 438);
                this.Add(Global.player2);
                this.Add(new Score2(180));
                this.Add(new Lives2(126));
                // The last player in each branch takes x 672 and HUD positions 580 and 590.
                Global.player3 = new Player3(672, 438);
                this.Add(Global.player3);
                this.Add(new Score3(580));
                this.Add(new Lives3(590));
                this.Add(new Chomper(82, -20, 82, 60, "chomper0"));
                this.Add(new Chomper(82, -20, 82, 251, "chomper1"));
                this.Add(new Chomper(82, -20, 82, 399, "chomper2"));
                this.Add(new Chomper(639, -20, 639, 60, "chomper3"));
                this.Add(new Chomper(639, -20, 639, 251, "chomper4"));
                this.Add(new Chomper(639, -20, 639, 399, "chomper5"));
                this.Add(new Chomper(82, -20, 82, 200, "chomper6"));
                this.Add(new Chomper(639, -20, 639, 200, "chomper7"));
                this.Add(new Chomper(82, -20, 82, 300, "chomper8"));
                this.Add(new Chomper(639, -20, 639, 300, "chomper9"));
                // The inclusive bound 9 registers ten names, matching chomper0 to chomper9.
                for (int i = 0; i <= 9; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            else if (Global.NumberOfPlayers == 4)
            {
                Global.player = new Player(16, 438);
                this.Add(Global.player);
                this.Add(new Score(16));
                this.Add(new Lives(-106));
                Global.player2 = new Player2(200, 438);
                this.Add(Global.player2);
                this.Add(new Score2(180));
                this.Add(new Lives2(126));
                // With four players, player three sits between the others at x 475, with HUD at
                // 416 and 350.
                Global.player3 = new Player3(475, 438);
                this.Add(Global.player3);
                this.Add(new Score3(416));
                this.Add(new Lives3(350));
                Global.player4 = new Player4(672, 438);
                this.Add(Global.player4);
                this.Add(new Score4(580));
                this.Add(new Lives4(590));
                this.Add(new Chomper(82, -20, 82, 60, "chomper0"));
                this.Add(new Chomper(82, -20, 82, 251, "chomper1"));
                this.Add(new Chomper(82, -20, 82, 399, "chomper2"));
                this.Add(new Chomper(639, -20, 639, 60, "chomper3"));
                this.Add(new Chomper(639, -20, 639, 251, "chomper4"));
                this.Add(new Chomper(639, -20, 639, 399, "chomper5"));
                this.Add(new Chomper(82, -20, 82, 200, "chomper6"));
                this.Add(new Chomper(639, -20, 639, 200, "chomper7"));
                this.Add(new Chomper(82, -20, 82, 300, "chomper8"));
                this.Add(new Chomper(639, -20, 639, 300, "chomper9"));
                this.Add(new Chomper(82, -20, 82, 100, "chomper10"));
                this.Add(new Chomper(639, -20, 639, 100, "chomper11"));
                // The inclusive bound 11 registers twelve names, matching chomper0 to chomper11.
                for (int i = 0; i <= 11; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            // Music is held in Global and created only when none exists yet, so other scenes can
            // reuse the same stream.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }
            // Starts the track only when it is not already playing, so entering this level with
            // music running does not restart it. Volume 0.3 and looping are applied only when it
            // is started here.
            if (Global.music.IsPlaying == false)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            // The camera goes into the scene after the players and HUD entities.
            this.Add(Global.cam); // Camera SFX STuff // Fix Camera Speed Scene spawnung Stuff


            // Score Levelnumber UI stuff for first Scene
            string s = "04";
            // Draws the label "04" one character at a time, 7 pixels apart from x 351 at y 14: '0'
            // at 351, '4' at 358.
            int wValue = 0;
            for (int i = 0; i < s.Length; i++)
            {
                // Each character becomes its own white Numbers entity, placed from the running
                // offset wValue.
                this.Add(new Numbers((351 + wValue), 14, s[i].ToString(), Color.White));
                wValue += 7;
            }
            // Global layout flags for this level: holes enabled, and upward air at the top
            // disabled.
            Global.DoesLevelHasHoles = true;
            Global.IsAirAtTopGoingUp = false;

            // Bool Stuff
            Global.areChompersEliminated = false;
            // Only chompers start as not eliminated. Every other enemy kind is marked eliminated
            // up front, matching that chompers are the only enemies this scene spawns.
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // for some reason these things seem to reset its groups on the opening of the scene
            this.Add(new PausePerson());
        }

        /// <summary>
        /// Runs the base scene's begin step, then aligns the camera to the player position stored
        /// in Global, passing 720 and 480 as fixed arguments.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
            // Uses Global.PlayerX and Global.PlayerY, not the position of Global.player directly.
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// Per-frame update: base first, then level logic only while group 0 is unpaused, so
        /// pausing that group holds back both the one-time UI step and the shared update.
        /// </summary>
        public override void Update()
        {
            base.Update();
            
            if (!IsGroupPaused(0))
            {

                // The flag makes the global UI call happen once, on the first unpaused frame,
                // rather than in the constructor.
                if (this._addGlobalUI)
                { // restart Fix 
                    this._addGlobalUI = false;
                    // Passes Global.GAME.Scene, the game's current scene, rather than this
                    // instance.
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }

                // Hands the rest of each unpaused frame to Shared.LevelUpdate, called with the
                // current scene.
                Shared.LevelUpdate(Global.GAME.Scene);
            }
        }

        /// <summary>
        /// Rendering is left to the base scene; every graphic was registered in the constructor.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
