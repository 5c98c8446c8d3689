/*
 * Exercises the column, pile and design parameter panels, plus the results' element range view
 * model, as their window would: each factory builds a panel over the shared services and activates
 * it before the test reads its selection or form. Edits go either through the form view model or
 * straight to the selected definition, and assertions read back the shared Project's model, which
 * the class constructor replaces before each test. That model starts with one column, one pile,
 * one design parameter definition and one slab, so labels such as Col2, Pile2 or Des2 follow from
 * the row count. Helpers fill a panel up to its limit, compute a pile's expected spring and hang a
 * definition on a new node so that it counts as in use.
 */
using System;
using System.Linq;
using System.Windows;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;
using Xunit;

namespace Program.Tests.ViewModels
{
    /// <summary>The panels with a form beside their grid: columns, piles and design parameters.</summary>
    public partial class DefinitionPanelsTests
    {
        // The forms show images by pack URI, a scheme that WPF registers as the program's application starts.
        private static readonly string PackScheme = System.IO.Packaging.PackUriHelper.UriSchemePack;

        /// <summary>
        /// Builds the column panel over a view that is the shared PanelView cast to the panel's
        /// view interface, and activates it at once; the tests read SelectedItem and FormViewModel
        /// only after this call.
        /// </summary>
        private DefineColumnPanelViewModel ColumnPanel()
        {
            var panel = new DefineColumnPanelViewModel(View<IDefineColumnPanelView>(), services, new MatsLimits());
            panel.OnPanelActivated();
            return panel;
        }

        /// <summary>
        /// Same as ColumnPanel for piles: built over the shared view and activated before it is
        /// returned.
        /// </summary>
        private DefinePilePanelViewModel PilePanel()
        {
            var panel = new DefinePilePanelViewModel(View<IDefinePilePanelView>(), services, new MatsLimits());
            panel.OnPanelActivated();
            return panel;
        }

        /// <summary>
        /// Same as ColumnPanel for design parameter definitions.
        /// </summary>
        private DefineDesignParametersPanelViewModel DesignParametersPanel()
        {
            var panel = new DefineDesignParametersPanelViewModel(View<IDefineDesignParametersPanelView>(), services, new MatsLimits());
            panel.OnPanelActivated();
            return panel;
        }

        /// <summary>
        /// Runs the add command until its CanExecute turns false, so the definition count ends at
        /// whatever limit the panel enforces; there is no cap on rounds, so the loop relies on the
        /// panel refusing at some count.
        /// </summary>
        private static void AddRowsWhileAllowed(DelegateCommand add)
        {
            while (add.CanExecute(null))
            {
                add.Execute(null);
            }
        }

        /// <summary>
        /// Expected spring for a pile: a fresh PileSpringConstantCalculator over the shared
        /// project's model, and the Value of its result, compared with what the panel wrote.
        /// </summary>
        private static double CalculatedSpring(PileDefinitionModel pile) =>
            new PileSpringConstantCalculator(Project.Model).CalculateSpringConstant(pile).Value;

        /// <summary>
        /// Makes a node through the model so it gets an id, sets the given column and pile
        /// assignments (a null argument leaves that assignment empty) and adds the node; the tests
        /// below show the panels then treat those definitions as assigned.
        /// </summary>
        private static void AssignToANode(ColumnDefinitionModel column = null, PileDefinitionModel pile = null)
        {
            var node = Project.Model.CreateNewNodeWithId();
            node.Assignments.ColumnDefinition = column;
            node.Assignments.PileDefinition = pile;
            Project.Model.Nodes.Add(node);
        }

        [Fact]
        public void NewColumnCopiesTheSelectedOneUnderTheNextLabelAndTheFormShowsIt()
        {
            var panel = ColumnPanel();
            var form = (DefineColumnPanelFormViewModel)panel.FormViewModel;
            var first = panel.SelectedItem;
            // The Y edit goes through the form, so the copy's 30 proves the form wrote it to the
            // selected column before the add.
            form.YDimension = 30;

            panel.AddNewRowCommand.Execute(null);

            // The add makes the copy the selected row.
            var copy = panel.SelectedItem;
            Assert.NotSame(first, copy);
            // The copy of Col1 is named after the new row count, Col2.
            Assert.Equal(new[] { "Col1", "Col2" }, Project.Model.ColumnDefinitions.Select(c => c.Label));
            Assert.Equal((first.Type, first.XDimension, 30.0), (copy.Type, copy.XDimension, copy.YDimension));
            // The form now shows the new selected row, not the first one.
            Assert.Equal("Col2", form.Label);
        }

