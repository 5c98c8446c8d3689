/*
 * Carries two 3D endpoints, a System.Drawing color and an optional mesh element as a mutable
 * record with no behavior of its own.
 */
using System.Drawing;


namespace ContourDrawing
{
    public sealed class ColoredSegment
    {
        /// <summary>
        /// element defaults to null, so a segment built without it has a null Element. The
        /// arguments are stored as given, with no validation and no ordering between start and end.
        /// </summary>
        public ColoredSegment(MeldaZa.CoreAssets.Infrastructure.Data.Point3D startPoint, MeldaZa.CoreAssets.Infrastructure.Data.Point3D endPoint, Color color, MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.MeshElement element = null)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Color = color;
            Element = element;
        }

        private MeldaZa.CoreAssets.Infrastructure.Data.Point3D _startPoint;
        private MeldaZa.CoreAssets.Infrastructure.Data.Point3D _endPoint;
        private System.Drawing.Color _color;
        private MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.MeshElement _element;
        public MeldaZa.CoreAssets.Infrastructure.Data.Point3D StartPoint
        {
            get
            {
                return _startPoint;
            }
            set
            {
                _startPoint = value;
            }
        }

        public MeldaZa.CoreAssets.Infrastructure.Data.Point3D EndPoint
        {
            get
            {
                return _endPoint;
            }
            set
            {
                _endPoint = value;
            }
        }

        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        /// <summary>
        /// Can be null, from the constructor default or a later set, so readers must check it
        /// before use.
        /// </summary>
        public MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.MeshElement Element
        {
            get
            {
                return _element;
            }
            set
            {
                _element = value;
            }
        }
    }
}
