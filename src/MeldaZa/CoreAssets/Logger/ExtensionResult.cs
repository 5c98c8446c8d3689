/*
 * Lets a logger extension answer Continue or Break after it has processed a log entry.
 */
namespace MeldaZa.CoreAssets.Logger
{
	#region enum ExtensionResult

	public enum ExtensionResult
	{
		Continue,
		Break
	}

	#endregion enum ExtensionResult
}