        [Fact]
        public void ColumnFormWritesOnlyValidValuesToTheSelectedColumn()
        {
            var panel = ColumnPanel();
            var form = (DefineColumnPanelFormViewModel)panel.FormViewModel;
            // A new row is edited, so setting its label to Col1 collides with the first row's
            // label.
            panel.AddNewRowCommand.Execute(null);
            var column = panel.SelectedItem;
            var width = column.XDimension;
            // No errors before the edits, so the true reported later comes from them.
            Assert.False(panel.CheckHasErrors());

            form.XDimension = 0.5;
            form.Label = "Col1";

            // Below the column size range, and another column's label: both stay in the form only.
            Assert.Equal((0.5, "Col1"), (form.XDimension, form.Label));
            // Neither bad value reaches the column: its width and label are unchanged.
            Assert.Equal((width, "Col2"), (column.XDimension, column.Label));
            Assert.True(panel.CheckHasErrors());

            // An in-range width, 30, goes through at once, even while the label is still in error
            // in the form.
            form.XDimension = 30;
            Assert.Equal(30, column.XDimension);
        }

        [Fact]
        public void FormPanelsAnswerTheirViewWithTheFormErrorsOfAField()
        {
            // BaseDefinitionView keeps the focus in a form field while the panel, as a panel with a form, reports its property in error.
            var column = ColumnPanel();
            ((DefineColumnPanelFormViewModel)column.FormViewModel).XDimension = 0.5;
            // Each panel gets one bad field: a column width of 0.5, a negative pile length, a
            // negative ratio.
            var pile = PilePanel();
            ((DefinePilePanelFormViewModel)pile.FormViewModel).Length = -1;
            var designParameters = DesignParametersPanel();
            ((DefineDesignParametersPanelFormViewModel)designParameters.FormViewModel).Ratio = -1;

            // Each panel is taken as IDefinitionPanelWithFormViewModel and asked for its form's
            // errors per property: the edited field reports at least one, Label none.
            foreach (var (panel, property) in new (object, string)[] { (column, "XDimension"), (pile, "Length"), (designParameters, "Ratio") })
            {
                var form = Assert.IsAssignableFrom<IDefinitionPanelWithFormViewModel>(panel).FormViewModel;
                Assert.NotEmpty(form.GetErrors(property));
                Assert.Empty(form.GetErrors("Label"));
            }
        }

        [Fact]
        public void ColumnTypeEditAppliesTheNewTypesDefaultSizeAndFormLayout()
        {
            var panel = ColumnPanel();
            var form = (DefineColumnPanelFormViewModel)panel.FormViewModel;
            var column = panel.SelectedItem;
            // Set on the column, not the form, so the test also shows the form follows edits made
            // to the model directly.
            column.YDimension = 30;

            // US defaults, in inches: a round column is 24 across (Y), its X is 1; a rectangle is 24 by 24.
            column.Type = ColumnType.Round;
            // The round type overwrites the earlier 30: the type's default replaces whatever size
            // the column had.
            Assert.Equal((1.0, 24.0), (column.XDimension, column.YDimension));
            // A round column's size is only its Y, so the form hides the width field.
            Assert.Equal((ColumnType.Round, 24.0, Visibility.Hidden), (form.Type, form.YDimension, form.WidthControlVisibility));

            column.YDimension = 30;
            // The Y was changed again to 30, yet back on rectangle both sizes reset to 24 and the
            // width field shows again.
            column.Type = ColumnType.Rectangle;
            Assert.Equal((24.0, 24.0), (column.XDimension, column.YDimension));
            Assert.Equal((24.0, Visibility.Visible), (form.XDimension, form.WidthControlVisibility));
        }

        [Fact]
        public void ColumnsAreAddedUpToTheLimitAndOneInUseOrTheLastIsNotRemoved()
        {
            // Single throws unless the model holds exactly one column, which this test uses as the
            // row in use.
            var used = Project.Model.ColumnDefinitions.Single();
            AssignToANode(column: used);
            var panel = ColumnPanel();
            // The only row is both the last one and in use, so removal is refused.
            Assert.False(panel.RemoveRowCommand.CanExecute(null));

            AddRowsWhileAllowed(panel.AddNewRowCommand);
            // The count stops at the ColumnDefinitions limit of a fresh MatsLimits, the same
            // limits the panel was built with.
            Assert.Equal(new MatsLimits().ColumnDefinitions, Project.Model.ColumnDefinitions.Count);
            Assert.True(used.IsAssigned);
            // The added copies are not assigned to any node.
            Assert.False(Project.Model.ColumnDefinitions[1].IsAssigned);

            panel.SelectedItem = used;
            // Removing a column in use does nothing: it stays first and stays selected.
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(used, Project.Model.ColumnDefinitions[0]);
            Assert.Same(used, panel.SelectedItem);

            // The row that slides into the removed one's place is selected; after the last row, the new last one.
            var third = Project.Model.ColumnDefinitions[2];
            // Removing row 1 moves the former row 2 into its place, and that row becomes the
            // selection.
            panel.SelectedItem = Project.Model.ColumnDefinitions[1];
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(third, panel.SelectedItem);
            // Taken before the removal: it becomes the last row once the current last one goes.
            var beforeLast = Project.Model.ColumnDefinitions[Project.Model.ColumnDefinitions.Count - 2];
            panel.SelectedItem = Project.Model.ColumnDefinitions.Last();
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(beforeLast, panel.SelectedItem);
            // Two removals brought the count under the limit, so adding is allowed again.
            Assert.True(panel.AddNewRowCommand.CanExecute(null));
        }

