/*
 * Builds one level scene in its constructor. It loads a Tiled playfield map into four draw layers
 * and one solid collision grid, and loads a second map of arrow tiles into four directional air
 * colliders whose arrow graphics are then removed. It then draws six more maps below the first,
 * 480 pixels apart, with no collision. Depending on Global.NumberOfPlayers it adds players, their
 * score and lives displays, and chompers whose names go into Global.Chompers, and it sets the
 * shared camera, music and enemy flags in Global. Begin centres the camera on the player, and each
 * unpaused Update adds the level UI once and then calls Shared.LevelUpdate.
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
    /// Scene for level three. All maps, colliders and entities are built in the constructor, so
    /// they all exist before Begin runs.
    /// </summary>
    class LevelThree : Scene
    {
        /// <summary>
        /// Pixel size of every Tilemap and GridCollider in this scene. With 8-pixel tiles that is
        /// 270 by 180 cells, and with 16-pixel tiles 135 by 90. Thirds of _height (480 each) also
        /// give the vertical offsets of the stacked maps.
        /// </summary>
        public const int _width = 2160, _height = 1440;
        /// <summary>
        /// Playfield map; it is the only map here whose tiles also fill a collision grid.
        /// </summary>
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collider in 8x8 cells, filled from the playfield's "Layer 1" cells that hold a
        /// tile.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// Draw layers for the playfield map, chosen by Tiled layer name; layerFour takes any layer
        /// not named "Layer 1", "Layer 2" or "Layer 3".
        /// </summary>
        public Tilemap layerOne, layerTwo, layerThree, layerFour;

        /// <summary>
        /// Map whose layers mark air-current cells, one layer per direction, read into the right,
        /// left, up and down colliders.
        /// </summary>
        public TmxMap tmxAirMap;
        /// <summary>
        /// One collider per direction, each tagged with its own Global.Type value (AIRRIGHT,
        /// AIRLEFT, AIRUP or AIRDOWN).
        /// </summary>
        public GridCollider right, left, up, down;
        /// <summary>
        /// Arrow tilemaps filled from the air map; they are cleared off their entities once loading
        /// ends, so they are not drawn.
        /// </summary>
        public Tilemap layerAirRight, layerAirLeft, layerAirUp, layerAirDown;

        /// <summary>
        /// This map and each numbered map below are read the same way as tmxMap, but only drawn,
        /// each placed 480 pixels lower than the one before.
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

        /// <summary>
        /// Stays true until the first unpaused Update has added the level UI, then turns false so
        /// the UI is added only once.
        /// </summary>
        private bool _addGlobalUI;

        /// <summary>
        /// Reads every map from a fixed asset path. A file that cannot be read stops construction
        /// of the scene.
        /// </summary>
        public LevelThree() : base()
        {
            _addGlobalUI = true;
            tmxMap = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelThree.tmx");

            // All four playfield layers share the 8x8 NesTiles sheet; their Tiled layer names are
            // attached later through DefaultLayerName and AddLayer.
            layerOne = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxAirMap = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelThreeAir.tmx");

            // The air layers use a 16x16 arrow sheet, so the air map is read on a grid twice as
            // coarse as the playfield.
            layerAirRight = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            // Maps from LevelFour through LevelNine are loaded here only to be drawn below the
            // playfield; none of them feeds a collider.
            tmxMap2 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelFour.tmx");

            layerOne2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap3 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelFive.tmx");

            layerOne3 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap4 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelSix.tmx");

            layerOne4 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap5 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx");

            layerOne5 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap6 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx");

            layerOne6 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap7 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx");

            layerOne7 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap(@"assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // Covers the whole 2160 by 1440 area in 8x8 cells tagged SOLID. The entity sits at the
            // origin, so cell (x, y) spans pixels from (8x, 8y).
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);
            Entity gridEntity = new Entity(0, 0, null, grid);
            // The entity is added before any cells are set. It holds a reference to grid, so the
            // SetTile calls below still reach the collider in the scene.
            Add(gridEntity);

            // Reads layers by position 3 down to 0, so the map must have at least four layers.
            // layerOne gets the name of the fourth layer in the file, and layerFour gets the
            // first.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            // For each Tiled layer, picks the tilemap by layer name, registers a named layer on
            // it, then copies the layer's cells into it.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    // Depth is Count minus i. With four layers, the first layer in the file gets 4
                    // and the last gets 1, and Tilemap uses these depths to order its named
                    // layers.
                    layerOne.AddLayer(temp.Name, tmxMap.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo.AddLayer(temp.Name, tmxMap.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree.AddLayer(temp.Name, tmxMap.Layers.Count - i);
                }
                else
                {
                    layerFour.AddLayer(temp.Name, tmxMap.Layers.Count - i);
                }
                // The outer variable y walks columns and is passed as the x argument; the inner j
                // walks rows. Both count in map tiles, not pixels.
                for (int y = 0; y < tmxMap.Width; y++)
                {
                    for (int j = 0; j < tmxMap.Height; j++)
                    {
                        // TMX stores tiles row by row, so the flat index is row times width plus
                        // column. In a map 90 tiles wide, column 5 of row 2 is 2*90+5 = 185.
                        int tileIndex = j * tmxMap.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            // Gid 0 marks an empty cell in TMX. Other gids are lowered by one to a
                            // zero-based index into the tile sheet, which lines up when the
                            // tileset's first gid is 1.
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                            // Only "Layer 1" creates collision. Each filled cell becomes solid in
                            // grid at the same column and row, because both use 8x8 cells.
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                grid.SetTile(y, j, true);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            // Layers that fall through to layerFour are copied with the same
                            // gid-minus-one index into the layer's own name.
                            layerFour.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // Four colliders over the same 2160 by 1440 area with 16x16 cells, matching the air
            // map's tile size.
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);

            // Each air entity starts with its arrow tilemap as graphic and its collider. The
            // graphic is removed after loading and the collider stays.
            Entity eRight = new Entity(0, 0, layerAirRight, right);
            Entity eLeft = new Entity(0, 0, layerAirLeft, left);
            Entity eUp = new Entity(0, 0, layerAirUp, up);
            Entity eDown = new Entity(0, 0, layerAirDown, down);

            Add(eRight);
            Add(eLeft);
            Add(eUp);
            Add(eDown);

            // Same positional naming as the playfield, so the air map must also have at least four
            // layers.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;

            // Air layers are matched by exact lowercase name. A layer with any other name gets no
            // tilemap layer and adds no collider cells.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer temp = tmxAirMap.Layers[i];
                if (temp.Name == "right")
                {
                    layerAirRight.AddLayer(temp.Name, tmxAirMap.Layers.Count - i);
                }
                else if (temp.Name == "left")
                {
                    layerAirLeft.AddLayer(temp.Name, tmxAirMap.Layers.Count - i);
                }
                else if (temp.Name == "down")
                {
                    layerAirDown.AddLayer(temp.Name, tmxAirMap.Layers.Count - i);
                }
                else if (temp.Name == "up")
                {
                    layerAirUp.AddLayer(temp.Name, tmxAirMap.Layers.Count - i);
                }

                for (int y = 0; y < tmxAirMap.Width; y++)
                {
                    for (int j = 0; j < tmxAirMap.Height; j++)
                    {
                        // Same row-major index as the playfield, computed with the air map's own
                        // width.
                        int tileIndex = j * tmxAirMap.Width + y;

                        if (temp.Name == "right")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerAirRight.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                // A filled "right" cell marks the same 16x16 cell in the right
                                // collider. A cell belongs to several directions only if several
                                // layers fill it.
                                right.SetTile(y, j, true);
                            }
                        }
                        else if (temp.Name == "left")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerAirLeft.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                left.SetTile(y, j, true);
                            }
                        }
                        else if (temp.Name == "down")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerAirDown.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                down.SetTile(y, j, true);
                            }
                        }
                        else if (temp.Name == "up")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerAirUp.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                up.SetTile(y, j, true);
                            }
                        }

                    }
                }
            }
            // Strips the arrow tilemaps from the four air entities so the currents are invisible;
            // the colliders on those entities keep working.
            eRight.ClearGraphics();
            eLeft.ClearGraphics();
            eUp.ClearGraphics();
            eDown.ClearGraphics();

            // The playfield tilemaps are added from layerFour up to layerOne, so layerOne, the
            // layer that matches grid, is added last. Their Y stays 0, which keeps drawn tiles
            // aligned with grid.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            // The second map is read the same way as the playfield, but no collider is touched, so
            // its tiles are scenery only.
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;


            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap2.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    layerOne2.AddLayer(temp.Name, tmxMap2.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo2.AddLayer(temp.Name, tmxMap2.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree2.AddLayer(temp.Name, tmxMap2.Layers.Count - i);
                }
                else
                {
                    layerFour2.AddLayer(temp.Name, tmxMap2.Layers.Count - i);
                }
                for (int y = 0; y < tmxMap2.Width; y++)
                {
                    for (int j = 0; j < tmxMap2.Height; j++)
                    {
                        int tileIndex = j * tmxMap2.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne2.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo2.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree2.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            layerFour2.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // Placed 480 pixels down, which matches the view height that Begin passes to
            // adjustToPlayer.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;


            // The third map repeats the same layer routing and cell copy.
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;


            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap3.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    layerOne3.AddLayer(temp.Name, tmxMap3.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo3.AddLayer(temp.Name, tmxMap3.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree3.AddLayer(temp.Name, tmxMap3.Layers.Count - i);
                }
                else
                {
                    layerFour3.AddLayer(temp.Name, tmxMap3.Layers.Count - i);
                }
                for (int y = 0; y < tmxMap3.Width; y++)
                {
                    for (int j = 0; j < tmxMap3.Height; j++)
                    {
                        int tileIndex = j * tmxMap3.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne3.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo3.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree3.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            layerFour3.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // (2 * 1440) / 3 = 960, the next 480-pixel step; the division is exact here.
            AddGraphic(layerFour3).Y = (2 * _height) / 3;
            AddGraphic(layerThree3).Y = (2 * _height) / 3;
            AddGraphic(layerTwo3).Y = (2 * _height) / 3;
            AddGraphic(layerOne3).Y = (2 * _height) / 3;


            // The fourth map repeats the same layer routing and cell copy.
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;


            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap4.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    layerOne4.AddLayer(temp.Name, tmxMap4.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo4.AddLayer(temp.Name, tmxMap4.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree4.AddLayer(temp.Name, tmxMap4.Layers.Count - i);
                }
                else
                {
                    layerFour4.AddLayer(temp.Name, tmxMap4.Layers.Count - i);
                }
                for (int y = 0; y < tmxMap4.Width; y++)
                {
                    for (int j = 0; j < tmxMap4.Height; j++)
                    {
                        int tileIndex = j * tmxMap4.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne4.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo4.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree4.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            layerFour4.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // _height is 1440, the next step below 960. Maps from here down lie outside grid's
            // 1440-pixel height; the ones above overlap grid but add no collision.
            AddGraphic(layerFour4).Y = _height;
            AddGraphic(layerThree4).Y = _height;
            AddGraphic(layerTwo4).Y = _height;
            AddGraphic(layerOne4).Y = _height;


            // The fifth map repeats the same layer routing and cell copy.
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;


            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap5.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    layerOne5.AddLayer(temp.Name, tmxMap5.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo5.AddLayer(temp.Name, tmxMap5.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree5.AddLayer(temp.Name, tmxMap5.Layers.Count - i);
                }
                else
                {
                    layerFour5.AddLayer(temp.Name, tmxMap5.Layers.Count - i);
                }
                for (int y = 0; y < tmxMap5.Width; y++)
                {
                    for (int j = 0; j < tmxMap5.Height; j++)
                    {
                        int tileIndex = j * tmxMap5.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne5.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo5.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree5.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            layerFour5.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // (4 * 1440) / 3 = 1920.
            AddGraphic(layerFour5).Y = (4 * _height) / 3;
            AddGraphic(layerThree5).Y = (4 * _height) / 3;
            AddGraphic(layerTwo5).Y = (4 * _height) / 3;
            AddGraphic(layerOne5).Y = (4 * _height) / 3;


            // The sixth map repeats the same layer routing and cell copy.
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;


            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap6.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    layerOne6.AddLayer(temp.Name, tmxMap6.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo6.AddLayer(temp.Name, tmxMap6.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree6.AddLayer(temp.Name, tmxMap6.Layers.Count - i);
                }
                else
                {
                    layerFour6.AddLayer(temp.Name, tmxMap6.Layers.Count - i);
                }
                for (int y = 0; y < tmxMap6.Width; y++)
                {
                    for (int j = 0; j < tmxMap6.Height; j++)
                    {
                        int tileIndex = j * tmxMap6.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne6.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo6.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree6.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            layerFour6.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // (5 * 1440) / 3 = 2400.
            AddGraphic(layerFour6).Y = (5 * _height) / 3;
            AddGraphic(layerThree6).Y = (5 * _height) / 3;
            AddGraphic(layerTwo6).Y = (5 * _height) / 3;
            AddGraphic(layerOne6).Y = (5 * _height) / 3;


            // The seventh map repeats the same layer routing and cell copy.
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;


            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                TmxLayer temp = tmxMap7.Layers[i];
                if (temp.Name == "Layer 1")
                {
                    layerOne7.AddLayer(temp.Name, tmxMap7.Layers.Count - i);
                }
                else if (temp.Name == "Layer 2")
                {
                    layerTwo7.AddLayer(temp.Name, tmxMap7.Layers.Count - i);
                }
                else if (temp.Name == "Layer 3")
                {
                    layerThree7.AddLayer(temp.Name, tmxMap7.Layers.Count - i);
                }
                else
                {
                    layerFour7.AddLayer(temp.Name, tmxMap7.Layers.Count - i);
                }
                for (int y = 0; y < tmxMap7.Width; y++)
                {
                    for (int j = 0; j < tmxMap7.Height; j++)
                    {
                        int tileIndex = j * tmxMap7.Width + y;

                        if (temp.Name == "Layer 1")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerOne7.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 2")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerTwo7.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else if (temp.Name == "Layer 3")
                        {
                            if (temp.Tiles[tileIndex].Gid != 0)
                            {
                                layerThree7.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                            }
                        }
                        else
                        {
                            layerFour7.SetTile(y, j, temp.Tiles[tileIndex].Gid - 1, temp.Name);
                        }

                    }
                }
            }

            // 2 * 1440 = 2880, the last step, so the seven maps start at 0, 480, 960, 1440, 1920,
            // 2400 and 2880.
            AddGraphic(layerFour7).Y = 2 * _height;
            AddGraphic(layerThree7).Y = 2 * _height;
            AddGraphic(layerTwo7).Y = 2 * _height;
            AddGraphic(layerOne7).Y = 2 * _height;

            // The camera is stored in Global so Begin and Update can reach it. It is added to the
            // scene only after the players, enemies and music are set up.
            Global.cam = new Camera(100.0f, 2);

            // Each branch adds the players, a score and lives display per player, and a set of
            // chompers. A player count outside 1 to 4 adds no players, displays or chompers.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every branch.
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));

                // Chompers come in pairs at x 86 and x 626. Each name string must match one that
                // the loop below registers in Global.Chompers.
                Add(new Chomper(86, -20, 86, 107, "chomper0"));
                Add(new Chomper(86, -20, 86, 150, "chomper1"));

                Add(new Chomper(626, -20, 626, 107, "chomper2"));
                Add(new Chomper(626, -20, 626, 150, "chomper3"));

                // Registers "chomper0" to "chomper3". The loop bound must equal the number of
                // chompers added above, or the registered names and the entities will not line up.
                for (int i = 0; i < 4; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            else if (Global.NumberOfPlayers == 2)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));

                // With two players, player two starts at x 672. With three or four players, that
                // spot goes to the last player and player two moves to x 200.
                Global.player2 = new Player2(672, 438);
                Add(Global.player2);

                Add(new Score2(580));
                Add(new Lives2(580 + 10));

                Add(new Chomper(86, -20, 86, 107, "chomper0"));
                Add(new Chomper(86, -20, 86, 150, "chomper1"));

                Add(new Chomper(626, -20, 626, 107, "chomper2"));
                Add(new Chomper(626, -20, 626, 150, "chomper3"));

                Add(new Chomper(86, -20, 86, 197, "chomper4"));
                Add(new Chomper(86, -20, 86, 242, "chomper5"));

                Add(new Chomper(626, -20, 626, 197, "chomper6"));
                Add(new Chomper(626, -20, 626, 242, "chomper7"));

                // Eight chompers here, so the names run from "chomper0" to "chomper7".
                for (int i = 0; i < 8; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));

                // Three players spread across the bottom at x 16, 200 and 672, each with its own
                // score and lives display.
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);

                Add(new Score2(180));
                Add(new Lives2(126));

                Global.player3 = new Player3(672, 438);
                Add(Global.player3);

                Add(new Score3(580));
                Add(new Lives3(580 + 10));

                Add(new Chomper(86, -20, 86, 107, "chomper0"));
                Add(new Chomper(86, -20, 86, 150, "chomper1"));

                Add(new Chomper(626, -20, 626, 107, "chomper2"));
                Add(new Chomper(626, -20, 626, 150, "chomper3"));

                Add(new Chomper(86, -20, 86, 197, "chomper4"));
                Add(new Chomper(86, -20, 86, 242, "chomper5"));

                Add(new Chomper(626, -20, 626, 197, "chomper6"));
                Add(new Chomper(626, -20, 626, 242, "chomper7"));

                Add(new Chomper(86, -20, 86, 296, "chomper8"));
                Add(new Chomper(86, -20, 86, 341, "chomper9"));

                // This branch has eleven chompers, "chomper0" to "chomper10", so the loop bound
                // below is 11.
                Add(new Chomper(626, -20, 626, 296, "chomper10"));

                for (int i = 0; i < 11; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }
            }
            else if (Global.NumberOfPlayers == 4)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));

                Global.player2 = new Player2(200, 438);
                Add(Global.player2);

                Add(new Score2(180));
                Add(new Lives2(126));

                // The fourth player moves player three to x 475, and its displays to 416 and 416 -
                // 66 = 350.
                Global.player3 = new Player3(475, 438);
                Add(Global.player3);

                Add(new Score3(416));
                Add(new Lives3(416 - 66));

                Global.player4 = new Player4(672, 438);
                Add(Global.player4);

                Add(new Score4(580));
                Add(new Lives4(580 + 10));

                Add(new Chomper(86, -20, 86, 107, "chomper0"));
                Add(new Chomper(86, -20, 86, 150, "chomper1"));

                Add(new Chomper(626, -20, 626, 107, "chomper2"));
                Add(new Chomper(626, -20, 626, 150, "chomper3"));

                Add(new Chomper(86, -20, 86, 197, "chomper4"));
                Add(new Chomper(86, -20, 86, 242, "chomper5"));

                Add(new Chomper(626, -20, 626, 197, "chomper6"));
                Add(new Chomper(626, -20, 626, 242, "chomper7"));

                Add(new Chomper(86, -20, 86, 296, "chomper8"));
                Add(new Chomper(86, -20, 86, 341, "chomper9"));

                Add(new Chomper(626, -20, 626, 296, "chomper10"));
                Add(new Chomper(626, -20, 626, 341, "chomper11"));

                // Twelve chompers, "chomper0" to "chomper11".
                for (int i = 0; i < 12; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

            }

            // The music lives in Global and is created only when none exists, so a track loaded by
            // an earlier scene is reused.
            if (Global.music == null)
            {
                Global.music = new Music(@"assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            }
            // Music that is already playing carries on without restarting. Volume and looping are
            // set only when playback starts here.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = .3f;
                Global.music.Loop = true;
            }

            Add(Global.cam);

            // Draws the level number as one Numbers entity per character, 7 pixels apart: '0' at x
            // 351 and '3' at x 358, both at y 14 in white.
            string levelString = "03";
            int offset = 0;
            for (int i = 0; i < levelString.Length; i++)
            {
                Add(new Numbers(351 + offset, 14, levelString[i].ToString(), Color.White));
                offset += 7;
            }

            // These Global level flags are written each time the scene is built, replacing
            // whatever the previous level set.
            Global.DoesLevelHasHoles = true;

            Global.IsAirAtTopGoingUp = false;

            // Only the chomper flag starts false; every other enemy flag is set to true, and
            // chompers are the only enemies this constructor adds.
            Global.areChompersEliminated = false;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // The pause entity is added last, after every other entity in the scene.
            Add(new PausePerson());
        }

        /// <summary>
        /// Calls base.Begin first, then fits the camera to a 720 by 480 view around Global.PlayerX
        /// and Global.PlayerY.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// base.Update runs on every frame; the level logic below runs only while group 0 is not
        /// paused.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!IsGroupPaused(0))
            {
                // The UI is added on the first unpaused frame, not in the constructor.
                // AddAllLevelUI receives Global.GAME.Scene, the scene the game is currently
                // running.
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                // Runs on every unpaused frame, after base.Update, and passes the current scene to
                // Shared.LevelUpdate.
                Shared.LevelUpdate(Global.GAME.Scene);
            }
        }

        /// <summary>
        /// Adds nothing of its own to drawing and only calls base.Render.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
