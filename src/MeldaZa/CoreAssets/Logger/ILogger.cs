/*
 * Logs messages and exceptions at a chosen level, with messages supplied through a delegate, lets
 * callers ask whether a level is enabled, and installs or removes extensions.
 */
using System;

using MeldaZa.CoreAssets.Logger.Log4Net;

namespace MeldaZa.CoreAssets.Logger
{
	public interface ILogger
	{
		void Log(LoggingLevel level, Func<string> messageProvider, Exception exception);

		void Log(LoggingLevel level, Func<string> messageProvider);

		void Log(LoggingLevel level, Exception exception);

		bool IsLoggingLevelEnabled(LoggingLevel level);

		void InstallExtension(ILoggerExtension extension);

		void UninstallExtension(ILoggerExtension extension);
	}
}
