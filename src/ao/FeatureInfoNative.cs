using System.Runtime.InteropServices;

namespace ao
{
    /// <summary>
    /// The feature record the native licensing client fills in GetFeatureInfo. Only the fields
    /// the licence provider reads are declared; structSize tells the client the record's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct FeatureInfoNative
    {
        public int structSize;

        /// <summary>The number of the licence's updates, shown in the update trace.</summary>
        public int gpa;

        /// <summary>Zero for a node-locked feature; anything else is a trial.</summary>
        public int gpc;

        /// <summary>The trial's days.</summary>
        public int gpd;

        /// <summary>The expiry time in seconds since 1970, or -1 for no expiry.</summary>
        public int gpf;

        /// <summary>The seats of a network licence.</summary>
        public int gpg;

        /// <summary>The vendor text: the lock code, then '|' and the owner with "@#" for spaces.</summary>
        public string gpv;

        /// <summary>The lock code of a standalone licence.</summary>
        public string gpw;

        /// <summary>The seconds between two updates of a held licence.</summary>
        public int gpx;

        /// <summary>1 for standalone enforcement.</summary>
        public int gqa;

        /// <summary>2 for a borrowed (commuter) licence.</summary>
        public int gqg;

        /// <summary>The server lock text, the lock code before a '$'.</summary>
        public string gqq;

        /// <summary>1 in standalone mode, 2 in network mode.</summary>
        public int grq;
    }
}
