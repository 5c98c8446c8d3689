/*
 * Slab definition panel: the constructor loads the XAML, and DefinitionGrid exposes SlabGrid as
 * the IDefinitionPanelView grid.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.ProjectData {
	/// <summary>
	/// Interaction logic for DefineSlabPanelView.xaml
	/// </summary>
	public sealed partial class DefineSlabPanelView : BaseView, IDefinitionPanelView, IDefineSlabPanelView {
		public DefineSlabPanelView() {
			this.InitializeComponent();
		}

		#region Public Methods and Operators

		public BaseGridControl DefinitionGrid => this.SlabGrid;

		#endregion
	}

}
