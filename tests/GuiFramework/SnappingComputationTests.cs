using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using Xunit;

namespace Program.Tests.GuiFramework
{
    /// <summary>
    /// The computations of the editor snapping (no viewport needed): nearest point of a sorted list,
    /// grid snapping, the orthogonal constraint, oriented boxes and ordered sets.
    /// </summary>
    public class SnappingComputationTests
    {
        private static List<Point3D> Sorted(params Point3D[] points)
        {
            var list = points.ToList();
            list.Sort(EyeshotSnappingProviderBase.PointComparer);
            return list;
        }

        [Fact]
        public void PointComparerOrdersByXThenY()
        {
            var list = Sorted(new Point3D(2, 1), new Point3D(1, 5), new Point3D(1, 2));
            Assert.Equal(new[] { 1.0, 1.0, 2.0 }, list.Select(p => p.X));
            Assert.Equal(new[] { 2.0, 5.0, 1.0 }, list.Select(p => p.Y));
        }

        [Fact]
        public void SnapTakesTheNearestPointWithinTheDistance()
        {
            var points = Sorted(new Point3D(0, 0), new Point3D(10, 0), new Point3D(10.5, 3), new Point3D(11, 0.5), new Point3D(30, 0));

            var snapped = EyeshotSnappingProviderBase.PerformSnap(points, new Point2D(10.8, 0.2), 2);
            Assert.Equal(11, snapped.X, 9);
            Assert.Equal(0.5, snapped.Y, 9);

            Assert.Null(EyeshotSnappingProviderBase.PerformSnap(points, new Point2D(20, 0), 2));
            Assert.Null(EyeshotSnappingProviderBase.PerformSnap(new List<Point3D>(), new Point2D(0, 0), 2));
            Assert.Null(EyeshotSnappingProviderBase.PerformSnap(points, null, 2));
        }

        [Fact]
        public void GridSnapTakesTheNearestNodeWithinTheDistance()
        {
            var snapped = EyeshotSnappingProviderBase.PerformSnap(new Point2D(4.9, 2.2), 2.5, 1, 0.5);
            Assert.Equal(5, snapped.X, 9);
            Assert.Equal(2, snapped.Y, 9);

            Assert.Null(EyeshotSnappingProviderBase.PerformSnap(new Point2D(3.7, 2.5), 2.5, 1, 0.5));
            Assert.Null(EyeshotSnappingProviderBase.PerformSnap(new Point2D(1, 1), 0, 1, 10));
        }

        [Fact]
        public void OrthoKeepsThePositionOnTheNearerAxis()
        {
            var ortho = new OrthoController { IsOrthoEnabled = true, BasePoint = new Point3D(1, 1) };
            Assert.True(ortho.IsOrthoActive);

            var mostlyHorizontal = new Point3D(6, 2);
            ortho.ApplyConstraintsOnPosition(mostlyHorizontal);
            Assert.Equal(6, mostlyHorizontal.X, 9);
            Assert.Equal(1, mostlyHorizontal.Y, 9);

            var mostlyVertical = new Point3D(0, 9);
            ortho.ApplyConstraintsOnPosition(mostlyVertical);
            Assert.Equal(1, mostlyVertical.X, 9);
            Assert.Equal(9, mostlyVertical.Y, 9);

            var axis = ortho.GetNearestAxis(new Point3D(1.5, 7));
            Assert.False(axis.IsHorizontal);
            var projected = new Point3D(4, 3).ProjectTo(axis);
            Assert.Equal(1, projected.X, 9);
            Assert.Equal(3, projected.Y, 9);
        }

        [Fact]
        public void OrthoDoesNothingWhenOff()
        {
            var ortho = new OrthoController { IsOrthoEnabled = false, BasePoint = new Point3D(1, 1) };
            Assert.False(ortho.IsOrthoActive);
            var position = new Point3D(6, 2);
            ortho.ApplyConstraintsOnPosition(position);
            Assert.Equal(2, position.Y, 9);
        }

        [Fact]
        public void OrientedBoxOfPointsAndRotatedBox()
        {
            var box = new OrientedBoundingBox(new[] { new Point3D(-1, 2), new Point3D(3, -2), new Point3D(1, 0) });
            Assert.Equal(4, box.Width, 9);
            Assert.Equal(4, box.Height, 9);
            Assert.Equal(-1, box.MinX, 9);
            Assert.Equal(3, box.MaxX, 9);
            Assert.True(box.Contains(new Point2D(0, 0)));
            Assert.False(box.Contains(new Point2D(3.5, 0)));

            var rotated = new OrientedBoundingBox(new Point3D(0, 0), width: 2, height: 2, angle: 45);
            Assert.Equal(-System.Math.Sqrt(2), rotated.MinX, 9);
            Assert.Equal(System.Math.Sqrt(2), rotated.MaxY, 9);
            Assert.True(rotated.Contains(new Point2D(1.3, 0)));
            Assert.False(rotated.Contains(new Point2D(1, 1)));

            var clone = rotated.Clone();
            Assert.Equal(rotated.Angle, clone.Angle);
            Assert.NotSame(rotated.Center, clone.Center);
        }

        [Fact]
        public void OrderedSetKeepsInsertionOrderWithoutDuplicates()
        {
            var set = new[] { 3, 1, 3, 2, 1 }.ToOrderedSet();
            Assert.Equal(new[] { 3, 1, 2 }, set.ToArray());
            Assert.False(set.Add(1));
            Assert.True(set.Add(7));
            set.ExceptWith(new[] { 1 });
            Assert.Equal(new[] { 3, 2, 7 }, set.ToArray());
            IReadOnlyOrderedSet<int> readOnly = set;
            Assert.Equal(3, readOnly.Count);
            Assert.True(readOnly.Contains(7));
        }

        [Fact]
        public void EnsureTotalCapacityOnlyGrows()
        {
            var list = new List<int>(4);
            list.EnsureTotalCapacity(100);
            Assert.True(list.Capacity >= 100);
            list.EnsureTotalCapacity(10);
            Assert.True(list.Capacity >= 100);
        }
    }
}
