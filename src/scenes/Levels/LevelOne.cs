/*
 * Builds one playable level scene from Tiled map files: seven map sections are loaded into 8-pixel
 * tilemaps and stacked vertically 480 pixels apart, and one more map supplies four invisible
 * 16-pixel direction colliders. Only the first section also fills a solid collision grid, which is
 * added to the scene through a graphic-less entity. After the maps are built, the constructor sets
 * up the camera, spawns the players, HUD counters and chomper enemies for the current player
 * count, starts the shared music, draws the level number and sets the level's flags on Global.
 * Begin then centres the camera on the player. Each unpaused Update hands the scene to
 * Shared.LevelUpdate, and the first unpaused one also adds the common level UI.
 */
using Otter;
using TiledSharp;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.ui;
using BubbleGame.Utility;




namespace BubbleGame.scenes.Levels
{
    class LevelOne : Otter.Scene
    {
        /// <summary>
        /// Pixel size given to every tilemap and grid collider below. With 8x8 tiles that is 270 by
        /// 180 cells, and with 16x16 tiles 135 by 90 cells.
        /// </summary>
        public const int _width = 2160;
        public const int _height = 1440;
        /// <summary>
        /// True until the first unpaused Update adds the common level UI. Clearing it there keeps
        /// that UI from being added again on every frame.
        /// </summary>
        private bool _addGlobalUI;

        /// <summary>
        /// First map section. It has the only solid collider, grid, filled from the tiles of its
        /// "Layer 1". The four tilemaps receive that map's layers by name, and layerFour also takes
        /// any layer whose name is not matched.
        /// </summary>
        public TmxMap tmxMap;
        public GridCollider grid;
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        /// <summary>
        /// Direction map. Each of its layers named "right", "left", "up" or "down" fills the
        /// matching 16x16 tilemap and the matching grid collider.
        /// </summary>
        public TmxMap tmxAirMap;
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;

