/*
 * Sorts design codes into the ACI family by checking against an explicit list of five enum
 * members.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;

namespace CtiExport
{
    /// <summary>
    /// Groups the design codes into families.
    /// </summary>
    internal static class DesignCodeHelper
    {
        public static bool IsAciCode(DesignCodeId designCode)
        {
            switch (designCode)
            {
                case DesignCodeId.ACI31802:
                case DesignCodeId.ACI31805:
                case DesignCodeId.ACI31808:
                case DesignCodeId.ACI31811:
                case DesignCodeId.ACI31814:
                    return true;
                // Any member not listed above returns false, including members added to
                // DesignCodeId later.
                default:
                    return false;
            }
        }
    }
}
