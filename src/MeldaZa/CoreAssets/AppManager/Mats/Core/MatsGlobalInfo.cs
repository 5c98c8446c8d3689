namespace MeldaZa.CoreAssets.AppManager.Mats.Core
{
    /// <summary>
    /// The program's names, copyright and global limits as shown in
    /// dialogs, reports and the command line.
    /// </summary>
    public static class MatsGlobalInfo
    {
        public const string ShortName = "Mats";

        public const string LongName = "Mats - Analysis and Design of Slab Foundations";

        public const int CopyrightYear = 2026;

        public static readonly string Copyright = "Copyright © " + CopyrightYear + " MeldaZa";

        /// <summary>
        /// Service and ultimate load combinations together.
        /// </summary>
        public const int MaxNumberOfLoadCombinations = 300;
    }
}
