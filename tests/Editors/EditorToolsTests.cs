using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Input;
using App.Factories;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.Columns.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Nodes;
using MeldaZa.Products.Mats.Editor.Nodes.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Editor.Slabs.Tools;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Definitions;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.Viewports.API;
using Xunit;
using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using DrawingPoint = System.Drawing.Point;
using Point3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;

namespace Program.Tests.Editors
{
    /// <summary>
    /// The editor's tools in a 200 x 100 pixel viewport whose camera looks at (5, 5) from 10 units
    /// away, so that one unit is 10 pixels and the world point (5, 5) is at the centre.
    /// </summary>
    public class EditorToolsTests
    {
        private readonly ProjectContext project = new ProductModel.ProductModelTests().Project();
        private readonly EditorContext context;
        private readonly MatsEditor editor;
        private readonly IViewportsRenderer renderer = new Fake<IViewportsRenderer>().Object;

        public EditorToolsTests()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var provider = new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider());
            var settings = new SettingsManager(Logger.Instance, provider, provider);
            context = new EditorContext(settings, project, project.UndoManager, new SnappingProviderCache(settings), new Fake<MeldaZa.Products.Mats.Rendering.API.IModelRenderingContext>().Object, null, false, false);
            editor = (MatsEditor)context.Editor;
            editor.Width = 200;
            editor.Height = 100;
            editor.Camera.Target = new devDept.Geometry.Point3D(5, 5);
            editor.Camera.Distance = 10;
            editor.UpdateExtremeCoordinates();
        }

        // Select scope: the box dragged with the mouse (screen pixels, Y down) is drawn by the
        // tools' helper in the viewport's pixels (Y up), and the objects wholly inside it are picked.
        [Fact]
        public void BoxDraggedOnScreenPicksTheObjectsInsideIt()
        {
            var inside = Node(1, 1);
            Node(8, 8);
            var slab = new ShapeModel(new MeldaZa.CoreAssets.Geometry.Data.PolygonData(new[] { new Point3D(0.5, 0.5, 0), new Point3D(2.5, 0.5, 0), new Point3D(2.5, 2.5, 0), new Point3D(0.5, 2.5, 0), new Point3D(0.5, 0.5, 0) }));
            project.Model.Shapes.Add(slab);

            // From (0, 0.1) to (4, 3) in the world.
            var box = ToolsHelper.DrawSelectionBox(new DrawingPoint(50, 99), new DrawingPoint(90, 70), editor, editor.renderContext, renderer);
            var picked = context.Selection.Selector.GetBy(box);

            Assert.Equal(new[] { inside }, picked.Nodes);
            Assert.Equal(new[] { slab }, picked.Slabs);
        }

        // Nodes scope, nodes along a line (3 of them): the start and end points typed in the
        // viewport (1, Tab, 1, Enter, then 5, Tab, 1, Enter) are each taken once.
        [Fact]
        public void TypedCoordinatesReachTheActiveToolAndPlaceNodesAlongALine()
        {
            var bus = new MessageBus();
            var services = Services(bus);
            var limits = new MatsLimitsService(project, new MatsLimits(), null, null);
            var toolbar = new NodesEditorScopeToolbarManager(services, new AddSingleNodeTool(services, limits),
                new AddMultipleNodesTool(services, new MatsLimits(), limits), new AddCircularNodesTool(services, limits));
            toolbar.Activate();
            toolbar.ActivateTool(toolbar.AddMultipleNodesWrapper);
            bus.NotifyMultipleNodesParametersChanged(MultipleNodesType.NumberOfNodes, 3, 0);

            foreach (var key in new[] { Key.D1, Key.Tab, Key.D1, Key.Enter, Key.D5, Key.Tab, Key.D1, Key.Enter })
            {
                Assert.True(editor.DynamicInput.HandleKey(key));
            }

            Assert.Equal(new[] { "1,1", "3,1", "5,1" }, project.Model.Nodes.Select(n => n.Location.X + "," + n.Location.Y));
            Assert.False(editor.DynamicInput.IsOpen);
        }

        // Slabs scope, rectangle: after the corner (1, Tab, 1, Enter), the width 0 is refused
        // ("dimension is too small"); a valid height typed after it (Tab, 3) does not let Enter
        // take the zero-width slab, and the input stays open with the error shown.
        [Fact]
        public void RefusedTypedValueIsNotTakenAfterAnotherFieldIsTyped()
        {
            var tool = new AddRectangleSlabTool(Services(new MessageBus(), ("get_Validators", new Fake<IModelValidators>(("get_SlabValidator", new SlabValidator(project))).Object)));
            editor.ActiveTool = tool;
            tool.OnActivated();

            foreach (var key in new[] { Key.D1, Key.Tab, Key.D1, Key.Enter, Key.D0, Key.Tab, Key.D3, Key.Enter })
            {
                Assert.True(editor.DynamicInput.HandleKey(key));
            }

            Assert.Empty(project.Model.Shapes);
            Assert.True(editor.DynamicInput.IsOpen);
            Assert.NotNull(editor.DynamicInput.ErrorMessage);
        }

        // Select scope, clicks without Ctrl: a click on a node selects it in place of what was
        // selected, and a click on empty space clears the selection.
        [Fact]
        public void PlainClickReplacesTheSelectionAndEmptySpaceClearsIt()
        {
            Node(2, 5);
            var second = Node(8, 5);
            SelectScope(new MessageBus());

            Click(2, 5);
            Click(8, 5);
            Assert.Equal(new[] { second }, context.Selection.Nodes.SelectedObjects);

            Click(5, 8);
            Assert.Empty(context.Selection.Nodes.SelectedObjects);
        }

        // Select scope, copying the nodes (1, 1) and (2, 1) by one unit along their row: the copy
        // of the first lands on the second, which takes it over, so no two nodes share a place.
        [Fact]
        public void CopyLandingOnAnotherCopiedNodeAddsNoSecondNodeThere()
        {
            var nodes = new List<NodeModel> { Node(1, 1), Node(2, 1) };
            SelectScope(new MessageBus());

            CopyObjectsHelper.CopyObjects(new StorageModelConverter(project.UndoManager, new ApplicationFacade()), context, nodes, new List<NodeModel>(), new List<NodeModel>(), new List<ShapeModel>(), new DataPoint(1, 0));

            Assert.Equal(new[] { 1d, 2, 3 }, project.Model.Nodes.Where(n => n.Location.Y == 1).Select(n => n.Location.X).OrderBy(x => x));
        }

        // Select scope, offsetting the slab (4 x 4 at the origin) selected with a click: its bottom
        // edge dragged down by 2, then the offset tool through the typed point (6, 2), 2 outside it.
        [Fact]
        public void SelectedSlabEdgeDragAndOffsetThroughAPointReshapeIt()
        {
            var slab = new ShapeModel(new MeldaZa.CoreAssets.Geometry.Data.PolygonData(new[] { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 4, 0), new Point3D(0, 4, 0), new Point3D(0, 0, 0) }));
            project.Model.Shapes.Add(slab);
            var toolbar = SelectScope(new MessageBus());
            Click(2, 2);

            Click(2, 0, 2, -2);
            Assert.Equal(new[] { "0,-2", "4,-2", "4,4", "0,4", "0,-2" }, slab.Polygons[0].Points2D.Select(p => p.X + "," + p.Y));

            toolbar.ActivateToolCommand.Execute(toolbar.OffsetWrapper);
            foreach (var key in new[] { Key.D6, Key.Tab, Key.D2, Key.Enter })
            {
                Assert.True(editor.DynamicInput.HandleKey(key));
            }

            var points = slab.Polygons[0].Points2D.ToList();
            Assert.Equal(new[] { -2d, 6, -4, 6 }, new[] { points.Min(p => p.X), points.Max(p => p.X), points.Min(p => p.Y), points.Max(p => p.Y) }.Select(v => Math.Round(v, 6)));
        }

        // Columns scope, a click on a node before any column is chosen: the node gets no column.
        [Fact]
        public void ClickBeforeAColumnIsChosenGivesTheNodeNoColumn()
        {
            var node = Node(2, 5);
            context.SnappingCache.UpdateSnappingCache(project);
            editor.ActiveTool = new AddColumnTool(Services(new MessageBus()), new MatsLimitsService(project, new MatsLimits(), null, null));

            Click(2, 5);

            Assert.Null(node.Assignments.ColumnDefinition);
        }

        /// <summary>The select scope's tool bar and tools, as the program joins them, with Select on.</summary>
        private SelectEditorScopeToolbarManager SelectScope(MessageBus bus)
        {
            var editing = new EditorService(project.UndoManager, null, null, null, null, project, new Fake<IViewportsManager>(("get_Renderer", renderer)).Object);
            var services = Services(bus, ("get_Editor", editing), ("get_SnappingCache", context.SnappingCache));
            var invalidator = new Fake<IContextsSelectStateInvalidator>().Object;
            var limits = new MatsLimitsService(project, new MatsLimits(), null, null);
            var (vertical, horizontal) = (new VerticalNodesAlignmentTool(services, invalidator), new HorizontalNodesAlignmentTool(services, invalidator));
            var (merge, split, offset) = (new MergeSlabsTool(services, invalidator), new SplitSlabsTool(services, invalidator), new OffsetSlabsTool(services));
            var (copy, move) = (new CopyModelTool(services, invalidator, limits), new MoveModelTool(services));
            var tool = new SelectObjectsTool(services, merge, split, offset, vertical, horizontal, copy, move, invalidator, new ModelClipboardService(project.UndoManager), limits);
            var toolbar = new SelectEditorScopeToolbarManager(services.Viewports, bus, vertical, editing, horizontal, merge, split, offset, tool, move, copy, invalidator);
            toolbar.Activate();
            context.RenderOptions.NodesLoadCasePointLoadColorFilter = project.Model.LoadCaseDefinitions.First().Case;
            return toolbar;
        }

        /// <summary>The mouse moved to the world point and pressed, moved to the second point if one is given, and released, as the editor hands it to its active tool.</summary>
        private void Click(double x, double y, double? toX = null, double? toY = null)
        {
            DrawingPoint Screen(double px, double py) => new DrawingPoint((int)(100 + (px - 5) * 10), (int)(50 - (py - 5) * 10));
            var (from, to) = (new devDept.Geometry.Point3D(x, y), new devDept.Geometry.Point3D(toX ?? x, toY ?? y));
            var tool = editor.ActiveTool;
            tool.HandleMouseMove(new MouseEventArgs(Mouse.PrimaryDevice, 0), Screen(x, y), from);
            tool.HandleMouseDown(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left), Screen(x, y), from);
            if (toX != null)
            {
                tool.HandleMouseMove(new MouseEventArgs(Mouse.PrimaryDevice, 0), Screen(to.X, to.Y), to);
            }

            tool.HandleMouseUp(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left), Screen(to.X, to.Y), to);
        }

        /// <summary>The tools' services over this viewport, as the editor's tools get them.</summary>
        private IToolServices Services(MessageBus bus, params (string Member, object Value)[] more)
        {
            var viewport = new Fake<IModelEditorViewport>(("get_Editor", editor), ("get_EditorContext", context)).Object;
            return new Fake<IToolServices>(new[]
            {
                ("get_Viewports", (object)new Fake<IViewportsManager>(("get_ActiveViewport", viewport), ("get_ActiveEditor", viewport), ("get_Renderer", renderer)).Object),
                ("get_ProjectContext", project), ("get_UndoManager", project.UndoManager), ("get_SettingsManager", context.Settings),
                ("get_Renderer", renderer), ("get_MessageBus", bus)
            }.Concat(more).ToArray()).Object;
        }

        private NodeModel Node(double x, double y)
        {
            var node = project.Model.CreateNewNodeWithId();
            node.Location = new DataPoint(x, y);
            project.Model.Nodes.Add(node);
            return node;
        }

        /// <summary>A service the test needs only a few values of: members answer from those, or with their type's default.</summary>
        private sealed class Fake<T> : RealProxy where T : class
        {
            private readonly Dictionary<string, object> values;

            public Fake(params (string Member, object Value)[] values) : base(typeof(T))
            {
                this.values = values.ToDictionary(v => v.Member, v => v.Value);
                Object = (T)GetTransparentProxy();
            }

            public T Object { get; }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                if (!values.TryGetValue(method.Name, out var value) && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                {
                    value = Activator.CreateInstance(method.ReturnType);
                }
                else if (value == null && method.ReturnType.IsInterface)
                {
                    // A service of a service answers the same way (e.g. the renderers' parts).
                    var fake = (RealProxy)Activator.CreateInstance(typeof(Fake<>).MakeGenericType(method.ReturnType), new object[] { new (string, object)[0] });
                    value = values[method.Name] = fake.GetTransparentProxy();
                }

                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
