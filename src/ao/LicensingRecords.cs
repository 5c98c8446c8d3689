using System.Runtime.InteropServices;

namespace ao
{
    /// <summary>
    /// The trial usage record of the native licensing client: the grace days left.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TrialUsageNative
    {
        public int structSize;

        public int grace;
    }

    /// <summary>
    /// The record the native client fills when a held licence is updated; nothing of it is read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct UpdateInfoNative
    {
        public int structSize;
    }

    /// <summary>
    /// The machine identity the native client reads to make the locking code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct LicenseHandle
    {
        public uint diskId;

        public string hddSerialNumber;
    }
}
