using System;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.Core
{
	/// <summary>
	/// Base of the product's view models: the view is created on first use, gets this view model
	/// as its data context, and then <see cref="OnViewInitialized"/> runs with it.
	/// </summary>
	internal abstract class MatsViewModelBase<TView> : NotifyPropertyChangedObjectWithValidation, IViewModel<TView>
		where TView : class, IView
	{
		private readonly Lazy<TView> view;

		protected MatsViewModelBase(Lazy<TView> view, IViewModelServices services)
		{
			this.view = view;
			this.Services = services;
		}

		/// <summary>
		/// The view, created and initialized on first access.
		/// </summary>
		public TView View
		{
			get
			{
				this.InitializeView();
				return this.view.Value;
			}
		}

		public bool IsViewCreated => this.view != null && this.view.IsValueCreated;

		public IViewModelServices Services { get; }

		/// <summary>
		/// The open project.
		/// </summary>
		public IProjectContext Project => this.Services.ProjectContext;

		protected IDialogService DialogService => this.Services.DialogService;

		protected IUndoManager UndoManager => this.Services.UndoManager;

		protected IFileSystemService FileSystem => this.Services.FileSystemService;

		/// <summary>
		/// When set, binding errors of the view are marked handled so they do not bubble further.
		/// </summary>
		protected bool SetBindingValidationErrorsAsHandled { get; set; }

		/// <summary>
		/// Creates the view once, sets its data context and runs <see cref="OnViewInitialized"/>.
		/// </summary>
		protected void InitializeView()
		{
			if (this.view == null || this.view.IsValueCreated)
			{
				return;
			}

			var created = this.view.Value;
			created.DataContext = this;
			created.BindingValidationOccurred += (s, e) =>
			{
				if (this.SetBindingValidationErrorsAsHandled)
				{
					e.Handled = true;
				}
			};
			this.OnViewInitialized(created);
		}

		protected virtual void OnViewInitialized(TView view)
		{
		}

		/// <summary>
		/// Runs after each property change notification.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
		}

		protected override void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.RaisePropertyChanged(propertyName);
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Shows the active model editor viewport in its regular (non-maximized) layout.
		/// </summary>
		protected void SetActiveViewportToRegularView()
		{
			if (this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
			{
				viewport.Host.DiplayMode = ViewportDisplayMode.Regular;
			}
		}

		/// <summary>
		/// Stops the viewport's own tool (zoom, pan, rotate) of the active model editor.
		/// </summary>
		protected void TurnOffActiveViewportBuiltInTool()
		{
			if (this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
			{
				viewport.Editor.ActionMode = devDept.Eyeshot.actionType.None;
			}
		}

		/// <summary>
		/// Validates one property of this view model with the given rules and keeps its errors;
		/// returns whether it is valid.
		/// </summary>
		protected bool ValidateViewModelProperty<T>(FluentValidation.IValidator<T> validator, [CallerMemberName] string propertyName = null)
		{
			var context = new FluentValidation.ValidationContext<T>((T)(object)this, new FluentValidation.Internal.PropertyChain(),
				new FluentValidation.Internal.MemberNameValidatorSelector(new[] { propertyName }));
			var result = validator.Validate(context);
			this.RemoveError(propertyName);
			foreach (var failure in result.Errors)
			{
				this.AddError(propertyName, failure.ErrorMessage);
			}

			return result.IsValid;
		}

		/// <summary>
		/// Makes the commands re-evaluate whether they can run.
		/// </summary>
		protected virtual void InvalidateCommands()
		{
		}
	}
}
