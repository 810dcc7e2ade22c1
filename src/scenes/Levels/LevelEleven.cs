/*
 * Builds and runs one stage scene. The constructor reads a main TMX map into four tilemaps and a
 * solid GridCollider, and reads a separate air map into four hidden directional colliders. It then
 * stacks six more maps below the first in 480-pixel steps. Next it places players, score and lives
 * widgets, and Chomper and Whale enemies sized to Global.NumberOfPlayers, registers their names in
 * Global lists, starts the shared music, draws the level number and sets this stage's Global
 * flags. Begin moves the camera to the stored player position, and each unpaused Update runs the
 * shared level logic and drops a WaterBubble on a timer, switching between two x positions.
 */
using BubbleGame;
using Otter;
using TiledSharp;
using BubbleGame.Utility;
using BubbleGame.entities;
using BubbleGame.entities.Enemies;
using BubbleGame.entities.bubbles;
using BubbleGame.ui;


namespace BubbleGame.scenes.Levels
{
    /// <summary>
    /// All content is built in the constructor, so the tiles, colliders, enemies and Global
    /// settings already exist when Begin and the first Update run.
    /// </summary>
    class LevelEleven : Scene
    {
        /// <summary>
        /// Pixel size shared by every tilemap and collider in this scene. At 8-pixel cells 2160 is
        /// 270 columns, and at 16-pixel cells it is 135 columns.
        /// </summary>
        public const int _width = 2160;
        /// <summary>
        /// At 8-pixel cells 1440 is 180 rows, and at 16-pixel cells it is 90 rows. Section offsets
        /// below reach Y 2880, so later sections start below this height.
        /// </summary>
        public const int _height = 1440;

        /// <summary>
        /// _addGlobalUI makes the level UI get added once, on the first unpaused Update.
        /// _isSpawnRight picks the side of the next water bubble and starts true, so the first
        /// bubble appears at x 547.
        /// </summary>
        private bool _addGlobalUI = true, _isSpawnRight = true;

        /// <summary>
        /// Count of unpaused Update calls between water bubbles after the first one.
        /// </summary>
        private const int WATERTIMERMAX = 400;
        /// <summary>
        /// Starting countdown: the first bubble comes on the 50th unpaused Update, sooner than the
        /// 400-frame interval used after it.
        /// </summary>
        private int WaterBubbleTimer = 50;

        /// <summary>
        /// Main map parsed from disk. Its "Layer 1" fills both the first tilemap and the solid grid
        /// collider.
        /// </summary>
        public TmxMap tmxMap;
        public GridCollider grid;
        public Tilemap layerOne;
        public Tilemap layerTwo;
        public Tilemap layerThree;
        public Tilemap layerFour;

        /// <summary>
        /// Air map and its four direction colliders. Each collider is filled only from the TMX
        /// layer whose name matches its direction.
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
        /// Second section: same layer layout as the main map but with no collider, drawn 480 pixels
        /// lower.
        /// </summary>
        public TmxMap tmxMap2;
        public Tilemap layerOne2;
        public Tilemap layerTwo2;
        public Tilemap layerThree2;
        public Tilemap layerFour2;

