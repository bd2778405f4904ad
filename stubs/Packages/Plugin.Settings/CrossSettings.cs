// Stand-in for Plugin.Settings (Xam.Plugins.Settings, not served here). Like the plugin's platform stores,
// it keeps every value on the device (a JSON file in StandIn.DeviceStorage.Folder), so values survive a
// restart of the app.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;
using StandIn;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    /// <summary>
    /// Every overload ignores fileName and keeps all keys together in the one settings.json, unlike
    /// Plugin.Settings, where fileName selects a separate platform store, so equal keys under
    /// different file names share one value here.
    /// </summary>
    class FileSettings : ISettings
    {
        readonly object _lock = new object();

        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue);
        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue);
        public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue);
        public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value);
        public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value);
        public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value);

        T Get<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                var values = Load();
                return values.TryGetValue(key, out var value) && value.Type != JTokenType.Null ? value.ToObject<T>() : defaultValue;
            }
        }

        bool Set<T>(string key, T value)
        {
            lock (_lock)
            {
                var values = Load();
                values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
                return true;
            }
        }

        static string FilePath => DeviceStorage.PathOf("settings.json");

        static Dictionary<string, JToken> Load() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JToken>();
    }
}
