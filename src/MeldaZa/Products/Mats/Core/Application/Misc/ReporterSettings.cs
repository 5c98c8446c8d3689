/*
 * Stored options for report diagrams: which views and ID labels to include, grid visibility and
 * label font size. Init sets every member to its default on construction and again before
 * deserialisation, so stored values override the defaults and missing ones keep them. AnySelected
 * tells whether any diagram content is enabled. Clone and CompareTo each cover all eight members,
 * so both must be updated when a member is added.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;
    using System.Runtime.Serialization;

    [DataContract(Name = "MatsReporterSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class ReporterSettings : IComparable<ReporterSettings>
    {
        public ReporterSettings()
        {
            Init();
        }

        public static ReporterSettings Default
        {
            get
            {
                return new ReporterSettings();
            }
        }

        /// <summary>
        /// Orders are spaced by 10, which leaves room for later members between existing ones.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IncludeDiagramExtrude3DView { get; set; }

        [DataMember(Order = 10)]
        public bool IncludeDiagramSlabsAndColumnID { get; set; }

        [DataMember(Order = 20)]
        public bool IncludeDiagramSlabsAndPileID { get; set; }

        [DataMember(Order = 30)]
        public bool IncludeDiagramNodesID { get; set; }

        [DataMember(Order = 40)]
        public bool IncludeDiagramRestraintsID { get; set; }

        [DataMember(Order = 50)]
        public bool IncludeDiagramLoads { get; set; }

        [DataMember(Order = 60)]
        public bool DiagramShowGrid { get; set; }

        [DataMember(Order = 70)]
        public int LabelFontSize { get; set; }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Init();
        }

        /// <summary>
        /// Checks only the six Include flags. DiagramShowGrid and LabelFontSize do not count, so
        /// with all six off and the grid on, this returns false.
        /// </summary>
        public bool AnySelected()
        {
            return IncludeDiagramExtrude3DView || IncludeDiagramSlabsAndColumnID || IncludeDiagramSlabsAndPileID ||
                   IncludeDiagramNodesID || IncludeDiagramRestraintsID || IncludeDiagramLoads;
        }

        /// <summary>
        /// The object initializer runs after the constructor's Init, so each copied value overrides
        /// the default it sets.
        /// </summary>
        public ReporterSettings Clone()
        {
            return new ReporterSettings
            {
                IncludeDiagramLoads = IncludeDiagramLoads,
                IncludeDiagramExtrude3DView = IncludeDiagramExtrude3DView,
                IncludeDiagramSlabsAndColumnID = IncludeDiagramSlabsAndColumnID,
                IncludeDiagramRestraintsID = IncludeDiagramRestraintsID,
                IncludeDiagramNodesID = IncludeDiagramNodesID,
                IncludeDiagramSlabsAndPileID = IncludeDiagramSlabsAndPileID,
                DiagramShowGrid = DiagramShowGrid,
                LabelFontSize = LabelFontSize,
            };
        }

        /// <summary>
        /// Compares member by member in a fixed order, and the first difference decides. Booleans
        /// order false before true, so if this has Extrude3DView true and other has it false, the
        /// result is 1. Null sorts before any instance. Zero means all eight members are equal,
        /// which lets callers detect changes.
        /// </summary>
        public int CompareTo(ReporterSettings other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other == null)
            {
                return 1;
            }

            var result = IncludeDiagramExtrude3DView.CompareTo(other.IncludeDiagramExtrude3DView);
            if (result != 0)
            {
                return result;
            }

            result = IncludeDiagramSlabsAndColumnID.CompareTo(other.IncludeDiagramSlabsAndColumnID);
            if (result != 0)
            {
                return result;
            }

            result = IncludeDiagramSlabsAndPileID.CompareTo(other.IncludeDiagramSlabsAndPileID);
            if (result != 0)
            {
                return result;
            }

            result = IncludeDiagramNodesID.CompareTo(other.IncludeDiagramNodesID);
            if (result != 0)
            {
                return result;
            }

            result = IncludeDiagramRestraintsID.CompareTo(other.IncludeDiagramRestraintsID);
            if (result != 0)
            {
                return result;
            }

            result = IncludeDiagramLoads.CompareTo(other.IncludeDiagramLoads);
            if (result != 0)
            {
                return result;
            }

            result = DiagramShowGrid.CompareTo(other.DiagramShowGrid);
            if (result != 0)
            {
                return result;
            }

            // Final tie-breaker. For example, 10 against 12 gives a negative result.
            return LabelFontSize.CompareTo(other.LabelFontSize);
        }

        /// <summary>
        /// Default is every diagram option and the grid on, with labels at size 10.
        /// </summary>
        private void Init()
        {
            IncludeDiagramExtrude3DView = true;
            IncludeDiagramSlabsAndColumnID = true;
            IncludeDiagramSlabsAndPileID = true;
            IncludeDiagramNodesID = true;
            IncludeDiagramRestraintsID = true;
            IncludeDiagramLoads = true;
            DiagramShowGrid = true;
            LabelFontSize = 10;
        }
    }

}
