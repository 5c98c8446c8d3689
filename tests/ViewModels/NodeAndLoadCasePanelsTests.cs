/*
 * Tests for the nodal spring, slaved node and load case definition panels, driving each panel's
 * view model through its commands and property setters and checking the results on the shared
 * project model. Each test gets its panel from one of the factory helpers, which build it with a
 * recorder view, the shared services and fresh MatsLimits, then activate it so its rows match the
 * project. Nodes and shapes are added straight to Project.Model, so the panels find their
 * assignments there. The assertions check how adding, renaming and removing rows reach those
 * assignments, the load combinations and a LoadCasesContext.
 */
using System;
using System.IO;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API;
using Xunit;

namespace Program.Tests.ViewModels
{
    /// <summary>The nodal spring, slaved node and load case panels.</summary>
    public partial class DefinitionPanelsTests
    {
        /// <summary>
        /// Activation comes before the panel is returned because the tests read ItemsData and the
        /// IsAssigned flags right away, and those flags are recomputed from the project's nodes on
        /// activation.
        /// </summary>
        private DefineNodalSpringPanelViewModel NodalSpringPanel()
        {
            var panel = new DefineNodalSpringPanelViewModel(View<IDefineNodalSpringPanelView>(), services, new MatsLimits());
            panel.OnPanelActivated();
            return panel;
        }

        private DefineSlavedNodePanelViewModel SlavedNodePanel()
        {
            // Built like the spring panel: the project's slaved node definitions become its rows
            // on activation.
            var panel = new DefineSlavedNodePanelViewModel(View<IDefineSlavedNodePanelView>(), services, new MatsLimits());
            panel.OnPanelActivated();
            return panel;
        }

        private DefineLoadCasePanelViewModel LoadCasePanel(ILoadCasesContext context)
        {
            // The context is shared with the caller, so tests can watch the modified and visited
            // flags that the panel's edits change.
            var panel = new DefineLoadCasePanelViewModel(View<IDefineLoadCasePanelView>(), services, new MatsLimits(), context);
            panel.OnPanelActivated();
            return panel;
        }

        private static NodeModel Node(int id)
        {
            // Adding the node to Project.Model.Nodes lets the panels, which scan the project's
            // nodes, see its assignments; the node is returned so the test can set those
            // assignments.
            var node = new NodeModel { Id = id };
            Project.Model.Nodes.Add(node);
            return node;
        }

        [Fact]
        public void NewNodalSpringCopiesTheSelectedConstantOrStartsFromTheDefault()
        {
            // The panel starts with the project's single spring "Spr1", which is selected.
            var panel = NodalSpringPanel();
            panel.SelectedItem.SpringConstant = 250;

            // The new row copies the selected row's constant of 250, gets the next label "Spr2"
            // and becomes the selection.
            panel.AddNewRowCommand.Execute(null);
            Assert.Equal(new[] { "Spr1", "Spr2" }, panel.ItemsData.Select(s => s.Label));
            Assert.Equal(250, panel.SelectedItem.SpringConstant);
            Assert.Same(panel.ItemsData.Last(), panel.SelectedItem);

            // Without a selection: the project default, its label "Spr1" taken, so the next after the highest.
            panel.SelectedItem = null;
            panel.AddNewRowCommand.Execute(null);
            Assert.Equal("Spr3", panel.SelectedItem.Label);
            // With nothing selected, the constant comes from the default spring definition in the
            // services.
            Assert.Equal(services.DefaultDefinitions.GetDefaultNodalSpringDefinition().SpringConstant, panel.SelectedItem.SpringConstant);
        }

        [Fact]
        public void RenamingANodalSpringRelabelsTheNodesThatUseItAndRedraws()
        {
            // The recorder lists each member called on the renderer by name, so Calls shows how
            // many redraws were requested.
            var renderer = new ServiceRecorder<IViewportsRenderer>();
            services.Renderer = renderer.Object;
            var user = Node(1);
            user.Assignments.NodalSpringLabel = "Spr1";
            var other = Node(2);
            // A node on another label checks that the rename only reaches nodes whose label
            // matched the old one.
            other.Assignments.NodalSpringLabel = "Spr9";
            var panel = NodalSpringPanel();

            // Setting the label on the row updates every node that used "Spr1" and asks the
            // renderer to invalidate once.
            panel.SelectedItem.Label = "Soft";
            Assert.Equal("Soft", user.Assignments.NodalSpringLabel);
            Assert.Equal("Spr9", other.Assignments.NodalSpringLabel);
            Assert.Equal(new[] { "Invalidate" }, renderer.Calls);

            // The second rename finds the nodes by the label of the first one.
            panel.SelectedItem.Label = "Stiff";
            Assert.Equal("Stiff", user.Assignments.NodalSpringLabel);

            // Nodes refer to springs by label: a new constant changes no node and redraws nothing.
            panel.SelectedItem.SpringConstant = 7;
            // Still two entries, one for each rename; the constant change added none.
            Assert.Equal(new[] { "Invalidate", "Invalidate" }, renderer.Calls);
        }

