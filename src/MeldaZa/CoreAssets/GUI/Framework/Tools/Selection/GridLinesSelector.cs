/*
 * Finds and selects the grid lines of the main model for the selection tools. With no start point,
 * a hit test picks the single line nearest to the point among those within the snapping provider's
 * MaxDistance. With a start point, it picks every line whose segment lies wholly inside a
 * selection rectangle. The select and deselect members pass items to the view model after casting
 * them to GridLineDefinitionModel, so other item types throw; IsSupported tells callers which
 * items fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection {
	/// <summary>
	///     Represents GridLinesSelector.
	/// </summary>
	public sealed class GridLinesSelector : EntitiesSelectorBase, IGridLinesSelector {
		public GridLinesSelector(IProjectContext projectContext, IModelEditorViewModel modelEditorViewModel, ISnappingProvider snappingProvider, IEntitiesSelectorSettings entitiesSelectorSettings)
			: base(projectContext, modelEditorViewModel, snappingProvider, entitiesSelectorSettings) {
		}

		public override IReadOnlyList<object> PerformHitTest(bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint) {
			var selectedItems = new List<object>();

			if (startPoint == null) {
				// perform single selection
				var convertedEndPoint = endPoint.ToPoint2D();
				GridLineDefinitionModel selectedItem = null;
				// Distance is measured from the 2D point to each line's segment and must be
				// strictly below MaxDistance.
				IEnumerable<GridLineDefinitionModel> itemsWithinRange = ProjectContext.MainModel.GridLines.Where(item => item.GridLineData.LineSegment.Distance(convertedEndPoint) < SnappingProvider.MaxDistance);
				// Aggregate keeps the closer of each pair. Example: distances 3 and 1 with
				// MaxDistance 5 select the second line; on a tie the condition is false, so the
				// later line wins.
				if (itemsWithinRange != null && itemsWithinRange.Count() == 1)
					selectedItem = itemsWithinRange.First();
				else if (itemsWithinRange != null && itemsWithinRange.Count() > 1)
					selectedItem = itemsWithinRange.Aggregate((item1, item2) => item1.GridLineData.LineSegment.Distance(convertedEndPoint) < item2.GridLineData.LineSegment.Distance(convertedEndPoint) ? item1 : item2);

				if (selectedItem != null)
					selectedItems.Add(selectedItem);

				return selectedItems;
			}

			// else perform rectangular selection
			PolygonData selectionRectangle = CreateSelectionRectangle(useSelectionRectangle, startPoint, endPoint);

			if (selectionRectangle == null)
				return selectedItems;

			// Both segment ends must lie inside or on the edge, so a line that only crosses the
			// rectangle is not selected.
			selectedItems.AddRange(ProjectContext.MainModel.GridLines.Where(gridLine => selectionRectangle.IsInsideOrOnEdge(gridLine.GridLineData.LineSegment.StartPoint) && selectionRectangle.IsInsideOrOnEdge(gridLine.GridLineData.LineSegment.EndPoint)));
			return selectedItems;
		}

		public override IReadOnlyList<object> GetAllItems() {
			return ProjectContext.MainModel.GridLines.ToList();
		}

		public override void Select(IEnumerable<object> items) {
			ModelEditorViewModel.SelectGridLines(items.Cast<GridLineDefinitionModel>());
		}

		public override void SelectItem(object item) {
			ModelEditorViewModel.SelectGridLine((GridLineDefinitionModel)item);
		}

		public override void Deselect(IEnumerable<object> items) {
			ModelEditorViewModel.DeselectGridLines(items.Cast<GridLineDefinitionModel>());
		}

		public override void Deselect(object item) {
			ModelEditorViewModel.DeselectGridLine((GridLineDefinitionModel)item);
		}

		public override bool IsSupported(object item) {
			// The is test alone already returns false for null.
			return item != null && item is GridLineDefinitionModel;
		}
	}
}
