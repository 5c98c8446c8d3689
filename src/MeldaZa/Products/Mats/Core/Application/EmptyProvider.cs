/*
 * A settings provider that stores nothing: Load always hands back the given default and returns
 * false, and Save discards the value.
 */
using MeldaZa.CoreAssets.Storage.Settings;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class EmptyProvider : ISettingsProvider
    {
        public bool Load(string key, string defaultValue, out string value)
        {
            value = defaultValue;
            return false;
        }

        public void Save(string key, string setting)
        {
        }
    }
}
