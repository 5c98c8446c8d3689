/*
 * Checks small geometry and editing helpers against hand-worked inputs: grid labels that continue
 * after the highest label of their kind, an enum value split into the flag members it holds, the
 * move mode taken from a segment's direction, overlap of collinear segments, and finding a polygon
 * vertex with its neighbours for the modify-node tool. Each test builds its own inputs and no
 * state is shared between them.
 */
using System.Collections.Generic;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Model;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using Xunit;

namespace Program.Tests.GuiFramework
{
    public class EditingToolComputationTests
    {
        [Fact]
        public void NextGridLabelFollowsTheHighestOfItsKind()
        {
            // As asserted, horizontal lines carry letters and vertical lines numbers, and a label
            // of the other kind is ignored: from A, B and 1 the next horizontal label is C.
            Assert.Equal("C", GridLinesHelper.GetNextGridLabel(new List<string> { "A", "B", "1" }, GridLineType.Horizontal));
            // From 1, 2 and A the next vertical label is 3, and an empty list starts at 1.
            Assert.Equal("3", GridLinesHelper.GetNextGridLabel(new List<string> { "1", "2", "A" }, GridLineType.Vertical));
            Assert.Equal("1", GridLinesHelper.GetNextGridLabel(new List<string>(), GridLineType.Vertical));
            // The two asserts pin the boundary from both sides: 10 gives a darker line and 11 does
            // not.
            Assert.True(GridLinesHelper.IsGridLineDarker(10));
            Assert.False(GridLinesHelper.IsGridLineDarker(11));
        }

        /// <summary>
        /// A value splits into the members whose bits it holds, as a selection key splits into its
        /// keys; a member sharing only some of its bits is not one of them.
        /// </summary>
        [Fact]
        public void AnEnumValueSplitsIntoTheMembersItHolds()
        {
            // First holds only bit 1, and Both needs bit 2 as well, so First is the single member
            // returned, and the call also answers true.
            Assert.True(GenericEnumHelper.EnumToEnumList(Overlapping.First, out List<Overlapping> members));
            Assert.Equal(Overlapping.First, Assert.Single(members));
        }

        private enum Overlapping
        {
            First = 1,
            Second = 2,
            /// <summary>
            /// Both holds the bits of First and Second, so it shares bit 1 with First without being
            /// contained in it.
            /// </summary>
            Both = 3
        }

        [Fact]
        public void MoveModeFollowsTheSegmentDirection()
        {
            // From (0,0) to (5,1) the run along X is 5 against 1 along Y, giving X; the second
            // segment swaps the two and gives Y.
            Assert.Equal(MoveMode.X, CoordinatesHelper.GetMoveMode(new SegmentData(new Point(0, 0), new Point(5, 1))));
            Assert.Equal(MoveMode.Y, CoordinatesHelper.GetMoveMode(new SegmentData(new Point(0, 0), new Point(1, 5))));
        }

        [Fact]
        public void CollinearSegmentsOverlapWhenAnEndLiesInsideTheOther()
        {
            var edge = new SegmentData(new Point(0, 0), new Point(10, 0));
            // The second segment is given backwards, from 12 to 5, and its end at 5 lies inside
            // 0..10, so the overlap holds even though the ends come in reverse order.
            Assert.True(SegmentGeometry.AreOverlapping(edge, new SegmentData(new Point(12, 0), new Point(5, 0)), true));
        }

        [Fact]
        public void ModifyNodeFindsTheVertexAndItsNeighbours()
        {
            // The ring is closed: the fifth point repeats the first, so the origin appears at both
            // index 0 and index 4.
            var square = new ShapeDataModel(null, new PolygonData(new[]
            {
                new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 4, 0), new Point3D(0, 4, 0), new Point3D(0, 0, 0)
            }), null);

            var corner = ModelHelper.FindShape(new[] { square }, new Point3D(4, 4, 0));

            Assert.Same(square, corner.Shape);
            // The vertex (4,4) is at index 2, and its neighbours are the points at indexes 1 and
            // 3.
            Assert.Equal(new[] { 2 }, corner.IndexesOfPointsToUpdate);
            Assert.Equal(new Point3D(4, 0, 0), corner.StartPoint1);
            Assert.Equal(new Point3D(0, 4, 0), corner.StartPoint2);

            var first = ModelHelper.FindShape(new[] { square }, new Point3D(0, 0, 0));
            // The origin matches both the first point and the closing point, so both indexes have
            // to move together.
            Assert.Equal(new[] { 0, 4 }, first.IndexesOfPointsToUpdate);
            // A point on no vertex yields null, not an empty result.
            Assert.Null(ModelHelper.FindShape(new[] { square }, new Point3D(9, 9, 0)));
        }
    }
}
