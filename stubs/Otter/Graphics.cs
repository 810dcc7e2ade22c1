// Stand-in for the Otter engine: Graphic, Image, Text, Tilemap and TileInfo, written from BubbleGame's calls.
// Nothing is drawn; each graphic keeps the state that the game sets and reads back.
using System.Collections.Generic;

namespace Otter
{
    public class Graphic
    {
        public float X;
        public float Y;
        public float OriginX;
        public float OriginY;
        public int Width;
        public int Height;
        public float Alpha = 1;
        public float ScaleX = 1;
        public float ScaleY = 1;
        public Color Color = Color.White;

        public float Scale
        {
            get { return ScaleX; }
            set { ScaleX = value; ScaleY = value; }
        }

        public virtual void Update()
        {
        }

        public virtual void CenterOrigin()
        {
            OriginX = Width / 2f;
            OriginY = Height / 2f;
        }
    }

    public class Image : Graphic
    {
        public string Source;
        public Rectangle ClippingRegion;
        public bool FlippedX;

        /// <summary>
        /// Here the source is only stored, so Width and Height stay 0 and CenterOrigin gives an
        /// origin of 0,0, whereas Otter loads the image and takes its size from it.
        /// </summary>
        public Image(string source = null)
        {
            Source = source;
        }

        public static Image CreateRectangle(int width, int height, Color color)
        {
            Image image = new Image();
            image.Width = width;
            image.Height = height;
            image.Color = color;
            return image;
        }
    }

    public class Text : Image
    {
        public string String;
        public int FontSize;
        public int OutlineThickness;

        /// <summary>
        /// Width and Height stay 0 here, unlike Otter, which sizes a Text from its rendered string.
        /// </summary>
        public Text(string str, int size = 16)
        {
            String = str;
            FontSize = size;
        }
    }

    public class TileInfo
    {
        public int X;
        public int Y;
        public int Index;
    }

    public class Tilemap : Image
    {
        public int TileWidth;
        public int TileHeight;
        public string DefaultLayerName = "0";
        Dictionary<string, int> layerDepths = new Dictionary<string, int>();
        Dictionary<string, Dictionary<int, TileInfo>> tiles = new Dictionary<string, Dictionary<int, TileInfo>>();

        public Tilemap(string source, int width, int height, int tileWidth, int tileHeight) : base(source)
        {
            Width = width;
            Height = height;
            TileWidth = tileWidth;
            TileHeight = tileHeight;
        }

        public int AddLayer(string name, int depth = 0)
        {
            layerDepths[name] = depth;
            return depth;
        }

        // Out-of-range cells are ignored (the tile is returned but not kept).
        public TileInfo SetTile(int tileX, int tileY, int tileIndex, string layer = "")
        {
            if (layer == "") layer = DefaultLayerName;
            TileInfo tile = new TileInfo { X = tileX * TileWidth, Y = tileY * TileHeight, Index = tileIndex };
            int columns = Width / TileWidth;
            if (tileX < 0 || tileY < 0 || tileX >= columns || tileY >= Height / TileHeight) return tile;
            if (!tiles.ContainsKey(layer)) tiles[layer] = new Dictionary<int, TileInfo>();
            tiles[layer][tileY * columns + tileX] = tile;
            return tile;
        }
    }
}