        /// <summary>
        /// Sections two to seven use the same four-tilemap pattern as the first one. They are only
        /// drawn, and each sits 480 pixels lower than the one before it.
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
        /// All loading happens in the constructor, so the map files must exist and be readable when
        /// the scene object is created.
        /// </summary>
        public LevelOne() : base()
        {
            _addGlobalUI = true;
             // Every section map is read through the same steps: name the tilemaps, add one layer
             // per map layer, then copy every non-empty cell.
             tmxMap = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelOne.tmx");
             layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

             tmxAirMap = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelOneAir.tmx");
             layerAirRight = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
             layerAirLeft = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
             layerAirUp = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
             layerAirDown = new Tilemap(@"assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

             tmxMap2 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelTwo.tmx");
             layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

             tmxMap3 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelThree.tmx");
             layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

             tmxMap4 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelFour.tmx");
             layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

             tmxMap5 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelFive.tmx");
             layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

             tmxMap6 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelSix.tmx");
             layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

             tmxMap7 = new TmxMap(@"assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx");
             layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
             layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // Solid collider for the first section, with 8x8 cells tagged 9. Cells only become
            // solid where "Layer 1" of tmxMap holds a tile.
            grid = new GridCollider(_width, _height, 8, 8, new int[] { 9 });

            
            // The entity has no graphic and sits at the origin, so collider cell (x, y) covers the
            // same pixels as map cell (x, y) of the first section.
            var entitygrid = new Entity(0f, 0f, null, grid);
            Add( entitygrid);

           
            // Each map is read at indexes 0 to 3, so every map must have at least four layers. The
            // order is reversed: the map's top layer, index 3, names layerOne, and index 0 names
            // layerFour.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
       


            // Each map layer is routed to one tilemap by its exact name. Any name other than
            // "Layer 1" to "Layer 3" falls through to layerFour.
            for (int layer = 0; layer < tmxMap.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    // Depth is Count minus the index, so the first map layer gets the largest
                    // value. With four layers, index 0 gets depth 4 and index 3 gets depth 1.
                    layerOne.AddLayer(t.Name, tmxMap.Layers.Count - layer);

                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo.AddLayer(t.Name, tmxMap.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                    layerThree.AddLayer(t.Name, tmxMap.Layers.Count - layer);

                }
                else
                {
                    layerFour.AddLayer(t.Name, tmxMap.Layers.Count - layer);

                }

                // Tiled keeps tiles row by row, so the index is y times the map width plus x. For
                // a map 270 wide, cell (5, 2) is 2 * 270 + 5 = 545.
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        int index = y * tmxMap.Width + x;
                        if (t.Name == "Layer 1")
                        {
                            // Gid 0 marks an empty cell and is skipped. Other ids are reduced by
                            // one to give the zero-based tile index that SetTile expects.
                            if (t.Tiles[index].Gid != 0) layerOne.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                            // Any non-zero tile in "Layer 1" becomes solid, whatever its graphic.
                            // Layers 2 to 4 never touch the grid.
                            if (t.Tiles[index].Gid != 0)
                                grid.SetTile(x, y, true);
                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                            // This branch writes every cell of the layer, with no check for empty
                            // cells.
                            layerFour.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }




            // The direction colliders use 16x16 cells, twice the size of the solid grid's cells,
            // and each has its own tag from 21 to 24. Air cell (3, 4) therefore covers pixels 48
            // to 63 across and 64 to 79 down.
            right = new GridCollider(_width, _height, 16, 16, new int[] { 21 });

            left = new GridCollider(_width, _height, 16, 16, new int[] { 22 });
            up = new GridCollider(_width, _height, 16, 16, new int[] { 23 });
            down = new GridCollider(_width, _height, 16, 16, new int[] { 24 });

            


            // Each entity holds an arrow tilemap together with its collider. The tilemaps are
            // removed from the entities again further down.
            var gr = new Entity(0, 0, layerAirRight, right);
            var gl = new Entity(0, 0, layerAirLeft, left);
            var gu = new Entity(0, 0, layerAirUp, up);
            var gd = new Entity(0, 0, layerAirDown, down);
            Add(gr);
            Add(gl);
            Add(gu);
            Add(gd);

           
            // As with the section maps, the air map must have at least four layers, and they are
            // assigned in reverse order.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
           

            // A layer named anything other than the four directions gets no AddLayer call and no
            // tiles. Its cells are still visited, but no branch acts on them.
            for (int layer = 0; layer < tmxAirMap.Layers.Count; layer++)
            {
                TmxLayer t = tmxAirMap.Layers[layer];
                if (t.Name == "right")
                {
                    layerAirRight.AddLayer(t.Name, tmxAirMap.Layers.Count - layer);

                }
                else if (t.Name == "left")
                {
                    layerAirLeft.AddLayer(t.Name, tmxAirMap.Layers.Count - layer);
                }
                else if (t.Name == "down")
                {
                    layerAirDown.AddLayer(t.Name, tmxAirMap.Layers.Count - layer);

                }
                else if (t.Name == "up")
                {
                    layerAirUp.AddLayer(t.Name, tmxAirMap.Layers.Count - layer);

                }

                for (int x = 0; x < tmxAirMap.Width; x++)
                {
                    for (int y = 0; y < tmxAirMap.Height; y++)
                    {
                        int index = y * tmxAirMap.Width + x;
                        if (t.Name == "right")
                        {
                            // The same non-zero test drives both the visible arrow and the
                            // collider cell, so both always mark the same cells.
                            if (t.Tiles[index].Gid != 0) layerAirRight.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                            if (t.Tiles[index].Gid != 0)
                              right.SetTile(x, y, true);
                        }
                        else if (t.Name == "left")
                        {
                            if (t.Tiles[index].Gid != 0) layerAirLeft.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                            if (t.Tiles[index].Gid != 0) 
                               left.SetTile(x, y, true);
                        }
                        else if (t.Name == "down")
                        {
                            if (t.Tiles[index].Gid != 0) layerAirDown.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                            if (t.Tiles[index].Gid != 0)
                                down.SetTile(x, y, true);

                        }
                        else if (t.Name == "up")
                        {
                            if (t.Tiles[index].Gid != 0) layerAirUp.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                            if (t.Tiles[index].Gid != 0) 
                            up.SetTile(x, y, true);
                        }
                    }
                }
            }


            // Removing the graphics leaves only the colliders on these four entities, so the arrow
            // tiles loaded above are not drawn by them.
            gr.ClearGraphics();
            gl.ClearGraphics();
            gu.ClearGraphics();
            gd.ClearGraphics();
            // Tilemaps are added from layerFour to layerOne, the reverse of the DefaultLayerName
            // mapping. This follows the map's own layer order from index 0 up to index 3.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);



            // Second section, built the same way as the first but with no collider writes.
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;



            for (int layer = 0; layer < tmxMap2.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap2.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    layerOne2.AddLayer(t.Name, tmxMap2.Layers.Count - layer);


                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo2.AddLayer(t.Name, tmxMap2.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                   layerThree2.AddLayer(t.Name, tmxMap2.Layers.Count - layer);

                }
                else
                {
                     layerFour2.AddLayer(t.Name, tmxMap2.Layers.Count - layer);

                }

                for (int x = 0; x < tmxMap2.Width; x++)
                {
                    for (int y = 0; y < tmxMap2.Height; y++)
                    {
                        int index = y * tmxMap2.Width + x;
                        // Unlike the first section, "Layer 1" here only draws and does not mark
                        // any cells as solid.
                        if (t.Name == "Layer 1")
                        {
                            if (t.Tiles[index].Gid != 0) layerOne2.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);


                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo2.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree2.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                           layerFour2.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }


            // The Y offset is the section number minus one, times 480. Here 1 * 480 = 480, which
            // equals 60 rows of 8-pixel tiles.
            layerFour2.Y = 480;
            layerThree2.Y = 480;
            layerTwo2.Y = 480;
            layerOne2.Y = 480;

           
            // The add order, from layerFour to layerOne, matches the first section.
            AddGraphic(layerFour2);
            AddGraphic(layerThree2);
            AddGraphic(layerTwo2);
            AddGraphic(layerOne2);

            // Third section, with the same layer routing.
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;



            for (int layer = 0; layer < tmxMap3.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap3.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    layerOne3.AddLayer(t.Name, tmxMap3.Layers.Count - layer);


                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo3.AddLayer(t.Name, tmxMap3.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                    layerThree3.AddLayer(t.Name, tmxMap3.Layers.Count - layer);

                }
                else
                {
                    layerFour3.AddLayer(t.Name, tmxMap3.Layers.Count - layer);

                }

                for (int x = 0; x < tmxMap3.Width; x++)
                {
                    for (int y = 0; y < tmxMap3.Height; y++)
                    {
                        int index = y * tmxMap3.Width + x;
                        if (t.Name == "Layer 1")
                        {
                            if (t.Tiles[index].Gid != 0) layerOne3.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);


                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo3.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree3.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                            layerFour3.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }


            // 2 * 480 = 960 places this section directly below the second one.
            layerFour3.Y = 960;
            layerThree3.Y = 960;
            layerTwo3.Y = 960;
            layerOne3.Y = 960;


            AddGraphic(layerFour3);
            AddGraphic(layerThree3);
            AddGraphic(layerTwo3);
            AddGraphic(layerOne3);

            // Fourth section, with the same layer routing.
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;



            for (int layer = 0; layer < tmxMap4.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap4.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    layerOne4.AddLayer(t.Name, tmxMap4.Layers.Count - layer);


                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo4.AddLayer(t.Name, tmxMap4.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                    layerThree4.AddLayer(t.Name, tmxMap4.Layers.Count - layer);

                }
                else
                {
                    layerFour4.AddLayer(t.Name, tmxMap4.Layers.Count - layer);

                }

                for (int x = 0; x < tmxMap4.Width; x++)
                {
                    for (int y = 0; y < tmxMap4.Height; y++)
                    {
                        int index = y * tmxMap4.Width + x;
                        if (t.Name == "Layer 1")
                        {
                            if (t.Tiles[index].Gid != 0) layerOne4.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);


                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo4.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree4.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                            layerFour4.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }


            // 3 * 480 = 1440, which is the same value as _height.
            layerFour4.Y = 1440;
            layerThree4.Y = 1440;
            layerTwo4.Y = 1440;
            layerOne4.Y = 1440;

            AddGraphic(layerFour4);
            AddGraphic(layerThree4);
            AddGraphic(layerTwo4);
            AddGraphic(layerOne4);



            // Fifth section, with the same layer routing.
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;



            for (int layer = 0; layer < tmxMap5.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap5.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    layerOne5.AddLayer(t.Name, tmxMap5.Layers.Count - layer);


                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo5.AddLayer(t.Name, tmxMap5.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                    layerThree5.AddLayer(t.Name, tmxMap5.Layers.Count - layer);

                }
                else
                {
                    layerFour5.AddLayer(t.Name, tmxMap5.Layers.Count - layer);

                }

                for (int x = 0; x < tmxMap5.Width; x++)
                {
                    for (int y = 0; y < tmxMap5.Height; y++)
                    {
                        int index = y * tmxMap5.Width + x;
                        if (t.Name == "Layer 1")
                        {
                            if (t.Tiles[index].Gid != 0) layerOne5.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);


                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo5.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree5.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                            layerFour5.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }


            // 4 * 480 = 1920.
            layerFour5.Y = 1920;
            layerThree5.Y = 1920;
            layerTwo5.Y = 1920;
            layerOne5.Y = 1920;

            AddGraphic(layerFour5);
            AddGraphic(layerThree5);
            AddGraphic(layerTwo5);
            AddGraphic(layerOne5);

            // Sixth section, with the same layer routing.
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;



            for (int layer = 0; layer < tmxMap6.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap6.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    layerOne6.AddLayer(t.Name, tmxMap6.Layers.Count - layer);


                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo6.AddLayer(t.Name, tmxMap6.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                    layerThree6.AddLayer(t.Name, tmxMap6.Layers.Count - layer);

                }
                else
                {
                    layerFour6.AddLayer(t.Name, tmxMap6.Layers.Count - layer);

                }

                for (int x = 0; x < tmxMap6.Width; x++)
                {
                    for (int y = 0; y < tmxMap6.Height; y++)
                    {
                        int index = y * tmxMap6.Width + x;
                        if (t.Name == "Layer 1")
                        {
                            if (t.Tiles[index].Gid != 0) layerOne6.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);


                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo6.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree6.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                            layerFour6.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }


            // 5 * 480 = 2400.
            layerFour6.Y = 2400;
            layerThree6.Y = 2400;
            layerTwo6.Y = 2400;
            layerOne6.Y = 2400;

            AddGraphic(layerFour6);
            AddGraphic(layerThree6);
            AddGraphic(layerTwo6);
            AddGraphic(layerOne6);

            // Seventh section, with the same layer routing.
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;



            for (int layer = 0; layer < tmxMap7.Layers.Count; layer++)
            {
                TmxLayer t = tmxMap7.Layers[layer];
                if (t.Name == "Layer 1")
                {
                    layerOne7.AddLayer(t.Name, tmxMap7.Layers.Count - layer);


                }
                else if (t.Name == "Layer 2")
                {
                    layerTwo7.AddLayer(t.Name, tmxMap7.Layers.Count - layer);
                }
                else if (t.Name == "Layer 3")
                {
                    layerThree7.AddLayer(t.Name, tmxMap7.Layers.Count - layer);

                }
                else
                {
                    layerFour7.AddLayer(t.Name, tmxMap7.Layers.Count - layer);

                }

                for (int x = 0; x < tmxMap7.Width; x++)
                {
                    for (int y = 0; y < tmxMap7.Height; y++)
                    {
                        int index = y * tmxMap7.Width + x;
                        if (t.Name == "Layer 1")
                        {
                            if (t.Tiles[index].Gid != 0) layerOne7.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);


                        }
                        else if (t.Name == "Layer 2")
                        {
                            if (t.Tiles[index].Gid != 0) layerTwo7.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                        else if (t.Name == "Layer 3")
                        {
                            if (t.Tiles[index].Gid != 0) layerThree7.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);

                        }
                        else
                        {
                            layerFour7.SetTile(x, y, t.Tiles[index].Gid - 1, t.Name);
                        }
                    }
                }
            }


            // 6 * 480 = 2880, so this is the lowest section.
            layerFour7.Y = 2880;
            layerThree7.Y = 2880;
            layerTwo7.Y = 2880;
            layerOne7.Y = 2880;

            AddGraphic(layerFour7);
            AddGraphic(layerThree7);
            AddGraphic(layerTwo7);
            AddGraphic(layerOne7);

            // The camera is kept on Global, where Begin uses it. It is added to the scene further
            // down, after the music is set up.
            Global.cam = new Camera(100f, 2f);




            // Each branch sets up one to four players with their score and lives displays, plus
            // three chompers per player. Any other value of NumberOfPlayers adds no players and no
            // chompers.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one starts at (16, 438) in every branch.
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));


                // Chompers come in columns of three. The three in a column share the same first
                // and third arguments, and their fourth argument steps 50, 90, 130.
                Add(new Chomper(120f, -20f, 120f, 50f, "chomper0"));
                Add(new Chomper(120f, -20f, 120f, 90f, "chomper1"));
                Add(new Chomper(120f, -20f, 120f, 130f, "chomper2"));
                // The names built here must match the string ids passed to the constructors above:
                // 3 chompers give "chomper0" to "chomper2".
                for (int bubs = 0; bubs < 3; bubs++)
                    Global.Chompers.Add("chomper" + bubs);

               


                


            }
            else if (Global.NumberOfPlayers == 2)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));

                // With two players, player two starts at x 672, the same spot used by the last
                // player in the three- and four-player branches.
                Global.player2 = new Player2(672, 438);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));


                Add(new Chomper(120f, -20f, 120f, 50f, "chomper0"));
                Add(new Chomper(120f, -20f, 120f, 90f, "chomper1"));
                Add(new Chomper(120f, -20f, 120f, 130f, "chomper2"));

                Add(new Chomper(600f, -20f, 600f, 50f, "chomper3"));
                Add(new Chomper(600f, -20f, 600f, 90f, "chomper4"));
                Add(new Chomper(600f, -20f, 600f, 130f, "chomper5"));

               
               
                    // Six chompers are registered, "chomper0" to "chomper5", two columns of three.
                    for (int bubs = 0; bubs < 6; bubs++)
                    Global.Chompers.Add("chomper" + bubs);
               


            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(-106));

                // With three or more players, player two moves to x 200 and its HUD moves with it.
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));

                Global.player3 = new Player3(672, 438);
                Add(Global.player3);
                Add(new Score3(580));
                Add(new Lives3(590));

                Add(new Chomper(120f, -20f, 120f, 50f, "chomper0"));
                Add(new Chomper(120f, -20f, 120f, 90f, "chomper1"));
                Add(new Chomper(120f, -20f, 120f, 130f, "chomper2"));

                Add(new Chomper(400f, -20f, 400f, 50f, "chomper3"));
                Add(new Chomper(400f, -20f, 400f, 90f, "chomper4"));
                Add(new Chomper(400f, -20f, 400f, 130f, "chomper5"));

                Add(new Chomper(600f, -20f, 600f, 50f, "chomper6"));
                Add(new Chomper(600f, -20f, 600f, 90f, "chomper7"));
                Add(new Chomper(600f, -20f, 600f, 130f, "chomper8"));

                
                    // Nine chompers are registered, "chomper0" to "chomper8".
                    for (int bubs = 0; bubs < 9; bubs++)
                    Global.Chompers.Add("chomper" + bubs);
               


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

                Global.player3 = new Player3(475, 438);
                Add(Global.player3);
                Add(new Score3(416));
                Add(new Lives3(350));

                Global.player4 = new Player4(672, 438);
                Add(Global.player4);
                Add(new Score4(580));
                Add(new Lives4(590));

                Add(new Chomper(120f, -20f, 120f, 50f, "chomper0"));
                Add(new Chomper(120f, -20f, 120f, 90f, "chomper1"));
                Add(new Chomper(120f, -20f, 120f, 130f, "chomper2"));

                Add(new Chomper(280f, -20f, 280f, 50f, "chomper3"));
                Add(new Chomper(280f, -20f, 280f, 90f, "chomper4"));
                Add(new Chomper(280f, -20f, 280f, 130f, "chomper5"));

                Add(new Chomper(440f, -20f, 500f, 50f, "chomper6"));
                Add(new Chomper(440f, -20f, 500f, 90f, "chomper7"));
                Add(new Chomper(440f, -20f, 500f, 130f, "chomper8"));

                Add(new Chomper(600f, -20f, 600f, 50f, "chomper9"));
                Add(new Chomper(600f, -20f, 600f, 90f, "chomper10"));
                Add(new Chomper(600f, -20f, 600f, 130f, "chomper11"));

               
                    // Twelve chompers are registered, "chomper0" to "chomper11", matching the four
                    // columns above.
                    for (int bubs = 0; bubs < 12; bubs++)
                    Global.Chompers.Add("chomper" + bubs);
               

            }

            // The music object lives on Global, so one instance is created the first time and then
            // reused by later scenes.
            if (Global.music == null)
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);

