/*
 * Drives the reinforcement, soil and slab panels through their grids: adding rows that copy the
 * selected one, or the default definition when nothing is selected, removing only rows that
 * nothing uses, and marking the rows in use. Unlike the form panels, these factories do not
 * activate, so each test calls OnPanelActivated itself; the project-loaded test only constructs
 * the panels and then relies on their reaction to a message bus notice. ServiceRecorder, a
 * RealProxy over an interface, stands in for viewports, limits and settings: it answers getters
 * from a dictionary keyed by accessor name and records each call, so a test can check which
 * renderer methods a panel called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.Loads;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;
using Xunit;

namespace Program.Tests.ViewModels
{
    /// <summary>The reinforcement, soil and slab definition panels.</summary>
    public partial class DefinitionPanelsTests
    {
        /// <summary>
        /// The limits default to a fresh MatsLimits; a test can pass a recorder to set limits of
        /// its own.
        /// </summary>
        private DefineReinforcementPanelViewModel ReinforcementPanel(IMatsLimits limits = null) =>
            new DefineReinforcementPanelViewModel(View<IDefineReinforcementPanelView>(), services, limits ?? new MatsLimits());

        private DefineSoilPanelViewModel SoilPanel(IMatsLimits limits = null) =>
            new DefineSoilPanelViewModel(View<IDefineSoilPanelView>(), services, limits ?? new MatsLimits());

        /// <summary>
        /// Only the slab panel takes the message bus as a separate argument, here the same bus the
        /// services hold.
        /// </summary>
        private DefineSlabPanelViewModel SlabPanel(IMatsLimits limits = null) =>
            new DefineSlabPanelViewModel(View<IDefineSlabPanelView>(), services, services.MessageBus, limits ?? new MatsLimits());

        /// <summary>
        /// Runs the add command while it is allowed, but at most 10 times, so with one starting row
        /// the count cannot pass 11 even if the limit is higher.
        /// </summary>
        private static void AddWhileAllowed(DelegateCommand add)
        {
            for (var i = 0; i < 10 && add.CanExecute(null); i++)
            {
                add.Execute(null);
            }
        }

        [Fact]
        public void ReinforcementAddedRowCopiesTheSelectedOneUnderTheNextLabel()
        {
            var panel = ReinforcementPanel();
            panel.OnPanelActivated();
            // Edited values on the selected row, to show they carry over into the copy.
            panel.SelectedItem.YieldStrength = 75;
            panel.SelectedItem.YoungModulus = 30000;

            Assert.True(panel.AddNewRowCommand.CanExecute(null));
            panel.AddNewRowCommand.Execute(null);

            var added = panel.SelectedItem;
            Assert.Equal(new[] { "Reinf1", "Reinf2" }, Project.Model.ReinforcementDefinitions.Select(r => r.Label));
            // The copy goes at the end of the list and becomes the selection.
            Assert.Same(Project.Model.ReinforcementDefinitions[1], added);
            Assert.Equal((75d, 30000d), (added.YieldStrength, added.YoungModulus));
        }

        [Fact]
        public void ReinforcementInUseBySlabDefinitionIsKeptAndARemovedRowHandsTheSelectionOn()
        {
            var panel = ReinforcementPanel();
            panel.OnPanelActivated();
            panel.AddNewRowCommand.Execute(null);
            // Three rows now, Reinf1 to Reinf3, all copies of the first.
            panel.AddNewRowCommand.Execute(null);
            var rows = Project.Model.ReinforcementDefinitions;
            var (r1, r2, r3) = (rows[0], rows[1], rows[2]);

            // Slab1 uses Reinf1: it stays.
            panel.SelectedItem = r1;
            // The row in use stays, and the count remains 3.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(3, rows.Count);

            // The use is read from the slab definitions at the time of removal, not at activation;
            // the row that slides into the removed place is selected.
            var slab = Project.Model.SlabDefinitions[0];
            // Slab1 moves to r3 with no activation, freeing r1, which is still selected.
            slab.Reinforcement = r3;
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(new[] { r2, r3 }, rows);
            // r1 is gone and r2 slid into its place, so r2 is selected.
            Assert.Same(r2, panel.SelectedItem);

            // Removing the last row selects the new last row.
            slab.Reinforcement = r2;
            panel.SelectedItem = r3;
            // r3 is the last row and now unused, so it goes and r2, the new last row, is selected.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(new[] { r2 }, rows);
            Assert.Same(r2, panel.SelectedItem);

            // A single remaining row cannot be removed.
            Assert.False(panel.RemoveRowCommand.CanExecute(null));
        }

        [Fact]
        public void ReinforcementAssignedFlagsAreRebuiltFromTheSlabDefinitionsOnEachActivation()
        {
            var panel = ReinforcementPanel();
            panel.OnPanelActivated();
            panel.AddNewRowCommand.Execute(null);
            var rows = Project.Model.ReinforcementDefinitions;

            // This activation marks Reinf1, used by Slab1, and not the new copy.
            panel.OnPanelActivated();
            Assert.Equal(new[] { true, false }, rows.Select(r => r.IsAssigned));

            Project.Model.SlabDefinitions[0].Reinforcement = rows[1];
            // Moving the slab to the copy and activating again swaps both marks.
            panel.OnPanelActivated();
            Assert.Equal(new[] { false, true }, rows.Select(r => r.IsAssigned));
        }

        [Fact]
        public void SoilAddedRowCopiesTheSelectedOneUnderTheNextLabel()
        {
            var panel = SoilPanel();
            panel.OnPanelActivated();
            // Edited values on the selected soil, to show they carry over into the copy.
            panel.SelectedItem.SubgradeModulus = 90;
            panel.SelectedItem.AllowablePressure = 2.5;

            Assert.True(panel.AddNewRowCommand.CanExecute(null));
            panel.AddNewRowCommand.Execute(null);

            var added = panel.SelectedItem;
            Assert.Equal(new[] { "Soil1", "Soil2" }, Project.Model.SoilDefinitions.Select(s => s.Label));
            Assert.Same(Project.Model.SoilDefinitions[1], added);
            // The copy keeps both edited values.
            Assert.Equal((90d, 2.5d), (added.SubgradeModulus, added.AllowablePressure));
        }

        [Fact]
        public void SoilUsedByASlabDefinitionOrAPileIsKeptUntilAnActivationFindsItUnused()
        {
            var panel = SoilPanel();
            panel.OnPanelActivated();
            panel.AddNewRowCommand.Execute(null);
            var (soil1, soil2) = (Project.Model.SoilDefinitions[0], Project.Model.SoilDefinitions[1]);
            // Slab1 and Pile1 both use Soil1 to begin with.
            var (slab, pile) = (Project.Model.SlabDefinitions[0], Project.Model.PileDefinitions[0]);

            // Soil1 is used by Slab1 and Pile1; after Slab1 moves to Soil2, Pile1 still holds it.
            slab.Soil = soil2;
            panel.OnPanelActivated();
            Assert.Equal(new[] { true, true }, Project.Model.SoilDefinitions.Select(s => s.IsAssigned));
            panel.SelectedItem = soil1;
            // Soil1 is still used by the pile, so it stays.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(2, Project.Model.SoilDefinitions.Count);

            // The use is taken from the last activation: Soil1 goes only once an activation finds it unused.
            pile.Soil = soil2;
            // Soil1 is still selected; the pile no longer uses it, but the mark from the last
            // activation still protects it.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(2, Project.Model.SoilDefinitions.Count);
            panel.OnPanelActivated();
            // This activation finds Soil1 unused and clears its mark.
            Assert.Equal(new[] { false, true }, Project.Model.SoilDefinitions.Select(s => s.IsAssigned));
            panel.SelectedItem = soil1;
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(new[] { soil2 }, Project.Model.SoilDefinitions);
        }

        [Fact]
        public void SlabAddedRowCopiesTheSelectedOneAndSharesItsMaterials()
        {
            var panel = SlabPanel();
            panel.OnPanelActivated();
            var slab1 = panel.SelectedItem;
            // A thickness edit, to show it carries over into the copy.
            slab1.Thickness = 30;

            Assert.True(panel.AddNewRowCommand.CanExecute(null));
            panel.AddNewRowCommand.Execute(null);

            var added = panel.SelectedItem;
            Assert.Equal(new[] { "Slab1", "Slab2" }, Project.Model.SlabDefinitions.Select(s => s.Label));
            Assert.Same(Project.Model.SlabDefinitions[1], added);
            Assert.Equal(30, added.Thickness);
            // The copy refers to the same soil, concrete, reinforcement and design parameter
            // objects as the row it copies.
            Assert.Same(slab1.Soil, added.Soil);
            Assert.Same(slab1.Concrete, added.Concrete);
            Assert.Same(slab1.Reinforcement, added.Reinforcement);
            Assert.Same(slab1.DesignParameters, added.DesignParameters);
        }

        [Fact]
        public void SlabAssignedToAShapeIsFlaggedAndKept()
        {
            var panel = SlabPanel();
            panel.OnPanelActivated();
            panel.AddNewRowCommand.Execute(null);
            var (slab1, slab2) = (Project.Model.SlabDefinitions[0], Project.Model.SlabDefinitions[1]);
            var shape = new ShapeModel();
            Project.Model.Shapes.Add(shape);
            Project.Model.Shapes.Add(new ShapeModel()); // a shape without a slab matches no definition

            // Only the first shape gets a slab, the second one.
            shape.Assignments.SlabDefinition = slab2;
            panel.OnPanelActivated();
            // The shape with no slab marks no definition.
            Assert.Equal(new[] { false, true }, Project.Model.SlabDefinitions.Select(s => s.IsAssigned));

            // A row whose shape moved on goes back to unassigned.
            shape.Assignments.SlabDefinition = slab1;
            panel.OnPanelActivated();
            Assert.Equal(new[] { true, false }, Project.Model.SlabDefinitions.Select(s => s.IsAssigned));

            panel.SelectedItem = slab1;
            // slab1 is used by the shape, so it stays.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(2, Project.Model.SlabDefinitions.Count);
            panel.SelectedItem = slab2;
            // slab2 is now unused and goes, leaving slab1.
            panel.RemoveRowCommand.Execute(null);
            Assert.Equal(new[] { slab1 }, Project.Model.SlabDefinitions);
        }

        [Fact]
        public void SlabCommitRedrawsTheSlabsAndWhatDependsOnThem()
        {
            var renderer = new ServiceRecorder<IViewportsRenderer>();
            var viewports = new ServiceRecorder<IViewportsManager>();
            // The viewports recorder answers its Renderer getter with the renderer recorder, whose
            // Calls then list every call the panel made on it.
            viewports.Values["get_Renderer"] = renderer.Object;
            services.Viewports = viewports.Object;
            var panel = SlabPanel();
            panel.OnPanelActivated();

            // A commit with no edits still succeeds, and the renderer receives exactly one call,
            // RedrawSlabsAndDependencies.
            Assert.True(panel.CommitChanges().IsSuccessful);
            Assert.Equal(new[] { "RedrawSlabsAndDependencies" }, renderer.Calls);
        }

        // The slab editor's form hands an edited offset on with the rest of the slab it edits, the
        // editor picks no definition with another offset for it, and
        // with the definitions at their limit it refuses an offset that none of them has.
        [Fact]
        public void SlabEditorFormTakesTheEditedOffsetAsPartOfTheSlab()
        {
            services.UndoManager = new DefaultUndoManager();
            // A viewports recorder that answers every member with its default value.
            services.Viewports = new ServiceRecorder<IViewportsManager>().Object;
            var editor = new SlabPropertiesEditorViewModel(services, null, new AreaLoadEditorContext(services.UndoManager, null, null, null), null);
            var slab = Project.Model.SlabDefinitions[0];
            // The form edits Slab1 through the editor.
            var form = new SlabForm(editor, null, slab);

            // The edit reaches both the editor's working slab and the definition the editor
            // selects for it.
            form.Offset = 0.5;
            Assert.Equal(0.5, editor.TempSlab.Offset);
            Assert.Equal(0.5, editor.SelectedItem.Offset);

            // Fills the slab definitions up to the MatsLimits slab limit with copies of Slab1,
            // labelled after their position, straight into the model's list.
            while (Project.Model.SlabDefinitions.Count < new MatsLimits().SlabDefinitions)
            {
                Project.Model.SlabDefinitions.Add(new SlabDefinitionModel(slab) { Label = "Slab" + (Project.Model.SlabDefinitions.Count + 1) });
            }
            // 0.75 matches none of the definitions, and no new one can be added, so the form
            // reports an error on Offset.
            form.Offset = 0.75;
            Assert.NotEmpty(form.GetErrors(nameof(form.Offset)));
        }

        [Fact]
        public void WithNothingSelectedTheDefaultDefinitionIsAddedUnderAFreeLabel()
        {
            var defaults = services.DefaultDefinitions;

            var reinforcement = ReinforcementPanel();
            reinforcement.OnPanelActivated();
            // The edit would show up in a copy of the selected row; with the selection cleared,
            // the new row takes the default's value instead.
            reinforcement.SelectedItem.YieldStrength = 75;
            reinforcement.SelectedItem = null;
            reinforcement.AddNewRowCommand.Execute(null);
            // The new row still takes the next free label.
            Assert.Equal("Reinf2", reinforcement.SelectedItem.Label);
            Assert.Equal(defaults.GetDefaultReinforcementDefinition().YieldStrength, reinforcement.SelectedItem.YieldStrength);

            var soil = SoilPanel();
            soil.OnPanelActivated();
            soil.SelectedItem.SubgradeModulus = 90;
            soil.SelectedItem = null;
            soil.AddNewRowCommand.Execute(null);
            Assert.Equal("Soil2", soil.SelectedItem.Label);
            Assert.Equal(defaults.GetDefaultSoilDefinition().SubgradeModulus, soil.SelectedItem.SubgradeModulus);

            var slab = SlabPanel();
            slab.OnPanelActivated();
            slab.SelectedItem.Thickness = 30;
            slab.SelectedItem = null;
            slab.AddNewRowCommand.Execute(null);
            Assert.Equal("Slab2", slab.SelectedItem.Label);
            Assert.Equal(defaults.GetDefaultSlabDefinition().Thickness, slab.SelectedItem.Thickness);
        }

        [Fact]
        public void EachMaterialPanelStopsAddingRowsAtItsOwnLimit()
        {
            var limits = new ServiceRecorder<IMatsLimits>();
            // Only these three limits are set; any other IMatsLimits getter answers its type's
            // default.
            limits.Values["get_ReinforcementDefinitions"] = 2;
            limits.Values["get_SoilDefinitions"] = 3;
            limits.Values["get_SlabDefinitions"] = 4;

            var reinforcement = ReinforcementPanel(limits.Object);
            reinforcement.OnPanelActivated();
            AddWhileAllowed(reinforcement.AddNewRowCommand);
            var soil = SoilPanel(limits.Object);
            soil.OnPanelActivated();
            AddWhileAllowed(soil.AddNewRowCommand);
            var slab = SlabPanel(limits.Object);
            slab.OnPanelActivated();
            AddWhileAllowed(slab.AddNewRowCommand);

            // Each panel stopped at its own limit, not at another panel's.
            Assert.Equal(new[] { 2, 3, 4 }, new[] { Project.Model.ReinforcementDefinitions.Count, Project.Model.SoilDefinitions.Count, Project.Model.SlabDefinitions.Count });
        }

        [Fact]
        public void OnlyANewProjectWithoutTemplateDefinitionsRevalidatesTheMaterialRows()
        {
            // Load sets this recorder's StartupDefaultLoadDefinitionsFromTemplates getter before
            // each notice.
            var settings = new ServiceRecorder<ISettingsManager>();
            services.SettingsManager = settings.Object;
            // Constructed only: what each panel does on the project-loaded notice is set up
            // without activation.
            ReinforcementPanel();
            SoilPanel();
            SlabPanel();
            var model = Project.Model;
            // An empty label leaves each first row invalid once it is validated again.
            model.ReinforcementDefinitions[0].Label = model.SoilDefinitions[0].Label = model.SlabDefinitions[0].Label = "";
            var rows = new ValidatableDefinitionBase[] { model.ReinforcementDefinitions[0], model.SoilDefinitions[0], model.SlabDefinitions[0] };

            // Clears the three rows' errors, sends the project-loaded notice with the given flags
            // and returns which rows have errors again; a true means that panel revalidated its
            // row.
            bool[] Load(bool isNewProject, bool definitionsFromTemplates)
            {
                settings.Values["get_StartupDefaultLoadDefinitionsFromTemplates"] = definitionsFromTemplates;
                foreach (var row in rows) row.ClearValidationErrors();
                ((MessageBus)services.MessageBus).NotifyProjectLoaded(model, isNewProject);
                return rows.Select(row => row.HasErrors).ToArray();
            }

            // A new project whose definitions are not taken from templates: all three rows are
            // revalidated.
            Assert.Equal(new[] { true, true, true }, Load(true, false));
            // With definitions from templates, or for a project that is not new, no row is
            // revalidated.
            Assert.Equal(new[] { false, false, false }, Load(true, true));
            Assert.Equal(new[] { false, false, false }, Load(false, false));
        }

        /// <summary>
        /// A service the panels call, as a proxy of its interface: the names of the members called are
        /// recorded, getters answer from Values (key "get_Name"), everything else with the default value.
        /// </summary>
        internal sealed class ServiceRecorder<T> : RealProxy where T : class
        {
            /// <summary>
            /// GetTransparentProxy gives an object that implements T and passes each member call to
            /// Invoke.
            /// </summary>
            public ServiceRecorder() : base(typeof(T)) => Object = (T)GetTransparentProxy();

            public T Object { get; }

            /// <summary>
            /// Method names in call order, with getters as get_ and event subscriptions as add_.
            /// </summary>
            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// Answers by method name; getters use the get_ form, and each subscribed event handler
            /// is stored under the event's own name.
            /// </summary>
            public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

            public override IMessage Invoke(IMessage message)
            {
                // Member calls reach the proxy as method call messages, so the cast gives access
                // to the arguments.
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                Calls.Add(method.Name);
                if (method.Name.StartsWith("add_"))
                {
                    // An event's handler, for the test to raise it as the real object would.
                    Values[method.Name.Substring(4)] = call.Args[0];
                }

                // A missing value-type answer is made with Activator, giving 0 or false for a
                // getter with no entry, since null cannot stand for a value type; a void method is
                // left at null, as is a missing reference-type answer.
                if (!Values.TryGetValue(method.Name, out var value) && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                {
                    value = Activator.CreateInstance(method.ReturnType);
                }

                // The reply carries the value, no out arguments and the call's own context and
                // message back to the caller.
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