        [Fact]
        public void NodalSpringInUseIsFlaggedAndNotRemoved()
        {
            var used = Project.Model.NodalSpringDefinitions.Single();
            // The flag is set to true on purpose: activation must recompute it and clear it,
            // because no node uses "Spr2".
            var unused = new NodalSpringDefinitionModel("Spr2", 50) { IsAssigned = true };
            Project.Model.NodalSpringDefinitions.Add(unused);
            Node(1).Assignments.NodalSpringLabel = used.Label;

            var panel = NodalSpringPanel();
            Assert.True(used.IsAssigned);
            Assert.False(unused.IsAssigned);

            panel.SelectedItem = used;
            // The command stays enabled for a row in use; it is the removal itself that leaves the
            // row in place.
            Assert.True(panel.RemoveRowCommand.CanExecute(null));
            panel.RemoveRowCommand.Execute(null);
            // Both rows are still there, in order, after the refused removal.
            Assert.Equal(new[] { used, unused }, panel.ItemsData);

            // The removed last row hands the selection to the new last row; the single row left cannot go.
            panel.SelectedItem = unused;
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(new[] { used }, panel.ItemsData);
            Assert.Same(used, panel.SelectedItem);
            // One row must always remain, so the command turns off when only one is left.
            Assert.False(panel.RemoveRowCommand.CanExecute(null));

            // The flags follow the nodes on the next activation.
            Project.Model.Nodes.Single().Assignments.NodalSpringLabel = null;
            // Reactivating the panel recomputes IsAssigned from the nodes, which now refer to no
            // spring.
            panel.OnPanelActivated();
            Assert.False(used.IsAssigned);
        }

        [Fact]
        public void RowsCanBeAddedUpToEachPanelsLimit()
        {
            // A separate MatsLimits instance supplies the same limits the panels were given.
            var limits = new MatsLimits();
            var springs = NodalSpringPanel();
            var slavedNodes = SlavedNodePanel();
            var loadCases = LoadCasePanel(new LoadCasesContext());

            // Fills a panel to its limit: it adds rows until one is missing, checks the last add
            // is still allowed, makes it, and checks the command turns off at exactly the limit.
            // It works whatever number of rows the panel starts with.
            void FillUpTo(System.Windows.Input.ICommand add, System.Func<int> count, int limit)
            {
                while (count() < limit - 1)
                {
                    add.Execute(null);
                }

                Assert.True(add.CanExecute(null));
                add.Execute(null);
                Assert.Equal(limit, count());
                Assert.False(add.CanExecute(null));
            }

            // Each panel starts with its project rows, so the number of adds differs per panel.
            FillUpTo(springs.AddNewRowCommand, () => springs.ItemsData.Count, limits.NodalSpringDefinitions);
            FillUpTo(slavedNodes.AddNewRowCommand, () => slavedNodes.ItemsData.Count, limits.SlavedNodesDefinitions);
            FillUpTo(loadCases.AddNewRowCommand, () => loadCases.ItemsData.Count, limits.LoadCases);
            // One letter per case: the last case allowed is "Z".
            Assert.Equal("Z", loadCases.ItemsData.Last().Case);
        }

        [Fact]
        public void NewSlavedNodeCopiesTheSelectedDegreeOfFreedomOrLocksDz()
        {
            // The project starts with three slaved node definitions, as the final count of five
            // after two adds shows; one of them slaves RY.
            var panel = SlavedNodePanel();
            panel.SelectedItem = panel.ItemsData.Single(s => s.Slave == DegreeOfFreedom.RY);

            // The existing labels have no number after the prefix, so numbering starts at 1.
            panel.AddNewRowCommand.Execute(null);
            Assert.Equal("Slv1", panel.SelectedItem.Label);
            // The new row copies the degree of freedom of the selected row.
            Assert.Equal(DegreeOfFreedom.RY, panel.SelectedItem.Slave);

            panel.SelectedItem = null;
            panel.AddNewRowCommand.Execute(null);
            Assert.Equal("Slv2", panel.SelectedItem.Label);
            // With no selection the new row slaves DZ.
            Assert.Equal(DegreeOfFreedom.DZ, panel.SelectedItem.Slave);
            Assert.Equal(5, panel.ItemsData.Count);
        }

