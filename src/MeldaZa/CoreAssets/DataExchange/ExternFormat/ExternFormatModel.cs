/*
 * Each entity class keeps the values passed to its constructor in get-only properties. The model
 * and each polyline start with empty lists that callers fill with Add, since the list properties
 * themselves cannot be replaced. An entity holds a reference to its layer object, so entities
 * share one layer when the caller passes the same instance.
 */
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.DataExchange.ExternFormat
{
    /// <summary>
    /// Plain entity model that an extern-format file is read into or written from.
    /// </summary>
    public sealed class ExternFormatModel : IExternFormatMainModel
    {
        /// <summary>
        /// Each list is created with the model and never replaced. Nothing links Layers to the
        /// entities, so a layer used by an entity appears here only if the caller also adds it.
        /// </summary>
        public IList<ILayer> Layers { get; } = new List<ILayer>();

        public IList<IPoint> Points { get; } = new List<IPoint>();

        public IList<ICircle> Circles { get; } = new List<ICircle>();

        public IList<IPolyline> Polylines { get; } = new List<IPolyline>();

        public IList<IEllipse> Ellipses { get; } = new List<IEllipse>();
    }

    public sealed class ExternFormatLayer : ILayer
    {
        /// <summary>
        /// Color defaults to null, so code reading ILayer.Color must allow a layer with no color.
        /// </summary>
        public ExternFormatLayer(string name, IColor color = null)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; }

        public IColor Color { get; }
    }

    public sealed class ExternFormatPoint : IPoint
    {
        /// <summary>
        /// Z defaults to 0, so 2D points can be built from X and Y alone.
        /// </summary>
        public ExternFormatPoint(ILayer layer, double x, double y, double z = 0d)
        {
            Layer = layer;
            X = x;
            Y = y;
            Z = z;
        }

        public ILayer Layer { get; }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    public sealed class ExternFormatPolylineVertex : IPolylineVertex
    {
        /// <summary>
        /// Leaving out the arc gives a straight segment to the next vertex.
        /// </summary>
        public ExternFormatPolylineVertex(IPoint point, IArc arc = null)
        {
            Point = point;
            Arc = arc;
        }

        public IPoint Point { get; }

        public IArc Arc { get; }
    }

    public sealed class ExternFormatPolyline : IPolyline
    {
        /// <summary>
        /// Vertexes starts empty and is filled after construction; IsClosed cannot change once set.
        /// </summary>
        public ExternFormatPolyline(ILayer layer, bool isClosed)
        {
            Layer = layer;
            IsClosed = isClosed;
        }

        public ILayer Layer { get; }

        public IList<IPolylineVertex> Vertexes { get; } = new List<IPolylineVertex>();

        public bool IsClosed { get; }
    }
}
