/*
 * Builds a playable level scene from a main Tiled map, a hidden air-current map and six more Tiled
 * maps drawn as stacked sections below it. It then adds players, score and lives displays and
 * chomper enemies according to the global player count. The constructor does all the loading: each
 * map's layers are routed by name into one of four tilemaps, and only "Layer 1" of the main map
 * also marks solid cells in the collision grid. The air layers fill four colliders, one per
 * direction, whose arrow graphics are then removed. Update adds the shared level UI once, runs the
 * shared level logic on every unpaused update and spawns water bubbles on a countdown that
 * alternates between two x positions.
 */
using BubbleGame.ui;
using BubbleGame.entities.Enemies;
using BubbleGame.entities;
using Otter;
using BubbleGame.entities.bubbles;
using BubbleGame.Utility;
using TiledSharp;



namespace BubbleGame.scenes.Levels
{

	/// <summary>
	/// All map and entity setup happens in the constructor, so building a new instance is what
	/// resets the level; Begin and Update do no reloading.
	/// </summary>
	class LevelFive : Scene
	{
		/// <summary>
		/// Pixel width passed to every tilemap and collider: 30 * 3 * 24 = 2160, three times the
		/// 720-pixel width (30 * 3 * 8) used for the camera and player positions.
		/// </summary>
		public const int _width = 30 * 3 * 24;
		/// <summary>
		/// Pixel height for the same tilemaps and colliders: 30 * 2 * 24 = 1440, three times the
		/// 480-pixel section height (30 * 2 * 8) used to stack the extra maps.
		/// </summary>
		public const int _height = 30 * 2 * 24;


		/// <summary>
		/// Cleared on the first unpaused Update, so Global.AddAllLevelUI runs only once for this
		/// scene.
		/// </summary>
		private bool _addGlobalUI = true;
		/// <summary>
		/// Chooses the x position of the next water bubble. It is flipped on every spawn, so spawns
		/// alternate sides, starting on the right.
		/// </summary>
		private bool _isSpawnRight = true;
		/// <summary>
		/// Countdown value restored after each water bubble spawn, so after the first bubble a new
		/// one appears every 500 unpaused updates.
		/// </summary>
		private const int WATERTIMERMAX = 500;
		/// <summary>
		/// Counts down by one per unpaused update. Starting it at 100 makes the first bubble appear
		/// sooner than the later ones.
		/// </summary>
		private int WaterBubbleTimer = 100;


		//=============================================================

		//Tilemap
		public TmxMap tmxMap;
		/// <summary>
		/// Solid-tile collider with tag 9 and 8x8 cells. Only non-empty tiles of the main map's
		/// "Layer 1" are set in it.
		/// </summary>
		public GridCollider grid;
		/// <summary>
		/// Four tilemaps for the main map, filled from Tiled layers named "Layer 1", "Layer 2",
		/// "Layer 3" and any other name, in that order.
		/// </summary>
		public Tilemap layerOne;
		public Tilemap layerTwo;
		public Tilemap layerThree;
		public Tilemap layerFour;


		/// <summary>
		/// Air map whose layers named right, left, up and down become the four direction colliders
		/// below. Their arrow tilemaps use 16x16 cells.
		/// </summary>
		public TmxMap tmxAirMap;
		/// <summary>
		/// Each has its own tag (21 right, 22 left, 23 up, 24 down), so a collision query by tag
		/// picks out one direction.
		/// </summary>
		public GridCollider right, left, up, down;
		public Tilemap layerAirRight, layerAirLeft, layerAirUp, layerAirDown;

		/// <summary>
		/// Map and tilemaps for the section drawn 480 pixels below the main map. Like the other
		/// numbered groups, they are graphics only and add no collision.
		/// </summary>
		public TmxMap tmxMap2;
		public Tilemap layerOne2;
		public Tilemap layerTwo2;
		public Tilemap layerThree2;
		public Tilemap layerFour2;

		/// <summary>
		/// Section drawn at y 960.
		/// </summary>
		public TmxMap tmxMap3;
		public Tilemap layerOne3;
		public Tilemap layerTwo3;
		public Tilemap layerThree3;
		public Tilemap layerFour3;