        [Fact]
        public void SlavedNodeInUseIsFlaggedAndNotRemoved()
        {
            var definitions = Project.Model.SlavedNodeDefinitions;
            var used = definitions.Single(s => s.Slave == DegreeOfFreedom.RY);
            var stale = definitions.Single(s => s.Slave == DegreeOfFreedom.DZ);
            // A stale true flag that activation must clear, since no node uses the DZ definition.
            stale.IsAssigned = true;
            Node(1).Assignments.AddOrReplaceSlavedNode(used);
            // Two nodes share one definition; it still shows up once in the flagged list.
            Node(2).Assignments.AddOrReplaceSlavedNode(used);

            var panel = SlavedNodePanel();
            Assert.Equal(new[] { used }, definitions.Where(s => s.IsAssigned));

            panel.SelectedItem = used;
            // Removal of a row in use is refused, so it stays among the rows.
            panel.RemoveRowCommand.Execute(null);
            Assert.Contains(used, panel.ItemsData);

            // A removed row that is not the last hands the selection to the row that slides into its place.
            panel.SelectedItem = definitions.First();
            // The first of the three rows is removed, leaving two; the used definition, which slid
            // into the first place, gets the selection.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(2, panel.ItemsData.Count);
            Assert.Same(used, panel.SelectedItem);
        }

        [Fact]
        public void NewLoadCaseTakesTheNextLetterAndAZeroCoefficientInEveryCombination()
        {
            // Both visited flags start as true so the test can see the new case clear them.
            var context = new LoadCasesContext { ServiceLoadCombinationsVisited = true, UltimateLoadCombinationsVisited = true };
            var panel = LoadCasePanel(context);

            // The panel starts with case "A", so the new row takes "B".
            panel.AddNewRowCommand.Execute(null);

            var added = panel.SelectedItem;
            Assert.Equal(new[] { "A", "B" }, panel.ItemsData.Select(c => c.Case));
            Assert.Equal(LoadCaseType.Others, added.LoadCaseType);
            Assert.True(added.IsSelfWeightEnabled);
            // Self-weight can be switched on for the new case, but it stays with "A" and is not
            // included here.
            Assert.False(added.IsSelfWeightIncluded);
            var combinations = Project.Model.ServiceLoadCombinationDefinitions.Concat(Project.Model.UltimateLoadCombinationDefinitions).ToList();
            // Every service and ultimate combination gets an entry for the new case, with a
            // coefficient of 0.
            Assert.All(combinations, c => Assert.Equal(0d, c.LoadCaseCoefficients.Single(k => k.LoadCase == added).Coefficient));
            // Two entries each: the one for "A" and the new one.
            Assert.All(combinations, c => Assert.Equal(2, c.LoadCaseCoefficients.Count));
            // The combinations must be visited again.
            Assert.True(context.LoadCasesModified);
            // Both combination pages count as unvisited again after the change.
            Assert.False(context.ServiceLoadCombinationsVisited || context.UltimateLoadCombinationsVisited);
        }

