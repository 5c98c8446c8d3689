/*
 * Drives the service and ultimate load combination panels against the shared project and checks
 * what their commands do to the project's combination lists. Each panel is built over the partial
 * class's services and view and is activated at once, so its grid columns and rows come from the
 * current model. CombinationDialogs takes over the dialog service: it records every message and
 * question and answers questions with a set result. CombinationText turns a combination into text
 * such as "S1:A=5", so whole lists can be compared as strings. The tests start from a project with
 * one load case A and one combination per level, S1 and U1, and the limit on combinations counts
 * both levels together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;
using Xunit;

namespace Program.Tests.ViewModels
{
    public partial class DefinitionPanelsTests
    {
        /// <summary>Stands for the user: keeps each message shown, and answers each question with Answer.</summary>
        private sealed class CombinationDialogs : IDialogService
        {
            /// <summary>
            /// Returned by Show for any button set other than OK; left unset it is
            /// MessageBoxResult.None.
            /// </summary>
            public MessageBoxResult Answer { get; set; }

            /// <summary>
            /// Text of each OK-only message, in the order shown; tests find them by whether they
            /// contain a localized string, not by equality.
            /// </summary>
            public List<string> Messages { get; } = new List<string>();

            /// <summary>
            /// Text of every call made with any other button set, such as the OK/Cancel
            /// confirmation before combinations are replaced.
            /// </summary>
            public List<string> Questions { get; } = new List<string>();

            /// <summary>
            /// The one Show overload the panels reach here. The button set alone decides whether
            /// the text counts as a message, answered OK, or as a question, answered with Answer;
            /// caption, icon, default result and options are ignored.
            /// </summary>
            public MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon = MessageBoxImage.None,
                MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None)
            {
                (button == MessageBoxButton.OK ? Messages : Questions).Add(messageBoxText);
                return button == MessageBoxButton.OK ? MessageBoxResult.OK : Answer;
            }

            /// <summary>
            /// Does nothing, so invalidating a window during a panel command has no effect on the
            /// test.
            /// </summary>
            public void InvalidateWindow(Window window)
            {
            }

            public bool Enabled { get; set; } = true;
            public bool IsAnyMessageBoxOpen => false;
            public Window MainWindow => null;
            public Window ActiveWindow => null;
            public nint GetMainWindowHandle() => 0;
            /// <summary>
            /// Every member from here on throws NotSupportedException, so a panel that reaches a
            /// dialog any other way fails the test instead of going unrecorded.
            /// </summary>
            public void InvalidateActiveWindow() => throw new NotSupportedException();
            public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options) => throw new NotSupportedException();
            public MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options) => throw new NotSupportedException();
            public MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options) => throw new NotSupportedException();
            public MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon) => throw new NotSupportedException();
            public MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon) => throw new NotSupportedException();
            public MessageBoxResult Show(string description, string instruction, MessageBoxButton button, MessageBoxImage icon) => throw new NotSupportedException();
            public void Error(string messageBoxText) => throw new NotSupportedException();
            public void Error(Window owner, string messageBoxText) => throw new NotSupportedException();
            public MessageBoxResult Show(TimeSpan timeout, Window parent, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon,
                MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None) => throw new NotSupportedException();
            public MessageBoxResult Show(TimeSpan timeout, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options) => throw new NotSupportedException();
            public void Warning(string messageBoxText) => throw new NotSupportedException();
            public void Warning(Window owner, string messageBoxText) => throw new NotSupportedException();
            public MessageBoxResult WarningAsk(Window parent, string message) => throw new NotSupportedException();
            public MessageBoxResult ShowExt(Window parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image) => throw new NotSupportedException();
            public MessageBoxResult ShowExt(Window parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image, MessageBoxResult defaultResult) => throw new NotSupportedException();
            public void ShowExtAsync(Window parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image) => throw new NotSupportedException();
            public void ShowExtAsync(Func<Window> parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image) => throw new NotSupportedException();
            public void Info(Window parent, string caption, string message) => throw new NotSupportedException();
            public void Info(Window parent, string text) => throw new NotSupportedException();
            public void Info(string messageBoxText) => throw new NotSupportedException();
            public MessageBoxResult Ask(string messageBoxText, MessageBoxButton messageBoxButton, MessageBoxResult defaultResult) => throw new NotSupportedException();
            public MessageBoxResult Ask(Window owner, string messageBoxText, MessageBoxButton messageBoxButton, MessageBoxResult defaultResult) => throw new NotSupportedException();
            public string PrepareMessage(string overallStatus, string content) => throw new NotSupportedException();
        }

        /// <summary>The messages of the panels made from here on go to the returned dialogs.</summary>
        private CombinationDialogs AnsweringCombinationDialogs()
        {
            var dialogs = new CombinationDialogs();
            services.DialogService = dialogs;
            // The caller keeps this object to set Answer and to read what the panels showed.
            return dialogs;
        }

        private DefineServiceLoadCombinationPanelViewModel ServiceCombinationPanel(ILoadCasesContext context = null)
        {
            // A fresh recording window locator for every panel, so no panel shares one with an
            // earlier panel.
            services.WindowLocator = new ServiceRecorder<IWindowLocator>().Object;
            // Without a context the panel gets a new LoadCasesContext of its own; each panel also
            // gets a new MatsLimits, the same limits ServiceAndUltimateCombinationsShareOneQuota
            // reads.
            var panel = new DefineServiceLoadCombinationPanelViewModel(View<IDefineServiceLoadCombinationPanelView>(), services, new MatsLimits(), context ?? new LoadCasesContext());
            // Activation builds the grid columns and points ItemsData at the current model's list,
            // as EachActivationBuildsTheColumnsAndRowsOfTheCurrentModel checks, so the panel is
            // returned ready to use.
            panel.OnPanelActivated();
            return panel;
        }

        private DefineUltimateLoadCombinationPanelViewModel UltimateCombinationPanel(ILoadCasesContext context = null)
        {
            // Same steps as ServiceCombinationPanel, with the ultimate panel's view interface and
            // type.
            services.WindowLocator = new ServiceRecorder<IWindowLocator>().Object;
            var panel = new DefineUltimateLoadCombinationPanelViewModel(View<IDefineUltimateLoadCombinationPanelView>(), services, new MatsLimits(), context ?? new LoadCasesContext());
            panel.OnPanelActivated();
            return panel;
        }

        /// <summary>
        /// Gives every project load case a coefficient of 1, in the project's load case order; the
        /// label is used as given, so callers pick one that follows the existing labels.
        /// </summary>
        private static LoadCombinationDefinitionModel CombinationOverAllCases(string label, LoadCombinationLevel level) =>
            new LoadCombinationDefinitionModel(label, level, Project.Model.LoadCaseDefinitions.Select(c => new LoadCaseCoefficientModel(c, 1)));

        /// <summary>
        /// Label, then each load case's Case and coefficient in list order: label S2 over cases A
        /// and B with 1 and 0 gives "S2:A=1,B=0".
        /// </summary>
        private static string CombinationText(LoadCombinationDefinitionModel combination) =>
            combination.Label + ":" + string.Join(",", combination.LoadCaseCoefficients.Select(c => c.LoadCase.Case + "=" + c.Coefficient));

        [Fact]
        public void ServiceCombinationPanelShowsTheProjectCombinationsAndAddsOneOverEveryLoadCase()
        {
            // A context of its own, marked as modified before the panel is built, so the visit
            // flags read below come from this panel alone.
            var context = new LoadCasesContext();
            context.MarkAsModified();
            var panel = ServiceCombinationPanel(context);

            // The grid shows the project's own list, with a column for each load case; visiting the panel is
            // recorded for the check made when the definitions window is closed after the load cases changed.
            Assert.Same(Project.Model.ServiceLoadCombinationDefinitions, panel.ItemsData);
            // ColumnsFor keeps every Case passed to UpdateColumns, so this single activation
            // leaves exactly the project's cases.
            Assert.Equal(Project.Model.LoadCaseDefinitions.Select(c => c.Case), view.ColumnsFor);
            Assert.True(context.ServiceLoadCombinationsVisited);
            // The service panel marks only its own level as visited.
            Assert.False(context.UltimateLoadCombinationsVisited);

            // With nothing selected, the new row is the next service label with a zero coefficient for each load case.
            Assert.Null(panel.SelectedItem);
            Assert.True(panel.AddNewRowCommand.CanExecute(null));
            panel.AddNewRowCommand.Execute(null);

            var added = Project.Model.ServiceLoadCombinationDefinitions.Last();
            Assert.Same(added, panel.SelectedItem);
            // The project starts with S1, so the new row takes S2.
            Assert.Equal(new[] { "S1", "S2" }, Project.Model.ServiceLoadCombinationDefinitions.Select(c => c.Label));
            Assert.Equal(LoadCombinationLevel.Service, added.LoadCombinationLevel);
            // The new coefficients refer to the project's load cases, in the project's order.
            Assert.Equal(Project.Model.LoadCaseDefinitions, added.LoadCaseCoefficients.Select(c => c.LoadCase));
            Assert.All(added.LoadCaseCoefficients, c => Assert.Equal(0, c.Coefficient));
        }

        [Fact]
        public void UltimateCombinationPanelShowsTheProjectCombinationsAndAddsOneOverEveryLoadCase()
        {
            var context = new LoadCasesContext();
            context.MarkAsModified();
            var panel = UltimateCombinationPanel(context);

            // The ultimate panel repeats the service checks with its own list, its own visit flag
            // and labels starting at U.
            Assert.Same(Project.Model.UltimateLoadCombinationDefinitions, panel.ItemsData);
            Assert.Equal(Project.Model.LoadCaseDefinitions.Select(c => c.Case), view.ColumnsFor);
            Assert.True(context.UltimateLoadCombinationsVisited);
            Assert.False(context.ServiceLoadCombinationsVisited);

            // Executed without checking CanExecute first; the service test already shows that
            // adding is offered with nothing selected.
            panel.AddNewRowCommand.Execute(null);

            var added = Project.Model.UltimateLoadCombinationDefinitions.Last();
            Assert.Same(added, panel.SelectedItem);
            Assert.Equal(new[] { "U1", "U2" }, Project.Model.UltimateLoadCombinationDefinitions.Select(c => c.Label));
            Assert.Equal(LoadCombinationLevel.Ultimate, added.LoadCombinationLevel);
            Assert.Equal(Project.Model.LoadCaseDefinitions, added.LoadCaseCoefficients.Select(c => c.LoadCase));
            Assert.All(added.LoadCaseCoefficients, c => Assert.Equal(0, c.Coefficient));
        }

        [Fact]
        public void NewCombinationCopiesTheSelectedOneIntoItsOwnCoefficients()
        {
            void Check<TView>(DefinitionViewModelBase<LoadCombinationDefinitionModel, TView> panel, string nextLabel)
                where TView : class, IDefinitionPanelView
            {
                // Each level starts with a single combination, so First is its only row.
                var selected = panel.ItemsData.First();
                panel.SelectedItem = selected;
                // Captured before the add, so any change reaching the original through the copy
                // shows up at the end.
                var before = CombinationText(selected);

                panel.AddNewRowCommand.Execute(null);

                // Same level and coefficients under the next label, but edits to the copy leave the original as it was.
                var copy = panel.SelectedItem;
                // Only the label may differ: the text from the colon on must match, so an original
                // "S1:A=5" would expect "S2:A=5".
                Assert.Equal(nextLabel + before.Substring(before.IndexOf(':')), CombinationText(copy));
                Assert.Equal(selected.LoadCombinationLevel, copy.LoadCombinationLevel);
                // If the copy shared coefficient objects with the original, this would change the
                // original too and the next assertion would fail.
                copy.LoadCaseCoefficients[0].Coefficient = 7;
                Assert.Equal(before, CombinationText(selected));
            }

            // Each call builds a fresh panel; the expected label is the second of its level.
            Check(ServiceCombinationPanel(), "S2");
            Check(UltimateCombinationPanel(), "U2");
        }

        [Fact]
        public void ServiceAndUltimateCombinationsShareOneQuota()
        {
            // Messages are recorded from here on, which the adds past the limit rely on.
            var dialogs = AnsweringCombinationDialogs();
            var serviceCombinations = Project.Model.ServiceLoadCombinationDefinitions;
            var ultimateCombinations = Project.Model.UltimateLoadCombinationDefinitions;
            var service = ServiceCombinationPanel();
            var ultimate = UltimateCombinationPanel();

            // One place left under the limit, counting both levels together.
            var limit = new MatsLimits().TotalLoadCombinations;
            // Only the ultimate list is filled, yet the service panel is counted against it too.
            // Labels continue from the list's count: if the limit were 10, with S1 and U1 present
            // this adds U2 to U8 for a total of 9.
            while (serviceCombinations.Count + ultimateCombinations.Count < limit - 1)
            {
                ultimateCombinations.Add(CombinationOverAllCases("U" + (ultimateCombinations.Count + 1), LoadCombinationLevel.Ultimate));
            }
            // Both panels read the combined count, not only their own list.
            Assert.True(service.AddNewRowCommand.CanExecute(null));
            Assert.True(ultimate.AddNewRowCommand.CanExecute(null));

            // A service combination takes the last place, so neither panel may add another.
            service.AddNewRowCommand.Execute(null);
            Assert.Equal(limit, serviceCombinations.Count + ultimateCombinations.Count);
            Assert.False(service.AddNewRowCommand.CanExecute(null));
            Assert.False(ultimate.AddNewRowCommand.CanExecute(null));

            // Reached anyway, the add only tells the user that no more combinations fit.
            Assert.Empty(dialogs.Messages);
            // Execute is called directly although CanExecute is false; the count stays at the
            // limit, so the add itself checks the limit.
            service.AddNewRowCommand.Execute(null);
            ultimate.AddNewRowCommand.Execute(null);
            Assert.Equal(limit, serviceCombinations.Count + ultimateCombinations.Count);
            // One message per refused add, one from each panel.
            Assert.Equal(2, dialogs.Messages.Count(m => m.Contains(Strings.StringCannotInsertAnyMoreLoadCombinations)));
        }

        [Fact]
        public void RemovingNeedsASelectionAndASecondRowAndNothingRunsWhileTheGridIsLoading()
        {
            // IsLoading and GenerateCombinationsCommand are passed in from the concrete panels, so
            // one Check covers both panel types.
            void Check<TView>(DefinitionViewModelBase<LoadCombinationDefinitionModel, TView> panel, Action<bool> setLoading, DelegateCommand generate)
                where TView : class, IDefinitionPanelView
            {
                // The project has one combination of each level: the last row may not go, selected or not.
                panel.SelectedItem = panel.ItemsData.Single();
                Assert.False(panel.RemoveRowCommand.CanExecute(null));

                // The add selects the new row, and with two rows removal is offered.
                panel.AddNewRowCommand.Execute(null);
                Assert.True(panel.RemoveRowCommand.CanExecute(null));
                // Generating is offered here, before loading is set.
                Assert.True(generate.CanExecute(null));

                // While the columns are rebuilt, neither adding, removing nor generating is offered.
                setLoading(true);
                Assert.False(panel.AddNewRowCommand.CanExecute(null));
                Assert.False(panel.RemoveRowCommand.CanExecute(null));
                Assert.False(generate.CanExecute(null));
                // Loading is switched off again before the remaining checks, which need the
                // commands available.
                setLoading(false);

                // Two rows but nothing selected: removal stays off, so it needs both a selection
                // and a second row.
                panel.SelectedItem = null;
                Assert.False(panel.RemoveRowCommand.CanExecute(null));

                // Removing the new last row selects the one left, which then may not be removed.
                var first = panel.ItemsData.First();
                panel.SelectedItem = panel.ItemsData.Last();
                panel.RemoveRowCommand.Execute(null);
                Assert.Same(first, panel.ItemsData.Single());
                Assert.Same(first, panel.SelectedItem);
                Assert.False(panel.RemoveRowCommand.CanExecute(null));
            }

            var service = ServiceCombinationPanel();
            // Each panel gets a setter for its own IsLoading and its own generate command.
            Check(service, loading => service.IsLoading = loading, service.GenerateCombinationsCommand);
            var ultimate = UltimateCombinationPanel();
            Check(ultimate, loading => ultimate.IsLoading = loading, ultimate.GenerateCombinationsCommand);
        }

        [Fact]
        public void CombinationsAreNotGeneratedWithoutADeadCase()
        {
            // Answer is OK so any confirmation would be accepted; the empty Questions list then
            // shows that a missing dead case is refused before the user is asked.
            var dialogs = AnsweringCombinationDialogs();
            dialogs.Answer = MessageBoxResult.OK;
            var service = ServiceCombinationPanel();
            var ultimate = UltimateCombinationPanel();
            // The project's only load case, so its type decides which refusal the panels give.
            var loadCase = Project.Model.LoadCaseDefinitions.Single();
            // All rows of both levels as one string, so a change to either list shows up.
            string Rows() => string.Join(";", service.ItemsData.Concat(ultimate.ItemsData).Select(CombinationText));
            var before = Rows();

            // Every load case of the type Others, then a live case but no dead one: each panel says why, and its
            // rows stay even though the user would let them go.
            foreach (var (type, reason) in new[]
                     {
                         (LoadCaseType.Others, Strings.StringCannotUpdateLoadCombinationsWhenTypeOfAllLoadCasesIsOthers),
                         (LoadCaseType.Live, Strings.StringCannotUpdateLoadCombinationsWhenLoadCaseTypeDeadIsNotPresent),
                     })
            {
                loadCase.LoadCaseType = type;
                // Cleared each round so the count below covers only this type.
                dialogs.Messages.Clear();
                service.GenerateCombinationsCommand.Execute(null);
                ultimate.GenerateCombinationsCommand.Execute(null);

                // One message from each panel.
                Assert.Equal(2, dialogs.Messages.Count(m => m.Contains(reason)));
                Assert.Empty(dialogs.Questions);
                Assert.Equal(before, Rows());
            }
        }

        [Fact]
        public void GeneratingOverExistingCombinationsReplacesThemOnlyWhenTheUserAgrees()
        {
            var dialogs = AnsweringCombinationDialogs();
            var service = ServiceCombinationPanel();
            var ultimate = UltimateCombinationPanel();
            // A coefficient of 5 differs from anything generated below, so the texts show whether
            // the rows were replaced.
            service.ItemsData.Single().LoadCaseCoefficients.Single().Coefficient = 5;
            ultimate.ItemsData.Single().LoadCaseCoefficients.Single().Coefficient = 5;

            // Cancel first: each panel asks once and, refused, keeps its row.
            dialogs.Answer = MessageBoxResult.Cancel;
            service.GenerateCombinationsCommand.Execute(null);
            ultimate.GenerateCombinationsCommand.Execute(null);
            // One confirmation per panel, recognised by the localized warning it contains.
            Assert.Equal(2, dialogs.Questions.Count(q => q.Contains(Strings.StringAllExistingLoadCombinationsWillBeRemoved)));
            Assert.Equal("S1:A=5", CombinationText(Project.Model.ServiceLoadCombinationDefinitions.Single()));
            Assert.Equal("U1:A=5", CombinationText(Project.Model.UltimateLoadCombinationDefinitions.Single()));

            // Over the one dead case A, ACI 318-14 gives D and 1.4 D.
            dialogs.Answer = MessageBoxResult.OK;
            // Agreed this time: each list is replaced by what generation gives for the single load
            // case, with labels restarting at S1 and U1.
            service.GenerateCombinationsCommand.Execute(null);
            ultimate.GenerateCombinationsCommand.Execute(null);
            Assert.Equal("S1:A=1", CombinationText(Project.Model.ServiceLoadCombinationDefinitions.Single()));
            Assert.Equal("U1:A=1.4", CombinationText(Project.Model.UltimateLoadCombinationDefinitions.Single()));
            // With a dead case present, no refusal message is shown.
            Assert.Empty(dialogs.Messages);
        }

        [Fact]
        public void GeneratedCombinationsFollowTheDesignCodeAndUseTheProjectLoadCases()
        {
            var dialogs = AnsweringCombinationDialogs();
            // A second load case of type Live, added before the panels are built so their
            // activation already sees it.
            var live = new LoadCaseDefinitionModel("B", "LL", false, LoadCaseType.Live);
            Project.Model.LoadCaseDefinitions.Add(live);
            var service = ServiceCombinationPanel();
            var ultimate = UltimateCombinationPanel();
            var serviceCombinations = service.ItemsData;
            var ultimateCombinations = ultimate.ItemsData;
            // Emptying through ItemsData empties the project's lists, as the Same checks below
            // confirm, so there are no rows to lose.
            serviceCombinations.Clear();
            ultimateCombinations.Clear();

            service.GenerateCombinationsCommand.Execute(null);
            ultimate.GenerateCombinationsCommand.Execute(null);

            // No rows to lose, so nothing was asked.
            Assert.Empty(dialogs.Questions);
            // ACI 318-14 with a dead case A and a live case B; the rows that need snow, wind or earthquake do not apply.
            // Service: D; D + L. Ultimate: 1.4 D; 1.2 D + 1.6 L.
            Assert.Equal(DesignCodeId.ACI31814, Project.Model.ModelInfo.DesignCode);
            // Every generated row carries a coefficient for each load case, zero where the case
            // takes no part, as B=0 in the dead-only rows shows.
            Assert.Equal(new[] { "S1:A=1,B=0", "S2:A=1,B=1" }, Project.Model.ServiceLoadCombinationDefinitions.Select(CombinationText));
            Assert.Equal(new[] { "U1:A=1.4,B=0", "U2:A=1.2,B=1.6" }, Project.Model.UltimateLoadCombinationDefinitions.Select(CombinationText));

            // Into the project's own lists, at their levels, over the project's load case objects.
            Assert.Same(serviceCombinations, Project.Model.ServiceLoadCombinationDefinitions);
            Assert.Same(ultimateCombinations, Project.Model.UltimateLoadCombinationDefinitions);
            Assert.All(serviceCombinations, c => Assert.Equal(LoadCombinationLevel.Service, c.LoadCombinationLevel));
            Assert.All(ultimateCombinations, c => Assert.Equal(LoadCombinationLevel.Ultimate, c.LoadCombinationLevel));
            // Each combination's coefficients follow the project's load cases, in the project's
            // order.
            Assert.All(serviceCombinations.Concat(ultimateCombinations),
                c => Assert.Equal(Project.Model.LoadCaseDefinitions, c.LoadCaseCoefficients.Select(k => k.LoadCase)));
        }

        [Fact]
        public void EachActivationBuildsTheColumnsAndRowsOfTheCurrentModel()
        {
            var service = ServiceCombinationPanel();
            var ultimate = UltimateCombinationPanel();

            // Another model is opened, with one more load case, while the panels are away.
            var model = new ProductModel.ProductModelTests().Project().Model;
            model.LoadCaseDefinitions.Add(new LoadCaseDefinitionModel("B", "LL", false, LoadCaseType.Live));
            // Replaces the project's model under the panels built above.
            Project.SetModel(model, false);
            // UpdateColumns only appends, so the list is emptied to see what one activation adds.
            view.ColumnsFor.Clear();

            service.OnPanelActivated();
            Assert.Equal(new[] { "A", "B" }, view.ColumnsFor);
            Assert.Same(model.ServiceLoadCombinationDefinitions, service.ItemsData);
            // Activation ends with loading off, so the commands that loading disables are offered
            // again.
            Assert.False(service.IsLoading);

            // Emptied again so the ultimate panel's activation is checked on its own.
            view.ColumnsFor.Clear();
            ultimate.OnPanelActivated();
            Assert.Equal(new[] { "A", "B" }, view.ColumnsFor);
            Assert.Same(model.UltimateLoadCombinationDefinitions, ultimate.ItemsData);
            Assert.False(ultimate.IsLoading);
        }
    }
}
