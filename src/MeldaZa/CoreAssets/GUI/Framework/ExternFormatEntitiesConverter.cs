/*
 * Turns geometry entities from an external exchange format (lines, polylines, points, circles,
 * ellipses and arcs) into drawing-result objects built by the injected factory. Each public
 * Convert overload validates its input, returns null for an empty sequence, maps coordinates to
 * Point3D, and passes them through PointsConverter.SetZ with offsetZ. It then styles the result
 * with a layer colour and with thickness, point size or side count from the settings manager.
 * Curved entities become sampled vertex chains whose coordinates are rounded to ten decimals, and
 * every colour passes through the static Convert(IColor).
 */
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
    /// <summary>
    /// Converts extern format entities to corresponded entities.
    /// </summary>
    public sealed class ExternFormatEntitiesConverter : IExternFormatEntitiesConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternFormatEntitiesConverter"/> class.
        /// </summary>
        /// <param name="settingsManager">The settings manager.</param>
        /// <param name="drawingResultsFactory">The drawing results factory.</param>
        /// <exception cref="System.ArgumentNullException">Is thrown if settingsManager is null or drawingResultsFactory is null.</exception>
        public ExternFormatEntitiesConverter(IBasicSettingsManager settingsManager
            , IDrawingResultsFactory drawingResultsFactory)
        {
            // Both dependencies are checked once here, so the Convert overloads and private
            // helpers use them without further null checks.
            ValidationHelper.IsNotNull(settingsManager, nameof(settingsManager), Component.GUIFramework, "{07B60BC8-2407-4EC4-B2A2-7432AE011CE5}");
            ValidationHelper.IsNotNull(drawingResultsFactory, nameof(drawingResultsFactory), Component.GUIFramework, "{81815A43-12E7-43BD-8024-7AA2EA01522B}");
            this.settingsManager = settingsManager;
            this.drawingResultsFactory = drawingResultsFactory;
        }

        /// <summary>
        /// Converts specified lines to drawing result.
        /// </summary>
        /// <param name="lines">The lines.</param>
        /// <param name="offsetZ">The offset z.</param>
        /// <returns>Returns converted drawing result.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if lines is null.</exception>
        public IMultilineDrawingResult Convert(IEnumerable<ILine> lines, double offsetZ)
        {
            ValidationHelper.IsNotNull(lines, nameof(lines), Component.GUIFramework, "{2F85E158-5D1E-4617-B40F-48206375674C}");
            // An empty sequence yields null rather than an empty drawing result, so callers of
            // every overload here must handle null.
            if (!lines.Any())
                return null;
            // Each line contributes its start and end point as a consecutive pair, so two lines
            // give [s1, e1, s2, e2]; arcs are given the same pair layout by
            // MyConvertVertexesToMultiLinePoints.
            var converted = MyConvert(lines.SelectMany(item => new[] { item.StartPoint, item.EndPoint }));
            converted = PointsConverter.SetZ(converted, offsetZ);            
            var drawingResult = drawingResultsFactory.CreateMultilineDrawingResult();
            // Only the first line's layer colour is read, so lines on other layers are drawn in
            // that same colour.
            drawingResult.LineColor = Convert(lines.First().Layer.Color);
            // Thickness comes from settings, not from the entity, so every linear result here
            // shares one default thickness.
            drawingResult.LineThickness = settingsManager.VisualizationDefaultLinearObjectThickness;
            drawingResult.Positions = converted;
            return drawingResult;
        }

        /// <summary>
        /// Converts specified polylines to drawing result.
        /// </summary>
        /// <param name="polylines">The polylines.</param>
        /// <param name="offsetZ">The offset z.</param>
        /// <returns>Returns converted drawing result.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if polylines is null.</exception>
        public IPolygonsDrawingResult Convert(IEnumerable<IPolyline> polylines, double offsetZ)
        {
            ValidationHelper.IsNotNull(polylines, nameof(polylines), Component.GUIFramework, "{63AC96EF-2F9F-4559-8C2F-B23D403FDDF3}");
            if (!polylines.Any())
                return null;
            // All polylines go into one polygons result as separate outer edges, and collapsing
            // the surfaces leaves only those edges visible.
            var drawingResult = drawingResultsFactory.CreatePolygonsDrawingResult();
            drawingResult.SurfacesVisibility = Visibility.Collapsed;
            foreach (var polyline in polylines)
            {
                var vertexes = MyGetVertexesFrom(polyline);
                vertexes = PointsConverter.SetZ(vertexes, offsetZ);
                // Unlike the lines overload, each edge gets the colour of its own layer.
                var edge = MyCreatePolylineDrawingResult(polyline.Layer);
                edge.Positions = vertexes;
                drawingResult.AddOuterEdge(edge);
            }
            return drawingResult;
        }

        /// <summary>
        /// Converts specified points to drawing result.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="offsetZ">The offset z.</param>
        /// <returns>Returns converted drawing result.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if points is null.</exception>
        public IPointsDrawingResult Convert(IEnumerable<IPoint> points, double offsetZ)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.GUIFramework, "{FAE32F2F-33EB-45CA-8428-6FDAB167F80D}");
            if (!points.Any())
                return null;
            var converted = MyConvert(points);
            converted = PointsConverter.SetZ(converted, offsetZ);
            var drawingResult = drawingResultsFactory.CreatePointsDrawingResult();
            // As with lines, the first point's layer colour is used for all points.
            drawingResult.PointColor = Convert(points.First().Layer.Color);
            // Point size comes from settings, so every point is drawn at the same size.
            drawingResult.PointSize = settingsManager.VisualizationDefaultCustomNodeSize;
            drawingResult.Points = converted;
            return drawingResult;
        }

        /// <summary>
        /// Converts specified circles to drawing result.
        /// </summary>
        /// <param name="circles">The circles.</param>
        /// <param name="offsetZ">The offset z.</param>
        /// <returns>Returns converted drawing result.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if circles is null.</exception>
        public IPolygonsDrawingResult Convert(IEnumerable<ICircle> circles, double offsetZ)
        {
            ValidationHelper.IsNotNull(circles, nameof(circles), Component.GUIFramework, "{4A3A240B-17B8-407A-9AD1-CE01ED51E262}");
            if (!circles.Any())
                return null;
            var drawingResult = drawingResultsFactory.CreatePolygonsDrawingResult();
            drawingResult.SurfacesVisibility = Visibility.Collapsed;
            foreach (var circle in circles)
            {
                // The circle tool's side count from settings sets how finely the circle is
                // sampled; the helper returns one more vertex than sides so the ring closes.
                var vertexes = MyGetVertexesFrom(circle, settingsManager.VisualizationCircleByDiameterToolNumberOfSides);
                vertexes = PointsConverter.SetZ(vertexes, offsetZ);
                var edge = MyCreatePolylineDrawingResult(circle.Layer);
                edge.Positions = vertexes;
                drawingResult.AddOuterEdge(edge);
            }
            return drawingResult;
        }

        /// <summary>
        /// Converts specified ellipses to drawing result.
        /// </summary>
        /// <param name="ellipses">The ellipses.</param>
        /// <param name="offsetZ">The offset z.</param>
        /// <returns>Returns converted drawing result.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if ellipses is null.</exception>
        public IPolygonsDrawingResult Convert(IEnumerable<IEllipse> ellipses, double offsetZ)
        {
            ValidationHelper.IsNotNull(ellipses, nameof(ellipses), Component.GUIFramework, "{81A5A264-B19D-4051-8E1D-EA8FCE1BE6F7}");
            if (!ellipses.Any())
                return null;
            var drawingResult = drawingResultsFactory.CreatePolygonsDrawingResult();
            drawingResult.SurfacesVisibility = Visibility.Collapsed;
            foreach (var ellipse in ellipses)
            {
                // Ellipses use the same side count as circles, but the helper scales it down by
                // the swept fraction of a full turn.
                var vertexes = MyGetVertexesFrom(ellipse, settingsManager.VisualizationCircleByDiameterToolNumberOfSides);
                vertexes = PointsConverter.SetZ(vertexes, offsetZ);
                var edge = MyCreatePolylineDrawingResult(ellipse.Layer);
                edge.Positions = vertexes;
                drawingResult.AddOuterEdge(edge);
            }
            return drawingResult;
        }

        /// <summary>
        /// Converts specified arcs to drawing result.
        /// </summary>
        /// <param name="arcs">The arcs.</param>
        /// <param name="offsetZ">The offset z.</param>
        /// <returns>Returns converted drawing result.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if arcs is null.</exception>
        public IEnumerable<IMultilineDrawingResult> Convert(IEnumerable<IArc> arcs, double offsetZ)
        {
            ValidationHelper.IsNotNull(arcs, nameof(arcs), Component.GUIFramework, "{335E8429-02F6-45CB-B204-3B566483FEC7}");
            if (!arcs.Any())
                return null;
            // One multiline result is built per arc, so each arc keeps its own layer colour
            // instead of sharing the first one.
            var drawingResults = new List<IMultilineDrawingResult>();
            foreach (var arc in arcs)
            {
                var vertexes = MyGetVertexesFrom(arc, settingsManager.VisualizationCircleByDiameterToolNumberOfSides);
                vertexes = PointsConverter.SetZ(vertexes, offsetZ);
                var drawingResult = MyCreateMultilinesDrawingResult(arc.Layer);
                // ToList is needed because the pairing helper indexes into the vertices by
                // position.
                drawingResult.Positions = MyConvertVertexesToMultiLinePoints(vertexes.ToList());
                drawingResults.Add(drawingResult);
            }
            return drawingResults;
        }

        /// <summary>
        /// Converts the specified extern format color to media color.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <returns>Returns converted color.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if color is null.</exception>
        public static Color Convert(IColor color)
        {
            ValidationHelper.IsNotNull(color, nameof(color), Component.GUIFramework, "{B858B9BA-F519-4C33-AAD5-0C2D7A6FDE81}");
            // Alpha is always set to 255, whatever the input; any colour other than pure white
            // keeps its R, G and B.
            if (color.R == ConstAlphaMax && color.G == ConstAlphaMax && color.B == ConstAlphaMax)
                return Color.FromArgb(ConstAlphaMax, 0, 0, 0); //instead of white should be black color, in other case graph under 2D view is invisible
            return Color.FromArgb(ConstAlphaMax, color.R, color.G, color.B);
        }

        private static IEnumerable<Point3D> MyConvert(IEnumerable<IPoint> points)
        {
            // Select is lazy, so the mapping runs again on every enumeration unless a caller
            // materialises it, as the polyline helper does with ToList.
            return points.Select(item => new Point3D(item.X, item.Y, item.Z));
        }

        /// <summary>
        /// Shared styling for polygon edges: layer colour plus the default linear thickness from
        /// settings.
        /// </summary>
        private IPolylineDrawingResult MyCreatePolylineDrawingResult(ILayer layer)
        {
            var drawingResult = drawingResultsFactory.CreatePolylineDrawingResult();
            drawingResult.LineColor = Convert(layer.Color);
            drawingResult.LineThickness = settingsManager.VisualizationDefaultLinearObjectThickness;
            return drawingResult;
        }

        /// <summary>
        /// Same styling as the polyline helper, but for the multiline results used per arc.
        /// </summary>
        private IMultilineDrawingResult MyCreateMultilinesDrawingResult(ILayer layer)
        {
            var drawingResult = drawingResultsFactory.CreateMultilineDrawingResult();
            drawingResult.LineColor = Convert(layer.Color);
            drawingResult.LineThickness = settingsManager.VisualizationDefaultLinearObjectThickness;
            return drawingResult;
        }

        /// <summary>
        /// Turns a vertex chain into segment pairs: [a, b, c] becomes [a, b, b, c]. A chain of zero
        /// or one vertices gives an empty list.
        /// </summary>
        private static IEnumerable<Point3D> MyConvertVertexesToMultiLinePoints(IList<Point3D> vertexes)
        {
            var positions = new List<Point3D>();
            for (int i = 0; i < vertexes.Count() - 1; i++)
            {
                positions.Add(vertexes[i]);
                positions.Add(vertexes[i + 1]);
            }
            return positions;
        }

        /// <summary>
        /// For a closed polyline the first vertex is appended when the last one differs in X or Y,
        /// so a closed square given with four vertices ends with five. Z is not compared, and an
        /// already repeated first vertex is not added twice.
        /// </summary>
        private static IEnumerable<Point3D> MyGetVertexesFrom(IPolyline polyline)
        {
            var vertexes = MyConvert(polyline.Vertexes.Select(item => item.Point)).ToList();
            if (polyline.IsClosed)
            {
                var lastVertex = vertexes.Last();
                if (lastVertex.X != vertexes[0].X || lastVertex.Y != vertexes[0].Y)
                    vertexes.Add(vertexes[0]);
            }
            return vertexes;
        }

        /// <summary>
        /// Samples numberOfSides + 1 angles from 0 to 2π so the last point repeats the first. With
        /// 4 sides, radius 1 and centre (0, 0), the points are (1, 0), (0, 1), (-1, 0), (0, -1),
        /// (1, 0). Rounding to ten decimals removes the tiny residues of cos(π/2) and similar
        /// values. Every vertex takes the centre's Z.
        /// </summary>
        private static IEnumerable<Point3D> MyGetVertexesFrom(ICircle circle, int numberOfSides)
        {
            var points = new List<Point3D>();
            for (int i = 0; i <= numberOfSides; i++)
            {
                double functionArgument = ConstFullCircleInRadians * i / numberOfSides;
                double vertexX = System.Math.Round(
                    circle.Radius * System.Math.Cos(functionArgument) + circle.CenterPoint.X,
                    ConstVertexCoordinatePrecison);
                double vertexY = System.Math.Round(
                    circle.Radius * System.Math.Sin(functionArgument) + circle.CenterPoint.Y,
                    ConstVertexCoordinatePrecison);
                points.Add(new Point3D(vertexX, vertexY, circle.CenterPoint.Z));
            }
            return points;
        }

        private static IEnumerable<Point3D> MyGetVertexesFrom(IEllipse ellipse, int numberOfSides)
        {
            var points = new List<Point3D>();
            // A negative sweep is wrapped by adding 360: start 300 and end 30 give -270 + 360 =
            // 90. Equal angles give a sweep of 0, so one segment whose two points coincide.
            double sweepAngle = ellipse.EndAngle - ellipse.StartAngle;
            if (sweepAngle < 0)
                sweepAngle += ConstDegreesCountForCircle;
            // The point count is scaled by the swept fraction of a full turn and truncated; 36
            // sides over 90° gives 9 segments. At least one segment is always used.
            int numberOfPoints = System.Math.Max(1, (int)(numberOfSides * (sweepAngle/ConstDegreesCountForCircle)));
            // Start and end angles are in degrees. The sweep always runs counter-clockwise from
            // StartAngle to EndAngle.
            int coefficient = +1;
            // The major-axis angle is in degrees and is converted once, outside the loop, for the
            // rotation below.
            double majorAxisAngelInRadians = ellipse.MajorAxisAngle * System.Math.PI / ConstHalfOfCircleDegreesCount;
            for (int i = 0; i <= numberOfPoints; i++)
            {
                // The angle runs linearly from StartAngle at i = 0 to StartAngle + sweepAngle at i
                // = numberOfPoints, in degrees, and is converted to radians for Cos and Sin.
                double parameterAngle = (ellipse.StartAngle + sweepAngle * i / numberOfPoints * coefficient)
                    * System.Math.PI / ConstHalfOfCircleDegreesCount;                
                // The point is first built on an axis-aligned ellipse centred at the origin, with
                // MajorAxisLength and MinorAxisLength used directly as the cos and sin
                // multipliers.
                double bareVertexX = System.Math.Round(
                    ellipse.MajorAxisLength * System.Math.Cos(parameterAngle), ConstVertexCoordinatePrecison);
                double bareVertexY = System.Math.Round(
                    ellipse.MinorAxisLength*System.Math.Sin(parameterAngle), ConstVertexCoordinatePrecison);
                // Standard 2D rotation by the major-axis angle, followed by translation to the
                // centre. At 90°, the bare point (2, 0) becomes (0, 2) before the centre is added.
                double vertexX = System.Math.Round(bareVertexX * System.Math.Cos(majorAxisAngelInRadians) 
                    - bareVertexY * System.Math.Sin(majorAxisAngelInRadians) + ellipse.CenterPoint.X
                    , ConstVertexCoordinatePrecison);
                double vertexY = System.Math.Round(bareVertexX * System.Math.Sin(majorAxisAngelInRadians) 
                    + bareVertexY * System.Math.Cos(majorAxisAngelInRadians) + ellipse.CenterPoint.Y
                    , ConstVertexCoordinatePrecison);                
                points.Add(new Point3D(vertexX, vertexY, ellipse.CenterPoint.Z));
            }
            return points;
        }


        private static IEnumerable<Point3D> MyGetVertexesFrom(IArc arc, int numberOfSides)
        {
            var points = new List<Point3D>();
            // A null arc or one with zero radius yields no vertices, and pairing those gives that
            // arc's result an empty position list.
            if (arc == null || arc.Radius == ConstCircleRadiusForNoCircle)
                return points;
            double radius = arc.Radius;
            // The sweep is wrapped exactly as for ellipses. Unlike ellipses, an arc always gets
            // the full numberOfSides segments, so a 10° arc at 36 sides still has 36 segments.
            double sweepAngle = arc.EndAngle - arc.StartAngle;
            if (sweepAngle < 0)
                sweepAngle += ConstDegreesCountForCircle;
            int coefficient = +1;
            for (int i = 0; i <= numberOfSides; i++)
            {
                double parameterAngle = (arc.StartAngle + sweepAngle * i / numberOfSides * coefficient)
                    * System.Math.PI / ConstHalfOfCircleDegreesCount;
                double vertexX = System.Math.Round(
                    radius * System.Math.Cos(parameterAngle) + arc.CenterPoint.X
                    , ConstVertexCoordinatePrecison);
                double vertexY = System.Math.Round(
                    radius * System.Math.Sin(parameterAngle) + arc.CenterPoint.Y
                    , ConstVertexCoordinatePrecison);
                points.Add(new Point3D(vertexX, vertexY, arc.CenterPoint.Z));
            }
            return points;
        }

        #region Constants

        /// <summary>
        /// Used both as the fully opaque alpha and as the per-channel value that marks pure white.
        /// </summary>
        private const byte ConstAlphaMax = 255;
        private const double ConstFullCircleInRadians = 2 * System.Math.PI;
        private const double ConstDegreesCountForCircle = 360d;
        private const double ConstHalfOfCircleDegreesCount = 180d;
        /// <summary>
        /// Number of decimal digits passed to Math.Round for every generated vertex coordinate.
        /// </summary>
        private const int ConstVertexCoordinatePrecison = 10;
        /// <summary>
        /// An arc whose radius equals this exactly is skipped by the arc vertex helper.
        /// </summary>
        private const double ConstCircleRadiusForNoCircle = 0d;

        #endregion

        /// <summary>
        /// Supplies line thickness, point size and the side count used to sample circles, ellipses
        /// and arcs.
        /// </summary>
        private readonly IBasicSettingsManager settingsManager;
        private readonly IDrawingResultsFactory drawingResultsFactory;
    }
}