        [Fact]
        public void ColumnFormKeepsItsExpandedStateAndIsDisabledWithoutColumns()
        {
            var panel = ColumnPanel();
            // The form is collapsed and the panel activated again: activation makes a new form
            // view model, yet the collapsed state carries over to it.
            panel.FormCollapsedCommand.Execute(null);
            var collapsed = panel.FormViewModel;

            panel.OnPanelActivated();
            Assert.NotSame(collapsed, panel.FormViewModel);
            Assert.False(panel.FormViewModel.IsFormExpanded);

            var form = (DefineColumnPanelFormViewModel)panel.FormViewModel;
            // The list is cleared on the model, not through the panel, and the form still turns
            // its controls off.
            Project.Model.ColumnDefinitions.Clear();
            Assert.False(form.AreControlsEnabled);
            // Adding a row into the empty list turns the controls back on.
            panel.AddNewRowCommand.Execute(null);
            Assert.True(form.AreControlsEnabled);
        }

        /// <summary>
        /// The results' element range (150..180 of 200, All on) goes back to 1..50 when the count
        /// falls to 50 and turns All off: the earlier From is checked against the restored To, and
        /// is not left above it.
        /// </summary>
        [Fact]
        public void AFallingElementCountTurnsAllOffWithAnOrderedRange()
        {
            // The view is a recorder proxy whose members all answer defaults; only Configure and
            // the range properties matter here.
            var range = new ElementsAndJointsRangeViewModel(new Lazy<IElementsAndJointsRangeView>(() => new ServiceRecorder<IElementsAndJointsRangeView>().Object), services);
            // The element count starts at 200, as in the summary.
            range.Configure(200, 200);
            range.ElementsTo = 180;
            range.ElementsFrom = 150;
            // The state the count change must undo: a range of 150..180 with All on.
            range.AllElements = true;

            // The count falls to 50, under the old From of 150, so the range resets to 1..50 and
            // All goes off.
            range.Configure(50, 200);

            Assert.False(range.AllElements);
            Assert.Equal(1, range.ElementsFrom);
            Assert.Equal(50, range.ElementsTo);
        }

        [Fact]
        public void PileEditInTheFormRecalculatesItsSpringConstant()
        {
            var panel = PilePanel();
            var form = (DefinePilePanelFormViewModel)panel.FormViewModel;
            var pile = panel.SelectedItem;
            // The spring before the edit, to show the edit changed it.
            var spring = pile.SpringConstant;

            // Set through the form, the length reaches the pile and sets off the recalculation,
            // which the form then shows too.
            form.Length = 60;

            Assert.Equal(60, pile.Length);
            Assert.NotEqual(spring, pile.SpringConstant);
            Assert.Equal(CalculatedSpring(pile), pile.SpringConstant);
            Assert.Equal(pile.SpringConstant, form.SpringConstant);
        }

