/*
 * Decides, for each kind of snap source, whether snapping to it is allowed by reading the model
 * editor view model's visibility flags. The view model is not taken in the constructor; it is
 * resolved through the dependency resolver on the first CanSnapTo call and cached in a field for
 * later calls.
 */
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using GeometryUtilities;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
	/// <summary>
	/// <see cref="ISnapTarget"/> implementation.
	/// </summary>
	public sealed class SnapDataOriginFilter : ISnapTarget
	{
		#region Fields

		private readonly IDependencyResolver dependencyResolver;
		/// <summary>
		/// Stays null until the first CanSnapTo call, then holds the resolved view model for all
		/// later queries.
		/// </summary>
		private IModelEditorViewModel modelEditorViewModel;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="SnapDataOriginFilter"/>.
		/// </summary>
		public SnapDataOriginFilter(IDependencyResolver dependencyResolver)
		{
			ValidationHelper.IsNotNull(dependencyResolver, "dependencyResolver", Component.GUI, "{6137E812-CF1E-4F3A-B4F2-29972CF4B9DF}");
			this.dependencyResolver = dependencyResolver;
		}

		#endregion

		#region ISnapTarget

		/// <see cref="ISnapTarget.CanSnapTo"/>
		public bool CanSnapTo(SnapDataOrigin snapDataOrigin)
		{
			// Must run before the switch, because every case except Figure reads the cached view
			// model.
			MyEnsureModelEditorViewModel();
			switch (snapDataOrigin)
			{
				case SnapDataOrigin.Point:
					return modelEditorViewModel.AreShapesVisible;
				case SnapDataOrigin.Node:
					return modelEditorViewModel.AreNodesVisible;
				case SnapDataOrigin.Member:
					return modelEditorViewModel.AreLinearObjectsVisible;
				case SnapDataOrigin.Grid:
					return modelEditorViewModel.AreGridLinesVisible;
				// Edges follow node visibility, while Face and Segment follow shape visibility.
				case SnapDataOrigin.Edge:
					return modelEditorViewModel.AreNodesVisible;
				case SnapDataOrigin.Face:
					return modelEditorViewModel.AreShapesVisible;
				case SnapDataOrigin.Segment:
					return modelEditorViewModel.AreShapesVisible;
				// Figure sources are always snappable, whatever the visibility flags say.
				case SnapDataOrigin.Figure:
					return true;
				// A SnapDataOrigin value not listed above throws instead of returning false.
				default:
					throw new System.ArgumentOutOfRangeException("snapDataOrigin");
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Ensures <see cref="modelEditorViewModel"/>.
		/// </summary>
		private void MyEnsureModelEditorViewModel()
		{
			// If Resolve returned null earlier, the field is still null, so resolution is tried
			// again on the next call.
			if (modelEditorViewModel != null)
			{
				return;
			}

			modelEditorViewModel = dependencyResolver.Resolve<IModelEditorViewModel>();
		}

		#endregion
	}
}
