using System;

namespace MeldaZa.Products.Mats.Core.Application
{
    /// <summary>
    /// The program's licence activation: at start it asks the licensing client for a licence,
    /// at exit it hands the licence back. Without a licence the program does not start.
    /// </summary>
    internal static class SoftwareActivatorProxy
    {
        /// <summary>
        /// The activator of this run; it is made by <see cref="Initialize"/>.
        /// </summary>
        internal static SoftwareActivator activator;

        /// <summary>
        /// Makes the activator; with <paramref name="echoConsole"/> its messages also go to the
        /// console.
        /// </summary>
        public static void Initialize(bool echoConsole)
        {
            activator = new SoftwareActivator(echoConsole);
        }

        /// <summary>
        /// True when a licence was found and taken; any failure of the licensing client counts
        /// as no licence.
        /// </summary>
        public static bool DoActivate()
        {
            return activator != null && activator.Activate();
        }

        /// <summary>
        /// Hands the licence back and ends the process with <paramref name="exitCode"/>.
        /// </summary>
        public static void ExitAppFast(int exitCode)
        {
            Release();
            Environment.Exit(exitCode);
        }

        /// <summary>
        /// Hands the licence back; it does nothing when no activator was made.
        /// </summary>
        public static void Release()
        {
            activator?.Dispose();
            activator = null;
        }
    }
}
