using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IExternFormatEntitiesConverter
    {
        IMultilineDrawingResult Convert(IEnumerable<ILine> lines, double offsetZ);

        IPolygonsDrawingResult Convert(IEnumerable<IPolyline> polylines, double offsetZ);

        IPointsDrawingResult Convert(IEnumerable<IPoint> points, double offsetZ);

        IPolygonsDrawingResult Convert(IEnumerable<ICircle> circles, double offsetZ);

        IPolygonsDrawingResult Convert(IEnumerable<IEllipse> ellipses, double offsetZ);

        IEnumerable<IMultilineDrawingResult> Convert(IEnumerable<IArc> arcs, double offsetZ);
    }
}