        [Fact]
        public void RemovingALoadCaseShiftsTheLaterLettersAndDropsItsCoefficients()
        {
            var context = new LoadCasesContext();
            var panel = LoadCasePanel(context);
            panel.AddNewRowCommand.Execute(null);
            panel.AddNewRowCommand.Execute(null);
            // Three adds give four cases, "A" to "D".
            panel.AddNewRowCommand.Execute(null);
            var cases = panel.ItemsData.ToList();
            // A point load and a surface load are placed on case "D" so that the letter shift can
            // be checked on both.
            var load = new ConcentratedLoadAssignmentModel(cases[3], 5, 0, 0);
            var node = Node(1);
            node.Assignments.AddConcentratedLoad(load);
            var areaLoad = new SurfaceLoadAssignmentModel(cases[3]);
            var shape = new ShapeModel();
            shape.Assignments.AddSurfaceLoad(areaLoad);
            Project.Model.Shapes.Add(shape);
            // Clearing the context's flags makes the later LoadCasesModified assertion prove that
            // the removal set it.
            context.Reset();

            panel.SelectedItem = cases[1];
            // Case "B" is removed.
            panel.RemoveRowCommand.Execute(null);

            // "C" and "D" move down to "B" and "C".
            Assert.Equal(new[] { cases[0], cases[2], cases[3] }, panel.ItemsData);
            Assert.Equal(new[] { "A", "B", "C" }, panel.ItemsData.Select(c => c.Case));
            // The selection passes to the case that moved into the removed row's place.
            Assert.Same(cases[2], panel.SelectedItem);
            // The combinations drop the coefficient of the removed case and keep the others in
            // order.
            Assert.All(Project.Model.ServiceLoadCombinationDefinitions.Concat(Project.Model.UltimateLoadCombinationDefinitions),
                c => Assert.Equal(new[] { cases[0], cases[2], cases[3] }, c.LoadCaseCoefficients.Select(k => k.LoadCase)));
            // The node's and the shape's loads are found under the new letters.
            Assert.Same(load, node.Assignments.GetPointLoad("C"));
            // Nothing is left under "D" after the shift.
            Assert.Null(node.Assignments.GetPointLoad("D"));
            Assert.Same(areaLoad, shape.Assignments.GetSurfaceLoad("C"));
            Assert.Null(shape.Assignments.GetSurfaceLoad("D"));
            Assert.True(context.LoadCasesModified);
        }

        [Fact]
        public void AShapeKeepsBothSurfaceLoadsWhenOneTakesTheLetterTheOtherLeaves()
        {
            var panel = LoadCasePanel(new LoadCasesContext());
            // Three adds give four cases, "A" to "D"; "B" is removed below.
            panel.AddNewRowCommand.Execute(null);
            panel.AddNewRowCommand.Execute(null);
            panel.AddNewRowCommand.Execute(null);
            var cases = panel.ItemsData.ToList();
            var loadOnD = new SurfaceLoadAssignmentModel(cases[3]);
            var loadOnC = new SurfaceLoadAssignmentModel(cases[2]);
            var shape = new ShapeModel();
            shape.Assignments.AddSurfaceLoad(loadOnD);
            // The shape holds loads on both "D" and "C", whose letters both shift when "B" goes.
            shape.Assignments.AddSurfaceLoad(loadOnC);
            Project.Model.Shapes.Add(shape);

            panel.SelectedItem = cases[1];
            panel.RemoveRowCommand.Execute(null);

            // "D" becomes "C" while the load under "C" still has to move down to "B".
            Assert.Same(loadOnC, shape.Assignments.GetSurfaceLoad("B"));
            Assert.Same(loadOnD, shape.Assignments.GetSurfaceLoad("C"));
            // Two loads remain: renaming "D" to "C" did not overwrite the load that was still
            // under "C".
            Assert.Equal(2, shape.Assignments.SurfaceLoads.Count);
        }

        [Fact]
        public void RemovingTheFirstLoadCaseHandsItsSelfWeightToTheNextOneIfItsTypeAllowsIt()
        {
            var panel = LoadCasePanel(new LoadCasesContext());
            // The initial case "A" includes the self-weight.
            Assert.True(panel.SelectedItem.IsSelfWeightIncluded);
            panel.AddNewRowCommand.Execute(null);
            panel.AddNewRowCommand.Execute(null);
            var others = panel.ItemsData[1];
            var live = panel.ItemsData[2];
            // The third case is set to Live so that the second removal meets a type that does not
            // allow self-weight.
            live.LoadCaseType = LoadCaseType.Live;

            panel.SelectedItem = panel.ItemsData[0];
            // Removing the first case passes its self-weight flag to the Others case that becomes
            // first.
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(others, panel.ItemsData[0]);
            Assert.True(others.IsSelfWeightIncluded);

            // Live loads carry no self-weight: the flag handed on is cleared again.
            panel.SelectedItem = others;
            panel.RemoveRowCommand.Execute(null);
            Assert.Same(live, panel.ItemsData.Single());
            Assert.Equal("A", live.Case);
            // The Live case became "A" but its self-weight flag stays false.
            Assert.False(live.IsSelfWeightIncluded);
        }