        /// <summary>
        /// Sections three to seven are all read from the same LevelOneHundred file, each into its
        /// own set of four tilemaps.
        /// </summary>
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
        /// The order matters: the Entity holding the grid is added before the grid is filled, and
        /// the air entities have their graphics cleared only after their tilemaps are filled.
        /// </summary>
        public LevelEleven() : base()
        {
            // Every solid-map tilemap covers the whole 2160x1440 area with 8x8 tiles cut from
            // NesTiles.png.
            this.tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");
            this.layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // The air map uses 16x16 cells and a separate arrows sheet, so its coordinates run at
            // half the resolution of the main map.
            this.tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelElevenAir.tmx");
            this.layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            this.layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            this.layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
            this.layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

            this.tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTwelve.tmx");
            this.layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // This file is parsed five times, once for each of tmxMap3 to tmxMap7, so each section
            // gets its own tile data.
            this.tmxMap3 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            this.layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            this.tmxMap4 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            this.layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            this.tmxMap5 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            this.layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            this.tmxMap6 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            this.layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            this.tmxMap7 = new TmxMap("assets/gfx/maps/Levels/FiftyOneThroughOneHundred/LevelOneHundred.tmx");
            this.layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
            this.layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

            // Collider tagged 9 with 8x8 cells, matching the main map's tiles one to one. Only
            // cells with a tile in "Layer 1" are marked solid below.
            this.grid = new GridCollider(_width, _height, 8, 8, new int[] { 9 });

            // An entity with no graphic, whose only job is to carry the grid collider into the
            // scene so collision checks can find it.
            var en = new Entity(0, 0, null, grid);
            Add(en);

            // Each layer's default name comes from a fixed index, 3 down to 0, so the map file
            // must hold at least four layers or this indexing fails.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            // Each TMX layer is sent to one tilemap by its name and drawn in full before moving to
            // the next layer.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                var layer = tmxMap.Layers[i];
                // The depth passed is Count minus index. With four layers, index 0 gets 4 and
                // index 3 gets 1. Any name other than "Layer 1" to "Layer 3" goes to layerFour.
                if (layer.Name == "Layer 1") { layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i); }
                else { layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i); }
                // Columns run outside and rows inside. Each cell is handled on its own, so the
                // loop order does not change the result.
                for (int x = 0; x < this.tmxMap.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap.Height; y++)
                    {
                        // TMX stores tiles row by row. In a map 90 cells wide, cell x 3, y 2 reads
                        // index 2 * 90 + 3 = 183.
                        var id = y * this.tmxMap.Width + x;

                        if(layer.Name == "Layer 1")
                        {
                            // In TMX a Gid of 0 means an empty cell, so it is skipped. Other Gids
                            // are shifted down by one to a zero-based index into the tile sheet.
                            if (layer.Tiles[id].Gid != 0) { layerOne.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                            // Only this layer marks grid cells solid, so tiles on layers two to
                            // four are scenery that players pass through.
                            if (layer.Tiles[id].Gid != 0) { grid.SetTile(x, y, true); }
                        } else if (layer.Name == "Layer 2") 
                        { 
                            if (layer.Tiles[id].Gid != 0) { layerTwo.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3") 
                        { 
                            if (layer.Tiles[id].Gid != 0) { layerThree.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            // Unlike the other branches, there is no Gid check here: every cell
                            // gets SetTile, and an empty cell passes index -1.
                            layerFour.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }


            // Air colliders use tags 21 to 24, one per direction, so other entities can tell which
            // way a cell pushes by checking the tag.
            this.right = new GridCollider(_width, _height, 16, 16, new int[] { 21 });
            this.left = new GridCollider(_width, _height, 16, 16, new int[] { 22 });
            this.up = new GridCollider(_width, _height, 16, 16, new int[] { 23 });
            this.down = new GridCollider(_width, _height, 16, 16, new int[] { 24 });

            // Each entity carries both an arrow tilemap and the matching collider. All four sit at
            // the origin, so collider cells line up with map coordinates.
            var enR = new Entity(0, 0, layerAirRight, right);
            var enL = new Entity(0, 0, layerAirLeft, left);
            var enU = new Entity(0, 0, layerAirUp, up);
            var enD = new Entity(0, 0, layerAirDown, down);
            Add(enR);
            Add(enL);
            Add(enU);
            Add(enD);

            // Same fixed-index default naming as the main map: the air file also needs at least
            // four layers.
            layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
            layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
            layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
            layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
            for (int i = 0; i < tmxAirMap.Layers.Count; i++)
            {
                var layer = tmxAirMap.Layers[i];
                // Only the layers named right, left, down and up are used. A layer with any other
                // name gets no AddLayer call and none of its tiles are read.
                if (layer.Name == "right") { layerAirRight.AddLayer(layer.Name, tmxAirMap.Layers.Count - i); }
                else if (layer.Name == "left") { layerAirLeft.AddLayer(layer.Name, tmxAirMap.Layers.Count - i); }
                else if (layer.Name == "down") { layerAirDown.AddLayer(layer.Name, tmxAirMap.Layers.Count - i); }
                else if (layer.Name == "up") { layerAirUp.AddLayer(layer.Name, tmxAirMap.Layers.Count - i); }
                for (int x = 0; x < this.tmxAirMap.Width; x++)
                {
                    for (int y = 0; y < this.tmxAirMap.Height; y++)
                    {
                        var id = y * this.tmxAirMap.Width + x;

                        if (layer.Name == "right")
                        {
                            // Same empty-cell skip and zero-based shift as the main map, but into
                            // the 16x16 arrows sheet.
                            if (layer.Tiles[id].Gid != 0) { layerAirRight.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                            // Every non-empty arrow tile also marks the same cell in the "right"
                            // collider, so the drawn arrow and the push area match.
                            if (layer.Tiles[id].Gid != 0) { right.SetTile(x, y, true); }
                        }
                        else if (layer.Name == "left")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerAirLeft.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                            if (layer.Tiles[id].Gid != 0) { left.SetTile(x, y, true); }
                        }
                        else if (layer.Name == "down")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerAirDown.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                            if (layer.Tiles[id].Gid != 0) { down.SetTile(x, y, true); }
                        }
                        else if (layer.Name == "up")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerAirUp.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                            if (layer.Tiles[id].Gid != 0) { up.SetTile(x, y, true); }
                        }
                    }
                }
            }

            // This strips the arrow tilemaps from the four air entities, so the arrows are never
            // drawn, while the colliders stay attached and keep working.
            enR.ClearGraphics(); enL.ClearGraphics(); enU.ClearGraphics(); enD.ClearGraphics();

            // The main map's graphics go straight onto the scene at Y 0, added from layerFour to
            // layerOne. Every later section uses this same order.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            // The second section repeats the main map's load, but with no grid marking, so it is
            // drawn but never collides.
            layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
            layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
            layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
            layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
            for (int i = 0; i < tmxMap2.Layers.Count; i++)
            {
                var layer = tmxMap2.Layers[i];
                if (layer.Name == "Layer 1") { layerOne2.AddLayer(layer.Name, tmxMap2.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo2.AddLayer(layer.Name, tmxMap2.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree2.AddLayer(layer.Name, tmxMap2.Layers.Count - i); }
                else { layerFour2.AddLayer(layer.Name, tmxMap2.Layers.Count - i); }
                for (int x = 0; x < this.tmxMap2.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap2.Height; y++)
                    {
                        var id = y * this.tmxMap2.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerOne2.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerTwo2.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerThree2.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            layerFour2.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // AddGraphic returns the graphic it added, so Y can be set in place. 480 puts this
            // section right below the first 480-pixel band.
            AddGraphic(layerFour2).Y = 480;
            AddGraphic(layerThree2).Y = 480;
            AddGraphic(layerTwo2).Y = 480;
            AddGraphic(layerOne2).Y = 480;


            layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
            layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
            layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
            layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;
            for (int i = 0; i < tmxMap3.Layers.Count; i++)
            {
                var layer = tmxMap3.Layers[i];
                if (layer.Name == "Layer 1") { layerOne3.AddLayer(layer.Name, tmxMap3.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo3.AddLayer(layer.Name, tmxMap3.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree3.AddLayer(layer.Name, tmxMap3.Layers.Count - i); }
                else { layerFour3.AddLayer(layer.Name, tmxMap3.Layers.Count - i); }
                for (int x = 0; x < this.tmxMap3.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap3.Height; y++)
                    {
                        var id = y * this.tmxMap3.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerOne3.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerTwo3.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerThree3.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            layerFour3.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // Third section at Y 960, two bands below the top.
            AddGraphic(layerFour3).Y = 480 * 2;
            AddGraphic(layerThree3).Y = 480 * 2;
            AddGraphic(layerTwo3).Y = 480 * 2;
            AddGraphic(layerOne3).Y = 480 * 2;


            layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
            layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
            layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
            layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;
            for (int i = 0; i < tmxMap4.Layers.Count; i++)
            {
                var layer = tmxMap4.Layers[i];
                if (layer.Name == "Layer 1") { layerOne4.AddLayer(layer.Name, tmxMap4.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo4.AddLayer(layer.Name, tmxMap4.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree4.AddLayer(layer.Name, tmxMap4.Layers.Count - i); }
                else { layerFour4.AddLayer(layer.Name, tmxMap4.Layers.Count - i); }
                for (int x = 0; x < this.tmxMap4.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap4.Height; y++)
                    {
                        var id = y * this.tmxMap4.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerOne4.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerTwo4.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerThree4.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            layerFour4.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // Fourth section at Y 1440, three bands down, where the scene's stated height ends.
            AddGraphic(layerFour4).Y = 480 * 3;
            AddGraphic(layerThree4).Y = 480 * 3;
            AddGraphic(layerTwo4).Y = 480 * 3;
            AddGraphic(layerOne4).Y = 480 * 3;

            layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
            layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
            layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
            layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;
            for (int i = 0; i < tmxMap5.Layers.Count; i++)
            {
                var layer = tmxMap5.Layers[i];
                if (layer.Name == "Layer 1") { layerOne5.AddLayer(layer.Name, tmxMap5.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo5.AddLayer(layer.Name, tmxMap5.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree5.AddLayer(layer.Name, tmxMap5.Layers.Count - i); }
                else { layerFour5.AddLayer(layer.Name, tmxMap5.Layers.Count - i); }
                for (int x = 0; x < this.tmxMap5.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap5.Height; y++)
                    {
                        var id = y * this.tmxMap5.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerOne5.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerTwo5.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerThree5.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            layerFour5.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // Fifth section at Y 1920.
            AddGraphic(layerFour5).Y = 480 * 4;
            AddGraphic(layerThree5).Y = 480 * 4;
            AddGraphic(layerTwo5).Y = 480 * 4;
            AddGraphic(layerOne5).Y = 480 * 4;

            layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
            layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
            layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
            layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;
            for (int i = 0; i < tmxMap6.Layers.Count; i++)
            {
                var layer = tmxMap6.Layers[i];
                if (layer.Name == "Layer 1") { layerOne6.AddLayer(layer.Name, tmxMap6.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo6.AddLayer(layer.Name, tmxMap6.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree6.AddLayer(layer.Name, tmxMap6.Layers.Count - i); }
                else { layerFour6.AddLayer(layer.Name, tmxMap6.Layers.Count - i); }
                for (int x = 0; x < this.tmxMap6.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap6.Height; y++)
                    {
                        var id = y * this.tmxMap6.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerOne6.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerTwo6.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerThree6.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            layerFour6.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // Sixth section at Y 2400.
            AddGraphic(layerFour6).Y = 480 * 5;
            AddGraphic(layerThree6).Y = 480 * 5;
            AddGraphic(layerTwo6).Y = 480 * 5;
            AddGraphic(layerOne6).Y = 480 * 5;

            layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
            layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
            layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
            layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;
            for (int i = 0; i < tmxMap7.Layers.Count; i++)
            {
                var layer = tmxMap7.Layers[i];
                if (layer.Name == "Layer 1") { layerOne7.AddLayer(layer.Name, tmxMap7.Layers.Count - i); }
                else if (layer.Name == "Layer 2") { layerTwo7.AddLayer(layer.Name, tmxMap7.Layers.Count - i); }
                else if (layer.Name == "Layer 3") { layerThree7.AddLayer(layer.Name, tmxMap7.Layers.Count - i); }
                else { layerFour7.AddLayer(layer.Name, tmxMap7.Layers.Count - i); }
                for (int x = 0; x < this.tmxMap7.Width; x++)
                {
                    for (int y = 0; y < this.tmxMap7.Height; y++)
                    {
                        var id = y * this.tmxMap7.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerOne7.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerTwo7.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[id].Gid != 0) { layerThree7.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name); }
                        }
                        else
                        {
                            layerFour7.SetTile(x, y, layer.Tiles[id].Gid - 1, layer.Name);
                        }
                    }
                }
            }

            // Seventh section at Y 2880, six bands below the top.
            AddGraphic(layerFour7).Y = 480 * 6;
            AddGraphic(layerThree7).Y = 480 * 6;
            AddGraphic(layerTwo7).Y = 480 * 6;
            AddGraphic(layerOne7).Y = 480 * 6;


            // The camera is created here but only added to the scene after the music is set up,
            // further down.
            Global.cam = new BubbleGame.Utility.Camera(100, 2);

            // Each branch adds the players and enemies for one player count. A count outside 1 to
            // 4 adds no players, widgets or enemies at all.
            if (Global.NumberOfPlayers == 1)
            {
                // Player one always starts at x 16, y 438, and its Score and Lives widgets are
                // added right after it in every branch.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                // Each Chomper starts at y -20, above the top edge, and gets a second position at
                // the same x. The name string is its identifier.
                Add(new Chomper(260, -20, 260, 51, "chomper0"));
                Add(new Chomper(346, -20, 346, 51, "chomper1"));
                Add(new Chomper(450, -20, 450, 51, "chomper2"));
                Add(new Chomper(400, -20, 400, 51, "chomper3"));
                // The loop count must equal the number of Chompers just added, because the names
                // it registers are rebuilt from the same "chomper" plus index pattern.
                for (int i = 0; i < 4; i++) { Global.Chompers.Add("chomper" + i); }
                // Whales follow the same pattern as Chompers, with second y values of 67 or 90
                // here.
                Add(new Whale(193, -20, 193, 67, "whale0"));
                Add(new Whale(515, -20, 515, 67, "whale1"));
                Add(new Whale(167, -20, 167, 90, "whale2"));
                Add(new Whale(540, -20, 540, 90, "whale3"));
                // Registers "whale0" to "whale3", matching the four Whales added above.
                for (int i = 0; i < 4; i++) { Global.Whales.Add("whale" + i); }
            }
            else if (Global.NumberOfPlayers == 2)
            {
                // Player one and its widgets are set up the same way as in the single-player
                // branch.
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                // With two players the second player starts at the right, x 672. With three or
                // four players it moves to x 200.
                Global.player2 = new Player2(672, 438);
                Add(Global.player2);
                Add(new Score2(580));
                Add(new Lives2(590));
                // Two extra Chompers at x 240 and 290 join the four used in the single-player
                // branch.
                Add(new Chomper(260, -20, 260, 51, "chomper0"));
                Add(new Chomper(346, -20, 346, 51, "chomper1"));
                Add(new Chomper(450, -20, 450, 51, "chomper2"));
                Add(new Chomper(400, -20, 400, 51, "chomper3"));
                Add(new Chomper(240, -20, 240, 51, "chomper4"));
                Add(new Chomper(290, -20, 290, 51, "chomper5"));
                // Six names for six Chompers.
                for (int i = 0; i < 6; i++) { Global.Chompers.Add("chomper" + i); }
                Add(new Whale(193, -20, 193, 67, "whale0"));
                Add(new Whale(515, -20, 515, 67, "whale1"));
                Add(new Whale(167, -20, 167, 90, "whale2"));
                Add(new Whale(540, -20, 540, 90, "whale3"));
                // The fifth Whale's second position is at y 100, lower than the others.
                Add(new Whale(600, -20, 600, 100, "whale4"));
                // Five names for five Whales.
                for (int i = 0; i < 5; i++) { Global.Whales.Add("whale" + i); }
            }
            else if (Global.NumberOfPlayers == 3)
            {
                Global.player = new Player(16, 438);
                Add(Global.player);
                Add(new Score(16));
                Add(new Lives(-106));
                // With three players, player two moves to x 200 and player three takes the
                // right-hand spot, x 672.
                Global.player2 = new Player2(200, 438);
                Add(Global.player2);
                Add(new Score2(180));
                Add(new Lives2(126));
                // Player three's Score3 and Lives3 use the positions player two's widgets had in
                // the two-player branch.
                Global.player3 = new Player3(672, 438);
                Add(Global.player3);
                Add(new Score3(580));
                Add(new Lives3(590));
                Add(new Chomper(260, -20, 260, 51, "chomper0"));
                Add(new Chomper(346, -20, 346, 51, "chomper1"));
                Add(new Chomper(450, -20, 450, 51, "chomper2"));
                Add(new Chomper(400, -20, 400, 51, "chomper3"));
                Add(new Chomper(240, -20, 240, 51, "chomper4"));
                Add(new Chomper(290, -20, 290, 51, "chomper5"));
                // Two more Chompers at x 380 and 460 bring the total to eight.
                Add(new Chomper(380, -20, 380, 51, "chomper6"));
                Add(new Chomper(460, -20, 460, 51, "chomper7"));
                // Eight names for eight Chompers.
                for (int i = 0; i < 8; i++) { Global.Chompers.Add("chomper" + i); }
                Add(new Whale(193, -20, 193, 67, "whale0"));
                Add(new Whale(515, -20, 515, 67, "whale1"));
                Add(new Whale(167, -20, 167, 90, "whale2"));
                Add(new Whale(540, -20, 540, 90, "whale3"));
                Add(new Whale(600, -20, 600, 100, "whale4"));
                // Six Whales in total with three players.
                Add(new Whale(100, -20, 100, 100, "whale5"));
                // Six names for six Whales.
                for (int i = 0; i < 6; i++) { Global.Whales.Add("whale" + i); }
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
                // With four players, player three sits at x 475 and player four takes the
                // right-hand spot, x 672.
                Global.player3 = new Player3(475, 438);
                Add(Global.player3);
                Add(new Score3(416));
                Add(new Lives3(350));
                // Player four's widgets take the right-hand positions used by the last player in
                // the other branches.
                Global.player4 = new Player4(672, 438);
                Add(Global.player4);
                Add(new Score4(580));
                Add(new Lives4(590));
                Add(new Chomper(260, -20, 260, 51, "chomper0"));
                Add(new Chomper(346, -20, 346, 51, "chomper1"));
                Add(new Chomper(450, -20, 450, 51, "chomper2"));
                Add(new Chomper(400, -20, 400, 51, "chomper3"));
                Add(new Chomper(240, -20, 240, 51, "chomper4"));
                Add(new Chomper(290, -20, 290, 51, "chomper5"));
                Add(new Chomper(380, -20, 380, 51, "chomper6"));
                Add(new Chomper(460, -20, 460, 51, "chomper7"));
                Add(new Chomper(430, -20, 430, 51, "chomper8"));
                Add(new Chomper(440, -20, 440, 51, "chomper9"));
                // Ten Chompers and ten names: the count grows by two for each added player, from 4
                // with one player up to 10 with four.
                for (int i = 0; i < 10; i++) { Global.Chompers.Add("chomper" + i); }
                Add(new Whale(193, -20, 193, 67, "whale0"));
                Add(new Whale(515, -20, 515, 67, "whale1"));
                Add(new Whale(167, -20, 167, 90, "whale2"));
                Add(new Whale(540, -20, 540, 90, "whale3"));
                Add(new Whale(600, -20, 600, 100, "whale4"));
                Add(new Whale(100, -20, 100, 100, "whale5"));
                Add(new Whale(120, -20, 120, 80, "whale6"));
                // Whales go from 4 with one player up to 7 with four; seven names match the seven
                // added.
                for (int i = 0; i < 7; i++) { Global.Whales.Add("whale" + i); }
            }


            // The Music object lives in Global, so it is created only on the first scene that
            // needs it and reused after that.
            if (Global.music == null) { Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true); }
            // Playback, volume and looping are set only when the track is not already playing, so
            // moving between scenes does not restart it.
            if (!Global.music.IsPlaying) { Global.music.Play(); Global.music.Volume = 0.3f; Global.music.Loop = true; }

            // Added after the players and enemies, so it joins the scene's entities last among
            // them.
            Add(Global.cam);

            // Draws the level label one digit at a time. The characters of "11" go to x 351 and x
            // 358, 7 pixels apart, at y 14.
            var s = "11";
            int space = 0;
            for (int l = 0; l < s.Length; l++)
            {
                Add(new BubbleGame.ui.Numbers((351 + space), 14, s[l].ToString(), Otter.Color.White, 1, 1));
                space += 7;
            }

            // These Global flags describe this stage to shared code. The eliminated flags are
            // false only for Chompers and Whales, the two enemy types spawned here.
            Global.DoesLevelHasHoles = true;
            Global.IsAirAtTopGoingUp = false;
            // Starts false because this scene has just added Chompers.
            Global.areChompersEliminated = false;
            Global.areGhostsEliminated = true;
            Global.areSpringysEliminated = true;
            Global.areGrumpysEliminated = true;
            Global.arePulpulsEliminated = true;
            // Starts false because this scene has just added Whales.
            Global.areWhalesEliminated = false;
            Global.areInvadersEliminated = true;
            Global.areDrunksEliminated = true;

            // Added after everything else in the constructor.
            Add(new PausePerson());
        }

        /// <summary>
        /// Runs once when the scene starts, after the constructor has set up the camera and the
        /// players.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
            // The camera is moved to the stored player coordinates using a 720x480 view size, so
            // the first frame already shows the player.
            Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
        }

        /// <summary>
        /// All gameplay work here is skipped while group 0 is paused, and that includes the water
        /// bubble countdown.
        /// </summary>
        public override void Update()
        {
            // The base update runs first, so entities have already moved this frame before the
            // level logic below.
            base.Update();
            if (IsGroupPaused(0) == false)
            {
                // The flag is cleared before the call, so the level UI is added only once, on the
                // first unpaused frame. Global.GAME.Scene is passed instead of this.
                if (_addGlobalUI) { _addGlobalUI = false; Global.AddAllLevelUI(Global.GAME.Scene); }
                // The shared per-frame level logic runs on every unpaused frame, after the
                // one-time UI setup.
                Shared.LevelUpdate(Global.GAME.Scene);

                // The countdown stops at zero, so it never goes negative between checks.
                if (WaterBubbleTimer > 0) { WaterBubbleTimer--; }
                // This check is on the same frame as the decrement, so reaching 0 spawns a bubble
                // right away. From 50 that is the 50th unpaused frame.
                if (WaterBubbleTimer <= 0)
                {
                    // The timer resets before the spawn, so bubbles come every 400 unpaused frames
                    // after the first one.
                    WaterBubbleTimer = WATERTIMERMAX;
                    if (_isSpawnRight == true)
                    {
                        this._isSpawnRight = false;
                        // The right-side bubble appears at x 547, just above the top edge at y
                        // -20. The flag then flips so the next bubble goes left.
                        Add(new WaterBubble(547, -20, "default"));
                    }
                    else
                    {
                        this._isSpawnRight = true;
                        // The left-side bubble appears at x 167, also at y -20. Sides alternate
                        // right, left, right, and so on.
                        Add(new WaterBubble(167, -20, "default"));
                    }
                }
            }
        }

        /// <summary>
        /// Adds no drawing of its own. All graphics and entities are drawn by the base Scene.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
    }
}
