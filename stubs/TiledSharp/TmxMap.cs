// Replaces TiledSharp (no registry here serves it), written from BubbleGame's calls:
// a .tmx map's size, its tile layers in file order, each layer's name and one tile per cell
// (row by row) with its Gid. Only CSV-encoded layer data is read.
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace TiledSharp
{
    public class TmxMap
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public TmxList<TmxLayer> Layers { get; private set; }

        public TmxMap(string filename)
        {
            XElement map = XDocument.Load(filename).Element("map");
            Width = (int)map.Attribute("width");
            Height = (int)map.Attribute("height");
            Layers = new TmxList<TmxLayer>();
            foreach (XElement layer in map.Elements("layer"))
            {
                Layers.Add(new TmxLayer(layer));
            }
        }
    }

    public class TmxList<T> : Collection<T>
    {
    }

    public class TmxLayer
    {
        public string Name { get; private set; }
        public Collection<TmxLayerTile> Tiles { get; private set; }

        public TmxLayer(XElement layer)
        {
            Name = (string)layer.Attribute("name");
            Tiles = new Collection<TmxLayerTile>();
            string csv = layer.Element("data").Value;
            foreach (string gid in csv.Split(new[] { ',', '\n', '\r', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Tiles.Add(new TmxLayerTile(int.Parse(gid)));
            }
        }
    }

    public class TmxLayerTile
    {
        public int Gid { get; private set; }

        public TmxLayerTile(int gid)
        {
            Gid = gid;
        }
    }
}
