/*
 * Exposes the result envelope table headers as properties. Each property looks up a resource key
 * spelled exactly like the property name.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;

namespace App.ReportingTables
{
    /// <summary>Column headers of the result envelope tables, from the reporter's resources.</summary>
    internal static class ReportTableStrings
    {
        /// <summary>
        /// Each read repeats the lookup with the current Localization.Culture, so a culture change
        /// made later changes the header text. ResourceManager.GetString returns null for a key it
        /// cannot find.
        /// </summary>
        public static string StringAsxx => Localization.ResourceManager.GetString("StringAsxx", Localization.Culture);

        public static string StringAsyy => Localization.ResourceManager.GetString("StringAsyy", Localization.Culture);

        public static string StringMaxMux => Localization.ResourceManager.GetString("StringMaxMux", Localization.Culture);

        public static string StringMaxMuy => Localization.ResourceManager.GetString("StringMaxMuy", Localization.Culture);

        public static string StringAvgMux => Localization.ResourceManager.GetString("StringAvgMux", Localization.Culture);

        public static string StringAvgMuy => Localization.ResourceManager.GetString("StringAvgMuy", Localization.Culture);

        public static string StringCompression => Localization.ResourceManager.GetString("StringCompression", Localization.Culture);

        public static string StringTension => Localization.ResourceManager.GetString("StringTension", Localization.Culture);

        public static string StringDownward => Localization.ResourceManager.GetString("StringDownward", Localization.Culture);

        public static string StringUpward => Localization.ResourceManager.GetString("StringUpward", Localization.Culture);

        /// <summary>
        /// Renaming a property does not change which resource it reads; the key string has to be
        /// changed with it.
        /// </summary>
        public static string StringQz => Localization.ResourceManager.GetString("StringQz", Localization.Culture);
    }
}
