/*
 * Base view for tool option panels. HelpId is stored as a help-tree value attached to the view
 * itself, and the explicit IToolOptionsView.DataContext forwards to the view's own DataContext.
 * RefreshLayout forces a layout pass and then asks for a new measure.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

using MeldaZa.CoreAssets.GUI.Framework.Model.Wpf.Adopting;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
	/// <summary>
	/// Base class for tool options views.
	/// </summary>
	public class ToolOptionsViewBase : ViewBase, IToolOptionsView
	{
		#region Properties

		#region HelpId

		/// <see cref="IView.HelpId"/>
		public HelpID HelpId
		{
			get { return DesktopControls.ContextualHelp.GetHelpIDTree(this); }
			// Writes only when the value differs, so assigning the current ID again does not call
			// SetHelpIDTree.
			set { if (HelpId != value) DesktopControls.ContextualHelp.SetHelpIDTree(this, value); }
		}

		#endregion

		#region IToolOptionsView.DataContext

		/// <see cref="IToolOptionsView.DataContext"/>
		object IToolOptionsView.DataContext
		{
			get { return this.DataContext; }
			set { this.DataContext = value; }
		}

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Updates layout.
		/// </summary>
		public void RefreshLayout()
		{
			// UpdateLayout runs a layout pass right away, and InvalidateMeasure then queues
			// another measure pass after it.
			this.UpdateLayout();
			this.InvalidateMeasure();
		}

		#endregion
	}
}
