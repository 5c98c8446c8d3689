/*
 * Each overload converts a sequence of one extern entity kind, moved by a Z offset, into drawing
 * results.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IExternFormatEntitiesConverter
    {
        IMultilineDrawingResult Convert(IEnumerable<ILine> lines, double offsetZ);

        IPolygonsDrawingResult Convert(IEnumerable<IPolyline> polylines, double offsetZ);

        IPointsDrawingResult Convert(IEnumerable<IPoint> points, double offsetZ);

        IPolygonsDrawingResult Convert(IEnumerable<ICircle> circles, double offsetZ);

        IPolygonsDrawingResult Convert(IEnumerable<IEllipse> ellipses, double offsetZ);

        /// <summary>
        /// Circles, ellipses and polylines give one polygons result, but arcs give a sequence of
        /// multiline results.
        /// </summary>
        IEnumerable<IMultilineDrawingResult> Convert(IEnumerable<IArc> arcs, double offsetZ);
    }
}
