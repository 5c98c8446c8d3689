/*
 * Stored visibility settings for the view cube and the coordinate sign. Init supplies defaults on
 * construction and again before deserialisation, so settings absent from stored data keep them.
 * Default returns a new instance each time.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System.Runtime.Serialization;

    [DataContract(Name = "MatsViewControlsSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    public sealed class ViewControlsSettings
    {
        public ViewControlsSettings()
        {
            Init();
        }

        public static ViewControlsSettings Default
        {
            get
            {
                return new ViewControlsSettings();
            }
        }

        [DataMember(Order = 10)]
        public bool IsViewCubeVisible { get; set; }

        [DataMember(Order = 20)]
        public bool IsCoordinateSignVisible { get; set; }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Init();
        }

        /// <summary>
        /// Default is view cube shown and coordinate sign hidden.
        /// </summary>
        private void Init()
        {
            IsCoordinateSignVisible = false;
            IsViewCubeVisible = true;
        }
    }

}
