/*
 * Adds flushing of XML-backed settings, automatic or on demand, to the settings provider.
 */
namespace MeldaZa.CoreAssets.Storage.File.Settings
{
	#region interface

	public interface IXmlSettingsProvider : MeldaZa.CoreAssets.Storage.Settings.ISettingsProvider
	{
		bool AutoFlush{ get; set; }

		bool Flush();
	}

	#endregion interface
}
