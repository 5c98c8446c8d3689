using System.Linq;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.Products.Mats.Editor.Columns;
using MeldaZa.Products.Mats.Editor.Grid;
using MeldaZa.Products.Mats.Editor.Grid.Generator;
using MeldaZa.Products.Mats.Editor.Loads;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point2D = devDept.Geometry.Point2D;
using Point3D = devDept.Geometry.Point3D;

namespace Program.Tests.Editors
{
    public class EditorsTests
    {
        private static MatsModel NewModel()
        {
            var model = new StorageModelConverter(new DefaultUndoManager(), new ApplicationFacade())
                .Convert(ModelFactory.Create(UnitSystem.SIMetric, DesignCodeId.ACI31814));
            model.GridLines.Clear();
            return model;
        }

        // Grid generator: "2x3 4" means two spacings of 3 then one of 4, laid from the start.
        [Fact]
        public void GeneratorSpacingTextGivesGridCoordinates()
        {
            var coordinates = new SpacingParser().GetGridCoordinates(1, new FloatingPointUnitValueFormatter(3), "2x3 4");

            Assert.Equal(new[] { 1d, 4, 7, 11 }, coordinates);
        }

        [Theory]
        [InlineData("3xx2")]
        [InlineData("ax2")]
        [InlineData("2xa")]
        [InlineData("0x5")]
        [InlineData(" ")]
        public void GeneratorRejectsBadSpacingText(string text)
        {
            Assert.Null(new SpacingParser().Parse(new FloatingPointUnitValueFormatter(3), text));
        }

        // The model's validators cannot load under Mono (they take WPF types), so the grid lines
        // here are built with validation off.
        private static GridLineModel Line(double location, double spacing, bool horizontal, string label) =>
            new GridLineModel(location, spacing, horizontal, label) { EnableAutoValidation = false };

        // Grid scope: changing one spacing moves that line and every later one, and spacings are
        // recomputed from the locations.
        [Fact]
        public void GridSpacingChangeMovesLaterLines()
        {
            var model = NewModel();
            var lines = new[] { 0d, 3, 6 }.Select((x, i) => Line(x, 3, false, ((char)('A' + i)).ToString())).ToList();
            lines.ForEach(model.GridLines.Add);

            MatsGridHelper.HandleSpacingChange(model, lines[1], 3, 5);

            Assert.Equal(new[] { 0d, 5, 8 }, lines.Select(l => l.Location));
            Assert.Equal(new[] { 0d, 5, 3 }, lines.Select(l => l.Spacing));
        }

        [Fact]
        public void GridLabelsFollowLocationsAndDashIsEmpty()
        {
            var model = NewModel();
            model.GridLines.Add(Line(9, 3, true, "X"));
            model.GridLines.Add(Line(2, 2, true, "Y"));
            model.GridLines.Add(Line(5, 3, true, "-"));

            MatsGridHelper.ReorderLabels(model, true);

            var byLocation = model.GridLines.OrderBy(l => l.Location).ToList();
            Assert.True(byLocation[1].IsLabelEmpty());
            Assert.NotEqual(byLocation[0].Label, byLocation[2].Label);
            Assert.Equal(2, model.GridLines.GetLabels().Count);
        }

        // Slabs scope: a dragged rectangle gives its corners in drawing order, closed on request.
        [Fact]
        public void RectangleSlabCornersAreOrderedWhateverTheDragDirection()
        {
            var vertices = MatsSlabsHelper.GetRectangleSlabVertices(new Point3D(4, 0), new Point3D(0, 2), true);

            Assert.Equal(new[] { "0,2", "0,0", "4,0", "4,2", "0,2" }, vertices.Select(p => p.X + "," + p.Y));
        }

        // Slabs scope: a split line from the slab's edge to a point inside it, drawn either way,
        // counts as cutting that slab, for the slab editor and for the general split tool.
        [Fact]
        public void SplitLineFromTheSlabEdgeToAPointInsideCutsTheSlab()
        {
            var slab = new ShapeModel(GeometryHelper.CreatePolygon(new Point(0, 0), new Point(10, 0), new Point(10, 10), new Point(0, 10)));
            var line = GeometryHelper.CreatePolygon(new Point(0, 4.9), new Point(5, 4.9), new Point(5, 5.1), new Point(0, 5.1));

            Assert.True(MatsSlabsHelper.MyHitTest(line, slab, new Point(0, 5), new Point(5, 5)));
            Assert.True(MatsSlabsHelper.MyHitTest(line, slab, new Point(5, 5), new Point(0, 5)));
            Assert.True(MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.SplitPolygon.SplitPolygonToolHelper.HitTest(line, slab, new Point(0, 5), new Point(5, 5)));
            Assert.True(MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.SplitPolygon.SplitPolygonToolHelper.HitTest(line, slab, new Point(5, 5), new Point(0, 5)));
        }

        // Columns scope: a rectangular column outline is closed and centred on its node.
        [Fact]
        public void RectangularColumnOutlineIsClosedAroundItsCentre()
        {
            var points = MatsColumnsHelper.GetColumnPoints(ColumnType.Rectangle, new Point3D(10, 10), new Point2D(2, 4));

            Assert.Equal(5, points.Count);
            Assert.Equal(points.First().X, points.Last().X);
            Assert.Equal(new[] { 9d, 11, 11, 9 }, points.Take(4).Select(p => p.X));
            Assert.Equal(new[] { 12d, 12, 8, 8 }, points.Take(4).Select(p => p.Y));
        }

        // Area loads scope: two slabs selected while no load case is chosen show a load of 0.
        [Fact]
        public void TwoSlabsSelectedWithoutALoadCaseShowNoLoad()
        {
            var context = new AreaLoadEditorContext(new DefaultUndoManager(), null, null, null);

            context.SetSelection(new[] { new ShapeModel(), new ShapeModel() });

            Assert.Equal(2, context.NumberOfSelectedSlabs);
            Assert.Equal(0d, context.Wz);
        }
    }
}
