namespace StorageContracts
{
    /// <summary>
    /// The setter allows changing the mode after construction; Write reads it once, when choosing
    /// its handlers.
    /// </summary>
    public sealed class WriteOptions
    {
        private bool enableCompatibilityMode;
        
        /// <param name="enableCompatibilityMode">
        /// True if you would like to save the model with compatibility
        /// mode on. Compatibility mode means that the current model will also be written in
        /// each of the previously supported formats.
        /// </param>
        public WriteOptions(bool enableCompatibilityMode)
        {
            EnableCompatibilityMode = enableCompatibilityMode;
        }

        public bool EnableCompatibilityMode
        {
            get { return enableCompatibilityMode; }
            set { enableCompatibilityMode = value; }
        }
    }
}
