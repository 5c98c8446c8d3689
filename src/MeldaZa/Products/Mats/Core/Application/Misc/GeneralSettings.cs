/*
 * Stored label display settings. Init sets the defaults both on construction and before
 * deserialisation, so values missing from stored data keep them.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;
    using System.Runtime.Serialization;
    using System.Windows.Media;

    [DataContract(Name = "MatsGeneralSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class GeneralSettings
    {
        public GeneralSettings()
        {
            Init();
        }

        public static GeneralSettings Default
        {
            get
            {
                return new GeneralSettings();
            }
        }

        [DataMember(Order = 1)]
        public Color LabelsColor { get; set; }

        [DataMember(Order = 2)]
        public int LabelsSize { get; set; }

        /// <summary>
        /// Init does not set this, so it keeps the default Color unless stored data supplies one.
        /// </summary>
        [Obsolete]
        [DataMember(Order = 10)]
        public Color ContourElementEdgesColor { get; set; }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Init();
        }

        private void Init()
        {
            // Fully opaque black, since the first argument is alpha.
            LabelsColor = Color.FromArgb(255, 0, 0, 0);
            LabelsSize = 10;
        }
    }

}
