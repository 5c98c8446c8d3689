using System.Runtime.InteropServices;

namespace Licensing.Models
{
    /// <summary>
    /// The version of the licence server, read from the native server record of either client.
    /// </summary>
    public sealed class ServerInfo
    {
        private readonly int major;
        private readonly int minor;
        private readonly int revision;

        internal ServerInfo(ServerInfoNative native)
        {
            major = native.majorVersion;
            minor = native.minorVersion;
            revision = native.revision;
        }

        internal ServerInfo(ServerInfoNative64 native)
        {
            major = native.majorVersion;
            minor = native.minorVersion;
            revision = native.revision;
        }

        /// <summary>The major version.</summary>
        public int gtc() => major;

        /// <summary>The minor version.</summary>
        public int gte() => minor;

        /// <summary>The revision.</summary>
        public int gtf() => revision;
    }

    /// <summary>The server record of the 32-bit licensing client.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ServerInfoNative
    {
        public int majorVersion;
        public int minorVersion;
        public int revision;
    }

    /// <summary>The server record of the 64-bit licensing client.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ServerInfoNative64
    {
        public int majorVersion;
        public int minorVersion;
        public int revision;
    }

    /// <summary>The licence files the native client can be pointed at.</summary>
    public enum LicenseFileType
    {
        /// <summary>The private licence file (lservrc).</summary>
        Lservrc = 1
    }
}
