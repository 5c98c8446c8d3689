/*
 * Holds a segment with its general line equation and bounding rectangle, both derived from the
 * segment's endpoints. All three are computed once in the constructor and exposed through private
 * setters, so the values stay fixed after construction.
 */
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Misc;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    internal sealed class TempSegmentRayData
    {
        #region Fields

        private SegmentData segment;
        private GeneralLineEquation generalLineEquation;
        private Rect boundingRect;

        #endregion

        #region Constructors

        /// <summary>
        /// The segment's start and end points are read here, so it must be set when the object is
        /// created.
        /// </summary>
        public TempSegmentRayData(SegmentData segment)
        {
            Segment = segment;
            GeneralLineEquation = new GeneralLineEquation(segment.StartPoint, segment.EndPoint);
            BoundingRect = new Rect(segment.StartPoint, segment.EndPoint);
        }

        #endregion

        #region Properties

        public SegmentData Segment
        {
            get { return segment; }
            private set { segment = value; }
        }

        public GeneralLineEquation GeneralLineEquation
        {
            get { return generalLineEquation; }
            private set { generalLineEquation = value; }
        }

        public Rect BoundingRect
        {
            get { return boundingRect; }
            private set { boundingRect = value; }
        }
        #endregion
    }
}
