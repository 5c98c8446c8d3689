/*
 * Defines the options view for the insert-node-on-edge tool, plus a small result holder that pairs
 * a shape with one of its polygons and an edge segment. The view only loads its XAML and exposes
 * its WPF data context through the tool-options interface.
 */
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.Geometry.Data;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertNodeOnEdge
{
    /// <summary>
    /// Holds a hit found on a shape's edge; Polygon is null when the hit was built with the
    /// two-argument constructor.
    /// </summary>
    internal sealed class ShapeSearchResult
    {
        #region Constructors

        public ShapeSearchResult(ShapeDataModel shape, PolygonData polygon, SegmentData polygonSegment)
        {
            Shape = shape;
            Polygon = polygon;
            PolygonSegment = polygonSegment;
        }

        /// <summary>
        /// Chains to the full constructor with a null polygon, for results where only the segment
        /// is known.
        /// </summary>
        public ShapeSearchResult(ShapeDataModel shape, SegmentData polygonSegment)
            : this(shape, null, polygonSegment)
        {
        }

        #endregion Constructors

        #region Properties

        public ShapeDataModel Shape { get; set; }

        public PolygonData Polygon { get; set; }

        public SegmentData PolygonSegment { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Interaction logic for InsertNodeOnEdgeOptionsView.xaml
    /// </summary>
    public sealed partial class InsertNodeOnEdgeOptionsView : ToolOptionsViewBase, IToolOptionsView, IInsertNodeOnEdgeOptionsView
    {
        #region Constructors

        public InsertNodeOnEdgeOptionsView()
        {
            InitializeComponent();
        }
        #endregion

        #region IToolOptionsView

        /// <summary>
        /// Explicit implementation that forwards to the control's own WPF DataContext, so setting
        /// it through the interface rebinds the XAML.
        /// </summary>
        object IToolOptionsView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        #endregion
    }
}
