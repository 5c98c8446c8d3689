/*
 * Lets an extension inspect a log entry and rewrite its message through the ref parameter.
 */
using System;

namespace MeldaZa.CoreAssets.Logger
{
	#region interface

	public interface ILoggerExtension
	{
		ExtensionResult Process(LoggingLevel level, ref string message, Exception exception);
	}

	#endregion interface
}
