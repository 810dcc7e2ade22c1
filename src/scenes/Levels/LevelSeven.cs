using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.ui;
using BubbleGame.Utility;
using Otter;

namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// Level seven. The first map supplies the solid tiles and air currents. Six more maps are
    /// stacked below it, 480 px apart, as drawing only.
    /// </summary>
    class LevelSeven : Scene
    {
        /// <summary>
        /// Scene size in pixels: 270 × 180 cells of 8 px, or 135 × 90 air cells of 16 px. Each map
        /// file must fit inside that.
        /// </summary>
        public const int _width = 2160;
        public const int _height = 1440;

        /// <summary>
        /// True until the first unpaused Update adds the shared level UI.
        /// </summary>
        bool _addGlobalUI;

        public TiledSharp.TmxMap tmxMap;
        // THIS LAYER HAS THE BLOCKS AND EVERYTHING ELSE (LIKE LOGIC)
        public GridCollider grid;
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        // AIR BLOCKS MAP
        public TiledSharp.TmxMap tmxAirMap;

        // AIRBLOCKS COLLIDERS
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;

        // AIR LAYERS
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;

        //************** 2ND SCREEN ***********************************
        public TiledSharp.TmxMap tmxMap2;

        public Tilemap layerOne2;
        public Tilemap layerTwo2;
        public Tilemap layerThree2;
        public Tilemap layerFour2;
        //************** 2ND SCREEN ***********************************
        //************** 3RD SCREEN ***********************************
        public TiledSharp.TmxMap tmxMap3;

        public Tilemap layerOne3;
        public Tilemap layerTwo3;
        public Tilemap layerThree3;
        public Tilemap layerFour3;
        //************** 3RD SCREEN ***********************************
        //************** 4TH SCREEN ***********************************
        public TiledSharp.TmxMap tmxMap4;

        public Tilemap layerOne4;
        public Tilemap layerTwo4;
        public Tilemap layerThree4;
        public Tilemap layerFour4;
        //************** 4TH SCREEN ***********************************
        //************** 5TH SCREEN ***********************************
        public TiledSharp.TmxMap tmxMap5;

        public Tilemap layerOne5;
        public Tilemap layerTwo5;
        public Tilemap layerThree5;
        public Tilemap layerFour5;
        //************** 5TH SCREEN ***********************************
        //************** 6TH SCREEN ***********************************
        public TiledSharp.TmxMap tmxMap6;

        public Tilemap layerOne6;
        public Tilemap layerTwo6;
        public Tilemap layerThree6;
        public Tilemap layerFour6;
        //************** 6TH SCREEN ***********************************
        //************** 7TH SCREEN ***********************************
        public TiledSharp.TmxMap tmxMap7;

        public Tilemap layerOne7;
        public Tilemap layerTwo7;
        public Tilemap layerThree7;
        public Tilemap layerFour7;
        //************** 7TH SCREEN ***********************************
        public LevelSeven() : base()
        {
            // All map files and tilemaps are loaded first. Each tilemap is filled and added as a
            // graphic further down.
            _addGlobalUI = true;
            #region FIRST MAP ********************************************************************
            tmxMap = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx");

            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            #region AIR MAP
            // The air map is a separate file. Its four layers are matched by the names "right",
            // "left", "up" and "down".
            tmxAirMap = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSevenAir.tmx");

            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            #endregion
            #endregion

            #region SECOND MAP ********************************************************************
            // Screens two to six load the map files of levels eight to twelve. They are only drawn
            // and never collide.
            tmxMap2 = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx");

            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            #endregion

            #region THIRD MAP ********************************************************************
            tmxMap3 = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx");

            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            #endregion

            #region FOURTH MAP ********************************************************************
            tmxMap4 = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx");

            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            #endregion

            #region FIFTH MAP ********************************************************************
            tmxMap5 = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");
            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            #endregion

            #region SIXTH MAP ********************************************************************
            tmxMap6 = new TiledSharp.TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwelve.tmx");
            layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            #endregion

            #region SEVENTH MAP ********************************************************************
            // The seventh screen reuses the map file that LevelOneHundred loads for its first
            // screen.
            tmxMap7 = new TiledSharp.TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            #endregion


            // Solid collider with 8 px cells. Only "Layer 1" of the first map fills it.
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);

            // Entity that carries the solid collider only, with no graphic.
            Entity map = new Entity(0, 0, null, grid, "");
            Add(map);

            //MAP 1
            #region FIRST MAP ********************************************************************
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            // The DefaultLayerName lines above read Layers[0] to Layers[3], so every map here
            // needs at least four layers. Layers not named "Layer 1" to "Layer 3" all go to
            // layerFour.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                var _layer = tmxMap.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne.AddLayer(_layer.Name, tmxMap.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo.AddLayer(_layer.Name, tmxMap.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree.AddLayer(_layer.Name, tmxMap.Layers.Count - i); }
                else
                { layerFour.AddLayer(_layer.Name, tmxMap.Layers.Count - i); }

                for (var x = 0; x < tmxMap.Width; x++)
                {
                    for (var y = 0; y < tmxMap.Height; y++)
                    {
                        // Tiles are stored row by row. On a map 90 wide, cell (3, 2) is index 2 ×
                        // 90 + 3 = 183.
                        var current = y * tmxMap.Width + x;
                        if (_layer.Name == "Layer 1")
                        {
                            // Gid 0 is an empty cell in Tiled. Other Gids are 1-based, so Gid − 1
                            // indexes NesTiles.png.
                            if (_layer.Tiles[current].Gid != 0)
                            { layerOne.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }

                            // Only "Layer 1" of the first screen marks solid cells. Every other
                            // layer, and every later screen, is drawn only.
                            if (_layer.Tiles[current].Gid != 0) { grid.SetTile(x, y, true); }
                        }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else { layerFour.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }
            }
            #endregion

            //AIR MAP
            #region FIRST MAP AIR BLOCKS ********************************************************************
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            // Each air direction has its own collider type, in 16 px cells to match the arrow
            // tiles.
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);

            // The air entities start with their arrow tilemaps as graphics. These are removed
            // after filling.
            Entity rightMap = new Entity(0, 0, layerAirRight, right, "");
            Entity leftMap = new Entity(0, 0, layerAirLeft, left, "");
            Entity upMap = new Entity(0, 0, layerAirUp, up, "");
            Entity downMap = new Entity(0, 0, layerAirDown, down, "");
            Add(rightMap);
            Add(leftMap);
            Add(upMap);
            Add(downMap);

            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;

            // No fallback here. An air layer named anything other than "right", "left", "down" or
            // "up" is skipped.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                var _layer = tmxAirMap.Layers[i];

                if (_layer.Name == "right")
                { layerAirRight.AddLayer(_layer.Name, tmxAirMap.Layers.Count - i); }
                else if (_layer.Name == "left")
                { layerAirLeft.AddLayer(_layer.Name, tmxAirMap.Layers.Count - i); }
                else if (_layer.Name == "down")
                { layerAirDown.AddLayer(_layer.Name, tmxAirMap.Layers.Count - i); }
                else if (_layer.Name == "up")
                { layerAirUp.AddLayer(_layer.Name, tmxAirMap.Layers.Count - i); }

                for (var x = 0; x < tmxAirMap.Width; x++)
                {
                    for (var y = 0; y < tmxAirMap.Height; y++)
                    {
                        var current = y * tmxAirMap.Width + x;
                        if (_layer.Name == "right")
                        {
                            if (_layer.Tiles[current].Gid != 0)
                            { layerAirRight.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }

                            // A non-empty cell both draws an arrow and marks the collider. Only
                            // the collider outlives the ClearGraphics calls below.
                            if (_layer.Tiles[current].Gid != 0) { right.SetTile(x, y, true); }
                        }
                        else if (_layer.Name == "left")
                        {
                            if (_layer.Tiles[current].Gid != 0)
                            { layerAirLeft.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }

                            if (_layer.Tiles[current].Gid != 0) { left.SetTile(x, y, true); }
                        }
                        else if (_layer.Name == "down")
                        {
                            if (_layer.Tiles[current].Gid != 0)
                            { layerAirDown.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }

                            if (_layer.Tiles[current].Gid != 0) { down.SetTile(x, y, true); }
                        }
                        else if (_layer.Name == "up")
                        {
                            if (_layer.Tiles[current].Gid != 0)
                            { layerAirUp.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }

                            if (_layer.Tiles[current].Gid != 0) { up.SetTile(x, y, true); }
                        }
                    }
                }
            }
            // Removing the graphics leaves the air currents invisible but still active.
            rightMap.ClearGraphics();
            leftMap.ClearGraphics();
            upMap.ClearGraphics();
            downMap.ClearGraphics();

            // layerFour is added first and layerOne last. Every screen below keeps the same order.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);
            #endregion

            //MAP 2
            #region SECOND MAP ********************************************************************
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;

            // Same loading pattern as the first map, but only into tilemaps, so this screen has no
            // collision.
            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                var _layer = tmxMap2.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne2.AddLayer(_layer.Name, tmxMap2.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo2.AddLayer(_layer.Name, tmxMap2.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree2.AddLayer(_layer.Name, tmxMap2.Layers.Count - i); }
                else
                { layerFour2.AddLayer(_layer.Name, tmxMap2.Layers.Count - i); }

                for (var x = 0; x < tmxMap2.Width; x++)
                {
                    for (var y = 0; y < tmxMap2.Height; y++)
                    {
                        var current = y * tmxMap2.Width + x;

                        if (_layer.Name == "Layer 1")
                        { if (_layer.Tiles[current].Gid != 0) { layerOne2.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo2.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree2.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else
                        { layerFour2.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }

            }

            // Screens are stacked at multiples of the 480 px view height. The second screen starts
            // at 480.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;
            #endregion

            //MAP 3
            #region THIRD MAP ********************************************************************
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;

            // Same pattern as screen two. This screen has no collision either.
            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                var _layer = tmxMap3.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne3.AddLayer(_layer.Name, tmxMap3.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo3.AddLayer(_layer.Name, tmxMap3.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree3.AddLayer(_layer.Name, tmxMap3.Layers.Count - i); }
                else
                { layerFour3.AddLayer(_layer.Name, tmxMap3.Layers.Count - i); }

                for (var x = 0; x < tmxMap3.Width; x++)
                {
                    for (var y = 0; y < tmxMap3.Height; y++)
                    {
                        var current = y * tmxMap3.Width + x;
                        if (_layer.Name == "Layer 1")
                        { if (_layer.Tiles[current].Gid != 0) { layerOne3.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo3.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree3.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else
                        { layerFour3.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }
            }

            // Third screen: 2 × 480 = 960.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;

            #endregion

            //MAP 4
            #region FOURTH MAP ********************************************************************
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;

            // Same pattern. This screen is drawn only.
            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                var _layer = tmxMap4.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne4.AddLayer(_layer.Name, tmxMap4.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo4.AddLayer(_layer.Name, tmxMap4.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree4.AddLayer(_layer.Name, tmxMap4.Layers.Count - i); }
                else
                { layerFour4.AddLayer(_layer.Name, tmxMap4.Layers.Count - i); }

                for (var x = 0; x < tmxMap4.Width; x++)
                {
                    for (var y = 0; y < tmxMap4.Height; y++)
                    {
                        var current = y * tmxMap4.Width + x;
                        if (_layer.Name == "Layer 1")
                        { if (_layer.Tiles[current].Gid != 0) { layerOne4.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo4.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree4.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else
                        { layerFour4.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }
            }

            // Fourth screen: 3 × 480 = 1440, which is already the full _height the solid collider
            // covers.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;
            #endregion

            //MAP 5
            #region FIFTH MAP ********************************************************************
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;

            // Same pattern. This screen is drawn only.
            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                var _layer = tmxMap5.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne5.AddLayer(_layer.Name, tmxMap5.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo5.AddLayer(_layer.Name, tmxMap5.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree5.AddLayer(_layer.Name, tmxMap5.Layers.Count - i); }
                else
                { layerFour5.AddLayer(_layer.Name, tmxMap5.Layers.Count - i); }

                for (var x = 0; x < tmxMap5.Width; x++)
                {
                    for (var y = 0; y < tmxMap5.Height; y++)
                    {
                        var current = y * tmxMap5.Width + x;
                        if (_layer.Name == "Layer 1")
                        { if (_layer.Tiles[current].Gid != 0) { layerOne5.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo5.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree5.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else { layerFour5.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }
            }

            // Fifth screen: 4 × 480 = 1920.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;

            #endregion

            //MAP 6
            #region SIXTH MAP ********************************************************************
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;

            // Same pattern. This screen is drawn only.
            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                var _layer = tmxMap6.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne6.AddLayer(_layer.Name, tmxMap6.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo6.AddLayer(_layer.Name, tmxMap6.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree6.AddLayer(_layer.Name, tmxMap6.Layers.Count - i); }
                else
                { layerFour6.AddLayer(_layer.Name, tmxMap6.Layers.Count - i); }

                for (var x = 0; x < tmxMap6.Width; x++)
                {
                    for (var y = 0; y < tmxMap6.Height; y++)
                    {
                        var current = y * tmxMap6.Width + x;
                        if (_layer.Name == "Layer 1")
                        { if (_layer.Tiles[current].Gid != 0) { layerOne6.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo6.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree6.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else
                        { layerFour6.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }
            }

            // Sixth screen: 5 × 480 = 2400.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;
            #endregion

            //MAP 7
            #region SEVENTH MAP ********************************************************************
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;

            // Same pattern, using the boss map file. This screen is drawn only.
            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                var _layer = tmxMap7.Layers[i];

                if (_layer.Name == "Layer 1")
                { layerOne7.AddLayer(_layer.Name, tmxMap7.Layers.Count - i); }
                else if (_layer.Name == "Layer 2")
                { layerTwo7.AddLayer(_layer.Name, tmxMap7.Layers.Count - i); }
                else if (_layer.Name == "Layer 3")
                { layerThree7.AddLayer(_layer.Name, tmxMap7.Layers.Count - i); }
                else
                { layerFour7.AddLayer(_layer.Name, tmxMap7.Layers.Count - i); }

                for (var x = 0; x < tmxMap7.Width; x++)
                {
                    for (var y = 0; y < tmxMap7.Height; y++)
                    {
                        var current = y * tmxMap7.Width + x;
                        if (_layer.Name == "Layer 1")
                        { if (_layer.Tiles[current].Gid != 0) { layerOne7.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 2")
                        { if (_layer.Tiles[current].Gid != 0) { layerTwo7.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else if (_layer.Name == "Layer 3")
                        { if (_layer.Tiles[current].Gid != 0) { layerThree7.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); } }
                        else
                        { layerFour7.SetTile(x, y, _layer.Tiles[current].Gid - 1, _layer.Name); }
                    }
                }
            }

            // Seventh screen: 6 × 480 = 2880. The stack ends at 3360.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;

            #endregion

            Global.cam = new Camera(100, 2);

            // Player starts are the same in every level. All players stand at y = 438 and spread
            // across the screen from x = 16 to x = 672. Any count other than 1 to 4 adds no
            // players.
            if (Global.NumberOfPlayers == 1) { Global.player = new Player(16, 438); Add(Global.player); Score s1 = new Score(16); Add(s1); Lives l1 = new Lives(-106); Add(l1); }
            else if (Global.NumberOfPlayers == 2)
            {
                #region 2 Players
                Global.player = new Player(16, 438); Add(Global.player); Score s1 = new Score(16); Add(s1); Lives l1 = new Lives(-106); Add(l1);
                // With two players, player two takes the right edge. With three or four, it moves
                // to x = 200 and the right edge goes to the last player.
                Global.player2 = new Player2(672, 438); Add(Global.player2); Score2 s2 = new Score2(580); Add(s2); Lives2 l2 = new Lives2(590); Add(l2);
                #endregion
            }
            else if (Global.NumberOfPlayers == 3)
            {
                #region 3 Players
                Global.player = new Player(16, 438); Add(Global.player); Score s1 = new Score(16); Add(s1); Lives l1 = new Lives(-106); Add(l1);
                Global.player2 = new Player2(200, 438); Add(Global.player2); Score2 s2 = new Score2(180); Add(s2); Lives2 l2 = new Lives2(126); Add(l2);
                Global.player3 = new Player3(672, 438); Add(Global.player3); Score3 s3 = new Score3(580); Add(s3); Lives3 l3 = new Lives3(590); Add(l3);
                #endregion
            }
            else if (Global.NumberOfPlayers == 4)
            {
                #region 4 Players
                Global.player = new Player(16, 438); Add(Global.player); Score s1 = new Score(16); Add(s1); Lives l1 = new Lives(-106); Add(l1);
                Global.player2 = new Player2(200, 438); Add(Global.player2); Score2 s2 = new Score2(180); Add(s2); Lives2 l2 = new Lives2(126); Add(l2);
                Global.player3 = new Player3(475, 438); Add(Global.player3); Score3 s3 = new Score3(416); Add(s3); Lives3 l3 = new Lives3(350); Add(l3);
                Global.player4 = new Player4(672, 438); Add(Global.player4); Score4 s4 = new Score4(580); Add(s4); Lives4 l4 = new Lives4(590); Add(l4);
                #endregion
            }

            //**********************************BADDIES SPAWN**************************************************//
            #region ONE PLAYER
            if (Global.NumberOfPlayers == 1)
            {
                // Each ghost starts at y = −20, above the top edge, in a left column (x = 50) or a
                // right column (x = 650).
                Ghost baddie0 = new Ghost(50, -20, 50, 50, "ghost0"); Add(baddie0);
                Ghost baddie1 = new Ghost(50, -20, 50, 100, "ghost1"); Add(baddie1);
                Ghost baddie2 = new Ghost(650, -20, 650, 50, "ghost2"); Add(baddie2);
                Ghost baddie3 = new Ghost(650, -20, 650, 100, "ghost3"); Add(baddie3);

                // The loop bound must equal the number of ghosts added above, so every "ghostN"
                // name matches one Ghost id.
                for (var i = 0; i < 4; i++) { Global.Ghosts.Add("ghost" + i); }
            }
            #endregion
            #region TWO PLAYERS
            else if (Global.NumberOfPlayers == 2)
            {
                Ghost baddie0 = new Ghost(50, -20, 50, 50, "ghost0"); Add(baddie0);
                Ghost baddie1 = new Ghost(50, -20, 50, 100, "ghost1"); Add(baddie1);
                Ghost baddie2 = new Ghost(650, -20, 650, 50, "ghost2"); Add(baddie2);
                Ghost baddie3 = new Ghost(650, -20, 650, 100, "ghost3"); Add(baddie3);
                // Two players add four more ghosts at heights 150 and 200, for 8 in all.
                Ghost baddie4 = new Ghost(50, -20, 50, 150, "ghost4"); Add(baddie4);
                Ghost baddie5 = new Ghost(50, -20, 50, 200, "ghost5"); Add(baddie5);
                Ghost baddie6 = new Ghost(650, -20, 650, 150, "ghost6"); Add(baddie6);
                Ghost baddie7 = new Ghost(650, -20, 650, 200, "ghost7"); Add(baddie7);

                // 8 names for the 8 ghosts above.
                for (var i = 0; i < 8; i++) { Global.Ghosts.Add("ghost" + i); }
            }
            #endregion
            #region THREE PLAYERS
            else if (Global.NumberOfPlayers == 3)
            {
                Ghost baddie0 = new Ghost(50, -20, 50, 50, "ghost0"); Add(baddie0);
                Ghost baddie1 = new Ghost(50, -20, 50, 100, "ghost1"); Add(baddie1);
                Ghost baddie2 = new Ghost(650, -20, 650, 50, "ghost2"); Add(baddie2);
                Ghost baddie3 = new Ghost(650, -20, 650, 100, "ghost3"); Add(baddie3);
                Ghost baddie4 = new Ghost(50, -20, 50, 150, "ghost4"); Add(baddie4);
                Ghost baddie5 = new Ghost(50, -20, 50, 200, "ghost5"); Add(baddie5);
                Ghost baddie6 = new Ghost(650, -20, 650, 150, "ghost6"); Add(baddie6);
                Ghost baddie7 = new Ghost(650, -20, 650, 200, "ghost7"); Add(baddie7);
                // Three players add one more ghost per column at height 250, for 10 in all.
                Ghost baddie8 = new Ghost(50, -20, 50, 250, "ghost8"); Add(baddie8);
                Ghost baddie9 = new Ghost(650, -20, 650, 250, "ghost9"); Add(baddie9);

                // 10 names for the 10 ghosts above.
                for (var i = 0; i < 10; i++) { Global.Ghosts.Add("ghost" + i); }
            }
            #endregion
            #region FOUR PLAYERS
            else if (Global.NumberOfPlayers == 4)
            {
                Ghost baddie0 = new Ghost(50, -20, 50, 50, "ghost0"); Add(baddie0);
                Ghost baddie1 = new Ghost(50, -20, 50, 100, "ghost1"); Add(baddie1);
                Ghost baddie2 = new Ghost(650, -20, 650, 50, "ghost2"); Add(baddie2);
                Ghost baddie3 = new Ghost(650, -20, 650, 100, "ghost3"); Add(baddie3);
                Ghost baddie4 = new Ghost(50, -20, 50, 150, "ghost4"); Add(baddie4);
                Ghost baddie5 = new Ghost(50, -20, 50, 200, "ghost5"); Add(baddie5);
                Ghost baddie6 = new Ghost(650, -20, 650, 150, "ghost6"); Add(baddie6);
                Ghost baddie7 = new Ghost(650, -20, 650, 200, "ghost7"); Add(baddie7);
                Ghost baddie8 = new Ghost(50, -20, 50, 250, "ghost8"); Add(baddie8);
                Ghost baddie9 = new Ghost(650, -20, 650, 250, "ghost9"); Add(baddie9);
                // Four players add one more ghost per column at height 300, for 12 in all.
                Ghost baddie10 = new Ghost(50, -20, 50, 300, "ghost10"); Add(baddie10);
                Ghost baddie11 = new Ghost(650, -20, 650, 300, "ghost11"); Add(baddie11);

                // 12 names for the 12 ghosts above.
                for (var i = 0; i < 12; i++) { Global.Ghosts.Add("ghost" + i); }
            }
            #endregion
            //********************************************************************************************//

            if (Global.music == null)
            { Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true); }

            // Any track already in Global.music keeps playing. The stage theme is only created
            // when there is none, so music carries over from the previous scene.
            if (!Global.music.IsPlaying) { Global.music.Play(); Global.music.Volume = .3f; Global.music.Loop = true; }

            Add(Global.cam);

            // The leading zero keeps the level number two digits wide. The digits go at x = 351
            // and 358, 7 px apart.
            string levelNumber = "07";

            int x2 = 0;
            for (int i = 0; i < levelNumber.Length; i++)
            {
                Numbers n = new Numbers(351 + x2, 14, levelNumber[i].ToString(), Color.White, 1, 1);
                x2 += 7;
                Add(n);
            }

            // Scene-wide flags are read by shared level code, so every level sets all of them and
            // none carries over from the previous level.
            Global.DoesLevelHasHoles = true;
            Global.IsAirAtTopGoingUp = false;

            // Kinds this level never spawns are true from the start. Ghosts are the only kind left
            // false.
            Global.areChompersEliminated = true;
            Global.areGhostsEliminated = false;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            PausePerson _pausePerson = new PausePerson();
            Add(_pausePerson);
        }

        public override void Begin()
        {
            base.Begin();

            #region Position Camera To Start
            // Centres the 720 × 480 view on the stored player position before the first frame.
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
            #endregion
        }

        public override void Update()
        {
            base.Update();

            // Nothing below runs while group 0 is paused, including the first-time UI setup.
            if (!IsGroupPaused(0))
            {
                #region Spawn UI First Time
                // Runs once, on the first unpaused Update, when Global.GAME.Scene is this scene.
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                #endregion
                Shared.LevelUpdate(Global.GAME.Scene);

            }
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
