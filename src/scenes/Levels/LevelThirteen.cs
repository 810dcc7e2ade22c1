/*
 * Builds a playable stage scene from Tiled map files. One map supplies the drawn foreground tiles
 * and the solid collision grid, and a second map supplies invisible directional air zones. Six
 * more maps, all loaded from the same file, are stacked below at 480-pixel steps as drawing only.
 * The constructor does all loading, then spawns players, score and lives displays and Whale
 * enemies whose number grows with Global.NumberOfPlayers, and it writes the level's settings into
 * Global. Begin aligns the shared camera to the player position. Once group 0 is unpaused, Update
 * adds the common level UI one time, runs Shared.LevelUpdate each frame and drops a WaterBubble
 * every 200 frames, alternating between two x positions.
 */
using System;
using Otter;
using TiledSharp;
using BubbleGame.entities;
using BubbleGame.entities.bubbles;
using BubbleGame.entities.Enemies;
using BubbleGame.Utility;
using BubbleGame.ui;

namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// Begin relies on the Global.cam assigned in this class's constructor, so construction must
    /// finish before the scene begins.
    /// </summary>
    class LevelThirteen: Scene
    {
        /// <summary>
        /// Pixel size of every tilemap and collider in this scene: with 8-pixel tiles that is 270
        /// by 180 cells, and with the 16-pixel air tiles 135 by 90 cells.
        /// </summary>
        public const int _width = 2160,
                         _height = 1440;
        /// <summary>
        /// True until the first unpaused Update, which clears it and adds the shared level UI, so
        /// that UI is added once per scene instance.
        /// </summary>
        bool _addGlobalUI = true;
        /// <summary>
        /// Chooses the x position of the next WaterBubble and is flipped on each spawn, so bubbles
        /// alternate between x 411 and x 301, starting with 411.
        /// </summary>
        bool _isSpawnRight = true;
        /// <summary>
        /// Value the water timer is reset to after each spawn, giving one bubble every 200 unpaused
        /// updates.
        /// </summary>
        const int WATERTIMERMAX = 200;
        /// <summary>
        /// Updates left until the next WaterBubble; it starts at 50, so the first bubble comes
        /// after 50 unpaused updates instead of the full 200.
        /// </summary>
        int WaterBubbleTimer = 50;

        /// <summary>
        /// Main map: all four of its layers are drawn, but only the tiles of its "Layer 1" become
        /// solid in grid.
        /// </summary>
        public TmxMap tmxMap;
        /// <summary>
        /// Solid collision grid with 8-pixel cells, filled from the main map's "Layer 1" and
        /// carried by an entity that has no graphic.
        /// </summary>
        public GridCollider grid;
        /// <summary>
        /// These four tilemaps receive, in order, the main map's "Layer 1", "Layer 2" and "Layer
        /// 3", with every other layer name going to layerFour.
        /// </summary>
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        /// <summary>
        /// Air map whose layers are named "right", "left", "up" and "down"; a layer with any other
        /// name is skipped entirely.
        /// </summary>
        public TmxMap tmxAirMap;
        /// <summary>
        /// One 16-pixel grid per air direction, each tagged with its own Global.Type, so a
        /// collision check against one type finds only that direction's cells.
        /// </summary>
        public GridCollider right;
        public GridCollider left;
        public GridCollider up;
        public GridCollider down;
        /// <summary>
        /// Arrow tilemaps for the air layers; they are filled with tiles but later removed from
        /// their entities, so they are never drawn.
        /// </summary>
        public Tilemap layerAirRight;
        public Tilemap layerAirLeft;
        public Tilemap layerAirUp;
        public Tilemap layerAirDown;

        /// <summary>
        /// Maps 2 to 7 all load the same file and are drawn only, never turned into colliders, each
        /// placed 480 pixels lower than the one before.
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
        /// Loading runs in a fixed order: create all maps and tilemaps, build the solid and air
        /// grids, add the drawn layers, spawn entities by player count, start the music, add the
        /// camera and the level number, set the Global flags and add the pause handler last.
        /// </summary>
        public LevelThirteen() : base()
        {
            //tmx original level
            tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelThirteen.tmx");
            // Each tilemap spans the full scene size and uses one tileset image cut into 8-by-8
            // tiles; each is given a single named layer further down.
            layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            //tmx level air directions
            tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelThirteenAir.tmx");
            // The air arrows use 16-pixel tiles, so each axis has half as many cells as the main
            // map's 8-pixel grid.
            layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            //tmx level 100.tmx
            tmxMap2 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            // Every stacked map gets its own four tilemaps, because a graphic carries only one Y
            // offset and each stack sits at a different height.
            layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // tmxMap3 through tmxMap7 read the same file as tmxMap2, and each one is parsed
            // separately.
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

            // Solid tiles use the SOLID type, and the collider sits on an entity at the origin, so
            // grid cell (x, y) covers pixels 8x to 8x+7 and 8y to 8y+7 in scene space.
            grid = new GridCollider(_width, _height, 8, 8, (int)Global.Type.SOLID);
            // The entity passes a null graphic, so it contributes collision only; its tiles are
            // drawn through the tilemaps added later.
            Entity entityZero = new Entity(0, 0, null, grid);
            Add(entityZero);

            // Reading Layers[3] down to Layers[0] requires the main map to have at least four
            // layers, or the list indexer throws; index 3 names layerOne's default layer and index
            // 0 names layerFour's.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;


            // Walks the map's layers in file order, passing Count - i as the depth to AddLayer, so
            // with four layers the first gets 4 and the last gets 1.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                // Name matching is exact and case-sensitive, so a layer named "layer 1" falls
                // through to the last branch and ends up in layerFour.
                TmxLayer layer = tmxMap.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);

                else
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);


                // Visits every cell column by column; x and y are tile coordinates, and they
                // address the tilemap and grid alike because both use 8-pixel cells.
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        // TMX stores tiles row by row, so the flat index is y times the map width
                        // plus x; in a map 10 tiles wide, cell (3, 2) is index 23.
                        int tileID = y * tmxMap.Width + x;
                        // The layer name decides both which tilemap receives the tile and whether
                        // the cell becomes solid; only "Layer 1" reaches grid.
                        if (layer.Name == "Layer 1")
                        {
                            // A Gid of 0 marks an empty cell and is skipped; otherwise Gid - 1
                            // turns Tiled's 1-based id into a 0-based index into the tileset
                            // image, so Gid 1 draws the image's first tile.
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                            // Every non-empty cell of "Layer 1" is also marked solid, so the drawn
                            // foreground and the collision shape match cell for cell.
                            if (layer.Tiles[tileID].Gid != 0)
                                grid.SetTile(x, y, true);
                        }

                        else if (layer.Name == "Layer 2")
                        {
                            // Layers 2 and 3 are drawn only; their tiles add no collision.
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }

            //Directional airs
            right = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRRIGHT);
            // Right, left, up and down zones each get a separate collider type, so a test against
            // AIRLEFT never matches a cell painted in the right layer.
            left = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRLEFT);
            up = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRUP);
            down = new GridCollider(_width, _height, 16, 16, (int)Global.Type.AIRDOWN);
            // Each air entity carries both its arrow tilemap and its collider at the origin, which
            // lines the collider up with the air map's cells.
            Entity rightAir = new Entity(0, 0, layerAirRight, right);
            Entity leftAir = new Entity(0, 0, layerAirLeft, left);
            Entity upAir = new Entity(0, 0, layerAirUp, up);
            Entity downAir = new Entity(0, 0, layerAirDown, down);
            // The air entities must be added to the scene for their colliders to take part in
            // collision checks.
            Add(rightAir);
            Add(leftAir);
            Add(upAir);
            Add(downAir);


            // As with the main map, the air map needs at least four layers: index 3 names the
            // right layer's default and index 0 names the down layer's.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
            // Uses the same depth rule as the main map, Count - i, but a layer with a name outside
            // the four directions gets neither a tilemap layer nor collider cells.
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxAirMap.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "right")
                    layerAirRight.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);
                else if (layer.Name == "left")
                    layerAirLeft.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);

                else if (layer.Name == "down")
                    layerAirDown.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);

                else if (layer.Name == "up")
                    layerAirUp.AddLayer(layer.Name, tmxAirMap.Layers.Count - i);


                // Cells here are 16 pixels, matching both the arrow tilemaps and the direction
                // colliders, so one pair of coordinates addresses both.
                for (int x = 0; x < tmxAirMap.Width; x++)
                {
                    for (int y = 0; y < tmxAirMap.Height; y++)
                    {
                        // Row-major index as in the main map, computed from the air map's own
                        // width.
                        int tileID = y * tmxAirMap.Width + x;
                        // For every non-empty Gid, each direction writes its arrow tile and marks
                        // the matching collider cell; empty cells leave both untouched.
                        if (layer.Name == "right")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerAirRight.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                            // Marks the cell in the AIRRIGHT collider, so anything overlapping it
                            // registers contact with that type.
                            if (layer.Tiles[tileID].Gid != 0)
                                right.SetTile(x, y, true);
                        }

                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerAirLeft.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                            if (layer.Tiles[tileID].Gid != 0)
                                left.SetTile(x, y, true);
                        }

                        else if (layer.Name == "down")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerAirDown.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                            if (layer.Tiles[tileID].Gid != 0)
                                down.SetTile(x, y, true);
                        }

                        else if (layer.Name == "up")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerAirUp.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                            if (layer.Tiles[tileID].Gid != 0)
                                up.SetTile(x, y, true);
                        }

                        
                    }
                }
            }

            // Removing the graphics hides the arrows while the colliders stay, so the air zones
            // affect play but are not seen.
            rightAir.ClearGraphics();
            leftAir.ClearGraphics();
            upAir.ClearGraphics();
            downAir.ClearGraphics();

            // The main map's layers are added as scene graphics in the order four, three, two,
            // one, with no Y offset, so they start at the top of the scene.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            /////////////////////////////////////////////BELOW IT'S 100 AND RELATED MAPS TIME
            
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            // First stacked map; its tiles load exactly like the main map's, but no cell is
            // written to any collider.
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
            // Same layer assignment and Count - i depth rule as the main map.
            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap2.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);

                else
                    layerFour2.AddLayer(layer.Name, tmxMap2.Layers.Count - i);


                // Same column-by-column fill and Gid handling as the main map, minus the grid
                // writes.
                for (int x = 0; x < tmxMap2.Width; x++)
                {
                    for (int y = 0; y < tmxMap2.Height; y++)
                    {
                        int tileID = y * tmxMap2.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne2.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo2.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree2.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour2.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }
            // Drawn 480 pixels below the scene top; AddGraphic returns the graphic, so its Y is
            // set in the same statement.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;

            ////////////////////////////////////////////////////////////////////3rd 100 space below
            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            // Second stacked map, placed at Y 960; the stacks step by 480, the same height later
            // passed to the camera in Begin.
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;
            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap3.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);

                else
                    layerFour3.AddLayer(layer.Name, tmxMap3.Layers.Count - i);


                for (int x = 0; x < tmxMap3.Width; x++)
                {
                    for (int y = 0; y < tmxMap3.Height; y++)
                    {
                        int tileID = y * tmxMap3.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne3.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                            
                        }

                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo3.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree3.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour3.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }
            // Setting Y only moves the drawing; nothing at this offset has a collider.
            AddGraphic(layerFour3).Y = 960;
            AddGraphic(layerThree3).Y = 960;
            AddGraphic(layerTwo3).Y = 960;
            AddGraphic(layerOne3).Y = 960;

            //////////////////////////////////////////////////////////////////////4th 100
            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;
            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap4.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);

                else
                    layerFour4.AddLayer(layer.Name, tmxMap4.Layers.Count - i);


                for (int x = 0; x < tmxMap4.Width; x++)
                {
                    for (int y = 0; y < tmxMap4.Height; y++)
                    {
                        int tileID = y * tmxMap4.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne4.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);

                        }

                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo4.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree4.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour4.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }
            // Third stacked map at Y 1440, which equals _height, so this stack and the later ones
            // start at or below the scene's stated height.
            AddGraphic(layerFour4).Y = 1440;
            AddGraphic(layerThree4).Y = 1440;
            AddGraphic(layerTwo4).Y = 1440;
            AddGraphic(layerOne4).Y = 1440;

            ///////////////////////////////////////////////////////////////////////////5th 100
            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;
            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap5.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);

                else
                    layerFour5.AddLayer(layer.Name, tmxMap5.Layers.Count - i);


                for (int x = 0; x < tmxMap5.Width; x++)
                {
                    for (int y = 0; y < tmxMap5.Height; y++)
                    {
                        int tileID = y * tmxMap5.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne5.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);

                        }

                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo5.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree5.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour5.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }
            // Fourth stacked map at Y 1920.
            AddGraphic(layerFour5).Y = 1920;
            AddGraphic(layerThree5).Y = 1920;
            AddGraphic(layerTwo5).Y = 1920;
            AddGraphic(layerOne5).Y = 1920;

            ////////////////////////////////////////////////////////////////6th 100
            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;
            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap6.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);

                else
                    layerFour6.AddLayer(layer.Name, tmxMap6.Layers.Count - i);


                for (int x = 0; x < tmxMap6.Width; x++)
                {
                    for (int y = 0; y < tmxMap6.Height; y++)
                    {
                        int tileID = y * tmxMap6.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne6.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);

                        }

                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo6.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree6.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour6.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }
            // Fifth stacked map at Y 2400.
            AddGraphic(layerFour6).Y = 2400;
            AddGraphic(layerThree6).Y = 2400;
            AddGraphic(layerTwo6).Y = 2400;
            AddGraphic(layerOne6).Y = 2400;

            /////////////////////////////////////////////////////////////////////7th, and final world 100
            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;
            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap7.Layers[i];


                //assign layers to their Otter equivalents
                if (layer.Name == "Layer 1")
                    layerOne7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);

                else
                    layerFour7.AddLayer(layer.Name, tmxMap7.Layers.Count - i);


                for (int x = 0; x < tmxMap7.Width; x++)
                {
                    for (int y = 0; y < tmxMap7.Height; y++)
                    {
                        int tileID = y * tmxMap7.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerOne7.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);

                        }

                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerTwo7.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tileID].Gid != 0)
                                layerThree7.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                        }

                        else
                            layerFour7.SetTile(x, y, layer.Tiles[tileID].Gid - 1, layer.Name);
                    }
                }
            }
            // Sixth and last stacked map at Y 2880, six steps of 480.
            AddGraphic(layerFour7).Y = 2880;
            AddGraphic(layerThree7).Y = 2880;
            AddGraphic(layerTwo7).Y = 2880;
            AddGraphic(layerOne7).Y = 2880;


            //Object Group all levels

            Global.cam = new Camera(100, 2);


            // The camera is created and stored globally before the players, and is added to the
            // scene after them. The player count selects one of four spawn branches, and any other
            // count adds no players, UI or enemies.
            if (Global.NumberOfPlayers == 1)
            {
                //player
                Global.player = new Player(16, 438);
                // Player one starts at (16, 438) with its score and lives display in every branch;
                // each higher count adds the next player on top of that.
                Add(Global.player);

                //ui
                Add(new Score(16));
                Add(new Lives(-106));

                //enemies
                Add(new Whale(87,      -20, 87, 366, "whale0"));
                // Each Whale gets its x twice, -20 as its first y, a second y and a name; the loop
                // after this branch adds "whale0" to "whale6" to Global.Whales, a bound of 7 that
                // matches the seven whales added here.
                Add(new Whale(638,     -20, 638, 381, "whale1"));
                Add(new Whale(242,     -20, 242, 191, "whale2"));
                Add(new Whale(293,     -20, 293, 236, "whale3"));
                Add(new Whale(348,     -20, 348, 274, "whale4"));
                Add(new Whale(423,     -20, 423, 237, "whale5"));
                Add(new Whale(474,     -20, 474, 179, "whale6"));

                //Enemy Dispositions
                for (int i = 0; i < 7; i++)
                    Global.Whales.Add("whale" + i);
            }

            else if (Global.NumberOfPlayers == 2)
            {
                //player
                Global.player = new Player(16, 438);
                // With two players, player two starts at x 672 with its own displays, and eleven
                // whales are added, with whale0 to whale10 listed by the loop.
                Add(Global.player);

                //ui
                Add(new Score(16));
                Add(new Lives(-106));

                Global.player2 = new Player2(672, 438);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));

                //enemies
                Add(new Whale(87,  -20, 87, 366, "whale0"));
                Add(new Whale(100, -20, 100, 350, "whale1"));
                Add(new Whale(638,  -20, 638, 381, "whale2"));
                Add(new Whale(538,  -20, 538, 371, "whale3"));

                Add(new Whale(242,  -20, 242, 191, "whale4"));
                Add(new Whale(293,  -20, 293, 236, "whale5"));
                Add(new Whale(348,  -20, 348, 274, "whale6"));
                Add(new Whale(423,  -20, 423, 237, "whale7"));
                Add(new Whale(474,  -20, 474, 179, "whale8"));
                // whale8, whale9 and whale10 share the same coordinates, so they begin stacked on
                // one spot.
                Add(new Whale(474,  -20, 474, 179, "whale9"));
                Add(new Whale(474,  -20, 474, 179, "whale10"));

                //Enemy Dispositions
                for (int i = 0; i < 11; i++)
                    Global.Whales.Add("whale" + i);
            }

            else if (Global.NumberOfPlayers == 3)
            {
                //player
                Global.player = new Player(16, 438);
                Add(Global.player);

                //ui
                Add(new Score(16));
                Add(new Lives(-106));

                // With three players, player two starts at x 200 and player three at x 672;
                // sixteen whales are added, named whale0 to whale15.
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));

                Global.player3 = new Player3(672, 438);
                Add(Global.player3);
                Add(new Score3(580));
                Add(new Lives3(590));

                //enemies
                Add(new Whale(87,   -20, 87, 366, "whale0"));
                Add(new Whale(100,  -20, 100, 350, "whale1"));
                Add(new Whale(638,  -20, 638, 381, "whale2"));
                Add(new Whale(538,  -20, 538, 371, "whale3"));

                Add(new Whale(242,  -20, 242, 191, "whale4"));
                Add(new Whale(293,  -20, 293, 236, "whale5"));
                Add(new Whale(348,  -20, 348, 274, "whale6"));
                Add(new Whale(423,  -20, 423, 237, "whale7"));
                Add(new Whale(474,  -20, 474, 179, "whale8"));

                Add(new Whale(230,  -20, 230, 110, "whale9"));
                Add(new Whale(448,  -20, 448, 97,  "whale10"));
                Add(new Whale(520,  -20, 520, 146, "whale11"));

                Add(new Whale(196,  -20, 196, 160, "whale12"));
                Add(new Whale(244,  -20, 244, 286, "whale13"));
                Add(new Whale(320,  -20, 320, 347, "whale14"));
                Add(new Whale(404,  -20, 404, 344, "whale15"));

                //Enemy Dispositions
                for (int i = 0; i < 16; i++)
                    Global.Whales.Add("whale" + i);
            }

            else if (Global.NumberOfPlayers == 4)
            {
                //player
                Global.player = new Player(16, 438);
                Add(Global.player);

                //ui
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

                // With four players, the players use x 16, 200, 475 and 672 on the row y 438, and
                // 26 whales are added, named whale0 to whale25.
                Global.player4 = new Player4(672, 438);
                Add(Global.player4);
                Add(new Score4(580));
                Add(new Lives4(590));

                //enemies
                Add(new Whale(87,   -20, 87, 366, "whale0"));
                Add(new Whale(100,  -20, 100, 350, "whale1"));
                Add(new Whale(638,  -20, 638, 381, "whale2"));
                Add(new Whale(538,  -20, 538, 371, "whale3"));

                Add(new Whale(242,  -20, 242, 191, "whale4"));
                Add(new Whale(293,  -20, 293, 236, "whale5"));
                Add(new Whale(348,  -20, 348, 274, "whale6"));
                Add(new Whale(423,  -20, 423, 237, "whale7"));
                Add(new Whale(474,  -20, 474, 179, "whale8"));

                Add(new Whale(230,  -20, 230, 110, "whale9"));
                Add(new Whale(448,  -20, 448, 97,  "whale10"));
                Add(new Whale(520,  -20, 520, 146, "whale11"));

                Add(new Whale(196,  -20, 196, 160, "whale12"));
                Add(new Whale(244,  -20, 244, 286, "whale13"));
                Add(new Whale(320,  -20, 320, 347, "whale14"));
                Add(new Whale(404,  -20, 404, 344, "whale15"));

                // Whales 16 to 25 appear only with four players.
                Add(new Whale(456,  -20, 456, 144, "whale16"));
                Add(new Whale(431,  -20, 431, 244, "whale17"));
                Add(new Whale(265,  -20, 265, 344, "whale18"));
                Add(new Whale(431,  -20, 431, 100, "whale19"));
                
                Add(new Whale(234,  -20, 234, 234, "whale20"));
                Add(new Whale(327,  -20, 327, 300, "whale21"));
                Add(new Whale(418,  -20, 418, 134, "whale22"));
                Add(new Whale(508,  -20, 508, 164, "whale23"));

                Add(new Whale(433,  -20, 433, 214, "whale24"));
                Add(new Whale(422,  -20, 422, 140, "whale25"));


                //Enemy Dispositions
                for (int i = 0; i < 26; i++)
                    Global.Whales.Add("whale" + i);
            }


            //music
            if (Global.music == null)
                Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
            // The music is created only when Global.music is null and is kept in Global, so an
            // existing track is reused. It is started, set to volume 0.3 and looped only when it
            // is not already playing, so a running track is not restarted.
            if (!Global.music.IsPlaying)
            {
                Global.music.Play();
                Global.music.Volume = .3f;
                Global.music.Loop = true;
            }
            // The camera is added after the players; Begin then aligns it to the player position.
            Add(Global.cam);

            //numbers
            string num = "13";
            // The level number is drawn as separate digit entities, one per character of num.
            int nummy = 0;
            // Each digit is placed 7 pixels right of the previous one: "1" at x 351 and "3" at x
            // 358, both at y 14.
            for (int i = 0; i < num.Length; i++)
            {
                Add(new Numbers(351 + nummy, 14,
                            num[i].ToString(), Color.White, 1f, 1));
                nummy += 7;
            }

            /////////ENEMY DISPOSITION CONFIGURATION
            Global.DoesLevelHasHoles = true;
            // These settings are read elsewhere for this level and are written here in the
            // constructor, before Begin runs.
            Global.IsAirAtTopGoingUp = true;

            // Every enemy type is marked eliminated except whales, which are the only enemies this
            // scene spawns.
            Global.areChompersEliminated = true;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            Global.areWhalesEliminated = false;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // The pause handler is added last, after every other entity in the constructor.
            Add(new PausePerson());
        }

        /// <summary>
        /// Runs after construction and depends on the Global.cam set in the constructor; it
        /// positions the camera from Global.PlayerX and Global.PlayerY, passing 720 and 480 as the
        /// first two arguments.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
            Global.cam.adjustToPlayer(720, 480, 
                                        Global.PlayerX, Global.PlayerY);
        }

        public override void Update()
        {
            // The base update runs before this level's own logic on every frame, paused or not.
            base.Update();
            // All level logic below is skipped while group 0 is paused, including the water timer,
            // so bubbles do not build up during a pause.
            if (!IsGroupPaused(0))
            {
                if (_addGlobalUI)
                {
                    // The flag is cleared before the UI is added, so later frames skip this block
                    // even though it runs on every unpaused frame.
                    _addGlobalUI = false;
                    Global.AddAllLevelUI(Global.GAME.Scene);
                }
                
                // Shared per-frame level logic runs on every unpaused frame, before the water
                // timer.
                Shared.LevelUpdate(Global.GAME.Scene);
                // The timer counts down and spawns on the same frame it reaches zero: starting
                // from 50, the first bubble appears on the 50th unpaused update and the next one
                // 200 updates later.
                if (WaterBubbleTimer > 0) WaterBubbleTimer--;
                if (WaterBubbleTimer <= 0)
                {
                    // Reset before spawning, so every later spawn waits the full 200 frames.
                    WaterBubbleTimer = WATERTIMERMAX;
                    // The first spawn uses x 302 + 109 = 411, the next 302 - 1 = 301, then back
                    // again, each at y -20.
                    if (_isSpawnRight)
                    {
                        _isSpawnRight = false;
                        Add(new WaterBubble(302 + 109, -20, "default"));
                    }
                    else
                    {
                        _isSpawnRight = true;
                        Add(new WaterBubble(302 - 1, -20, "default"));
                    }
                }
            }
        }

        /// <summary>
        /// Adds nothing to the base render.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
