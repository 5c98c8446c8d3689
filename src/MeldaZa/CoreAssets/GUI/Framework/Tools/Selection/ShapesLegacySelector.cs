using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection {
	/// <summary>
	///     Represents ShapesLegacySelector.
	/// </summary>
	public abstract class ShapesLegacySelector : EntitiesSelectorBase, IShapesLegacySelector {
		/// <summary>
		///     Initializes a new instance of the <see cref="ShapesLegacySelector" /> class.
		/// </summary>
		/// <param name="projectContext">
		///     The project context.
		/// </param>
		/// <param name="modelEditorViewModel">
		///     The model Editor view model.
		/// </param>
		/// <param name="snappingProvider">
		///     The snapping provider.
		/// </param>
		/// <param name="entitiesSelectorSettings">
		///     The object with entities selector settings.
		/// </param>
		protected ShapesLegacySelector(IProjectContext projectContext, IModelEditorViewModel modelEditorViewModel, ISnappingProvider snappingProvider, IEntitiesSelectorSettings entitiesSelectorSettings)
			: base(projectContext, modelEditorViewModel, snappingProvider, entitiesSelectorSettings) {
		}

		/// <summary>
		///     Gets or sets a value indicating whether should select only already existing shapes.
		/// </summary>
		public bool SelectOnlyExistingShapes { get; set; }

		/// <summary>
		/// Returns a new list, so later changes to the model do not alter what the caller holds.
		/// </summary>
		public override IReadOnlyList<object> GetAllItems() {
			return ProjectContext.MainModel.Shapes.ToList();
		}

		/// <summary>
		/// Items are cast to ShapeDataModel, and anything else throws InvalidCastException.
		/// </summary>
		public override void Select(IEnumerable<object> items) {
			ModelEditorViewModel.SelectShapes(items.Cast<ShapeDataModel>());
		}

		/// <summary>
		/// Item must be a ShapeDataModel; check it with IsSupported first.
		/// </summary>
		public override void SelectItem(object item) {
			ModelEditorViewModel.SelectShape((ShapeDataModel)item);
		}

		public override void Deselect(IEnumerable<object> items) {
			ModelEditorViewModel.DeselectShapes(items.Cast<ShapeDataModel>());
		}

		public override void Deselect(object item) {
			ModelEditorViewModel.DeselectShape((ShapeDataModel)item);
		}

		/// <summary>
		/// True only for ShapeDataModel instances; the Select and Deselect members depend on this.
		/// </summary>
		public override bool IsSupported(object item) {
			return item != null && item is ShapeDataModel;
		}
	}
}
