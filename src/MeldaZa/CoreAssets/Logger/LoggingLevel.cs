/*
 * Numbers logging levels from Fatal at 0 through Debug at 6.
 */
using MeldaZa.CoreAssets.Logger.Log4Net;

namespace MeldaZa.CoreAssets.Logger
{
	#region enum LoggingLevel

	public enum LoggingLevel : int
	{
		Fatal = 0,
		BasicMessage,
		Error,
		Warning,
		Notification,
		ExtendedMessage,
		Debug
	}

	#endregion enum LoggingLevel
}
