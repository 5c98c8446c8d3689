/*
 * In-memory settings cache held in one dictionary, so its values last only as long as the
 * instance.
 */
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.Storage.Settings
{
    /// <summary>
    /// Keeps the setting strings in memory, by key.
    /// </summary>
    public sealed class LocalCacheProvider : ICacheProvider
    {
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public void ClearCache()
        {
            settings.Clear();
        }

        public string GetSetting(string key)
        {
            string setting;
            // A missing key gives null, as does a key stored with a null value; HasKey tells the
            // two apart.
            return settings.TryGetValue(key, out setting) ? setting : null;
        }

        public bool HasKey(string key)
        {
            return settings.ContainsKey(key);
        }

        public void SetSetting(string key, string setting)
        {
            // Setting an existing key overwrites its value instead of throwing.
            settings[key] = setting;
        }
    }
}
