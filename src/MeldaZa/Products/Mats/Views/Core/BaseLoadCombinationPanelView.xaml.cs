/*
 * Builds the column layout of a load-combination definition grid from a list of load case
 * definitions. The grid starts with two fixed columns, a row number and a label. Each load case
 * then adds a top column group with its case name, a child group with its type, and a coefficient
 * column headed by its label. UpdateColumns is the entry point: it asks CheckIfShouldUpdateColumns
 * whether the grid already matches, and only if not does it clear the grid and rebuild groups,
 * columns and reference width inside one BeginInit/EndInit batch. Subclasses supply the grid
 * through DefinitionGrid.
 */
namespace MeldaZa.Products.Mats.Views.Core {
   using System.Collections.Generic;
   using System.Windows;
   using System.Windows.Data;
   using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
   using MeldaZa.CoreAssets.GUI.Framework.Collections;
   using MeldaZa.CoreAssets.Localizer;
   using Model.Entities;
   using MeldaZa.CoreAssets.Infrastructure.Extensions;
   using MeldaZa.CoreAssets.Units.Formatters;
   using MeldaZa.Products.Mats.Views.API;
   using Telerik.Windows.Controls;
   using Telerik.Windows.Controls.GridView;

   public class BaseLoadCombinationPanelView : BaseView, IDefinitionPanelView {
      /// <summary>
      /// Creates a new three-decimal formatter on every read, so each load case column keeps the
      /// instance it received when it was built.
      /// </summary>
      public IUnitValueFormatter ThreeDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(3);

      #region Public Methods and Operators

      /// <summary>
      /// Null here. Derived views override it with their XAML grid, and every member below
      /// dereferences it.
      /// </summary>
      public virtual BaseGridControl DefinitionGrid => null;

      public void UpdateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) {
         // Skips the rebuild when the grid already shows the same cases, types and labels in the
         // same order.
         if (!CheckIfShouldUpdateColumns(loadCaseDefinitions)) {
            return;
         }

         // The clear and rebuild are bracketed by BeginInit and EndInit so the grid takes the
         // changes as one batch.
         DefinitionGrid.BeginInit();

         this.ClearGrid();
         // Groups are built before columns so that each column's ColumnGroupName names a group
         // that already exists.
         this.GenerateColumnGroups(loadCaseDefinitions);
         this.GenerateColumns(loadCaseDefinitions);
         this.UpdateGridColumnsWidth(loadCaseDefinitions.Count);

         DefinitionGrid.EndInit();
      }

      public void GenerateColumnGroups(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) {
         // Clears the groups itself, so this method also works when called without ClearGrid.
         this.DefinitionGrid.ColumnGroups.Clear();

         // The header has three rows: top group, child group, and column header. Over the row
         // number column, the top row shows the load case caption and the child row is empty. Over
         // the label column, the top row is empty and the child row shows the type caption.
         var indexColumnGroup = new GridViewColumnGroup() {
            Name = "Index",
            Header = Strings.StringLoadCase,
            HeaderStyle = Application.Current.TryFindResource("ColumnGroupHeaderStyle") as Style
         };

         this.DefinitionGrid.ColumnGroups.Add(indexColumnGroup);

         var indexColumnGroupChildGroups = indexColumnGroup.ChildGroups;

         indexColumnGroupChildGroups.Add(new GridViewColumnGroup() {
            Name = "Index1",
            Header = string.Empty,
            HeaderStyle = Application.Current.TryFindResource("ColumnGroupHeaderStyle") as Style
         });

         var labelColumnGroup = new GridViewColumnGroup() {
            Name = "Label",
            Header = string.Empty,
            HeaderStyle = Application.Current.TryFindResource("ColumnGroupHeaderStyle") as Style
         };

         this.DefinitionGrid.ColumnGroups.Add(labelColumnGroup);

         var labelColumnGroupChildGroups = labelColumnGroup.ChildGroups;

         labelColumnGroupChildGroups.Add(new GridViewColumnGroup() {
            Name = "Label1",
            Header = Strings.StringType,
            HeaderStyle = Application.Current.TryFindResource("ColumnGroupHeaderStyle") as Style
         });

         // Load case groups come after the two fixed groups, just as their columns come after the
         // two fixed columns.
         this.GenerateAndAddLoadCasesColumnGroups(loadCaseDefinitions);
      }

