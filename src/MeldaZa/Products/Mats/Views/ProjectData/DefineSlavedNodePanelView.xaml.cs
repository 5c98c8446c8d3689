/*
 * Slaved node definition panel: the constructor loads the XAML layout, and DefinitionGrid exposes
 * SlavedNodeGrid as the grid that the IDefinitionPanelView contract requires.
 */
namespace MeldaZa.Products.Mats.Views.ProjectData
{
   using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
   using MeldaZa.Products.Mats.Views.API;
   using MeldaZa.Products.Mats.Views.Core;

   /// <summary>
   ///     Interaction logic for DefineSlavedNodePanelView.xaml
   /// </summary>
   public sealed partial class DefineSlavedNodePanelView : BaseView, IDefinitionPanelView, IDefineSlavedNodePanelView
   {
      #region Constructors and Destructors

      public DefineSlavedNodePanelView()
      {
         this.InitializeComponent();
      }

      #endregion

      #region Public Methods and Operators

      public BaseGridControl DefinitionGrid => this.SlavedNodeGrid;

      #endregion
   }
}