        [Fact]
        public void PileSpringIsRecalculatedOnlyWhenAutoCalculatedAndOtherwiseValid()
        {
            var pile = PilePanel().SelectedItem;

            // A spring given by hand stays; switching to auto-calculation recalculates it at once.
            pile.IsSpringAutoCalculated = false;
            // With auto-calculation off, neither the hand value nor a change of modulus makes the
            // panel touch the spring.
            pile.SpringConstant = 100;
            pile.YoungModulus = 5000;
            Assert.Equal(100, pile.SpringConstant);
            // Turning auto-calculation on recalculates at once from the current values, the
            // modulus of 5000 included.
            pile.IsSpringAutoCalculated = true;
            var calculated = CalculatedSpring(pile);
            Assert.Equal(calculated, pile.SpringConstant);

            // A difference of no more than 0.01 is not written.
            pile.IsSpringAutoCalculated = false;
            // 0.005 above the calculated value, within the 0.01 tolerance, so turning auto on
            // again leaves it as it is.
            pile.SpringConstant = calculated + 0.005;
            pile.IsSpringAutoCalculated = true;
            Assert.Equal(calculated + 0.005, pile.SpringConstant);

            // An error on the spring itself does not stop the recalculation, which replaces it; any other error does.
            pile.IsSpringAutoCalculated = false;
            // Zero is an error on the spring itself, so the recalculation still runs and replaces
            // it.
            pile.SpringConstant = 0;
            pile.IsSpringAutoCalculated = true;
            Assert.Equal(CalculatedSpring(pile), pile.SpringConstant);
            var spring = pile.SpringConstant;
            // A length of 1e5 puts an error on the length, so the spring keeps its last value
            // although the calculator would now give another.
            pile.Length = 1e5;
            Assert.NotEqual(CalculatedSpring(pile), spring);
            Assert.Equal(spring, pile.SpringConstant);
        }

        [Fact]
        public void PileTypeEditAppliesTheNewShapesDefaultsLayoutAndSpring()
        {
            var panel = PilePanel();
            var form = (DefinePilePanelFormViewModel)panel.FormViewModel;
            var pile = panel.SelectedItem;
            // Set before the type change, to show the new type's defaults overwrite it.
            pile.DimensionA = 30;

            // US defaults, in inches: a rectangle is 24 by 24; an H pile 8 deep, 8.155 wide, 0.445 thick.
            pile.Type = PileType.Rectangular;
            // A rectangle uses A and B; C and D read 1 and the form hides their fields.
            Assert.Equal((24.0, 24.0, 1.0, 1.0), (pile.DimensionA, pile.DimensionB, pile.DimensionC, pile.DimensionD));
            Assert.Equal((Visibility.Visible, Visibility.Hidden), (form.DimensionBControlVisibility, form.DimensionCAndDControlsVisibility));
            Assert.Equal(CalculatedSpring(pile), pile.SpringConstant);

            pile.Type = PileType.HType1;
            // An H pile uses all four dimensions, so all the fields show.
            Assert.Equal((8.0, 8.155, 0.445, 0.445), (pile.DimensionA, pile.DimensionB, pile.DimensionC, pile.DimensionD));
            Assert.Equal((Visibility.Visible, Visibility.Visible), (form.DimensionBControlVisibility, form.DimensionCAndDControlsVisibility));
            Assert.Equal(CalculatedSpring(pile), pile.SpringConstant);
            // The form shows the spring recalculated for the new shape.
            Assert.Equal(pile.SpringConstant, form.SpringConstant);
        }

        [Fact]
        public void PileActivationRecalculatesTheAutoSpringsOfPilesWithASoilAndMarksThoseInUse()
        {
            var pile = Project.Model.PileDefinitions.Single();
            // A stale spring of 1, which activation must replace because this pile is
            // auto-calculated and has a soil.
            pile.SpringConstant = 1;
            // A second pile from the first one's geometry and material, with a spring of 5 that
            // the test expects activation to leave alone.
            var withoutSoil = new PileDefinitionModel("Pile2", pile.PileGeometry, 5, pile.PileMaterial, null, pile.YoungModulus, true, false);
            Project.Model.PileDefinitions.Add(withoutSoil);
            AssignToANode(pile: pile);

            // Only the activation that PilePanel runs matters here; the panel itself is not kept.
            PilePanel();

            Assert.Equal(CalculatedSpring(pile), pile.SpringConstant);
            Assert.Equal(5, withoutSoil.SpringConstant);
            // Only the pile hung on a node is marked as in use.
            Assert.Equal((true, false), (pile.IsAssigned, withoutSoil.IsAssigned));
        }

        [Fact]
        public void PilesAreAddedUpToTheLimitAndOneInUseOrTheLastIsNotRemoved()
        {
            var used = Project.Model.PileDefinitions.Single();
            AssignToANode(pile: used);
            var panel = PilePanel();
            // The only pile is in use and is also the last one, so removal is refused.
            Assert.False(panel.RemoveRowCommand.CanExecute(null));

            AddRowsWhileAllowed(panel.AddNewRowCommand);
            Assert.Equal(new MatsLimits().PileDefinitions, Project.Model.PileDefinitions.Count);
            var copy = Project.Model.PileDefinitions[1];
            // The copy keeps the type, size, soil and spring, takes the next label, Pile2, and is
            // not marked as the default.
            Assert.Equal(("Pile2", used.Type, used.DimensionA, used.Soil, used.SpringConstant, false), (copy.Label, copy.Type, copy.DimensionA, copy.Soil, copy.SpringConstant, copy.IsDefault));

            panel.SelectedItem = used;
            // Removing the pile in use does nothing; it stays first.
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(used, Project.Model.PileDefinitions[0]);
            panel.SelectedItem = copy;
            // The copy is on no node, so it is removed.
            panel.RemoveRowCommand.Execute(null);
            Assert.DoesNotContain(copy, Project.Model.PileDefinitions);
        }

