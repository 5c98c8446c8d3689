namespace MeldaZa.CoreAssets.Infrastructure.FileExtensions
{
    /// <summary>
    /// The extensions of the project files, without the leading dot.
    /// </summary>
    public static class MatsFileExtensionsHelper
    {
        /// <summary>The project files this program writes.</summary>
        public const string CurrentMatsExtension = "mats";

        /// <summary>The legacy project files it imports.</summary>
        public const string LegacyMats8Extension = "ma8";

        /// <summary>Both kinds, as one open-dialog filter ("*." is put before it).</summary>
        public const string AllProjectExtensions = CurrentMatsExtension + ";*." + LegacyMats8Extension;
    }
}
