/*
 * Rebuilds log4net's root logger from a set of appender configurations. Each file or console
 * configuration becomes an appender that passes only the events at its own levels. Those events
 * are written with a pattern layout that can print an event's tracking guid. Other configuration
 * types are skipped, and each call replaces every appender set by an earlier one.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;
using log4net.Layout.Pattern;
using log4net.Repository.Hierarchy;

namespace MeldaZa.CoreAssets.Logger.Log4Net
{
    /// <summary>
    /// Sets up log4net from the appender configurations: a file appender for each file
    /// configuration and a console appender for a console one, each passing only its levels.
    /// </summary>
    public sealed class Log4NetLoggerConfigurator : ILoggerConfigurator
    {
        public void ConfigureAppenders(IEnumerable<AppenderConfigurationBase> appenderConfigurations)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository();
            // Earlier appenders are removed first, so repeated calls do not duplicate output.
            hierarchy.Root.RemoveAllAppenders();
            foreach (var configuration in appenderConfigurations)
            {
                var appender = MyCreateAppender(configuration);
                if (appender == null)
                {
                    continue;
                }

                // Each configured level is mapped to its log4net level once, and duplicates fold
                // into one set entry.
                var levels = new HashSet<Level>(configuration.Levels.Select(level => Log4NetLevelHelperSingleton.Instance.GetLog4NetLevel(level)));
                appender.AddFilter(new LevelSetFilter(levels));
                // The order matters: LevelSetFilter accepts matching events and stays neutral on
                // the rest, and this deny-all filter then drops them; an empty Levels list
                // therefore writes nothing.
                appender.AddFilter(new DenyAllFilter());
                appender.Layout = MyCreateLayout();
                appender.ActivateOptions();
                hierarchy.Root.AddAppender(appender);
            }

            // The root lets every level through, so only each appender's own filters decide what
            // is written.
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }

        private static AppenderSkeleton MyCreateAppender(AppenderConfigurationBase configuration)
        {
            var file = configuration as FileAppenderConfiguration;
            if (file != null)
            {
                // The file's folder is created up front, with a relative name resolved against the
                // current directory.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file.FileName)));
                // MinimalLock holds the file only while writing, so other processes can open it
                // between writes.
                return new FileAppender { File = file.FileName, AppendToFile = true, LockingModel = new FileAppender.MinimalLock() };
            }

            return configuration is ConsoleAppenderConfiguration ? new ConsoleAppender() : null;
        }

        private static PatternLayout MyCreateLayout()
        {
            var layout = new PatternLayout();
            // The converter is registered under the tracking guid key before the pattern is set,
            // so a pattern that names that key resolves to it.
            layout.AddConverter(LoggingConstants.ConstTrackingGuidKey, typeof(TrackingGuidPatternConverter));
            layout.ConversionPattern = LoggingConstants.ConstLogPattern;
            layout.ActivateOptions();
            return layout;
        }

        /// <summary>Passes the events whose level is one of the configured levels.</summary>
        private sealed class LevelSetFilter : FilterSkeleton
        {
            private readonly HashSet<Level> levels;

            public LevelSetFilter(HashSet<Level> levels)
            {
                this.levels = levels;
            }

            public override FilterDecision Decide(LoggingEvent loggingEvent)
            {
                return levels.Contains(loggingEvent.Level) ? FilterDecision.Accept : FilterDecision.Neutral;
            }
        }

        /// <summary>Writes the tracking guid an event carries, if any.</summary>
        private sealed class TrackingGuidPatternConverter : PatternLayoutConverter
        {
            protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
            {
                // An event without the property, such as one for an exception that is not a
                // BaseException, writes nothing here.
                writer.Write(loggingEvent.LookupProperty(LoggingConstants.ConstTrackingGuidKey));
            }
        }
    }
}