        [Fact]
        public void PileFormKeepsItsExpandedStateAndIsDisabledWithoutPiles()
        {
            var panel = PilePanel();
            panel.FormCollapsedCommand.Execute(null);

            panel.OnPanelActivated();
            // As with columns, the collapsed state survives the new form made by activation.
            Assert.False(panel.FormViewModel.IsFormExpanded);

            var form = (DefinePilePanelFormViewModel)panel.FormViewModel;
            // Clearing the model's list turns the form's controls off.
            Project.Model.PileDefinitions.Clear();
            Assert.False(form.AreControlsEnabled);
        }

        [Fact]
        public void DesignParametersFormWritesOnlyValidValuesToTheSelectedDefinition()
        {
            var panel = DesignParametersPanel();
            var form = (DefineDesignParametersPanelFormViewModel)panel.FormViewModel;
            var definition = panel.SelectedItem;
            // After activation the form starts from the selected definition's values.
            Assert.Equal((definition.Label, definition.Ratio, definition.BottomLayerY), (form.Label, form.Ratio, form.BottomLayerY));

            // An in-range ratio goes through to the definition with no error.
            form.Ratio = 1.5;
            Assert.Equal(1.5, definition.Ratio);
            Assert.False(panel.CheckHasErrors());

            // A ratio of 100 % is out of range: the form keeps it, the definition does not.
            form.Ratio = 100;
            Assert.Equal((100.0, 1.5), (form.Ratio, definition.Ratio));
            // The error stays on the panel while the form holds the bad ratio.
            Assert.True(panel.CheckHasErrors());
        }

        [Fact]
        public void DesignParametersAreAddedUpToTheLimitAndOneUsedBySlabsIsNotRemoved()
        {
            var panel = DesignParametersPanel();
            // The first definition, selected after activation, is used by the model's only slab.
            var used = panel.SelectedItem;
            // It is in use and also the last row, so removal is refused.
            Assert.False(panel.RemoveRowCommand.CanExecute(null));

            AddRowsWhileAllowed(panel.AddNewRowCommand);
            Assert.Equal(new MatsLimits().DesignParameterDefinitions, Project.Model.DesignParametersDefinitions.Count);
            var copy = Project.Model.DesignParametersDefinitions[1];
            // The copy takes every value of the selected one under the next label, Des2.
            Assert.Equal(("Des2", used.Ratio, used.TopLayerX, used.TopLayerY, used.BottomLayerX, used.BottomLayerY),
                (copy.Label, copy.Ratio, copy.TopLayerX, copy.TopLayerY, copy.BottomLayerX, copy.BottomLayerY));
            // Only the definition a slab uses is marked as assigned.
            Assert.Equal((true, false), (used.IsAssigned, copy.IsAssigned));

            panel.SelectedItem = used;
            // Removing the definition in use does nothing.
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(used, Project.Model.DesignParametersDefinitions[0]);

            // Once no slab uses it, the next activation clears its mark and it can go.
            Project.Model.SlabDefinitions.Single().DesignParameters = copy;
            // Moving the slab to the copy changes no mark until this activation rebuilds them from
            // the slabs.
            panel.OnPanelActivated();
            Assert.Equal((false, true), (used.IsAssigned, copy.IsAssigned));
            panel.SelectedItem = used;
            panel.RemoveRowCommand.Execute(null);
            // Now unmarked, the first definition is removed.
            Assert.DoesNotContain(used, Project.Model.DesignParametersDefinitions);
        }

        [Fact]
        public void DesignParametersFormKeepsItsExpandedStateAndIsDisabledWithoutDefinitions()
        {
            var panel = DesignParametersPanel();
            // As with columns, the collapsed state survives the new form made by activation.
            panel.FormCollapsedCommand.Execute(null);

            panel.OnPanelActivated();
            Assert.False(panel.FormViewModel.IsFormExpanded);

            var form = (DefineDesignParametersPanelFormViewModel)panel.FormViewModel;
            // Clearing the model's list turns the form's controls off.
            Project.Model.DesignParametersDefinitions.Clear();
            Assert.False(form.AreControlsEnabled);
        }
    }
}
