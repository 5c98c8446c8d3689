/*
 * Rescales an analytical model from one length unit to another. Each scalar goes through the
 * double overload, and points are rebuilt through it one coordinate at a time. The model overload
 * converts grid lines, joints and polylines first. It then sets up fresh elements on the converted
 * grid and copies each source cell's data across. Corner joints are matched by JointId, so
 * elements point at the new joint objects.
 */
using MeshUtilities;
using System;
using System.Linq;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;
using LengthConverter = MeldaZa.CoreAssets.Units.LengthConverter;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver
{
    public sealed class AnalyticalModelUnitsConverter
    {
        private readonly LengthUnit currentUnit;
        private readonly LengthUnit newUnit;
        private readonly LengthConverter lengthConverter = new LengthConverter();


        public AnalyticalModelUnitsConverter(LengthUnit currentUnit, LengthUnit newUnit)
        {
            this.currentUnit = currentUnit;
            this.newUnit = newUnit;
        }


        /// <summary>
        /// When the units match, the value comes back exactly as given and is not rounded.
        /// Otherwise the converted value is rounded to ten decimals, so a result such as
        /// 0.30480000000000004 becomes 0.3048.
        /// </summary>
        public double Convert(double value)
        {
            if (currentUnit == newUnit) {
                return value;
            }

            return CoordinateRounding.RoundToTenDecimals(lengthConverter.Convert(currentUnit, newUnit, value));
        }


        public AnalyticalModel Convert(AnalyticalModel model)
        {
            var elements = new MeshElement[model.Elements.Length];
            var lineGrid = new LineGrid(model.Lines.CountX);
            var converted = new AnalyticalModel(elements, lineGrid);
            converted.NumberOfElements = model.NumberOfElements;
            model.Lines.LinesY.ForEach(y => lineGrid.LinesY.Add(Convert(y)));
            model.Lines.LinesX.ForEach(x => lineGrid.LinesX.Add(Convert(x)));
            // Each joint keeps its JointId so that element corners can be found again in the
            // lookup below.
            converted.Joints.AddRange(model.Joints.Select(x => new MeshJoint(Convert(x.Location), x.JointId)));
            converted.Outlines.AddRange(model.Outlines.Select(x => new Polyline(x.Points.Select(Convert))));
            converted.InnerLines.AddRange(model.InnerLines.Select(x => new Polyline(x.Points.Select(Convert))));
            // ToDictionary throws if two converted joints share a JointId.
            var joints = converted.Joints.ToDictionary(x => x.JointId);
            // This sets up the new element array on the converted grid before the loop below reads
            // the cells back with GetElementAt.
            AnalyticalModelBuilder.InitializeElements(elements, lineGrid, 1d, DefaultCancellationToken.None);
            // Grid indexes are the same in both models, so cell (i, j) of the source maps to cell
            // (i, j) of the result. A cell that is empty on either side is skipped.
            for (int i = 0; i < lineGrid.CountX; i++)
            for (int j = 0; j < lineGrid.CountY; j++)
            {
                var source = model.GetElementAt(i, j);
                if (source == null) {
                    continue;
                }

                var target = converted.GetElementAt(i, j);
                if (target == null) {
                    continue;
                }

                // A corner whose JointId has no converted joint comes out as null instead of
                // throwing.
                target.TopLeftJoint = source.TopLeftJoint != null ? joints.GetValueOrDefault(source.TopLeftJoint.JointId) : null;
                target.BottomLeftJoint = source.BottomLeftJoint != null ? joints.GetValueOrDefault(source.BottomLeftJoint.JointId) : null;
                target.TopRightJoint = source.TopRightJoint != null ? joints.GetValueOrDefault(source.TopRightJoint.JointId) : null;
                target.BottomRightJoint = source.BottomRightJoint != null ? joints.GetValueOrDefault(source.BottomRightJoint.JointId) : null;
                target.ModelShape = source.ModelShape;
                // These fields are assigned across without any unit conversion.
                target.DisplacementValues = source.DisplacementValues;
                target.NodalValues = source.NodalValues;
                target.Id = source.Id;
                target.ShapeGeometry = source.ShapeGeometry;
                target.Shape = source.Shape;
            }

            // This runs only after every cell has its Id and corners, so the index is built from
            // the final elements.
            converted.RebuildElementIndex();
            return converted;
        }


        private Point Convert(Point point) => new Point(Convert(point.X), Convert(point.Y));
        private Point3D Convert(Point3D point) => new Point3D(Convert(point.X), Convert(point.Y));
    }
}
