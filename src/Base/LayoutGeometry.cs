/*
 * Bundles the layout's shape, grid-line, column and pile geometry into one object that is filled
 * once by the constructor and then only read through getters. The single shape and grid-line
 * buffers are kept as passed in, while the column and pile sequences are copied into lists owned
 * by this instance.
 */
namespace Base
{
    /// <summary>
    /// Holds the geometry of the shapes, grid lines, columns and piles.
    /// </summary>
    public sealed class LayoutGeometry
    {
        private readonly GeometryBuffer<Drafting.PointCollection> shapesGeometry;
        private readonly GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.GridLine> gridLinesGeometry;
        /// <summary>
        /// Piles and columns are each held as a list of buffers, one per item, rather than one
        /// shared buffer.
        /// </summary>
        private readonly System.Collections.Generic.List<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>> pilesGeometry;
        private readonly System.Collections.Generic.List<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>> columnsGeometry;

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutGeometry"/> class.
        /// </summary>
        /// <param name="shapesGeometry">shapesGeometry</param>
        /// <param name="gridLinesGeometry">gridLinesGeometry</param>
        /// <param name="columnsGeometry">columnsGeometry</param>
        /// <param name="pilesGeometry">pilesGeometry</param>
        public LayoutGeometry(GeometryBuffer<Drafting.PointCollection> shapesGeometry, GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.GridLine> gridLinesGeometry, System.Collections.Generic.IEnumerable<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>> columnsGeometry, System.Collections.Generic.IEnumerable<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>> pilesGeometry)
        {
            // The shape and grid-line buffers are stored without a null check, so a null here is
            // only noticed when a caller uses the getter's result.
            this.shapesGeometry = shapesGeometry;
            this.gridLinesGeometry = gridLinesGeometry;
            // The List constructor takes a snapshot of the sequence, so later changes to the
            // caller's collection do not show here; a null sequence throws ArgumentNullException.
            this.columnsGeometry = new System.Collections.Generic.List<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>>(columnsGeometry);
            this.pilesGeometry = new System.Collections.Generic.List<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>>(pilesGeometry);
        }

        /// <summary>
        /// Gets the shapes geometry.
        /// </summary>
        public GeometryBuffer<Drafting.PointCollection> ShapesGeometry
        {
            get
            {
                return shapesGeometry;
            }
        }

        /// <summary>
        /// Gets the grid lines geometry.
        /// </summary>
        public GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.GridLine> GridLinesGeometry
        {
            get
            {
                return gridLinesGeometry;
            }
        }

        /// <summary>
        /// Gets the piles geometry.
        /// </summary>
        public System.Collections.Generic.List<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>> PilesGeometry
        {
            // Returns the internal list itself, so adding or removing items through it changes
            // this instance.
            get
            {
                return pilesGeometry;
            }
        }

        /// <summary>
        /// Gets the columns geometry.
        /// </summary>
        public System.Collections.Generic.List<GeometryBuffer<MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonGeometry>> ColumnsGeometry
        {
            get
            {
                return columnsGeometry;
            }
        }
    }
}
