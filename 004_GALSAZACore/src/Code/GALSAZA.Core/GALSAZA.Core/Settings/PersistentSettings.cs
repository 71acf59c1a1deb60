using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GALSAZA.Core.Settings
{
    /// <summary>
    /// Key/value store behind ISettings, kept as JSON in the app's local data folder.
    /// </summary>
    public class PersistentSettings : ISettings
    {
        public static string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HC24", "settings.json");

        readonly object _lock = new object();
        readonly Dictionary<string, JToken> _values;

        public PersistentSettings()
        {
            _values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JToken>()
                : new Dictionary<string, JToken>();
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            lock (_lock)
            {
                JToken value;
                return _values.TryGetValue(key, out value) && value.Type != JTokenType.Null ? value.ToObject<T>() : defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, object value)
        {
            var token = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            lock (_lock)
            {
                JToken current;
                if (_values.TryGetValue(key, out current) && JToken.DeepEquals(current, token))
                {
                    return false;
                }
                _values[key] = token;
                return true;
            }
        }

        public void Save()
        {
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values, Formatting.Indented));
            }
        }
    }
}
