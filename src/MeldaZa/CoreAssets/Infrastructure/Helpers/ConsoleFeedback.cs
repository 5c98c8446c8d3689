/*
 * Writes colored, timestamped status messages to the console, but only while Active is set. Info,
 * Warn and Error each switch the foreground color for one write through ConsoleColorScope, which
 * restores the previous color on dispose.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    using System;
    using System.Globalization;

    public static class ConsoleFeedback
    {
        /// <summary>
        /// Starts false, so nothing is written until a caller enables it.
        /// </summary>
        public static bool Active { get; set; }

        public static void Info(string message = null, bool writeLine = true)
        {
            if (!Active)
            {
                return;
            }

            using (new ConsoleColorScope(ConsoleColor.Gray))
            {
                // A null message becomes an empty string. With blank text, no timestamp is added
                // and an empty line is written.
                WriteLine(message ?? string.Empty, writeLine);
            }
        }

        public static void Warn(string message, bool writeLine = true)
        {
            if (!Active)
            {
                return;
            }

            using (new ConsoleColorScope(ConsoleColor.Yellow))
            {
                WriteLine(message, writeLine);
            }
        }

        public static void Error(string message, bool writeLine = true)
        {
            if (!Active)
            {
                return;
            }

            using (new ConsoleColorScope(ConsoleColor.Red))
            {
                WriteLine(message, writeLine);
            }
        }

        /// <summary>
        /// The writeLine argument arrives here as format. When true, non-blank messages get a
        /// timestamp prefix. A full line is written in every case.
        /// </summary>
        private static void WriteLine(string message, bool format)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                message = format ? Format(message) : message;
            }

            Console.WriteLine(message);
        }

        private static string Format(string message)
        {
            // Uses the invariant general date and time pattern, so the prefix does not vary with
            // the machine's culture.
            return $"{DateTime.Now.ToString("G", CultureInfo.InvariantCulture)} - {message}";
        }

        /// <summary>
        /// Captures the current foreground color and sets the new one. Dispose puts the captured
        /// color back, so each use needs a using block.
        /// </summary>
        internal sealed class ConsoleColorScope : IDisposable
        {
            private readonly ConsoleColor lastColor;

            public ConsoleColorScope(ConsoleColor consoleColor)
            {
                lastColor = Console.ForegroundColor;
                Console.ForegroundColor = consoleColor;
            }

            public void Dispose()
            {
                Console.ForegroundColor = lastColor;
            }
        }
    }
}
