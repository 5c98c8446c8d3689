/*
 * Base view model for popup panels. Setting IsOpened to true runs OnOpen, which raises
 * PopupOpened. Setting it to false first asks CheckHasErrors and, only if that returns false, runs
 * OnClose, which raises PopupClosed. Derived panels override these hooks to load and save their
 * data around each transition.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API.Core;
using System;
using System.Diagnostics.Contracts;

namespace MeldaZa.Products.Mats.ViewModels.Core
{
	internal class MatsPopupPanelViewModelBase<TView> : MatsViewModelBase<TView>, IPopupPanel<TView> where TView: class, IView
	{
		private bool isOpened;
		private string title;

		public MatsPopupPanelViewModelBase(Lazy<TView> view, IViewModelServices services, string title) :
			base(view, services)
		{
			this.title = title;
			this.SetBindingValidationErrorsAsHandled = true;
		}


		public event EventHandler PopupClosed;

		public event EventHandler PopupOpened;

		public bool IsOpened
		{
			get => this.isOpened;
			set
			{
				// A close is refused when CheckHasErrors reports errors. The flag is put back to
				// true, yet the notification below still fires, so a bound view reads the panel as
				// open again.
				if (this.isOpened != value)
				{
					this.isOpened = value;
					if (value)
					{
						this.OnOpen();
					}
					else if (!this.CheckHasErrors())
					{
						this.OnClose();
					}
					else
					{
						this.isOpened = true;
					}
					this.RaisePropertyChanged(nameof(this.IsOpened));
				}
			}
		}

		public string Title
		{
			get => this.title;
			set
			{
				if (this.title != value)
				{
					this.title = value;
					this.RaisePropertyChanged(nameof(this.Title));
				}
			}
		}

		public void Open()
		{
			// Forces a fresh open cycle. If the panel is open, the false assignment closes it so
			// OnOpen runs again; if it is closed, that assignment does nothing. When errors block
			// the close, the second assignment changes nothing either.
			this.IsOpened = false;
			this.IsOpened = true;
		}

		/// <summary>
		/// The default permits every close; an override that returns true keeps the panel open.
		/// </summary>
		public virtual bool CheckHasErrors() => false;

		bool IPopupPanel<TView>.IsValid => IsValid;

		protected void FocusActiveEditor()
		{
			LayoutHelper.BeginInvokeOnApplicationThread(() =>
			{
				if (this.Services.Viewports.ActiveEditor != null)
				{
					this.Services.Viewports.ActiveEditor.Renderer.Invalidate();
					this.Services.Viewports.ActiveEditor.Editor.SetFocusExt();
				}
			});
		}

		protected virtual void OnOpen()
		{
			this.OnPopupOpened();
		}

		protected virtual void OnClose()
		{
			this.OnPopupClosed();
		}

		protected virtual void OnPopupClosed()
		{
			this.PopupClosed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnPopupOpened()
		{
			this.PopupOpened?.Invoke(this, EventArgs.Empty);
		}
	}
}
