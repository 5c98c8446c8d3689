namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System.Runtime.Serialization;

    /// <summary>
    /// Contains Import Settings.
    /// </summary>
    [DataContract(Name = "ImportSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class ImportSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportSettings"/> class.
        /// </summary>
        public ImportSettings()
        {
            // Defaults are applied here and again before deserialization.
            this.Init();
        }

        /// <summary>
        /// Gets the default instance.
        /// </summary>
        public static ImportSettings Default
        {
            get
            {
                return new ImportSettings();
            }
        }

        [DataMember(Order = 0)]
        public bool StructuralGridOnlyForColumns { get; set; }

        /// <summary>
        /// Runs before members are read, so a missing element keeps the default of true.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            this.Init();
        }

        private void Init()
        {
            this.StructuralGridOnlyForColumns = true;
        }
    }

}
