using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Commons.Injector.Dtos;

namespace Commons
{
    /// <summary>
    /// Game settings read from the Resources text file Data/config: a settings root with one key
    /// element (name and value) per setting. The file is read once, on the first use of Instance;
    /// Set changes a value in memory only, so the host and tests can point "server.url" elsewhere.
    /// </summary>
    public class Config
    {
        private static Config instance;

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static Config Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Config("Data/config");
                }
                return instance;
            }
        }

        private Config(string path)
        {
            UnityEngine.TextAsset asset = UnityEngine.Resources.Load(path) as UnityEngine.TextAsset;
            if (asset == null)
            {
                throw new Exception("Settings file " + path + " not found in Resources");
            }
            ProfileDto dto;
            using (StringReader reader = new StringReader(asset.text))
            {
                dto = (ProfileDto) new XmlSerializer(typeof(ProfileDto)).Deserialize(reader);
            }
            foreach (ProfileKeyDto key in dto.Objects)
            {
                values[key.Name] = key.Value;
            }
        }

        /// <summary>
        /// Returns the value of the key, or null when the file has no such key.
        /// </summary>
        public string Get(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public void Set(string key, string value)
        {
            values[key] = value;
        }
    }
}
