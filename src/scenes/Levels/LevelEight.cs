/*
 * Builds one playable level scene. It reads a Tiled map into four drawn tile layers and a solid
 * collision grid, and reads a second Tiled map into four directional air colliders whose arrow
 * graphics are then removed. It also stacks six more Tiled maps below the first, 480 pixels apart,
 * as drawing only. The constructor spawns one to four players with their score and lives displays,
 * registers matching chomper and ghost names in Global lists, starts the shared looping music if
 * it is not playing, and sets the Global flags that pick which enemy kinds appear. Begin adjusts
 * the camera to the player position held in Global, and Update adds the shared level UI once, then
 * hands each unpaused frame to Shared.LevelUpdate.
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
    /// All tile, collider and entity setup runs in the constructor, so the scene already holds its
    /// entities and graphics before Begin is called; the public fields keep the maps and tilemaps
    /// built there reachable afterwards.
    /// </summary>
    class LevelEight : Scene
    {
        // declare constants
        public const int _width = 2160;
        /// <summary>
        /// Scene size in pixels used for every Tilemap and GridCollider here: with 8-pixel tiles
        /// that is a grid of 270 by 180 cells, and with 16-pixel air tiles 135 by 90. The base
        /// constructor is given 0, 0, not these values.
        /// </summary>
        public const int _height = 1440;
        
        // declare private variables
        private bool _addGlobalUI;

        // background stuff
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collision grid of 8-pixel cells. Only non-empty tiles of the layer named "Layer 1"
        /// in the first map are set in it, so the other layers and all six stacked maps never block
        /// anything.
        /// </summary>
        public GridCollider grid;

        /// <summary>
        /// Drawn layers of the first map. A map layer is routed to one of these by its name, and
        /// any name other than "Layer 1" to "Layer 3" lands in layerFour.
        /// </summary>
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        // background over stuff
        public TmxMap tmxAirMap;

        /// <summary>
        /// One collider per air direction, all with 16-pixel cells, typed AIRRIGHT, AIRLEFT, AIRUP
        /// and AIRDOWN so collision checks can tell the four apart by type alone.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;

        /// <summary>
        /// Arrow tilemaps filled from the air map. They are cleared off their entities once loading
        /// ends, so these entities never draw them.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;

        /// <summary>
        /// Each numbered group from here on pairs one more Tiled map with four tilemaps. These
        /// groups are only drawn, at growing Y offsets, and feed no collider.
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
        /// The base scene is given 0 by 0 rather than _width and _height; the tilemaps and
        /// colliders carry the real size themselves.
        /// </summary>
        public LevelEight() : base(0, 0)
        {
            // Set here and cleared on the first unpaused Update, so Global.AddAllLevelUI runs once
            // per instance of this level.
            _addGlobalUI = true;

            // The playable map. Its layers become layerOne to layerFour, and its "Layer 1" also
            // fills the solid grid.
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx");

            // All four share the NesTiles sheet cut into 8 by 8 source tiles, so a tile index
            // chosen below picks one 8-pixel tile of that image.
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // Air-current map. Its layers are matched only by the names "right", "left", "up" and
            // "down"; a layer with any other name is skipped entirely.
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEightAir.tmx");

            // Air tilemaps use 16 by 16 tiles from arrows.png, the same cell size as the four air
            // colliders, so map cell (x, y) sets the same cell in both the tilemap and its
            // collider.
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            // Maps 2 to 5 load these level files and are later placed at Y offsets of 480, 960,
            // 1440 and 1920.
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx");

            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx");

            layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap4 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");

            layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            tmxMap5 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwelve.tmx");

            layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // tmxMap6 and tmxMap7 load the same file, so the last two stacked bands, at Y 2400 and
            // 2880, show the same map twice.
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

            // Solid grid sized to the whole 2160 by 1440 scene, wrapped in a graphic-less entity
            // at the origin. Its cells line up with layerOne, which is also drawn at 0, 0.
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID); // check for tiles
            var gridEntity = new Entity(0, 0, null, grid);
            Add(gridEntity);

            // map layers
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            // Default layer names are taken by index, which needs the map to have at least four
            // layers. The loop below routes layers by name, so these defaults agree with that
            // routing only when the file lists "Layer 1" at index 3 down to the fourth layer at
            // index 0.
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            // Each map layer is registered on one tilemap under its own name with depth Count − i.
            // With four layers, index 0 gets 4 and index 3 gets 1, so layers later in the file get
            // smaller depth values.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];
                if (layer.Name == "Layer 1")
                {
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
                    // Any layer name other than the three above lands here, not only a fourth
                    // layer.
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                }

                // The loops cover only the map's own width and height in tiles; tilemap cells
                // outside that area are never written.
                for (int xx = 0; xx < tmxMap.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap.Height; yy++)
                    {
                        // Tiled stores tiles row by row, so cell (xx, yy) sits at yy × Width + xx.
                        // For a map 90 tiles wide, cell (5, 2) is index 185.
                        int c = yy * tmxMap.Width + xx;

                        // set collider tile
                        if (layer.Name == "Layer 1")
                        {
                            // Gid 0 marks an empty cell in Tiled and is skipped. Otherwise Gid − 1
                            // turns the 1-based id into a 0-based tile index, so Gid 37 draws tile
                            // 36; this matches the sheet when the map's tileset starts at id 1.
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[c].Gid != 0)
                            {
                                // Only "Layer 1" cells mark the solid grid, at the same 8-pixel
                                // cell as the drawn tile, so what is drawn there is also what
                                // blocks.
                                grid.SetTile(xx, yy, true);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            // Unlike the three named branches, this branch has no Gid check, so
                            // every cell of such a layer is written, and empty cells get the value
                            // −1.
                            layerFour.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // set up entities
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            // The four air colliders cover the whole scene in 16-pixel cells and differ only in
            // their collision type.
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);

            // Each entity takes its arrow tilemap as its graphic and its air collider as its
            // collider. The loop below fills both after the entities are added to the scene.
            var entityRight = new Entity(0, 0, layerAirRight, right);
            var entityLeft = new Entity(0, 0, layerAirLeft, left);
            var entityUp = new Entity(0, 0, layerAirUp, up);
            var entityDown = new Entity(0, 0, layerAirDown, down);

            Add(entityRight);
            Add(entityLeft);
            Add(entityUp);
            Add(entityDown);

            // map AIR layers
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            // As with the main map, these defaults are taken by index (3 right, 2 left, 1 up, 0
            // down), while the loop below matches layers by name.
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;

            // A layer not named right, left, down or up gets no tilemap layer. Because the
            // per-cell branches also match by name, it leaves no collider cells either.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxAirMap.Layers[i];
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

                for (int xx = 0; xx < tmxAirMap.Width; xx++)
                {
                    for (int yy = 0; yy < tmxAirMap.Height; yy++)
                    {
                        int c = yy * tmxAirMap.Width + xx;

                        // set collider tile
                        if (layer.Name == "right")
                        {
                            // A non-empty air cell both sets its arrow tile and marks the matching
                            // collider cell, so each current covers exactly the 16-pixel cells
                            // painted in that layer.
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerAirRight.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[c].Gid != 0)
                            {
                                right.SetTile(xx, yy, true);
                            }
                        }
                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerAirLeft.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[c].Gid != 0)
                            {
                                left.SetTile(xx, yy, true);
                            }
                        }
                        else if (layer.Name == "down")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerAirDown.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[c].Gid != 0)
                            {
                                down.SetTile(xx, yy, true);
                            }
                        }
                        else if (layer.Name == "up")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerAirUp.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                            if (layer.Tiles[c].Gid != 0)
                            {
                                up.SetTile(xx, yy, true);
                            }
                        }
                    }
                }
            }

            // Clearing the arrow graphics leaves the four entities with colliders only. The air
            // currents still act through collision, but their arrows are not drawn by these
            // entities, and the tilemaps stay filled and held by the fields.
            entityRight.ClearGraphics();
            entityLeft.ClearGraphics();
            entityUp.ClearGraphics();
            entityDown.ClearGraphics();

            // add in layers
            AddGraphic(layerFour);
            // Added from layerFour to layerOne, all at Y 0. Every stacked map below is added in
            // the same order.
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);
            
            // other levels
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            // Same name routing as the first map, but nothing in this loop touches a collider, so
            // this band is scenery only. The same holds for every later map.
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;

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

                for (int xx = 0; xx < tmxMap2.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap2.Height; yy++)
                    {
                        int c = yy * tmxMap2.Width + xx;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne2.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo2.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree2.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour2.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                        }
                    }
                }
            }
            // AddGraphic returns the graphic it was given, so Y is set on it directly. 480 puts
            // this map one band below the first, and each later map adds another 480.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;

            // other other levels
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            // Third map, processed the same way and placed at Y 960.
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

                for (int xx = 0; xx < tmxMap3.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap3.Height; yy++)
                    {
                        int c = yy * tmxMap3.Width + xx;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne3.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo3.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree3.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour3.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                        }
                    }
                }
            }
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;

            // other other levels
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            // Fourth map, placed at Y 1440.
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

                for (int xx = 0; xx < tmxMap4.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap4.Height; yy++)
                    {
                        int c = yy * tmxMap4.Width + xx;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne4.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo4.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree4.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour4.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                        }
                    }
                }
            }
            // 1440 equals _height, so this band and all later ones start at or below the bottom
            // edge of the area covered by the grids.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;

            
            // other other levels
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            // Fifth map, placed at Y 1920.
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

                for (int xx = 0; xx < tmxMap5.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap5.Height; yy++)
                    {
                        int c = yy * tmxMap5.Width + xx;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne5.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo5.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree5.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour5.SetTile(xx, yy, layer.Tiles[c].Gid-1, layer.Name);
                        }
                    }
                }
            }
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;

            // other other levels
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            // Sixth map, LevelOneHundred, placed at Y 2400.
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

                for (int xx = 0; xx < tmxMap6.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap6.Height; yy++)
                    {
                        int c = yy * tmxMap6.Width + xx;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne6.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo6.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree6.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour6.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                        }
                    }
                }
            }
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;

            // other other levels
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            // Seventh map, the same LevelOneHundred file again, placed at Y 2880.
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

                for (int xx = 0; xx < tmxMap7.Width; xx++)
                {
                    for (int yy = 0; yy < tmxMap7.Height; yy++)
                    {
                        int c = yy * tmxMap7.Width + xx;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerOne7.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerTwo7.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[c].Gid != 0)
                            {
                                layerThree7.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                            }
                        }
                        else
                        {
                            layerFour7.SetTile(xx, yy, layer.Tiles[c].Gid - 1, layer.Name);
                        }
                    }
                }
            }
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;

            // Each construction of this level makes a new camera and stores it in Global,
            // replacing any earlier one. It is added to the scene only after the players and
            // enemies.
            Global.cam = new Camera(100, 2);

            // check for different players, since levels only contain 1 player in them
            if (Global.NumberOfPlayers == 1)
            {
                // Every player count spawns player one at (16, 438), written as 448 − 10. Score
                // and Lives for player one always get 16 and 16 − 122 = −106. A NumberOfPlayers
                // outside 1 to 4 matches no branch, so no player and no enemies are created.
                Global.player = new Player(16, 448 - 10);
                Add(Global.player);

                Add(new Score(16));
                Add(new Lives(16 - 122));

                // Each enemy gets a name string. The loops below add the same names to
                // Global.Chompers and Global.Ghosts, so their counts must match how many enemies
                // were created, here 2 of each.
                Add(new Chomper(138, -20, 138, 250, "chomper0"));
                Add(new Chomper(567, -20, 567, 250, "chomper1"));
                
                Add(new Ghost(138, -20, 138, 300, "ghost0"));
                Add(new Ghost(567, -20, 567, 300, "ghost1"));

                for (int i = 0; i < 2; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 2; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 2)
            {
                // With two players, player two takes x 672 (16 + 656), with Score2 at 580 and
                // Lives2 at 590 (16 − 122 + 696). One extra chomper and ghost make 3 of each.
                Global.player = new Player(16, 448 - 10);
                Add(Global.player);

                Add(new Score(16 + 0));
                Add(new Lives(16 - 122 + 0));

                Global.player2 = new Player2(16 + 656, 448 - 10);
                Add(Global.player2);

                Add(new Score2(16 + 564));
                Add(new Lives2(16 - 122 + 696));

                Add(new Chomper(138, -20, 138, 250, "chomper0"));
                Add(new Chomper(567, -20, 567, 250, "chomper1"));
                Add(new Chomper(138, -20, 138, 150, "chomper2"));

                Add(new Ghost(138, -20, 138, 300, "ghost0"));
                Add(new Ghost(567, -20, 567, 300, "ghost1"));
                Add(new Ghost(567, -20, 567, 200, "ghost2"));

                // Bounds of 3 give chomper0 to chomper2 and ghost0 to ghost2, the names created
                // just above.
                for (int i = 0; i < 3; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 3; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                // With three players, player two moves in to x 200 (16 + 184), with Score2 at 180
                // and Lives2 at 126 (16 − 122 + 232), and player three takes the far spot at 672.
                // Enemies rise to 4 of each.
                Global.player = new Player(16, 448 - 10);
                Add(Global.player);

                Add(new Score(16 + 0));
                Add(new Lives(16 - 122 + 0));

                Global.player2 = new Player2(16 + 184, 448 - 10);
                Add(Global.player2);

                Add(new Score2(16 + 164));
                Add(new Lives2(16 - 122 + 232));

                Global.player3 = new Player3(16 + 656, 448 - 10);
                Add(Global.player3);

                Add(new Score3(16 + 564));
                Add(new Lives3(16 - 122 + 696));

                Add(new Chomper(138, -20, 138, 250, "chomper0"));
                Add(new Chomper(567, -20, 567, 250, "chomper1"));
                Add(new Chomper(138, -20, 138, 150, "chomper2"));
                Add(new Chomper(567, -20, 567, 150, "chomper3"));

                Add(new Ghost(138, -20, 138, 300, "ghost0"));
                Add(new Ghost(567, -20, 567, 300, "ghost1"));
                Add(new Ghost(567, -20, 567, 200, "ghost2"));
                Add(new Ghost(138, -20, 138, 200, "ghost3"));

                for (int i = 0; i < 4; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 4; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }
            else if (Global.NumberOfPlayers == 4)
            {
                // With four players, player three sits at x 475 (16 + 459), with Score3 at 416 and
                // Lives3 at 350 (16 − 122 + 456), and player four takes 672. Enemies rise to 6 of
                // each.
                Global.player = new Player(16, 448 - 10);
                Add(Global.player);

                Add(new Score(16 + 0));
                Add(new Lives(16 - 122 + 0));

                Global.player2 = new Player2(16 + 184, 448 - 10);
                Add(Global.player2);

                Add(new Score2(16 + 164));
                Add(new Lives2(16 - 122 + 232));

                Global.player3 = new Player3(16 + 459, 448 - 10);
                Add(Global.player3);

                Add(new Score3(16 + 400));
                Add(new Lives3(16 - 122 + 456));

                Global.player4 = new Player4(16 + 656, 448 - 10);
                Add(Global.player4);

                Add(new Score4(16 + 564));
                Add(new Lives4(16 - 122 + 696));

                Add(new Chomper(138, -20, 138, 250, "chomper0"));
                Add(new Chomper(567, -20, 567, 250, "chomper1"));
                Add(new Chomper(138, -20, 138, 150, "chomper2"));
                Add(new Chomper(567, -20, 567, 150, "chomper3"));
                Add(new Chomper(138, -20, 567, 50, "chomper4"));
                Add(new Chomper(567, -20, 567, 50, "chomper5"));

                Add(new Ghost(138, -20, 138, 300, "ghost0"));
                Add(new Ghost(567, -20, 567, 300, "ghost1"));
                Add(new Ghost(567, -20, 567, 200, "ghost2"));
                Add(new Ghost(138, -20, 138, 200, "ghost3"));
                Add(new Ghost(567, -20, 138, 100, "ghost4"));
                Add(new Ghost(138, -20, 138, 100, "ghost5"));

                // Bounds of 6 give chomper0 to chomper5 and ghost0 to ghost5. Changing an enemy
                // list above means changing these bounds too, or names and entities drift apart.
                for (int i = 0; i < 6; i++)
                {
                    Global.Chompers.Add("chomper" + i);
                }

                for (int i = 0; i < 6; i++)
                {
                    Global.Ghosts.Add("ghost" + i);
                }
            }

            // Music is held in Global, so one instance is shared by every scene that runs this
            // check. A level built while the track plays leaves it alone, and only a stopped track
            // is restarted at volume 0.3 with looping on.
            if (Global.music == null)
            {
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg");
            }
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = 0.3f;
                Global.music.Loop = true;
            }

            Add(Global.cam);

            // level ui
            var sTxt = "08";
            // Draws the level number one character at a time, each advancing 7 pixels: for "08",
            // "0" goes at x 351 and "8" at x 358, both at y 14 in white.
            var txtLength = 0;

            for (int i = 0; i < sTxt.Length; i++)
            {
                Add(new Numbers(351 + txtLength, 14, sTxt[i].ToString(), Color.White, 1.0f));
                txtLength += 7;
            }

            // Level-wide switches read by shared code; this level reports no holes and sets
            // IsAirAtTopGoingUp to true.
            Global.DoesLevelHasHoles = false;
            Global.IsAirAtTopGoingUp = true;

            // sets level enemies - default setting and will be changed when level is finished
            Global.areChompersEliminated = false; // false means they will show up
            // These flags are reset on every construction. A level entered again starts with
            // chompers and ghosts active and every other kind off, whatever the previous level
            // left in Global.
            Global.areGhostsEliminated = false;

            Global.areSpringysEliminated = true; // true means they will not show up
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = true;

            // stage 3+
            Global.areInvadersEliminated = true;

            // stage 7+
            Global.areDrunksEliminated = true;

            Add(new PausePerson());
        }

        public override void Begin()
        {
            base.Begin();

            // Runs after construction once the scene starts, after base.Begin. The camera is
            // adjusted using 720 and 480, the same 480 that spaces the stacked maps, with the
            // player position read from Global.
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        public override void Update()
        {
            base.Update();

            // While group 0 is paused, the one-time UI step and Shared.LevelUpdate are both
            // skipped, though base.Update above still runs every frame.
            if (!IsGroupPaused(0))
            {
                if (_addGlobalUI == true)
                {
                    // The flag is cleared before the call so the UI is added on one frame only.
                    // The call is given Global.GAME.Scene, the scene the game reports as current,
                    // rather than this.
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }

                // shared level update function where all the enemies, common items, etc. are updated
                Shared.LevelUpdate(Global.GAME.Scene);
            }

        }

        public override void Render()
        {
            // Adds nothing beyond the base scene's rendering.
            base.Render();
        }
    }
}
