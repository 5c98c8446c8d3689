using System;

namespace ao
{
    /// <summary>
    /// The licensing client's times are seconds since 1 January 1970 (UTC).
    /// </summary>
    internal static class LicenseTime
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>The local time of a licensing time.</summary>
        public static DateTime gic(int seconds)
        {
            return Epoch.AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>The licensing time of a time.</summary>
        public static int gid(DateTime time)
        {
            return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }
    }
}
