/*
 * Selector for shapes. It finds the main model's shapes under a click or inside a selection
 * rectangle, and forwards select and deselect requests to the model editor view model. Both
 * hit-test modes leave the geometry to GeometryHelper.HitTest, passing either the rectangle
 * polygon or the clicked point in 2D.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyShape;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
	/// <summary>
	///  Shapes selector.
	/// </summary>
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.EntitiesSelectorBase" />
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.IShapesSelector" />
	public sealed class ShapesSelector : EntitiesSelectorBase, IShapesSelector
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="ShapesSelector"/> class.
		/// </summary>
		/// <param name="projectContext">The project context.</param>
		/// <param name="modelEditorViewModel">The model editor.</param>
		/// <param name="snappingProvider">The snapping provider.</param>
		/// <param name="entitiesSelectorSettings">The entities selector settings.</param>
		public ShapesSelector(IProjectContext projectContext, IModelEditorViewModel modelEditorViewModel, ISnappingProvider snappingProvider, IEntitiesSelectorSettings entitiesSelectorSettings)
			: base(projectContext, modelEditorViewModel, snappingProvider, entitiesSelectorSettings)
		{
		}

		#region Public Methods

		/// <inheritdoc />
		public override IReadOnlyList<object> PerformHitTest(bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint)
		{
			var objects = new List<object>();
			PolygonData selectionRectangle = CreateSelectionRectangle(useSelectionRectangle, startPoint, endPoint);

			// A null rectangle means click mode; otherwise every shape the rectangle polygon hits
			// is taken.
			if (selectionRectangle != null)
			{
				objects.AddRange(ProjectContext.MainModel.Shapes.Where(item => GeometryHelper.HitTest(item, selectionRectangle)));
			}
			else
			{
				// The click is reduced to a 2D point, and every shape hit there is returned, so
				// overlapping shapes all come back.
				var center = PointsConverter.ToPoint2D(endPoint);
				objects.AddRange(ProjectContext.MainModel.Shapes.Where(item => GeometryHelper.HitTest(item, center)));
			}

			// Items keep the model's shape order.
			return objects;
		}

		/// <inheritdoc />
		public override IReadOnlyList<object> GetAllItems()
		{
			// A read-only snapshot of the shapes present at the time of the call.
			return ProjectContext.MainModel.Shapes.ToList().AsReadOnly();
		}

		/// <inheritdoc />
		public override void Select(IEnumerable<object> items)
		{
			// Cast is lazy, so an item that is not a shape throws InvalidCastException when the
			// sequence is enumerated.
			ModelEditorViewModel.SelectShapes(items.Cast<ShapeDataModel>());
		}

		/// <inheritdoc />
		public override void SelectItem(object item)
		{
			// Throws InvalidCastException for anything but a ShapeDataModel; IsSupported is the
			// check for this.
			ModelEditorViewModel.SelectShape((ShapeDataModel)item);
		}

		/// <inheritdoc />
		public override void Deselect(IEnumerable<object> items)
		{
			ModelEditorViewModel.DeselectShapes(items.Cast<ShapeDataModel>());
		}

		/// <inheritdoc />
		public override void Deselect(object item)
		{
			ModelEditorViewModel.DeselectShape((ShapeDataModel)item);
		}

		/// <inheritdoc />
		public override bool IsSupported(object item)
		{
			// False for null and for any item that is not a ShapeDataModel.
			return item != null && item is ShapeDataModel;
		}

		#endregion
	}
}
