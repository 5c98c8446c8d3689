/*
 * Turns a grid of mesh elements in an AnalyticalModel into polylines.
 * GetOutlinesFromShapeGeometries walks every cell, finds the edges where a cell's ShapeGeometry
 * differs from its left or top neighbour, and feeds each such edge to one LineMerger per geometry;
 * the merged strings are appended to model.Outlines. GetInnerLines then scans the grid by columns
 * and by rows, turning runs of shape-bearing cells into polylines in model.InnerLines, and passes
 * the last filled element of each column or row to a second grouping step. Polylines are only ever
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MeshUtilities;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Implementation;
using NetTopologySuite.Operation.Linemerge;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public sealed class ModelOutlineHelper
    {
        /// <summary>
        /// Checked once per grid cell in each scan. A cancellation throws out of Calculate and
        /// leaves in the model any polylines already added.
        /// </summary>
        private readonly ICancellationToken _cancellationToken;
        /// <summary>
        /// Every boundary segment is built with this factory, so the endpoints taken from the same
        /// grid values share one precision model when LineMerger matches them.
        /// </summary>
        private readonly GeometryFactory _geometryFactory = MatsGeometryHelper.CreateGeometryFactory(CoordinateRounding.PrecisionModel);

        public ModelOutlineHelper(ICancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Outlines are computed before inner lines. Both only append to model.Outlines and
        /// model.InnerLines, so calling this twice on one model adds everything a second time.
        /// </summary>
        public void Calculate(AnalyticalModel model, IList<ShapeGeometry> shapeGeometries)
        {
            GetOutlinesFromShapeGeometries(model, shapeGeometries);
            GetInnerLines(model);
        }

        /// <summary>
        /// Walks one entry per row (the last filled element of that row, or null) and groups
        /// consecutive entries that share a Column. Each group starts at its first element's
        /// bottom-right joint and then runs through each element's top-right joint. Example: A and
        /// B in column 3 followed by C in column 5 give A.BR, A.TR, B.TR, B.TR and then C.BR, C.TR,
        /// C.TR.
        /// </summary>
        private void GetLinesFromLeftRightModelMeshElements(AnalyticalModel model, List<MeshElement> meshElements)
        {
            List<Point3D> outlinePoints = new List<Point3D>();
            MeshElement mes = null;
            // The bound is inclusive. At index Count, ElementAtOrDefault returns null, which takes
            // the else branch and closes the last open group.
            for (int columnIndex = 0; columnIndex <= meshElements.Count; columnIndex++)
            {
                MeshElement meshElement = meshElements.ElementAtOrDefault(columnIndex);
                if (meshElement != null && meshElement.ModelShape != null)
                {
                    // A change of column ends the current group with the previous element's
                    // top-right joint and flushes it, and the emptied list then lets the next line
                    // start a new group.
                    if ((mes != null) && (meshElement.Column != mes.Column))
                    {
                        outlinePoints.Add(mes.TopRightJoint.Location3D);
                        AddOutlineToModel(model, outlinePoints);
                    }
                    if (!outlinePoints.Any())
                    {
                        outlinePoints.Add(meshElement.BottomRightJoint.Location3D);
                    }

                    outlinePoints.Add(meshElement.TopRightJoint.Location3D);
                    mes = meshElement;
                }
                else if (mes != null)
                {
                    outlinePoints.Add(mes.TopRightJoint.Location3D);
                    AddOutlineToModel(model, outlinePoints);
                    mes = null;
                }
            }
        }

        /// <summary>
        /// Same grouping as the left/right pass, but over one entry per column, grouped by Row and
        /// started at the first element's top-left joint.
        /// </summary>
        private void GetLinesFromTopBottomModelMeshElements(AnalyticalModel model, List<MeshElement> meshElements)
        {
            List<Point3D> outlinePoints = new List<Point3D>();
            MeshElement mes = null;
            // Inclusive bound for the same reason: the extra index yields null and flushes the
            // final group.
            for (int rowIndex = 0; rowIndex <= meshElements.Count; rowIndex++)
            {
                MeshElement meshElement = meshElements.ElementAtOrDefault(rowIndex);
                if (meshElement != null && meshElement.ModelShape != null)
                {
                    if ((mes != null) && (meshElement.Row != mes.Row))
                    {
                        outlinePoints.Add(mes.TopRightJoint.Location3D);
                        AddOutlineToModel(model, outlinePoints);
                    }
                    if (!outlinePoints.Any())
                    {
                        outlinePoints.Add(meshElement.TopLeftJoint.Location3D);
                    }

                    outlinePoints.Add(meshElement.TopRightJoint.Location3D);
                    mes = meshElement;
                }
                else if (mes != null)
                {
                    outlinePoints.Add(mes.TopRightJoint.Location3D);
                    AddOutlineToModel(model, outlinePoints);
                    mes = null;
                }
            }
        }

        /// <summary>
        /// A polyline is added only when there are points. Its AddRange copies them into the
        /// polyline's own list, so clearing outlinePoints afterwards does not empty the stored
        /// line. The clear also lets callers reuse the list and makes their "is empty" check start
        /// a new run.
        /// </summary>
        private void AddOutlineToModel(AnalyticalModel model, List<Point3D> outlinePoints)
        {
            if (outlinePoints.Count <= 0)
            {
                return;
            }
            var outlineMeshElement = new Polyline();
            outlineMeshElement.Points.AddRange(outlinePoints);
            model.InnerLines.Add(outlineMeshElement);
            outlinePoints.Clear();
        }

        private void GetInnerLines(AnalyticalModel model)
        {
            LineGrid meshElements = model.Lines;
            List<MeshElement> obstructedMeshElements = new List<MeshElement>();

            // Column pass: for each x index, walk up the column and build one polyline per
            // unbroken run of cells that have a ModelShape.
            for (int i = 0; i < meshElements.CountX; i++)
            {
                var outlinePoints = new List<Point3D>();
                MeshElement me = null;
                for (int j = 0; j < meshElements.CountY; j++)
                {
                    _cancellationToken.ThrowIfCancellationRequested();

                    MeshElement meshElement = model.GetElementAt(i, j);
                    if (meshElement != null && meshElement.ModelShape != null)
                    {
                        me = meshElement;
                        // Each filled cell adds its bottom-left joint, so the run traces the left
                        // edges of the cells.
                        outlinePoints.Add(meshElement.BottomLeftJoint.Location3D);
                    }
                    else if (outlinePoints.Any() && me != null)
                    {
                        outlinePoints.Add(me.TopLeftJoint.Location3D);
                        AddOutlineToModel(model, outlinePoints);
                    }
                }
                // Keeps the last filled element of this column, or null if the column has none,
                // for the top/bottom grouping after the loop.
                obstructedMeshElements.Add(me);

                // Closes a run that reaches the end of the column. If the list is already empty,
                // AddOutlineToModel skips it.
                if (outlinePoints.Any() && me != null)
                {
                    outlinePoints.Add(me.TopLeftJoint.Location3D);
                }
                AddOutlineToModel(model, outlinePoints);
            }
            GetLinesFromTopBottomModelMeshElements(model, obstructedMeshElements);
            var horizontalModelMeshElements = new List<MeshElement>();


            // Row pass: the same scan along each y index. Runs trace the bottom-left joints and
            // end with the last element's bottom-right joint, so the lines follow the bottom edges
            // of the cells.
            for (int j = 0; j < meshElements.CountY; j++)
            {
                var outlinePoints = new List<Point3D>();
                MeshElement me = null;
                for (int i = 0; i < meshElements.CountX; i++)
                {
                    _cancellationToken.ThrowIfCancellationRequested();

                    MeshElement meshElement = model.GetElementAt(i, j);
                    if (meshElement != null && meshElement.ModelShape != null)
                    {
                        me = meshElement;
                        outlinePoints.Add(meshElement.BottomLeftJoint.Location3D);
                    }
                    else if (outlinePoints.Any() && me != null)
                    {
                        outlinePoints.Add(me.BottomRightJoint.Location3D);
                        AddOutlineToModel(model, outlinePoints);
                    }
                }

                // Keeps the last filled element of each row, or null, for
                // GetLinesFromLeftRightModelMeshElements.
                horizontalModelMeshElements.Add(me);

                if (outlinePoints.Any() && me != null)
                {
                    outlinePoints.Add(me.BottomRightJoint.Location3D);
                }
                AddOutlineToModel(model, outlinePoints);
            }
            GetLinesFromLeftRightModelMeshElements(model, horizontalModelMeshElements);
        }

        private LineString CreateLineString(Coordinate start, Coordinate end)
        {
            return new LineString(new CoordinateArraySequence(new[] {start, end}), _geometryFactory);
        }

        /// <summary>
        /// Each merged LineString becomes a new Polyline in the given list. Only X and Y of each
        /// coordinate are copied into the Point3D.
        /// </summary>
        private void GetLinestringsFromLineMerger(List<Polyline> list, LineMerger lineMerger)
        {
            foreach (LineString geometry in lineMerger.GetMergedLineStrings().OfType<LineString>())
            {
                var outline = new Polyline();
                list.Add(outline);
                outline.Points.AddRange(geometry.Coordinates.Select(a => new Point3D(a.X, a.Y)));
            }
        }

        private void GetOutlinesFromShapeGeometries(AnalyticalModel model, IList<ShapeGeometry> shapeGeometries)
        {
            LineGrid meshElements = model.Lines;
            // create dictionary for all shapeGeometries
            Dictionary<ShapeGeometry, LineMerger> shapeGeometryToLineMergerDictionary =
                new Dictionary<ShapeGeometry, LineMerger>();
            // One LineMerger per shape geometry. A geometry listed twice still gets a single
            // merger, because the indexer overwrites the earlier entry.
            shapeGeometries.ForEachItem(
                shapeGeometry => { shapeGeometryToLineMergerDictionary[shapeGeometry] = new LineMerger(); });
            List<double> linesX = meshElements.LinesX;
            List<double> linesY = meshElements.LinesY;
            // check the exterior ShapeGeometry and interiorShapeGeometry for all MeshElement and if they differ set them as geometry for their id in the dictionary
            for (int i = 0; i < meshElements.CountX; ++i)
            {
                for (int j = 0; j < meshElements.CountY; ++j)
                {
                    _cancellationToken.ThrowIfCancellationRequested();

                    // Each cell is compared with its left neighbour (i - 1) and its top neighbour
                    // (j - 1), read through null-conditional access so that a missing element
                    // counts as a null geometry.
                    ShapeGeometry geometryFromAreasBase = model.GetElementAt(i, j)?.ShapeGeometry;
                    ShapeGeometry geometryFromAreasLeft = model.GetElementAt(i - 1, j)?.ShapeGeometry;
                    ShapeGeometry geometryFromAreasTop = model.GetElementAt(i, j - 1)?.ShapeGeometry;
                    // Differing geometries mean the shared edge is a boundary. The segment goes to
                    // the merger of each non-null side, so an edge next to an empty cell still
                    // lands in the filled cell's outline.
                    if (geometryFromAreasBase != geometryFromAreasLeft)
                    {
                        // Vertical edge at x = linesX[i] from linesY[j] to linesY[j + 1], so
                        // LinesY must hold one more value than there are cells in that direction.
                        // Example: linesX {0, 2, 5} and cell i = 1 give x = 2.
                        LineString line = CreateLineString(new Coordinate(linesX[i], linesY[j]),
                            new Coordinate(linesX[i], linesY[j + 1]));

                        if (geometryFromAreasBase != null)
                        {
                            // The dictionary indexer throws KeyNotFoundException if a cell's
                            // geometry was not in shapeGeometries.
                            shapeGeometryToLineMergerDictionary[geometryFromAreasBase].Add(line);
                        }
                        if (geometryFromAreasLeft != null)
                        {
                            shapeGeometryToLineMergerDictionary[geometryFromAreasLeft].Add(line);
                        }
                    }
                    if (geometryFromAreasBase != geometryFromAreasTop)
                    {
                        // Horizontal edge at y = linesY[j] from linesX[i] to linesX[i + 1], so
                        // LinesX also needs one value more than the cell count.
                        LineString line = CreateLineString(new Coordinate(linesX[i], linesY[j]),
                            new Coordinate(linesX[i + 1], linesY[j]));
                        if (geometryFromAreasBase != null)
                        {
                            shapeGeometryToLineMergerDictionary[geometryFromAreasBase].Add(line);
                        }
                        if (geometryFromAreasTop != null)
                        {
                            shapeGeometryToLineMergerDictionary[geometryFromAreasTop].Add(line);
                        }
                    }
                }
            }
            // merge all lines for a specific shapeGeometry
            foreach (LineMerger lineMerger in shapeGeometryToLineMergerDictionary.Values)
            {
                GetLinestringsFromLineMerger(model.Outlines, lineMerger);
            }
        }
    }
}