        [Fact]
        public void LoadCaseInUseIsFlaggedAndNotRemoved()
        {
            var context = new LoadCasesContext();
            var panel = LoadCasePanel(context);
            panel.AddNewRowCommand.Execute(null);
            var selfWeight = panel.ItemsData[0];
            var pointLoaded = panel.ItemsData[1];
            // Case "B" gets a point load at a node; case "A" has only its self-weight.
            Node(1).Assignments.AddConcentratedLoad(new ConcentratedLoadAssignmentModel(pointLoaded, 5, 0, 0));

            // The command recomputes the flags without reactivating the panel.
            panel.RefreshAssignedStatusCommand.Execute(null);
            Assert.True(pointLoaded.IsAssigned);
            // Case "A" with self-weight counts as used only once there is a slab shape to weigh.
            Assert.False(selfWeight.IsAssigned);
            // A new ShapeModel in the project gives the self-weight something to act on.
            var shape = new ShapeModel();
            Project.Model.Shapes.Add(shape);
            panel.RefreshAssignedStatusCommand.Execute(null);
            Assert.True(selfWeight.IsAssigned);
            // With self-weight off and no loads on it, case "A" is unused again.
            selfWeight.IsSelfWeightIncluded = false;
            panel.RefreshAssignedStatusCommand.Execute(null);
            Assert.False(selfWeight.IsAssigned);

            // Neither a point-loaded nor a surface-loaded case is removed, and nothing else changes.
            shape.Assignments.AddSurfaceLoad(new SurfaceLoadAssignmentModel(selfWeight));
            context.Reset();
            foreach (var used in new[] { pointLoaded, selfWeight })
            {
                panel.SelectedItem = used;
                // Each removal is refused because the selected case is in use.
                panel.RemoveRowCommand.Execute(null);
            }

            Assert.Equal(new[] { "A", "B" }, panel.ItemsData.Select(c => c.Case));
            // The combinations keep both coefficients because no case was removed.
            Assert.All(Project.Model.ServiceLoadCombinationDefinitions, c => Assert.Equal(2, c.LoadCaseCoefficients.Count));
            Assert.False(context.LoadCasesModified);
        }

        [Fact]
        public void OnlyALoadCaseTypeEditMarksTheLoadCasesModified()
        {
            var context = new LoadCasesContext();
            var panel = LoadCasePanel(context);
            var dead = panel.SelectedItem;

            // A label change alone leaves the context unmodified.
            dead.Label = "Dead load";
            Assert.False(context.LoadCasesModified);

            dead.LoadCaseType = LoadCaseType.Wind;
            Assert.True(context.LoadCasesModified);
            // A Wind case carries no self-weight, so the flag is cleared with the type change.
            Assert.False(dead.IsSelfWeightIncluded);
        }

        [Fact]
        public void ANewProjectMadeWithoutTemplatesHasItsSpringsAndLoadCasesValidatedOnLoad()
        {
            // A settings file in a new, uniquely named temp folder, so the settings start empty.
            var settingsFile = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "settings.xml");
            var settingsProvider = new XMLSettingsProvider(settingsFile, new LocalCacheProvider());
            services.SettingsManager = new SettingsManager(Logger.Instance, settingsProvider, settingsProvider);
            // Labels already taken: rows the validators reject.
            var spring = new NodalSpringDefinitionModel("Spr1", 100);
            Project.Model.NodalSpringDefinitions.Add(spring);
            // Case "B" takes the label of the first case, giving a duplicate the validator
            // rejects.
            var loadCase = new LoadCaseDefinitionModel("B", Project.Model.LoadCaseDefinitions[0].Label, false, LoadCaseType.Others);
            Project.Model.LoadCaseDefinitions.Add(loadCase);
            NodalSpringPanel();
            // The panels are created and activated before the notifications and not used again;
            // the assertions below check only the rows' error state.
            LoadCasePanel(new LoadCasesContext());

            services.MessageBus.NotifyProjectLoaded(Project.Model, isNewProject: true);
            services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates = false;
            services.MessageBus.NotifyProjectLoaded(Project.Model, isNewProject: false);
            // Neither the first notification, made with the setting's starting value, nor the one
            // for a project that is not new marked the rows.
            Assert.False(spring.HasErrors || loadCase.HasErrors);

            services.MessageBus.NotifyProjectLoaded(Project.Model, isNewProject: true);
            // Only a new project loaded with templates turned off validates the rows and flags
            // both duplicates.
            Assert.True(spring.HasErrors);
            Assert.True(loadCase.HasErrors);
        }
    }
}
