/*
 * Stored per-object-type drawing colours for the model view. Init sets every colour on
 * construction and again before deserialisation, so colours missing from stored data fall back to
 * the defaults. The Default property returns a new instance each time.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System.Runtime.Serialization;
    using System.Windows.Media;

    [DataContract(Name = "MatsObjectsSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class ObjectsSettings
    {
        public ObjectsSettings()
        {
            Init();
        }

        public static ObjectsSettings Default
        {
            get
            {
                return new ObjectsSettings();
            }
        }

        [DataMember(Order = 1)]
        public Color SlabsColor { get; set; }

        [DataMember(Order = 2)]
        public Color ColumnsColor { get; set; }

        [DataMember(Order = 3)]
        public Color PilesColor { get; set; }

        [DataMember(Order = 4)]
        public Color NodesColor { get; set; }

        [DataMember(Order = 5)]
        public Color OpeningsColor { get; set; }

        [DataMember(Order = 6)]
        public Color SpringsColor { get; set; }

        [DataMember(Order = 7)]
        public Color RestraintsColor { get; set; }

        [DataMember(Order = 8)]
        public Color SlavedColor { get; set; }

        [DataMember(Order = 9)]
        public Color PointLoadsColor { get; set; }

        [DataMember(Order = 10)]
        public Color AreaLoadsColor { get; set; }

        /// <summary>
        /// Excluded from serialisation and privately set, so it always holds Init's value. A stored
        /// file can never change it.
        /// </summary>
        [IgnoreDataMember]
        public Color PointLoadHighlightColor { get; private set; }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Init();
        }

        /// <summary>
        /// FromArgb takes alpha first. Slabs, columns and piles use 192 (about 75% opacity), nodes
        /// 167, openings 230 and area loads 102, so these draw translucent. Springs, restraints,
        /// slaved items and point loads are opaque.
        /// </summary>
        private void Init()
        {
            SlabsColor = Color.FromArgb(192, 204, 200, 200);
            ColumnsColor = Color.FromArgb(192, 212, 161, 160);
            PilesColor = Color.FromArgb(192, 149, 179, 215);
            NodesColor = Color.FromArgb(167, 84, 142, 213);
            OpeningsColor = Color.FromArgb(230, 255, 255, 255);
            SpringsColor = Color.FromArgb(255, 228, 108, 10);
            // Restraints and slaved items share the nodes' RGB but are fully opaque.
            RestraintsColor = Color.FromArgb(255, 84, 142, 213);
            SlavedColor = Color.FromArgb(255, 84, 142, 213);
            PointLoadsColor = Color.FromArgb(255, 192, 0, 0);
            AreaLoadsColor = Color.FromArgb(102, 118, 146, 60);
            PointLoadHighlightColor = Color.FromArgb(255, 166, 225, 0);
        }
    }

}
