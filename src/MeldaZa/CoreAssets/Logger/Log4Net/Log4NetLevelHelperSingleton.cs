/*
 * Maps the application's LoggingLevel values to log4net Level objects, including three custom
 * levels that it registers in the default repository's level map. A shared instance is created on
 * first use through Instance or InitializeInstance, guarded by double-checked locking.
 */
using System.Collections.Generic;
using log4net;
using log4net.Core;


namespace MeldaZa.CoreAssets.Logger.Log4Net
{
    internal sealed class Log4NetLevelHelperSingleton
    {
        /// <summary>
        /// log4net orders levels by value. 100000 falls between Error (70000) and Fatal (110000),
        /// 50000 falls between Info (40000) and Warn (60000), and 40000 equals Info, so thresholds
        /// filter these custom levels by those positions.
        /// </summary>
        private readonly Level basicMessageLevel = new Level(100000, "BASIC MESSAGE");
        private readonly Level notificationLevel = new Level(50000, "NOTIFY");
        private readonly Level extendedMessageLevel = new Level(40000, "EXTENDED MESSAGE");
        private readonly Dictionary<LoggingLevel, Level> levelMap = new Dictionary<LoggingLevel, Level>();

        private static Log4NetLevelHelperSingleton instance = null;
        private static readonly object InstanceLock = new object();

        public Log4NetLevelHelperSingleton()
        {
            var repository = LogManager.GetRepository();
            var levelMap = repository.LevelMap;

            // Registering the levels lets the repository resolve them by name, for example in
            // configured thresholds.
            levelMap.Add(notificationLevel);
            levelMap.Add(extendedMessageLevel);
            levelMap.Add(basicMessageLevel);

            this.levelMap.Add(LoggingLevel.Debug, log4net.Core.Level.Debug);
            this.levelMap.Add(LoggingLevel.Notification, notificationLevel);
            this.levelMap.Add(LoggingLevel.Error, log4net.Core.Level.Error);
            this.levelMap.Add(LoggingLevel.Fatal, log4net.Core.Level.Fatal);
            this.levelMap.Add(LoggingLevel.Warning, log4net.Core.Level.Warn);
            this.levelMap.Add(LoggingLevel.ExtendedMessage, extendedMessageLevel);
            this.levelMap.Add(LoggingLevel.BasicMessage, basicMessageLevel);
        }

        public static Log4NetLevelHelperSingleton Instance
        {
            get
            {
                InitializeInstance();
                return instance;
            }
        }

        public Level GetLog4NetLevel(LoggingLevel level)
        {
            // A LoggingLevel with no entry makes the dictionary indexer throw
            // KeyNotFoundException.
            return levelMap[level];
        }

        public static void InitializeInstance()
        {
             // The unlocked check skips the lock once the instance exists. The second check,
             // inside the lock, stops two threads that both saw null from each constructing an
             // instance and registering the levels twice.
             if (instance == null)
            {
                lock (InstanceLock)
                {
                    if (instance == null)
                    {
                        instance = new Log4NetLevelHelperSingleton();
                    }
                }
            }
        }

    }
}