            // Music that is already playing is left alone. Volume and looping are only set when
            // playback starts here.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            Add(Global.cam);
            // Each character of the level label becomes its own Numbers entity.
            string lvl = "01";
            int numSpot = 0;
            for (int i = 0; i < lvl.Length; i++)
            {
                // Characters are placed 7 pixels apart starting at x 351, so "0" goes at 351 and
                // "1" at 358, both at y 14.
                Add(new Numbers((351 + numSpot), 14, lvl[i].ToString(), Color.White, 1f, 1));
                numSpot += 7;
            }

           

            // These Global flags are shared with the rest of the game, so each level sets them
            // again when it is built.
            Global.DoesLevelHasHoles = false;
            Global.IsAirAtTopGoingUp = true;
           
            //eliminate the enemy type in the level or condition
            Global.areChompersEliminated = false;
            // Chompers are the only enemies this constructor adds, and theirs is the only
            // eliminated flag left false.
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;
            Add(new PausePerson());
        }
        /// <summary>
        /// Runs after the constructor has added everything. The camera is fitted to the 720 by 480
        /// size using the position stored in Global.PlayerX and Global.PlayerY.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
           
                Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// base.Update runs first, then level logic runs only while group 0 is not paused. The
        /// common UI goes to Global.GAME.Scene on the first unpaused frame, and Shared.LevelUpdate
        /// receives that same scene every unpaused frame after that.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!IsGroupPaused(0))
            {

                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                Shared.LevelUpdate(Global.GAME.Scene);


            }
        }
        /// <summary>
        /// Adds nothing of its own and relies only on the base scene's rendering.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }


    }

}
