/*
 * Code-behind for the point-load grid editor: it relays the grid's edit cancellation as the
 * EditionCanceled event and refuses row selection changes while the grid reports validation
 * errors.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Editor.Templates
{
	public sealed partial class PointLoadParametersEditorView : BaseView, IPointLoadParametersEditorView
	{
		public event EventHandler EditionCanceled;

		public PointLoadParametersEditorView ()
		{
			InitializeComponent();

			ColumnGrid.EditCanceled += (s, e) => OnEditionCanceled();
		}

		protected void OnEditionCanceled ()
		{
			EditionCanceled?.Invoke(this, EventArgs.Empty);
		}

		private void ColumnGrid_OnSelectionChanging (object sender, SelectionChangingEventArgs e)
		{
			// Cancelling the change keeps the current row selected until its invalid values are
			// corrected or the edit is cancelled.
			if (ColumnGrid.HasValidationErrors())
			{
				e.Cancel = true;
			}
		}
	}
}
