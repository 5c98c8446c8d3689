using System;
using System.Threading;

namespace Licensing.Utilities
{
    /// <summary>
    /// Pauses the current thread between licensing retries.
    /// </summary>
    internal static class ThreadPause
    {
        /// <summary>
        /// Short delay between update retries after a resource lock failure; five retries add at
        /// most about 250 ms.
        /// </summary>
        private static readonly TimeSpan SLEEP_TIME = TimeSpan.FromMilliseconds(50);

        public static void Pause()
        {
            Thread.Sleep(SLEEP_TIME);
        }
    }
}
