/*
 * Ultimate load combination panel: the constructor loads the XAML, and DefinitionGrid hands the
 * base class UltimateLoadCombinationGrid, so the inherited UpdateColumns logic rebuilds that
 * grid's load case columns from the definitions passed to it.
 */
namespace MeldaZa.Products.Mats.Views.ProjectData {
   using System.Windows;
   using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
   using MeldaZa.CoreAssets.GUI.Framework.Collections;
   using MeldaZa.Products.Mats.Model.Entities;
   using MeldaZa.Products.Mats.Views.API;
   using MeldaZa.Products.Mats.Views.Core;

   /// <summary>
   ///     Interaction logic for DefineUltimateLoadCombinationPanelView.xaml
   /// </summary>
   public sealed partial class DefineUltimateLoadCombinationPanelView : BaseLoadCombinationPanelView, IDefineUltimateLoadCombinationPanelView {
      public DefineUltimateLoadCombinationPanelView() {
         InitializeComponent();
      }

      #region Overrides of BaseLoadCombinationPanelView

      public override BaseGridControl DefinitionGrid => UltimateLoadCombinationGrid;

      #endregion

   }
}
