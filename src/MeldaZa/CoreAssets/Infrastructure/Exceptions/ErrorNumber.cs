/*
 * Numbers error codes in blocks by area, with GenericError at zero; members after a block's base
 * value count up by one, so ArgumentIsNull is 10002, InvalidManifestFile is 20003 and
 * UnsupportedEntity is 60002.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
	#region enum ErrorNumber

	public enum ErrorNumber
	{
		GenericError = 0,

		/// <summary>
		/// Inserting a member inside a block shifts every later value in that block, changing codes
		/// that are already in use.
		/// </summary>
		ArgumentIsInvalid = 10001,
		ArgumentIsNull,
		ArgumentIsOutOfRange,
		FileNotFound,
		XMLSerializationFailed,
		XMLDeserializationFailed,

		StorageError = 20000,
		ManifestFileMissing,
		InvalidManifestXsdSchema,
		InvalidManifestFile,
		InvalidManifestEntries,
		InvalidZipArchive,

		SettingsError = 20100,
		InvalidSettingsXsdSchema,
		InvalidSettingsFile,
		SettingKeysDuplicates,
		SettingsFileSaveFail,
		SpecifiedCacheProviderIsUnavailable,

		InfrastructureError = 30000,
		
		DesktopControlError = 40000,
		InvalidLayoutData,

		LoggingError = 40000,
		LoggerAppenderNotFound,

		GeometryError = 50000,
		InvalidGeometryOperationResult,

		DataExchangeError = 60000,
		InvalidArgumentCast,

		UnsupportedEntity
	}

	#endregion enum ErrorNumber
}