		/// <summary>
		/// Section drawn at y 1440.
		/// </summary>
		public TmxMap tmxMap4;
		public Tilemap layerOne4;
		public Tilemap layerTwo4;
		public Tilemap layerThree4;
		public Tilemap layerFour4;

		/// <summary>
		/// Section drawn at y 1920.
		/// </summary>
		public TmxMap tmxMap5;
		public Tilemap layerOne5;
		public Tilemap layerTwo5;
		public Tilemap layerThree5;
		public Tilemap layerFour5;

		/// <summary>
		/// Section drawn at y 2400.
		/// </summary>
		public TmxMap tmxMap6;
		public Tilemap layerOne6;
		public Tilemap layerTwo6;
		public Tilemap layerThree6;
		public Tilemap layerFour6;

		/// <summary>
		/// Section drawn at y 2880.
		/// </summary>
		public TmxMap tmxMap7;
		public Tilemap layerOne7;
		public Tilemap layerTwo7;
		public Tilemap layerThree7;
		public Tilemap layerFour7;
		//=============================================================



		public LevelFive() : base(0,0)
		{
			// Every tilemap is built up front at the same 2160 x 1440 size. Tiles are filled in
			// later, after each map's layer names have been registered with AddLayer.
			tmxMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFive.tmx");
			// Main map layers use the 8x8 tile sheet. This matches the 8x8 cells of the collision
			// grid, so one column and row pair indexes both.
			layerOne = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

			// The air map uses 16x16 cells, so each air cell covers four main-map tiles.
			tmxAirMap = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelFiveAir.tmx");
			layerAirRight = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
			layerAirLeft = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
			layerAirUp = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);
			layerAirDown = new Tilemap("assets/gfx/maps/Levels/OneThroughFifty/arrows.png", _width, _height, 16, 16);

			tmxMap2 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSix.tmx");
			layerOne2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour2 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

			tmxMap3 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelSeven.tmx");
			layerOne3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour3 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

			tmxMap4 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEight.tmx");
			layerOne4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree4 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour4= new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

			tmxMap5 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelNine.tmx");
			layerOne5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour5 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

			tmxMap6 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelTen.tmx");
			layerOne6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour6 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);

