namespace MeldaZa.CoreAssets.Logger
{
    /// <summary>
    /// Logging settings shared by the whole program.
    /// </summary>
    public static class LoggerHelperSingleton
    {
        /// <summary>The level at which ignored exceptions are traced.</summary>
        public static LoggingLevel IgnoredExceptionLogLevel { get; set; } = LoggingLevel.Debug;
    }
}
