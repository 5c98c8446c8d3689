/*
 * Reads, writes and checks setting strings by key, and clears the cache.
 */
namespace MeldaZa.CoreAssets.Storage.Settings
{
	public interface ICacheProvider
	{
		void ClearCache();

		string GetSetting(string key);

		bool HasKey(string key);

		void SetSetting(string key, string setting);
	}
}
