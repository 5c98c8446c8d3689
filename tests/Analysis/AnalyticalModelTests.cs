/*
 * Builds a one-slab mat with a single loaded column node, meshes it into an analytical model and
 * checks the result. In the first test the elements must tile the slab, the node must land on a
 * joint and validation must pass. In the second, the same node moved off the slab must make
 * validation fail with the outside-the-slab message.
 */
using System.Linq;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Units;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace Analysis
{
    public class AnalyticalModelTests
    {
        /// <summary>A 20 ft square slab of the default US model with a 100 kip column load at (at, at), its centre by default.</summary>
        internal static MainStorageModel SmallMat(double at = 10)
        {
            var model = ModelFactory.Create(UnitSystem.USCustomary, DesignCodeId.ACI31814);
            var outline = new[] { new Point(0, 0), new Point(20, 0), new Point(20, 20), new Point(0, 20) };
            // A 20 x 20 ft outline, so the slab's area is 400 square feet, the figure the element
            // areas are summed against below.
            model.Shapes.Add(new Shape(new[] { new PolygonGeometry(outline, false) }, "Slab1", null) { SlabId = 1 });
            var column = new Node(new Point(at, at), NodeType.Free);
            column.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 100 });
            model.Nodes.Add(column);
            return model;
        }

        [Fact]
        public void AnalyticalModelCoversTheSlabAndPassesValidation()
        {
            var model = SmallMat();
            var analytical = new AnalyticalModelGenerator().Generate(AnalyticalModelGenerator.BuildMeshParameters(model, DefaultCancellationToken.None));

            Assert.True(analytical.NumberOfElements > 1);
            // Only elements tied to a shape count, and nulls are skipped. Their widths times
            // heights must add up to the slab's 400 to six decimal places.
            Assert.Equal(400, analytical.Elements.Where(e => e?.ModelShape != null).Sum(e => e.Width * e.Height), 6);
            // Null here would mean the mesh has no joint at the column's point (10, 10).
            Assert.NotNull(analytical.FindJointIdForNode(model.Nodes[0]));
            Assert.True(new AnalyticalModelValidator(model).Validate(analytical).IsValid);
        }

        [Fact]
        public void LoadedNodeOutsideTheSlabIsRefused()
        {
            // The node at (30, 30) lies outside the 0 to 20 square of the slab.
            var model = SmallMat(at: 30);
            var analytical = new AnalyticalModelGenerator().Generate(AnalyticalModelGenerator.BuildMeshParameters(model, DefaultCancellationToken.None));

            var result = new AnalyticalModelValidator(model).Validate(analytical);

            Assert.False(result.IsValid);
            Assert.Contains(result.Errors, e => e.ErrorMessage.Contains(MeldaZa.CoreAssets.Localizer.Strings.StringNodeSWithAssignedPropertiesExistOutsideTheSlab));
        }
    }
}
