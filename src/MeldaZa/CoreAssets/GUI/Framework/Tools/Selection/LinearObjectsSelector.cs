/*
 * Selector for linear objects. It lists every linear object of the main model and forwards select
 * and deselect requests, single or batched, to the model editor view model. It does no hit
 * testing: any call to PerformHitTest throws NotSupportedException. IsSupported is the check that
 * an item is a linear object before the casts below are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyShape;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
	/// <summary>
	///  Linear objects selector.
	/// </summary>
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.EntitiesSelectorBase" />
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.ILinearObjectsSelector" />
	public sealed class LinearObjectsSelector : EntitiesSelectorBase, ILinearObjectsSelector
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="LinearObjectsSelector"/> class.
		/// </summary>
		/// <param name="projectContext">The project context.</param>
		/// <param name="modelEditorViewModel">The model editor.</param>
		/// <param name="snappingProvider">The snapping provider.</param>
		/// <param name="entitiesSelectorSettings">The entities selector settings.</param>
		public LinearObjectsSelector(IProjectContext projectContext, IModelEditorViewModel modelEditorViewModel, ISnappingProvider snappingProvider, IEntitiesSelectorSettings entitiesSelectorSettings)
			: base(projectContext, modelEditorViewModel, snappingProvider, entitiesSelectorSettings)
		{
		}

		#region Public Methods

		/// <inheritdoc />
		public override IReadOnlyList<object> PerformHitTest(bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint)
		{
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		public override IReadOnlyList<object> GetAllItems()
		{
			// ToList takes a snapshot and AsReadOnly wraps it, so callers cannot change it and
			// later model edits do not alter the returned list.
			return ProjectContext.MainModel.LinearObjects.ToList().AsReadOnly();
		}

		/// <inheritdoc />
		public override void Select(IEnumerable<object> items)
		{
			// Cast is lazy, so an item that is not a LinearObject raises InvalidCastException only
			// when the sequence is enumerated.
			ModelEditorViewModel.SelectLinearObjects(items.Cast<LinearObject>());
		}

		/// <inheritdoc />
		public override void SelectItem(object item)
		{
			// A direct cast, so any other item type throws InvalidCastException here.
			ModelEditorViewModel.SelectLinearObject((LinearObject)item);
		}

		/// <inheritdoc />
		public override void Deselect(IEnumerable<object> items)
		{
			ModelEditorViewModel.DeselectLinearObjects(items.Cast<LinearObject>());
		}

		/// <inheritdoc />
		public override void Deselect(object item)
		{
			// Same casting rule as the single-item select.
			ModelEditorViewModel.DeselectLinearObject((LinearObject)item);
		}

		/// <inheritdoc />
		public override bool IsSupported(object item)
		{
			// False for null and for any item that is not a LinearObject.
			return item != null && item is LinearObject;
		}

		#endregion

	}
}
