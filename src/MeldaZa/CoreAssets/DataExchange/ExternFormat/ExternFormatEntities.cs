using System.Collections.Generic;

namespace MeldaZa.CoreAssets.DataExchange.ExternFormat
{
    /// <summary>
    /// Drawing layer of an extern-format (DXF) file.
    /// </summary>
    public interface ILayer
    {
        string Name { get; }

        IColor Color { get; }
    }

    public interface IColor
    {
        byte R { get; }

        byte G { get; }

        byte B { get; }
    }

    /// <summary>
    /// Entity that lies on a layer.
    /// </summary>
    public interface IEntity
    {
        ILayer Layer { get; }
    }

    public interface IPoint : IEntity
    {
        double X { get; }

        double Y { get; }

        double Z { get; }
    }

    public interface ILine : IEntity
    {
        IPoint StartPoint { get; }

        IPoint EndPoint { get; }
    }

    /// <summary>
    /// Angles in degrees.
    /// </summary>
    public interface IArc : IEntity
    {
        IPoint CenterPoint { get; }

        double Radius { get; }

        double StartAngle { get; }

        double EndAngle { get; }
    }

    public interface ICircle : IEntity
    {
        IPoint CenterPoint { get; }

        double Radius { get; }
    }

    /// <summary>
    /// Polyline vertex; Arc is null for a straight segment to the next vertex.
    /// </summary>
    public interface IPolylineVertex
    {
        IPoint Point { get; }

        IArc Arc { get; }
    }

    public interface IPolyline : IEntity
    {
        IList<IPolylineVertex> Vertexes { get; }

        bool IsClosed { get; }
    }

    /// <summary>
    /// Angles in degrees.
    /// </summary>
    public interface IEllipse : IEntity
    {
        IPoint CenterPoint { get; }

        double MajorAxisLength { get; }

        double MinorAxisLength { get; }

        double MajorAxisAngle { get; }

        double StartAngle { get; }

        double EndAngle { get; }
    }

    /// <summary>
    /// Entities read from an extern-format file, by kind.
    /// </summary>
    public interface IExternFormatMainModel
    {
        IList<ILayer> Layers { get; }

        IList<IPoint> Points { get; }

        IList<ICircle> Circles { get; }

        IList<IPolyline> Polylines { get; }

        IList<IEllipse> Ellipses { get; }
    }
}
