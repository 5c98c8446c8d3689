/*
 * Soil definition panel: the constructor loads the XAML layout, and DefinitionGrid exposes
 * SoilGrid as the grid that the IDefinitionPanelView contract requires.
 */
namespace MeldaZa.Products.Mats.Views.ProjectData
{
   using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
   using MeldaZa.Products.Mats.Views.API;
   using MeldaZa.Products.Mats.Views.Core;

   /// <summary>
   ///     Interaction logic for DefineSoilPanelView.xaml
   /// </summary>
   public sealed partial class DefineSoilPanelView : BaseView, IDefinitionPanelView, IDefineSoilPanelView
   {
      #region Constructors and Destructors

      public DefineSoilPanelView()
      {
         this.InitializeComponent();
      }

      #endregion

      #region Public Methods and Operators

      public BaseGridControl DefinitionGrid => this.SoilGrid;

      #endregion
   }
}
