/*
 * Sets up log appenders from a sequence of appender configurations.
 */
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.Logger
{
	#region interface

	public interface ILoggerConfigurator
	{
		void ConfigureAppenders(IEnumerable<AppenderConfigurationBase> appenderConfigurations);
	}

	#endregion interface
}