			tmxMap7 = new TmxMap("assets/gfx/maps/Levels/OneThroughFifty/LevelEleven.tmx");
			layerOne7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerTwo7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerThree7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);
			layerFour7 = new Tilemap("assets/gfx/originalNesStuff/NesTiles.png", _width, _height, 8, 8);


			//=====================================================================================
			grid = new GridCollider(_width, _height, 8, 8, new int[] { 9 });
			// The grid has no graphic. It is added as its own entity at the origin, so its cells
			// line up with the main tilemaps, which are also drawn at y 0.
			Entity gridEntity = new Entity(0, 0, null, grid);
			Add(gridEntity);
			//=====================================================================================


			layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
			// Default names are read by position, from Layers[3] down to Layers[0], so the main
			// map must have at least four layers.
			layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
			layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
			layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
			// Each Tiled layer goes to exactly one of the four tilemaps by name. Anything not
			// named Layer 1, 2 or 3 falls through to layerFour.
			for (int l = 0; l < tmxMap.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					// Depth is Count - l, so with four layers the first layer in the file gets 4
					// and the last gets 1.
					layerOne.AddLayer(tmxLayer.Name, tmxMap.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo.AddLayer(tmxLayer.Name, tmxMap.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree.AddLayer(tmxLayer.Name, tmxMap.Layers.Count - l);
				}
				else
				{
					layerFour.AddLayer(tmxLayer.Name, tmxMap.Layers.Count - l);
				}

				// Columns form the outer loop and rows the inner one. The order does not matter
				// because each cell is written independently.
				for (int i = 0; i < tmxMap.Width; i++)
				{
					for (int j = 0; j < tmxMap.Height; j++)
					{
						// Tiled stores tiles row by row, so the flat index is row times map width
						// plus column. On a map 90 tiles wide, column 3 of row 2 is 2 * 90 + 3 =
						// 183.
						int id = j * tmxMap.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							// Gid 0 is an empty cell and is skipped; other gids are reduced by one
							// to give a zero-based index into the tile sheet. The same non-empty
							// test marks the cell in grid, so anything drawn on Layer 1 is also
							// solid.
							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);

							//ColliderLayer===========================
							if (tmxLayer.Tiles[id].Gid != 0)
								grid.SetTile(i, j, true);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			//====================================================================================

			right = new GridCollider(_width, _height, 16, 16, new int[] { 21 });
			// Each collider only marks cells whose tiles sit on the air layer of the matching
			// name.
			left = new GridCollider(_width, _height, 16, 16, new int[] { 22 });
			up = new GridCollider(_width, _height, 16, 16, new int[] { 23 });
			down = new GridCollider(_width, _height, 16, 16, new int[] { 24 });


			// Each air entity pairs an arrow tilemap with its collider at the origin. The tilemap
			// stays only until ClearGraphics below.
			Entity airRight = new Entity(0, 0, layerAirRight, right);
			Entity airLeft = new Entity(0, 0, layerAirLeft, left);
			Entity airUp = new Entity(0, 0, layerAirUp, up);
			Entity airDown = new Entity(0, 0, layerAirDown, down);

			Add(airRight);
			Add(airLeft);
			Add(airUp);
			Add(airDown);
			// As with the main map, the default names come from positions 3 down to 0, so the air
			// map needs at least four layers.
			layerAirRight.DefaultLayerName = tmxAirMap.Layers[3].Name;
			layerAirLeft.DefaultLayerName = tmxAirMap.Layers[2].Name;
			layerAirUp.DefaultLayerName = tmxAirMap.Layers[1].Name;
			layerAirDown.DefaultLayerName = tmxAirMap.Layers[0].Name;
			// Unlike the main map, a layer with any other name is not registered and its tiles are
			// skipped, because every branch below tests one of the four names.
			for (int i = 0; i < tmxAirMap.Layers.Count; i++)
			{
				TmxLayer tmxLayer = tmxAirMap.Layers[i];
				if(tmxLayer.Name == "right")
				{
					layerAirRight.AddLayer(tmxLayer.Name, tmxAirMap.Layers.Count - i);
				}
				else if(tmxLayer.Name == "left")
				{
					layerAirLeft.AddLayer(tmxLayer.Name, tmxAirMap.Layers.Count - i);
				}
				else if(tmxLayer.Name == "down")
				{
					layerAirDown.AddLayer(tmxLayer.Name, tmxAirMap.Layers.Count - i);
				}
				else if(tmxLayer.Name == "up")
				{
					layerAirUp.AddLayer(tmxLayer.Name, tmxAirMap.Layers.Count - i);
				}
				for(int ii = 0; ii < tmxAirMap.Width; ii++)
				{
					for (int j = 0; j < tmxAirMap.Height; j++)
					{
						int id = j * tmxAirMap.Width + ii;
						if(tmxLayer.Name == "right")
						{

							// A non-empty air tile both draws an arrow and marks the matching
							// direction collider. The left, down and up branches repeat this
							// pattern.
							if (tmxLayer.Tiles[id].Gid != 0)
								layerAirRight.SetTile(ii, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);

							//ColliderRight===========================
							if (tmxLayer.Tiles[id].Gid != 0)
								right.SetTile(ii, j, true);
						}
						else if(tmxLayer.Name == "left")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerAirLeft.SetTile(ii, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);

							//ColliderLeft===========================
							if (tmxLayer.Tiles[id].Gid != 0)
								left.SetTile(ii, j, true);
						}
						else if(tmxLayer.Name == "down")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerAirDown.SetTile(ii, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);

							//ColliderDown===========================
							if (tmxLayer.Tiles[id].Gid != 0)
								down.SetTile(ii, j, true);
						}
						else if(tmxLayer.Name == "up")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerAirUp.SetTile(ii,j,tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);

							//ColliderUp===============
							if (tmxLayer.Tiles[id].Gid != 0)
								up.SetTile(ii, j, true);
						}
					}
				}
			}
			//==========================================
			airRight.ClearGraphics();
			// Clearing the graphics hides the arrows while the colliders stay on the entities, so
			// the air currents act without being drawn.
			airLeft.ClearGraphics();
			airUp.ClearGraphics();
			airDown.ClearGraphics();



			//==========================================

			AddGraphic(layerFour);
			// These four layers keep the default y of 0, placing the main map at the top of the
			// stack of sections.
			AddGraphic(layerThree);
			AddGraphic(layerTwo);
			AddGraphic(layerOne);

			//===============================
			layerOne2.DefaultLayerName = tmxMap2.Layers[3].Name;
			// The next six blocks repeat the main-map loading for the extra maps without touching
			// the collision grid. Each block ends by offsetting its four layers by 480 times its
			// section number.
			layerTwo2.DefaultLayerName = tmxMap2.Layers[2].Name;
			layerThree2.DefaultLayerName = tmxMap2.Layers[1].Name;
			layerFour2.DefaultLayerName = tmxMap2.Layers[0].Name;
			for (int l = 0; l < tmxMap2.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap2.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					layerOne2.AddLayer(tmxLayer.Name, tmxMap2.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo2.AddLayer(tmxLayer.Name, tmxMap2.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree2.AddLayer(tmxLayer.Name, tmxMap2.Layers.Count - l);
				}
				else
				{
					layerFour2.AddLayer(tmxLayer.Name, tmxMap2.Layers.Count - l);
				}

				for (int i = 0; i < tmxMap2.Width; i++)
				{
					for (int j = 0; j < tmxMap2.Height; j++)
					{
						int id = j * tmxMap2.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne2.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo2.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree2.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour2.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			// 30 * 2 * 8 = 480 pixels, one section height, so this map sits directly below the
			// main map.
			AddGraphic(layerFour2).Y = (30 * 2 * 8);
			AddGraphic(layerThree2).Y = (30 * 2 * 8);
			AddGraphic(layerTwo2).Y = (30 * 2 * 8);
			AddGraphic(layerOne2).Y = (30 * 2 * 8);
			//====================================

			layerOne3.DefaultLayerName = tmxMap3.Layers[3].Name;
			layerTwo3.DefaultLayerName = tmxMap3.Layers[2].Name;
			layerThree3.DefaultLayerName = tmxMap3.Layers[1].Name;
			layerFour3.DefaultLayerName = tmxMap3.Layers[0].Name;
			for (int l = 0; l < tmxMap3.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap3.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					layerOne3.AddLayer(tmxLayer.Name, tmxMap3.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo3.AddLayer(tmxLayer.Name, tmxMap3.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree3.AddLayer(tmxLayer.Name, tmxMap3.Layers.Count - l);
				}
				else
				{
					layerFour3.AddLayer(tmxLayer.Name, tmxMap3.Layers.Count - l);
				}

				for (int i = 0; i < tmxMap3.Width; i++)
				{
					for (int j = 0; j < tmxMap3.Height; j++)
					{
						int id = j * tmxMap3.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne3.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo3.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree3.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour3.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			// 480 * 2 = 960, directly below the previous section.
			AddGraphic(layerFour3).Y = (30 * 2 * 8 * 2);
			AddGraphic(layerThree3).Y = (30 * 2 * 8 * 2);
			AddGraphic(layerTwo3).Y = (30 * 2 * 8 * 2);
			AddGraphic(layerOne3).Y = (30 * 2 * 8 * 2);
			//=============================

			layerOne4.DefaultLayerName = tmxMap4.Layers[3].Name;
			layerTwo4.DefaultLayerName = tmxMap4.Layers[2].Name;
			layerThree4.DefaultLayerName = tmxMap4.Layers[1].Name;
			layerFour4.DefaultLayerName = tmxMap4.Layers[0].Name;
			for (int l = 0; l < tmxMap4.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap4.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					layerOne4.AddLayer(tmxLayer.Name, tmxMap4.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo4.AddLayer(tmxLayer.Name, tmxMap4.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree4.AddLayer(tmxLayer.Name, tmxMap4.Layers.Count - l);
				}
				else
				{
					layerFour4.AddLayer(tmxLayer.Name, tmxMap4.Layers.Count - l);
				}

				for (int i = 0; i < tmxMap4.Width; i++)
				{
					for (int j = 0; j < tmxMap4.Height; j++)
					{
						int id = j * tmxMap4.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne4.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo4.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree4.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour4.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			AddGraphic(layerFour4).Y = (30 * 2 * 8 * 3);
			AddGraphic(layerThree4).Y = (30 * 2 * 8 * 3);
			AddGraphic(layerTwo4).Y = (30 * 2 * 8 * 3);
			AddGraphic(layerOne4).Y = (30 * 2 * 8 * 3);
			//=========================================

			layerOne5.DefaultLayerName = tmxMap5.Layers[3].Name;
			layerTwo5.DefaultLayerName = tmxMap5.Layers[2].Name;
			layerThree5.DefaultLayerName = tmxMap5.Layers[1].Name;
			layerFour5.DefaultLayerName = tmxMap5.Layers[0].Name;
			for (int l = 0; l < tmxMap5.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap5.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					layerOne5.AddLayer(tmxLayer.Name, tmxMap5.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo5.AddLayer(tmxLayer.Name, tmxMap5.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree5.AddLayer(tmxLayer.Name, tmxMap5.Layers.Count - l);
				}
				else
				{
					layerFour5.AddLayer(tmxLayer.Name, tmxMap5.Layers.Count - l);
				}

				for (int i = 0; i < tmxMap5.Width; i++)
				{
					for (int j = 0; j < tmxMap5.Height; j++)
					{
						int id = j * tmxMap5.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne5.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo5.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree5.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour5.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			AddGraphic(layerFour5).Y = (30 * 2 * 8 * 4);
			AddGraphic(layerThree5).Y = (30 * 2 * 8 * 4);
			AddGraphic(layerTwo5).Y = (30 * 2 * 8 * 4);
			AddGraphic(layerOne5).Y = (30 * 2 * 8 * 4);
			//==============================================

			layerOne6.DefaultLayerName = tmxMap6.Layers[3].Name;
			layerTwo6.DefaultLayerName = tmxMap6.Layers[2].Name;
			layerThree6.DefaultLayerName = tmxMap6.Layers[1].Name;
			layerFour6.DefaultLayerName = tmxMap6.Layers[0].Name;
			for (int l = 0; l < tmxMap6.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap6.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					layerOne6.AddLayer(tmxLayer.Name, tmxMap6.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo6.AddLayer(tmxLayer.Name, tmxMap6.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree6.AddLayer(tmxLayer.Name, tmxMap6.Layers.Count - l);
				}
				else
				{
					layerFour6.AddLayer(tmxLayer.Name, tmxMap6.Layers.Count - l);
				}

				for (int i = 0; i < tmxMap6.Width; i++)
				{
					for (int j = 0; j < tmxMap6.Height; j++)
					{
						int id = j * tmxMap6.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne6.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo6.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree6.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour6.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			AddGraphic(layerFour6).Y = (30 * 2 * 8 * 5);
			AddGraphic(layerThree6).Y = (30 * 2 * 8 * 5);
			AddGraphic(layerTwo6).Y = (30 * 2 * 8 * 5);
			AddGraphic(layerOne6).Y = (30 * 2 * 8 * 5);
			//=================================================

			layerOne7.DefaultLayerName = tmxMap7.Layers[3].Name;
			layerTwo7.DefaultLayerName = tmxMap7.Layers[2].Name;
			layerThree7.DefaultLayerName = tmxMap7.Layers[1].Name;
			layerFour7.DefaultLayerName = tmxMap7.Layers[0].Name;
			for (int l = 0; l < tmxMap7.Layers.Count; l++)
			{
				TmxLayer tmxLayer = tmxMap7.Layers[l];
				if (tmxLayer.Name == "Layer 1")
				{
					layerOne7.AddLayer(tmxLayer.Name, tmxMap7.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 2")
				{
					layerTwo7.AddLayer(tmxLayer.Name, tmxMap7.Layers.Count - l);
				}
				else if (tmxLayer.Name == "Layer 3")
				{
					layerThree7.AddLayer(tmxLayer.Name, tmxMap7.Layers.Count - l);
				}
				else
				{
					layerFour7.AddLayer(tmxLayer.Name, tmxMap7.Layers.Count - l);
				}

				for (int i = 0; i < tmxMap7.Width; i++)
				{
					for (int j = 0; j < tmxMap7.Height; j++)
					{
						int id = j * tmxMap7.Width + i;
						if (tmxLayer.Name == "Layer 1")
						{

							if (tmxLayer.Tiles[id].Gid != 0)
								layerOne7.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 2")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerTwo7.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else if (tmxLayer.Name == "Layer 3")
						{
							if (tmxLayer.Tiles[id].Gid != 0)
								layerThree7.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
						else
						{
							layerFour7.SetTile(i, j, tmxLayer.Tiles[id].Gid - 1, tmxLayer.Name);
						}
					}
				}
			}
			// The last section starts at 480 * 6 = 2880 and ends at 3360.
			AddGraphic(layerFour7).Y = (30 * 2 * 8 * 6);
			AddGraphic(layerThree7).Y = (30 * 2 * 8 * 6);
			AddGraphic(layerTwo7).Y = (30 * 2 * 8 * 6);
			AddGraphic(layerOne7).Y = (30 * 2 * 8 * 6);
			//================================================

			//=====================================================================================

			Global.cam = new Camera(100, 2);
			// Each player count from 1 to 4 builds its own roster. Any other value adds no
			// players, displays or chompers, while the rest of the constructor still runs.
			if (Global.NumberOfPlayers == 1)
			{
				// Player one starts at x 16 and y 30 * 2 * 8 - 42 = 438, the same start in every
				// branch.
				Global.player = new Player(16, 30 * 2 * 8 - 42);
				Add(Global.player);
				Add(new Score(16));
				Add(new Lives(-106));

				// Each chomper gets two points sharing one x, the first at y -20 above the top
				// edge, plus a unique name.
				Add(new Chomper(486, -20, 486, 60, "chomper0"));
				Add(new Chomper(421, -20, 421, 108 + 50, "chomper1"));
				Add(new Chomper(365, -20, 365, 158 + 90, "chomper2"));
				Add(new Chomper(273, -20, 273, 248 + 97, "chomper3"));

				// The name count must match the chompers just added, which are named from chomper0
				// upward: four here, then six, eight and eleven in the larger branches.
				for (int i = 0; i < 4; i++)
				{
					Global.Chompers.Add("chomper" + i);
				}

			}
			else if (Global.NumberOfPlayers == 2)
			{
				Global.player = new Player(16, 30 * 2 * 8 - 42);
				Add(Global.player);
				Add(new Score(16));
				Add(new Lives(-106))
				;

				// 30 * 3 * 8 - 16 - 32 = 672, placing player two near the right edge of the
				// 720-pixel width.
				Global.player2 = new Player2(30 * 3 * 8 - 16 - 32, 30 * 2 * 8 - 42);
				Add(Global.player2);
				// 30 * 3 * 8 - 64 - 32 - 8 - 16 - 20 = 580.
				Add(new Score2(30 * 3 * 8 - 64 - 32 - 8 - 16 - 20));
				Add(new Lives2(590));

				Add(new Chomper(600, -20, 600, 60, "chomper0"));
				Add(new Chomper(500, -20, 500, 108, "chomper1"));
				Add(new Chomper(400, -20, 400, 158, "chomper2"));
				Add(new Chomper(300, -20, 300, 203, "chomper3"));
				Add(new Chomper(200, -20, 200, 248, "chomper4"));
				Add(new Chomper(100, -20, 100, 345, "chomper5"));

				// Six names, chomper0 to chomper5, one per chomper above.
				for (int i = 0; i < 6; i++)
				{
					Global.Chompers.Add("chomper" + i);
				}

			}
			else if (Global.NumberOfPlayers == 3)
			{
				Global.player = new Player(16, 30 * 2 * 8 - 42);
				Add(Global.player);
				Add(new Score(16));
				Add(new Lives(-106));

				// Player two moves to x 200, and player three takes the right-edge slot and
				// display positions that player two uses in the two-player branch.
				Global.player2 = new Player2(200, 30 * 2 * 8 - 42);
				Add(Global.player2);
				Add(new Score2(180));
				Add(new Lives2(126));

				Global.player3 = new Player3(30 * 3 * 8 - 16 - 32, 30 * 2 * 8 - 42);
				Add(Global.player3);
				Add(new Score3(30 * 3 * 8 - 64 - 32 - 8 - 16 - 20));
				Add(new Lives3(590));

				// The x value is 720 - k * 50 + 30 for k from 3 upward. k = 3 gives 600 and k = 10
				// gives 250, so the chompers sit 50 pixels apart, moving leftward.
				Add(new Chomper(30 * 3 * 8 - 3 * 50 + 30, -20, 30 * 3 * 8 - 3 * 50 + 30, 44 + 6, "chomper0"));
				Add(new Chomper(30 * 3 * 8 - 4 * 50 + 30, -20, 30 * 3 * 8 - 4 * 50 + 30, 94 + 6, "chomper1"));
				Add(new Chomper(30 * 3 * 8 - 5 * 50 + 30, -20, 30 * 3 * 8 - 5 * 50 + 30, 154 - 4, "chomper2"));
				Add(new Chomper(30 * 3 * 8 - 6 * 50 + 30, -20, 30 * 3 * 8 - 6 * 50 + 30, 204 - 4, "chomper3"));
				Add(new Chomper(30 * 3 * 8 - 7 * 50 + 30, -20, 30 * 3 * 8 - 7 * 50 + 30, 248 + 2, "chomper4"));
				Add(new Chomper(30 * 3 * 8 - 8 * 50 + 30, -20, 30 * 3 * 8 - 8 * 50 + 30, 298 + 2, "chomper5"));
				Add(new Chomper(30 * 3 * 8 - 9 * 50 + 30, -20, 30 * 3 * 8 - 9 * 50 + 30, 345 + 5, "chomper6"));
				Add(new Chomper(30 * 3 * 8 - 10 * 50 + 30, -20, 30 * 3 * 8 - 10 * 50 + 30, 395 + 5, "chomper7"));

				// Eight names, chomper0 to chomper7.
				for (int i = 0; i < 8; i++)
				{
					Global.Chompers.Add("chomper" + i);
				}

			}
			else if (Global.NumberOfPlayers == 4)
			{
				Global.player = new Player(16, 30 * 2 * 8 - 42);
				Add(Global.player);
				Add(new Score(16));
				Add(new Lives(-106));

				Global.player2 = new Player2(200, 30 * 2 * 8 - 42);
				Add(Global.player2);
				Add(new Score2(180));
				Add(new Lives2(126));

				// Player three moves to x 475 so that four players fit, and player four takes the
				// right-edge slot at 672.
				Global.player3 = new Player3(475, 30 * 2 * 8 - 42);
				Add(Global.player3);
				Add(new Score3(416));
				Add(new Lives3(350));

				Global.player4 = new Player4(30 * 3 * 8 - 16 - 32, 30 * 2 * 8 - 42);

				Add(Global.player4);
				Add(new Score4(30 * 3 * 8 - 64 - 32 - 8 - 16 - 20));
				Add(new Lives4(590));


				// Same x formula as the three-player branch, extended to k = 13, which gives 720 -
				// 650 + 30 = 100. The second y rises by 50 up to 400 and then falls back to 250.
				Add(new Chomper(30 * 3 * 8 - 3 * 50 + 30, -20, 30 * 3 * 8 - 3 * 50 + 30, 50, "chomper0"));
				Add(new Chomper(30 * 3 * 8 - 4 * 50 + 30, -20, 30 * 3 * 8 - 4 * 50 + 30, 100, "chomper1"));
				Add(new Chomper(30 * 3 * 8 - 5 * 50 + 30, -20, 30 * 3 * 8 - 5 * 50 + 30, 150, "chomper2"));
				Add(new Chomper(30 * 3 * 8 - 6 * 50 + 30, -20, 30 * 3 * 8 - 6 * 50 + 30, 200, "chomper3"));
				Add(new Chomper(30 * 3 * 8 - 7 * 50 + 30, -20, 30 * 3 * 8 - 7 * 50 + 30, 250, "chomper4"));
				Add(new Chomper(30 * 3 * 8 - 8 * 50 + 30, -20, 30 * 3 * 8 - 8 * 50 + 30, 300, "chomper5"));
				Add(new Chomper(30 * 3 * 8 - 9 * 50 + 30, -20, 30 * 3 * 8 - 9 * 50 + 30, 350, "chomper6"));
				Add(new Chomper(30 * 3 * 8 - 10 * 50 + 30, -20, 30 * 3 * 8 - 10 * 50 + 30, 400, "chomper7"));
				Add(new Chomper(30 * 3 * 8 - 11 * 50 + 30, -20, 30 * 3 * 8 - 11 * 50 + 30, 350, "chomper8"));
				Add(new Chomper(30 * 3 * 8 - 12 * 50 + 30, -20, 30 * 3 * 8 - 12 * 50 + 30, 300, "chomper9"));
				Add(new Chomper(30 * 3 * 8 - 13 * 50 + 30, -20, 30 * 3 * 8 - 13 * 50 + 30, 250, "chomper10"));
				// Eleven names, chomper0 to chomper10, matching the eleven chompers.
				for (int i = 0; i < 11; i++)
				{
					Global.Chompers.Add("chomper" + i);
				}



			}
			//================================================================
			if (Global.music == null)
			{
				// Music is created only when none exists yet, so a track already held in
				// Global.music is reused.
				Global.music = new Music("assets/sfx/originalsfx/MusicStageTheme.ogg", true);
			}
			if (!Global.music.IsPlaying)
			{
				// Volume and looping are set only when playback starts here; a track that is
				// already playing keeps its current settings.
				Global.music.Play();
				Global.music.Volume = 0.3f;
				Global.music.Loop = true;
			}
			Add(Global.cam);

			//Level Number: "05"
			string numString = "05";
			// Each digit becomes its own Numbers entity, 7 pixels apart: "0" at x 351 and "5" at x
			// 358, both at y 14.
			int x = 0;
			for (int i = 0; i < numString.Length; i++)
			{
				Add(new Numbers(351 + x, 14, numString[i].ToString(), Color.White));
				x = x + 7;
			}




			//Additional Bool Stuff;
			Global.DoesLevelHasHoles = true;
			// Every enemy flag except the chomper one is set to true. Chompers, the only enemy
			// type added in this constructor, are the only type marked as not eliminated.
			Global.IsAirAtTopGoingUp = false;
			Global.areChompersEliminated = false;
			Global.areGhostsEliminated = true;
			Global.areSpringysEliminated = true;
			Global.areGrumpysEliminated = true;
			Global.arePulpulsEliminated = true;
			Global.areWhalesEliminated = true;
			Global.areInvadersEliminated = true;
			Global.areDrunksEliminated = true;

			Add(new entities.PausePerson());
		}
		/// <summary>
		/// Runs after construction, so Global.PlayerX and Global.PlayerY are read as they stand
		/// then. The 720 and 480 match one section's width and height.
		/// </summary>
		public override void Begin()
		{
			base.Begin();
			Global.cam.adjustToPlayer(720, 480, Global.PlayerX, Global.PlayerY);
		}
		/// <summary>
		/// base.Update runs on every update, but the level logic below runs only while the scene's
		/// group is not paused.
		/// </summary>
		public override void Update()
		{
			base.Update();

			if (IsGroupPaused() == false)
			{
				// The UI is added on the first unpaused update rather than in the constructor, and
				// the flag stops it from being added again.
				if (_addGlobalUI)
				{
					_addGlobalUI = false;
					Global.AddAllLevelUI(Global.GAME.Scene);

				}
				Shared.LevelUpdate(Global.GAME.Scene);

				// The decrement stops at zero, so the timer never goes below it.
				if (WaterBubbleTimer > 0) WaterBubbleTimer = WaterBubbleTimer - 1;

				// Trace: starting at 100, the hundredth unpaused update brings the timer to 0. A
				// bubble spawns in that same update and the timer resets to 500.
				if (WaterBubbleTimer <= 0)
				{
					WaterBubbleTimer = WATERTIMERMAX;
					if (_isSpawnRight == true)
					{
						_isSpawnRight = false;
						// The right spawn x is 16 + 480 + 16 + 35 = 547, at y -20 above the top
						// edge.
						Add(new WaterBubble(((int)(16 + 20 * 24 + 16 + 35)), -20, "default"));

					}
					else
					{
						_isSpawnRight = true;
						// The left spawn x is 16 + 192 + 16 - 57 = 167, at the same y of -20.
						Add(new WaterBubble(((int)(16 + 8 * 24 + 16 - 57)), -20, "default"));
					}
				}
			}
		}
		public override void Render()
		{
			base.Render();
		}
	}
}
