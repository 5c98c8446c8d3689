/*
 * Holds the log4net layout pattern and the key of its tracking GUID property.
 */
namespace MeldaZa.CoreAssets.Logger.Log4Net
{
	internal static class LoggingConstants
	{
	    /// <summary>
	    /// Writes date, thread, level left-aligned to five characters, tracking GUID, message,
	    /// newline and exception.
	    /// </summary>
	    internal const string ConstLogPattern = "%date [%thread] %-5level %tracking_guid - %message%newline%exception";
		internal const string ConstTrackingGuidKey = "tracking_guid";
	}
}
