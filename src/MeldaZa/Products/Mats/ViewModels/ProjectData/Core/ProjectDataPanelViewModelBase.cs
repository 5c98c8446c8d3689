/*
 * Gives default implementations of the panel hooks, so a concrete panel view model overrides only
 * the ones it needs. By default a panel reports no errors and commits successfully, and its
 * activation, deactivation, initialization and reset hooks do nothing. The view is passed to the
 * base class as a Lazy and is exposed through ViewObject.
 */
namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
	using MeldaZa.CoreAssets.GUI.Framework;
	using MeldaZa.Products.Mats.ViewModels.API;
	using MeldaZa.Products.Mats.ViewModels.Core;
	using MeldaZa.Products.Mats.ViewModels.Core.API;
	using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
	using MeldaZa.Products.Mats.Views.API;
	using MeldaZa.Products.Mats.Views.API.Core;
	using IView = MeldaZa.Products.Mats.Views.API.Core.IView;
	using System;

	internal abstract class ProjectDataPanelViewModelBase<TView> : MatsViewModelBase<TView>, IProjectDataPanel
		where TView : class, IView
	{
		#region Constructors

		protected ProjectDataPanelViewModelBase(Lazy<TView> view, IViewModelServices services) : base(view, services)
		{
		}

		#endregion Constructors

		#region Properties

		public IView ViewObject => this.View;

		#endregion Properties

		#region Methods

		public virtual bool CheckHasErrors() => false;

		/// <summary>
		/// A panel with nothing to save reports a successful commit, and overrides can return this
		/// base result after doing their own writes.
		/// </summary>
		public virtual SettingsCommitResult CommitChanges() => new SettingsCommitResult(true);

		public virtual void OnPanelActivated()
		{
		}

		public virtual void OnPanelDeactivated()
		{
		}

		public virtual void InitializeData()
		{
		}

		public virtual void ResetToDefaultValues()
		{
		}

		#endregion Methods
	}
}