      public void GenerateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) {
         this.DefinitionGrid.Columns.Clear();
         this.DefinitionGrid.Columns.Add(this.GenerateRowNumberColumn());
         this.DefinitionGrid.Columns.Add(this.GenerateLabelColumn());
         this.DefinitionGrid.Columns.AddRange(this.GenerateLoadCasesColumns(loadCaseDefinitions));
      }

      public void UpdateGridColumnsWidth(int loadCasesCount) {
         // Each load case adds one column width on top of a fixed minimum and a scrollbar
         // allowance. With zero load cases, only the two fixed terms remain.
         var calculatedGridControlColumnsWidth = loadCasesCount
                                                 * Constants.COLUMN_WIDTH_NINETY
                                                 + Constants.MINIMUM_WIDTH_ONE_HUNDRED_NINETY_FOUR
                                                 + Constants.SCROLLBAR_WIDTH_THIRTY;

         this.DefinitionGrid.ReferenceWidth = calculatedGridControlColumnsWidth;

         this.DefinitionGrid.RefreshColumnWidths();
      }

      public bool CheckIfShouldUpdateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) {
         // The same offset skips the fixed leading entries in both Columns and ColumnGroups, which
         // relies on both having the same number of fixed entries before the load cases.
         var existingNumberOfLoadCaseColumns = this.DefinitionGrid.Columns.Count - Constants.COLUMNS_APART_FROM_LOAD_CASES_AMOUNT;

         if (existingNumberOfLoadCaseColumns == loadCaseDefinitions.Count) {
            for (var definitionIndex = 0; definitionIndex < loadCaseDefinitions.Count; definitionIndex++) {
               if (!string.Equals(this.DefinitionGrid.ColumnGroups[definitionIndex + Constants.COLUMNS_APART_FROM_LOAD_CASES_AMOUNT].Name,
                                  loadCaseDefinitions[definitionIndex].Case))
                  return true;
               // The child group name must be type plus index; for example, type "Dead" at index 0
               // must read "Dead_0", as GenerateAndAddLoadCasesColumnGroups names it.
               if (!string.Equals(
                                  this.DefinitionGrid.ColumnGroups[definitionIndex + Constants.COLUMNS_APART_FROM_LOAD_CASES_AMOUNT].ChildGroups[0]
                                     .Name,
                                  string.Format("{0}_{1}",
                                                loadCaseDefinitions[definitionIndex].LoadCaseTypeDisplayValue,
                                                definitionIndex))) return true;
               // Header is typed as object, so object Equals compares it with the label.
               if (!Equals(this.DefinitionGrid.Columns[definitionIndex + Constants.COLUMNS_APART_FROM_LOAD_CASES_AMOUNT].Header,
                           loadCaseDefinitions[definitionIndex].Label)) return true;
            }

            return false;
         }

         return true;
      }

      private void ClearGrid() {
         this.DefinitionGrid.Columns.Clear();
         this.DefinitionGrid.ColumnGroups.Clear();
      }

      private void GenerateAndAddLoadCasesColumnGroups(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) {
         for (var loadCaseDefinitionIndex = 0; loadCaseDefinitionIndex < loadCaseDefinitions.Count; loadCaseDefinitionIndex++) {
            var definition = loadCaseDefinitions[loadCaseDefinitionIndex];
            // A null case becomes an empty name and header.
            var loadCaseGroup = new GridViewColumnGroup {
               Name = definition.Case ?? "",
               Header = definition.Case ?? "",
               HeaderStyle = Application.Current.TryFindResource("CenterAlignedColumnGroupHeaderStyle") as Style
            };

            this.DefinitionGrid.ColumnGroups.Add(loadCaseGroup);

            // The index suffix keeps child names unique when several cases share a type. The
            // coefficient column for the same index uses this exact string as its ColumnGroupName.
            loadCaseGroup.ChildGroups.Add(new GridViewColumnGroup {
               Name = string.Format("{0}_{1}", definition.LoadCaseTypeDisplayValue, loadCaseDefinitionIndex),
               Header = definition.LoadCaseTypeDisplayValue ?? "",
               HeaderStyle = Application.Current.TryFindResource("RegularCenterAlignedColumnGroupHeaderStyle") as Style
            });
         }
      }

      private RowNumberColumn GenerateRowNumberColumn() {
         return new RowNumberColumn {
            Header = Strings.StringLoadComb.Dot(),
            ColumnGroupName = "Index1",
            IsSortable = false,
            Width = 104d,
            MinWidth = (double)Application.Current.TryFindResource("DefinitionGridMinColumnWidth"),
            CellStyle = Application.Current.TryFindResource("RowNumberColumnCellStyle") as Style
         };
      }

      private GridViewDataColumn GenerateLabelColumn() {
         return new GridViewDataColumn {
            DataMemberBinding = new Binding("Label"),
            Header = Strings.StringLabel,
            ColumnGroupName = "Label1",
            Width = Constants.COLUMN_WIDTH_NINETY,
            CellStyle = Application.Current.TryFindResource("CustomGridViewCellStyle") as Style,
            MinWidth = (double)Application.Current.TryFindResource("DefinitionGridMinColumnWidth"),
            IsFilterable = false,
            HeaderCellStyle = Application.Current.TryFindResource("BoldFontHeaderCellStyle") as Style
         };
      }

      private List<GridViewColumn> GenerateLoadCasesColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) {
         var loadCaseColumns = new List<GridViewColumn>();

         for (var loadCaseDefinitionIndex = 0; loadCaseDefinitionIndex < loadCaseDefinitions.Count; loadCaseDefinitionIndex++) {
            var definition = loadCaseDefinitions[loadCaseDefinitionIndex];

            // Binds to the row's LoadCaseCoefficients entry at the definition's IndexOf position;
            // for example, the third definition binds LoadCaseCoefficients[2].Coefficient. Zeros
            // show as empty cells.
            var loadCaseColumn = new UnitValueGridControlColumn {
               Header = definition.Label,
               Width = Constants.COLUMN_WIDTH_NINETY,
               MinWidth = (double)Application.Current.TryFindResource("DefinitionGridMinColumnWidth"),
               ShowZeroAsEmptyString = true,
               ColumnGroupName = string.Format("{0}_{1}", definition.LoadCaseTypeDisplayValue, loadCaseDefinitionIndex),
               IsFilterable = false,
               CellStyle = Application.Current.TryFindResource("CustomGridViewCellStyle") as Style,
               DataMemberBinding = new Binding(string.Format("LoadCaseCoefficients[{0}].Coefficient", loadCaseDefinitions.IndexOf(definition))),
               HeaderCellStyle = Application.Current.TryFindResource("CustomHeaderCellStyle") as Style,
               HeaderTextAlignment = TextAlignment.Center,
               UnitValueFormatter = this.ThreeDecimalDigitsUnitValueFormatter,
               ShowZeroAsEmptyCell = true,
               ToolTip = null
            };

            loadCaseColumns.Add(loadCaseColumn);
         }

         return loadCaseColumns;
      }

      #endregion
   }
}
