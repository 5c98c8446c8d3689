/*
 * Loads a setting by key with a fallback default, and saves a setting string.
 */
namespace MeldaZa.CoreAssets.Storage.Settings
{
	#region interface

	public interface ISettingsProvider
	{
		bool Load(string key, string defaultValue, out string value);

		void Save(string key, string setting);
	}

	#endregion interface
}
