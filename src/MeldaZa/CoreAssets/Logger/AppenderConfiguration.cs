/*
 * Appender configurations hold the logging levels an appender accepts and are serialized as data
 * contracts. The base class owns the Levels collection, and the console variant only forwards its
 * constructors to it.
 */
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;


namespace MeldaZa.CoreAssets.Logger
{
    [DataContract]
    public sealed class ConsoleAppenderConfiguration : AppenderConfigurationBase
    {
        public ConsoleAppenderConfiguration()
        { }

        public ConsoleAppenderConfiguration(IEnumerable<LoggingLevel> loggingLevels)
            : base(loggingLevels)
        { }

        public ConsoleAppenderConfiguration(params LoggingLevel[] loggingLevels)
            : base(loggingLevels)
        { }
    }

    [DataContract]
    public abstract class AppenderConfigurationBase
    {
        protected AppenderConfigurationBase()
        {
            // Parameterless construction starts with an empty collection rather than null.
            Levels = new Collection<LoggingLevel>();
        }

        protected AppenderConfigurationBase(IEnumerable<LoggingLevel> levels)
        {
            ValidationHelper.IsNotNull(levels, "levels", Component.Logger, "{AC7B394B-F205-4242-98D5-3923BBC653C9}");

            // ToList copies the caller's sequence, so later changes to it do not reach Levels;
            // duplicate levels are kept.
            Levels = new Collection<LoggingLevel>(levels.ToList());
        }

        [DataMember]
        public Collection<LoggingLevel> Levels { get; private set; }
    }
}
