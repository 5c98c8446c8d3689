using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace MeldaZa.CoreAssets.AppManager.Mats.Facade.API
{
    /// <summary>
    /// Result of a load operation
    /// </summary>
    public sealed class LoadResult
    {
        private readonly MainStorageModel mainStorageModel;
        private readonly bool isValid;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadResult" /> class.
        /// </summary>
        /// <param name="mainStorageModel">The mainStorageModel<see cref="MainStorageModel" /></param>
        /// <param name="isValid">The isValid<see cref="bool" /></param>
        public LoadResult(MainStorageModel mainStorageModel, bool isValid)
        {
            this.isValid = isValid;
            this.mainStorageModel = mainStorageModel;
        }

        /// <summary>
        /// Gets the MainStorageModel
        /// </summary>
        public MainStorageModel MainStorageModel => mainStorageModel;

        /// <summary>
        /// Gets a value indicating whether IsValid
        /// </summary>
        public bool IsValid => isValid;
    }
}
