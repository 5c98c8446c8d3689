namespace SaveResults
{
    /// <summary>
    /// Defines the <see cref="SaveResult" />
    /// </summary>
    public sealed class SaveResult
    {
        private readonly bool success;
        private readonly object data;

        /// <summary>
        /// Prevents a default instance of the <see cref="SaveResult" /> class from being created.
        /// </summary>
        private SaveResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveResult" /> class.
        /// </summary>
        /// <param name="success">The success<see cref="bool" /></param>
        /// <param name="providerData">The providerData<see cref="object" /></param>
        public SaveResult(bool success, object providerData)
        {
            data = providerData;
            this.success = success;
        }

        /// <summary>
        /// Gets the Canceled
        /// </summary>
        public static SaveResult Canceled => cancel;

        /// <summary>
        /// Gets a value indicating whether WriteCanceled
        /// </summary>
        public bool WriteCanceled => ReferenceEquals(this, Canceled);

        /// <summary>
        /// Gets a value indicating whether Success
        /// </summary>
        public bool Success => success;

        /// <summary>
        /// Gets the ProviderData
        /// </summary>
        public object ProviderData => data;

        /// <summary>
        /// Declared after Canceled, but as a static field it is set before any member can read it.
        /// </summary>
        private static readonly SaveResult cancel = new SaveResult();
    }
}
