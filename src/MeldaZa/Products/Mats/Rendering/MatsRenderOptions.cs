/*
 * Holds one viewport's display options as change-notifying properties, each setter going through
 * the base SetProperty, plus static lists of the choices the label and alignment pickers show. The
 * display flags for model items, grid, loads and units start on; extrusion, contours, mesh and the
 * per-object labels start off, sizes start at 100 and the text coefficient at 1. HideAll switches
 * every flag off but leaves sizes, text categories, the colour filter, the alignment and the cache
 * alone. CopyTo and CopyFrom move the same set of values between two instances through the
 * setters, without the static lists or RenderOptionsCache.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// What a viewport shows and how: the display options its renderers read. Sizes are percentages.
    /// </summary>
    public sealed class MatsRenderOptions : NotifyPropertyChangedObjectBase
    {
        /// <summary>
        /// The texts a slab, column or pile can be labelled with, for the panels' lists.
        /// </summary>
        public static ObservableCollection<ComboItem<ObjectTextCategory>> SlabTextCategories { get; } = Categories(
            ObjectTextCategory.Label, ObjectTextCategory.ID, ObjectTextCategory.Thickness, ObjectTextCategory.Soil,
            ObjectTextCategory.Concrete, ObjectTextCategory.Reinforcement, ObjectTextCategory.DesignParam);

        /// <summary>
        /// Static, so each list is one instance shared by every viewport and panel; changing its
        /// items changes the choices everywhere.
        /// </summary>
        public static ObservableCollection<ComboItem<ObjectTextCategory>> ColumnTextCategories { get; } = Categories(
            ObjectTextCategory.Label, ObjectTextCategory.ID);

        /// <summary>
        /// Items are built in the order given, each showing the enum member's name from ToString.
        /// </summary>
        public static ObservableCollection<ComboItem<ObjectTextCategory>> PileTextCategories { get; } = Categories(
            ObjectTextCategory.Label, ObjectTextCategory.ID, ObjectTextCategory.Material, ObjectTextCategory.Soil);

        /// <summary>
        /// Nodes offer the same two choices as columns, but as a separate collection.
        /// </summary>
        public static ObservableCollection<ComboItem<ObjectTextCategory>> NodeTextCategories { get; } = Categories(
            ObjectTextCategory.Label, ObjectTextCategory.ID);

        /// <summary>
        /// Where slabs sit on their level in the extruded view, for the display options' list.
        /// </summary>
        public static ObservableCollection<ComboItem<SlabsAlignmentInExtrudeView>> SlabAlignments { get; } =
            new ObservableCollection<ComboItem<SlabsAlignmentInExtrudeView>>(
                ((SlabsAlignmentInExtrudeView[])Enum.GetValues(typeof(SlabsAlignmentInExtrudeView))).Select(a => new ComboItem<SlabsAlignmentInExtrudeView>(a, a.ToString())));

        /// <summary>
        /// Flags from here to _showPointLoadTexts start on, so a new instance shows the model with
        /// grid, loads and units.
        /// </summary>
        private bool _showSlabs = true;
        private bool _showGrid = true;
        private bool _showNodes = true;
        private bool _showGridDimensions = true;
        private bool _showColumns = true;
        private bool _showPiles = true;
        private bool _showSlavedAndFixed = true;
        private bool _showSprings = true;
        private bool _showPointLoads = true;
        private bool _showAreaLoads = true;
        private bool _showGridLabels = true;
        private bool _showLoads = true;
        private bool _showUnits = true;
        private bool _showPointLoadTexts = true;
        /// <summary>
        /// Extruded view, contours, mesh and every label flag start off.
        /// </summary>
        private bool _extrude = false;
        private bool _showContours = false;
        private bool _showMesh = false;
        private bool _showColumnLabels = false;
        private bool _showSlabLabels = false;
        private bool _showPileLabels = false;
        private bool _showRestraintLabels = false;
        private bool _showMeshElementIdLabel = false;
        private bool _showMeshJointIdLabel = false;
        private bool _showNodeLabels = false;
        private bool _contoursShowDeformed = false;
        private bool _contoursShowElements = false;
        private bool _contoursShowOriginalShape = false;
        /// <summary>
        /// These three flags record whether a view mode was on; this class only stores and copies
        /// them, and HideAll and CopyTo treat them like any other flag.
        /// </summary>
        private bool _wasExtrudePreviouslyEnabled = false;
        private bool _wasMeshPreviousleEnabled = false;
        private bool _wasContoursPreviouslyEnabled = false;
        private bool _hideModel = false;
        private double _pointLoadSize = 100;
        private double _restraintsSize = 100;
        private double _deformedContourSize = 100;
        private double _labelSize = 100;
        /// <summary>
        /// Unlike the sizes above, starts at 1, not 100.
        /// </summary>
        private double _batchProcessingTextCoefficient = 1;
        /// <summary>
        /// Null until set; HideAll leaves it as it is.
        /// </summary>
        private string _nodesLoadCasePointLoadColorFilter;
        /// <summary>
        /// Each object kind is labelled by its Label text until another category is chosen.
        /// </summary>
        private ObjectTextCategory _selectedSlabTextCategory = ObjectTextCategory.Label;
        private ObjectTextCategory _selectedColumnTextCategory = ObjectTextCategory.Label;
        private ObjectTextCategory _selectedPileTextCategory = ObjectTextCategory.Label;
        private ObjectTextCategory _selectedNodeTextCategory = ObjectTextCategory.Label;
        /// <summary>
        /// Extruded slabs start aligned at the bottom; HideAll leaves this alone.
        /// </summary>
        private SlabsAlignmentInExtrudeView _slabsAlignmentInExtrudeView = SlabsAlignmentInExtrudeView.Bottom;

        /// <summary>
        /// Like every setter here, goes through the base SetProperty; no setter checks ranges or
        /// ties one option to another.
        /// </summary>
        public bool ShowSlabs { get => _showSlabs; set => SetProperty(ref _showSlabs, value); }

        public bool ShowGrid { get => _showGrid; set => SetProperty(ref _showGrid, value); }

        public bool ShowNodes { get => _showNodes; set => SetProperty(ref _showNodes, value); }

        public bool ShowGridDimensions { get => _showGridDimensions; set => SetProperty(ref _showGridDimensions, value); }

        public bool ShowColumns { get => _showColumns; set => SetProperty(ref _showColumns, value); }

        public bool ShowPiles { get => _showPiles; set => SetProperty(ref _showPiles, value); }

        public bool ShowSlavedAndFixed { get => _showSlavedAndFixed; set => SetProperty(ref _showSlavedAndFixed, value); }

        public bool ShowSprings { get => _showSprings; set => SetProperty(ref _showSprings, value); }

        public bool ShowPointLoads { get => _showPointLoads; set => SetProperty(ref _showPointLoads, value); }

        public bool ShowAreaLoads { get => _showAreaLoads; set => SetProperty(ref _showAreaLoads, value); }

        public bool ShowGridLabels { get => _showGridLabels; set => SetProperty(ref _showGridLabels, value); }

        /// <summary>
        /// ShowLoads is a separate flag from ShowPointLoads and ShowAreaLoads; this class does not
        /// combine them.
        /// </summary>
        public bool ShowLoads { get => _showLoads; set => SetProperty(ref _showLoads, value); }

        public bool ShowUnits { get => _showUnits; set => SetProperty(ref _showUnits, value); }

        public bool ShowPointLoadTexts { get => _showPointLoadTexts; set => SetProperty(ref _showPointLoadTexts, value); }

        /// <summary>
        /// Setting Extrude changes no other option here, WasExtrudePreviouslyEnabled included.
        /// </summary>
        public bool Extrude { get => _extrude; set => SetProperty(ref _extrude, value); }

        /// <summary>
        /// ShowContours and the three ContoursShow flags are independent here; turning contours off
        /// leaves those flags as they are.
        /// </summary>
        public bool ShowContours { get => _showContours; set => SetProperty(ref _showContours, value); }

        public bool ShowMesh { get => _showMesh; set => SetProperty(ref _showMesh, value); }

        public bool ShowColumnLabels { get => _showColumnLabels; set => SetProperty(ref _showColumnLabels, value); }

        public bool ShowSlabLabels { get => _showSlabLabels; set => SetProperty(ref _showSlabLabels, value); }

        public bool ShowPileLabels { get => _showPileLabels; set => SetProperty(ref _showPileLabels, value); }

        public bool ShowRestraintLabels { get => _showRestraintLabels; set => SetProperty(ref _showRestraintLabels, value); }

        public bool ShowMeshElementIdLabel { get => _showMeshElementIdLabel; set => SetProperty(ref _showMeshElementIdLabel, value); }

        public bool ShowMeshJointIdLabel { get => _showMeshJointIdLabel; set => SetProperty(ref _showMeshJointIdLabel, value); }

        public bool ShowNodeLabels { get => _showNodeLabels; set => SetProperty(ref _showNodeLabels, value); }

        public bool ContoursShowDeformed { get => _contoursShowDeformed; set => SetProperty(ref _contoursShowDeformed, value); }

        public bool ContoursShowElements { get => _contoursShowElements; set => SetProperty(ref _contoursShowElements, value); }

        public bool ContoursShowOriginalShape { get => _contoursShowOriginalShape; set => SetProperty(ref _contoursShowOriginalShape, value); }

        public bool WasExtrudePreviouslyEnabled { get => _wasExtrudePreviouslyEnabled; set => SetProperty(ref _wasExtrudePreviouslyEnabled, value); }

        public bool WasMeshPreviousleEnabled { get => _wasMeshPreviousleEnabled; set => SetProperty(ref _wasMeshPreviousleEnabled, value); }

        public bool WasContoursPreviouslyEnabled { get => _wasContoursPreviouslyEnabled; set => SetProperty(ref _wasContoursPreviouslyEnabled, value); }

        /// <summary>
        /// HideModel starts false and HideAll also sets it false, so HideAll never hides the model
        /// through this flag.
        /// </summary>
        public bool HideModel { get => _hideModel; set => SetProperty(ref _hideModel, value); }

        public double PointLoadSize { get => _pointLoadSize; set => SetProperty(ref _pointLoadSize, value); }

        public double RestraintsSize { get => _restraintsSize; set => SetProperty(ref _restraintsSize, value); }

        public double DeformedContourSize { get => _deformedContourSize; set => SetProperty(ref _deformedContourSize, value); }

        /// <summary>
        /// LabelSize, like the other sizes, has no lower bound here; 0 or a negative value is
        /// stored as given.
        /// </summary>
        public double LabelSize { get => _labelSize; set => SetProperty(ref _labelSize, value); }

        public double BatchProcessingTextCoefficient { get => _batchProcessingTextCoefficient; set => SetProperty(ref _batchProcessingTextCoefficient, value); }

        /// <summary>
        /// Stored and copied as given; nothing here checks it against the load cases.
        /// </summary>
        public string NodesLoadCasePointLoadColorFilter { get => _nodesLoadCasePointLoadColorFilter; set => SetProperty(ref _nodesLoadCasePointLoadColorFilter, value); }

        /// <summary>
        /// Any enum value can be set; no setter checks it against the matching static list.
        /// </summary>
        public ObjectTextCategory SelectedSlabTextCategory { get => _selectedSlabTextCategory; set => SetProperty(ref _selectedSlabTextCategory, value); }

        public ObjectTextCategory SelectedColumnTextCategory { get => _selectedColumnTextCategory; set => SetProperty(ref _selectedColumnTextCategory, value); }

        public ObjectTextCategory SelectedPileTextCategory { get => _selectedPileTextCategory; set => SetProperty(ref _selectedPileTextCategory, value); }

        public ObjectTextCategory SelectedNodeTextCategory { get => _selectedNodeTextCategory; set => SetProperty(ref _selectedNodeTextCategory, value); }

        /// <summary>
        /// The user's values of the options the current scope forces, put back when the scope changes.
        /// </summary>
        public System.Collections.Generic.Dictionary<ViewModels.DisplayOptions.ForcedOption, bool> RenderOptionsCache { get; set; }

        public SlabsAlignmentInExtrudeView SlabsAlignmentInExtrudeView { get => _slabsAlignmentInExtrudeView; set => SetProperty(ref _slabsAlignmentInExtrudeView, value); }

        /// <summary>Switches every flag off (a diagram then turns on what it shows).</summary>
        public void HideAll()
        {
            // Each flag is written through its own setter, one after another, so a listener can
            // observe the options part-way through.
            ShowSlabs = false;
            ShowGrid = false;
            ShowNodes = false;
            ShowGridDimensions = false;
            ShowColumns = false;
            ShowPiles = false;
            ShowSlavedAndFixed = false;
            ShowSprings = false;
            ShowPointLoads = false;
            ShowAreaLoads = false;
            ShowGridLabels = false;
            ShowLoads = false;
            ShowUnits = false;
            ShowPointLoadTexts = false;
            // Extrude, contours and mesh go off along with the display flags.
            Extrude = false;
            ShowContours = false;
            ShowMesh = false;
            // Every label flag is cleared, though each object kind's selected text category is
            // kept for when labels return.
            ShowColumnLabels = false;
            ShowSlabLabels = false;
            ShowPileLabels = false;
            ShowRestraintLabels = false;
            ShowMeshElementIdLabel = false;
            ShowMeshJointIdLabel = false;
            ShowNodeLabels = false;
            ContoursShowDeformed = false;
            ContoursShowElements = false;
            ContoursShowOriginalShape = false;
            // The Was flags are cleared as well, so whatever they recorded before HideAll is lost.
            WasExtrudePreviouslyEnabled = false;
            WasMeshPreviousleEnabled = false;
            WasContoursPreviouslyEnabled = false;
            // HideAll leaves nothing visible through these flags, but a later CopyFrom of a saved
            // instance restores them all.
            HideModel = false;
        }

        /// <summary>
        /// Shared builder for the four text-category lists: one ComboItem per category, in argument
        /// order, labelled with the enum name.
        /// </summary>
        private static ObservableCollection<ComboItem<ObjectTextCategory>> Categories(params ObjectTextCategory[] categories) =>
            new ObservableCollection<ComboItem<ObjectTextCategory>>(categories.Select(c => new ComboItem<ObjectTextCategory>(c, c.ToString())));

        /// <summary>
        /// A null source is ignored through the null-conditional call, leaving this instance
        /// unchanged.
        /// </summary>
        public void CopyFrom(MatsRenderOptions other) => other?.CopyTo(this);

        /// <summary>
        /// A null target throws NullReferenceException on the first assignment.
        /// </summary>
        public void CopyTo(MatsRenderOptions target)
        {
            // Values are written one property at a time through the target's setters, so the
            // target passes through mixed states between the first and last line.
            target.ShowSlabs = ShowSlabs;
            target.ShowGrid = ShowGrid;
            target.ShowNodes = ShowNodes;
            target.ShowGridDimensions = ShowGridDimensions;
            target.ShowColumns = ShowColumns;
            target.ShowPiles = ShowPiles;
            target.ShowSlavedAndFixed = ShowSlavedAndFixed;
            target.ShowSprings = ShowSprings;
            target.ShowPointLoads = ShowPointLoads;
            target.ShowAreaLoads = ShowAreaLoads;
            target.ShowGridLabels = ShowGridLabels;
            target.ShowLoads = ShowLoads;
            target.ShowUnits = ShowUnits;
            target.ShowPointLoadTexts = ShowPointLoadTexts;
            // Mode flags are copied like display flags, Was flags included, so the target keeps
            // the source's recorded previous state.
            target.Extrude = Extrude;
            target.ShowContours = ShowContours;
            target.ShowMesh = ShowMesh;
            target.ShowColumnLabels = ShowColumnLabels;
            target.ShowSlabLabels = ShowSlabLabels;
            target.ShowPileLabels = ShowPileLabels;
            target.ShowRestraintLabels = ShowRestraintLabels;
            target.ShowMeshElementIdLabel = ShowMeshElementIdLabel;
            target.ShowMeshJointIdLabel = ShowMeshJointIdLabel;
            target.ShowNodeLabels = ShowNodeLabels;
            target.ContoursShowDeformed = ContoursShowDeformed;
            target.ContoursShowElements = ContoursShowElements;
            target.ContoursShowOriginalShape = ContoursShowOriginalShape;
            target.WasExtrudePreviouslyEnabled = WasExtrudePreviouslyEnabled;
            target.WasMeshPreviousleEnabled = WasMeshPreviousleEnabled;
            target.WasContoursPreviouslyEnabled = WasContoursPreviouslyEnabled;
            target.HideModel = HideModel;
            // Sizes and the text coefficient are copied as plain numbers, without any scaling
            // between instances.
            target.PointLoadSize = PointLoadSize;
            target.RestraintsSize = RestraintsSize;
            target.DeformedContourSize = DeformedContourSize;
            target.LabelSize = LabelSize;
            target.BatchProcessingTextCoefficient = BatchProcessingTextCoefficient;
            // The filter string is shared by reference; strings are immutable, so the two
            // instances cannot affect each other through it.
            target.NodesLoadCasePointLoadColorFilter = NodesLoadCasePointLoadColorFilter;
            target.SelectedSlabTextCategory = SelectedSlabTextCategory;
            target.SelectedColumnTextCategory = SelectedColumnTextCategory;
            target.SelectedPileTextCategory = SelectedPileTextCategory;
            target.SelectedNodeTextCategory = SelectedNodeTextCategory;
            // RenderOptionsCache is not copied, so each instance keeps its own cache, which stays
            // null on a new instance until assigned.
            target.SlabsAlignmentInExtrudeView = SlabsAlignmentInExtrudeView;
        }
    }
}
