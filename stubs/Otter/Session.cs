// Stand-in for the Otter engine: Session and DataSaver, written from BubbleGame's calls.
// A session's data lives in "<session name>.data" in the working directory: plain text, one key=value per line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Otter
{
    public class Session
    {
        public string Name;
        public Controller Controller = new Controller();

        internal Session(string name)
        {
            Name = name;
            Data = new DataSaver(name + ".data");
        }

        public DataSaver Data { get; private set; }
    }

    public class DataSaver
    {
        string defaultFile;
        Dictionary<string, string> data = new Dictionary<string, string>();

        internal DataSaver(string defaultFile)
        {
            this.defaultFile = defaultFile;
        }

        // Replaces the data with the file's; nothing happens if the file is missing.
        public void Import(string filename = "", bool verify = true)
        {
            string path = filename == "" ? defaultFile : filename;
            if (!File.Exists(path)) return;
            data.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split >= 0) data[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        public void Export(string filename = "")
        {
            File.WriteAllLines(filename == "" ? defaultFile : filename, data.Select(pair => pair.Key + "=" + pair.Value));
        }

        // The value, or null if the key is absent.
        public string GetString(string key)
        {
            return data.TryGetValue(key, out string value) ? value : null;
        }

        // The value, or defaultIfNotFound if the key is absent or empty.
        public string GetStringOrDefault(string key, string defaultIfNotFound = null)
        {
            string value = GetString(key);
            return string.IsNullOrEmpty(value) ? defaultIfNotFound : value;
        }

        public void SetData(string key, object obj)
        {
            data[key] = obj.ToString();
        }
    }
}
