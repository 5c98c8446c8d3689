namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders
{
    /// <summary>
    /// Defines the <see cref="LegacyModelImportOptions" />
    /// </summary>
    public sealed class LegacyModelImportOptions
    {
        /// <summary>
        /// Defines the DefaultLargeElementThreshold
        /// </summary>
        public static int DefaultLargeElementThreshold = 2000;

        /// <summary>
        /// Gets or sets a value indicating whether StructuralGridOnlyForColumns
        /// </summary>
        public bool StructuralGridOnlyForColumns { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether MergeSimilarElements
        /// </summary>
        public bool MergeSimilarElements { get; set; }

        /// <summary>
        /// Gets or sets the LargeNumberOfElementsThreshold
        /// </summary>
        public int LargeNumberOfElementsThreshold { get; set; }
    }
}
