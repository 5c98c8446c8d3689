/*
 * Backs the restraints editor panel by exposing the restraint context, the scope toolbar, a
 * display-options popup built for the restraints scope, and two render settings that read and
 * write the active viewport's render options. Activate and Deactivate both start with
 * InitializeView, because PropertiesEditor is only assigned in OnViewInitialized and both methods
 * call into it. Any model change that is not an undo or redo resets the values held in the
 * restraint context.
 */
using System;
using System.ComponentModel;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Restraints
{
	internal sealed class RestraintsEditorPanelViewModel : MatsViewModelBase<IRestraintsEditorPanelView>,
		INotifyPropertyChanged, IRestraintsEditorPanelViewModel
	{
		private readonly IDefinitionsMainViewModel definitionsMainViewModel;
		private RestraintsPropertiesEditorViewModel propertiesEditor;

		/// <summary>
		/// Every dependency except the toolbar is null-checked. The toolbar is stored exactly as
		/// given.
		/// </summary>
		public RestraintsEditorPanelViewModel(Lazy<IRestraintsEditorPanelView> view, IViewModelServices services,
			IRestraintsEditorContextAddMode restraintsContext, IDisplayOptionsViewModelFactory displayOptionsViewModelFactory,
			IDefinitionsMainViewModel definitionsMainViewModel, IRestraintsEditorScopeToolbarManager toolbar) :
			base(view, services)
		{
			var displayOptionsViewModelFactory1 = displayOptionsViewModelFactory ?? throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));
			DisplayOptionsPopup = displayOptionsViewModelFactory1.Create(ScopeType.Restraints);
			this.definitionsMainViewModel = definitionsMainViewModel ??
			                                throw new ArgumentNullException(nameof(definitionsMainViewModel));
			RestraintsEditorContext = restraintsContext ?? throw new ArgumentNullException(nameof(restraintsContext));
			Toolbar = toolbar;

			Project.ModelChanged += Project_ModelChanged;
		}

		public IRestraintsEditorContext RestraintsEditorContext { get; }
		public IRestraintsEditorScopeToolbarManager Toolbar { get; }

		public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

		/// <summary>
		/// The value lives in the active viewport's options, not in this object, so it follows
		/// whichever viewport is active. A changed value redraws nodes and assignments before
		/// notifying bindings, and an equal value does nothing.
		/// </summary>
		public double RestraintsSize
		{
			get => ViewportRenderOptions.RestraintsSize;
			set
			{
				if (ViewportRenderOptions.RestraintsSize != value)
				{
					ViewportRenderOptions.RestraintsSize = value;
					OnRenderOptionsChanged();
					RaisePropertyChanged(nameof(RestraintsSize));
				}
			}
		}

		/// <summary>
		/// Uses the same pattern as RestraintsSize: it writes to the viewport options, redraws,
		/// then notifies bindings.
		/// </summary>
		public bool ShowRestraintLabels
		{
			get => ViewportRenderOptions.ShowRestraintLabels;
			set
			{
				if (ViewportRenderOptions.ShowRestraintLabels != value)
				{
					ViewportRenderOptions.ShowRestraintLabels = value;
					OnRenderOptionsChanged();
					RaisePropertyChanged(nameof(ShowRestraintLabels));
				}
			}
		}

		public RestraintsPropertiesEditorViewModel PropertiesEditor
		{
			get => propertiesEditor;
			private set
			{
				if (propertiesEditor != value)
				{
					propertiesEditor = value;
					RaisePropertyChanged(nameof(PropertiesEditor));
				}
			}
		}

		/// <summary>
		/// The direct cast throws if the active viewport is not an IModelEditorViewport.
		/// RestraintsEditorScope.CanActivate only lets the scope start when the active viewport is
		/// of that type.
		/// </summary>
		private MatsRenderOptions ViewportRenderOptions => ((IModelEditorViewport) Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

		/// <summary>
		/// First the toolbar and its tool are activated. Then the restraints display options are
		/// forced on the viewport. Then the properties editor is activated and all bindings are
		/// refreshed. Last, the viewport returns to its regular view with its built-in tool turned
		/// off.
		/// </summary>
		public void Activate()
		{
			InitializeView();

			Toolbar.Activate();

			ForcedDisplayOptionsHelper.ForceDisplayOptions(ViewportRenderOptions, Services.Renderer, ScopeType.Restraints, true);

			PropertiesEditor.Activate();

			RefreshAllProperties();

			SetActiveViewportToRegularView();

			TurnOffActiveViewportBuiltInTool();
		}

		public void Deactivate()
		{
			InitializeView();

			// Finishes any edit still open in the panel before the toolbar and properties editor
			// are deactivated.
			Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);

			Toolbar.Deactivate();

			PropertiesEditor.Deactivate();
		}

		protected override void OnViewInitialized(IRestraintsEditorPanelView view)
		{
			base.OnViewInitialized(view);

			// A new properties editor is built each time the view is initialized. It is wired to
			// the view's PropertiesEditor subview.
			PropertiesEditor = new RestraintsPropertiesEditorViewModel(Services, RestraintsEditorContext, definitionsMainViewModel,
				View.PropertiesEditor);
		}


		private void Project_ModelChanged(object sender, ModelChangedEventArgs e)
		{
			// Undo and redo leave the context's restraint values unchanged, and every other model
			// change resets them.
			if (!e.IsUndoRedo)
			{
				RestraintsEditorContext.ResetRestraintValues();
			}
		}


		/// <summary>
		/// Only nodes and assignments are redrawn, and then the viewport is invalidated so it
		/// repaints.
		/// </summary>
		private void OnRenderOptionsChanged()
		{
			var viewport = (IModelEditorViewport) Services.Viewports.ActiveViewport;
			viewport.Renderer.RedrawNodesAndAssignments();
			viewport.Renderer.Invalidate();
		}
	}
}
