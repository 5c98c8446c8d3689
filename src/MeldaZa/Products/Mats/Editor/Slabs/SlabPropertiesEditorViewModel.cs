/*
 * Runs the slab properties panel in two modes. In select mode it shows and edits the slabs
 * selected in the active editor. Otherwise it holds the definition and shape type for new slabs
 * and broadcasts them on the message bus. Viewport, model, message-bus and undo events all lead to
 * RefreshSlabDefinitionsAndSelectedItem or HandleSlabsSelectionChanged, which rebuild
 * SlabDefinitions from the project, choose SelectedItem and set the visibility flags. The shared
 * flag changingSlabDefinitionAndType lets setters update the panel without writing back to the
 * slabs. Changes to the model go through UndoAction.Run or Services.Editor.Edit, and IsActive, set
 * by Activate and Deactivate, gates the refresh on model change.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Loads;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using MeldaZa.Products.Mats.Editor.API;
using ReportValidation;

namespace MeldaZa.Products.Mats.Editor.Slabs
{
    internal sealed class SlabPropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        private readonly IView view;

        private string emptyComboBoxText;
        /// <summary>
        /// Set true when select mode assigns a definition that is not yet in the project; changing
        /// it back to false adds SelectedItem to the project's definitions.
        /// </summary>
        private bool slabDefinitionIsChangingInSelectMode;
        /// <summary>
        /// Guard flag: while true, the SlabType setter neither writes Opening to selected slabs nor
        /// applies default properties, and ModifyShapeOrPosition returns without touching geometry.
        /// </summary>
        private bool changingSlabDefinitionAndType;
        private SlabDefinitionModel selectedItem;
        /// <summary>
        /// Definition built from the form values; HandleCurrentSlabParameterChange either maps it
        /// onto an equal project definition or lists it under a fresh label.
        /// </summary>
        private SlabDefinitionModel tempSlab;
        private SlabForm slabForm;
        /// <summary>
        /// Recorded only outside select mode, so that after a refresh replaces the definition
        /// instances the same definition can be found again by label.
        /// </summary>
        private string lastSelectedItemLabel;
        private ShapeType slabType;
        /// <summary>
        /// While true, MyExecuteSelectionChangeCommand returns at once, so a selection change made
        /// during a refresh never assigns a definition to slabs.
        /// </summary>
        private bool updateSelectedItemSilently;
        private bool areAnySlabsSelected;
        private bool propertiesExpanderVisibility = true;
        private bool sectionExpanderVisibility = true;
        private bool thicknessControlsVisibility = true;
        private bool positionAndSizeVisibility;
        private bool loadsVisibility;
        /// <summary>
        /// For a polygon slab the position is the bounding box's top-left corner; for a circle it
        /// is the centre.
        /// </summary>
        private double positionX;
        private double positionY;
        /// <summary>
        /// Width and height of the bounding box; for a circle DimensionX holds the diameter and
        /// DimensionY is not written.
        /// </summary>
        private double dimensionX;
        private double dimensionY;
        private bool isSlabCircural;

        /// <summary>
        /// Builds the commands and subscribes to viewport, project-model, message-bus and
        /// undo-manager events; the area-load sub-editor starts in select mode.
        /// </summary>
        public SlabPropertiesEditorViewModel(IViewModelServices services, IDefinitionsMainViewModel definitionsMainViewModel, API.IAreaLoadEditorContext areaLoadEditorContext, IView view)
            : base(services, view)
        {
            this.definitionsMainViewModel = definitionsMainViewModel;
            this.view = view;

            GoToTheSlabDefinitionCommand = new DelegateCommand(MyExecuteGoToTheSlabDefinitionCommand);
            GoToTheSoilDefinitionCommand = new DelegateCommand(MyExecuteGoToTheSoilDefinitionCommand);
            GoToTheConcreteDefinitionCommand = new DelegateCommand(MyExecuteGoToTheConcreteDefinitionCommand);
            GoToTheReinforcementDefinitionCommand = new DelegateCommand(MyExecuteGoToTheReinforcementDefinitionCommand);
            GoToTheDesignParamDefinitionCommand = new DelegateCommand(MyExecuteGoToTheDesignParamDefinitionCommand);
            SelectionChangedCommand = new DelegateCommand(MyExecuteSelectionChangeCommand, MyCanExecuteSelectionChangedCommand);
            Services.Viewports.ActiveViewportChanged += ViewportsActiveViewportChanged;
            Project.ModelChanged += ProjectPropertyChanged;
            Services.MessageBus.EditorSlabsSelectionChanged += MessageBusEditorSlabsSelectionChanged;
            Services.MessageBus.DefinitionsChanged += MessageBus_DefinitionsChanged;

            AreaLoadPropertiesEditor = new Loads.AreaLoadPropertiesEditorViewModel(Services, areaLoadEditorContext);
            AreaLoadPropertiesEditor.IsInSelectMode = true;
            UndoManager.PropertyChanged += UndoManagerPropertyChanged;
        }

        /// <summary>
        /// Forces a rebuild of the list even when the comparer finds it equal to the project's,
        /// then re-reads the selection if the panel is active in select mode.
        /// </summary>
        private void MessageBus_DefinitionsChanged(object sender, EventArgs e)
        {
            RefreshSlabDefinitionsAndSelectedItem(forceRefreshDefinitions: true);
            if (IsActive && IsInSelectMode)
            {
                HandleSlabsSelectionChanged();
            }
        }

        /// <summary>
        /// Re-reads position and size only once no undo transaction is open (depth zero or less),
        /// so undo and redo of a move show in the fields without reading a half-finished edit.
        /// </summary>
        private void UndoManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PositionAndSizeVisibility && IsActive && UndoManager.TransactionDepth <= 0)
            {
                SynchronizePositionAndSize();
            }
        }

        private void ViewportsActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
        {
            // The assigned value is discarded by the setter; this only raises the change
            // notification for bindings.
            EditorContext = (e.NewViewport as IModelEditorViewport)?.EditorContext;
        }

        private void ProjectPropertyChanged(object sender, ModelChangedEventArgs e)
        {
            if (IsActive)
            {
                RefreshSlabDefinitionsAndSelectedItem();
            }
        }

        private void MessageBusEditorSlabsSelectionChanged(object sender, EventArgs e)
        {
            if (IsInSelectMode)
            {
                HandleSlabsSelectionChanged();
            }
        }

        private void SlabsSelection_ObjectsSelectionCleared(object sender, EventArgs e)
        {
            if (IsInSelectMode)
            {
                HandleSlabsSelectionChanged();
            }
        }

        /// <summary>
        /// The getter always reads the active editor's context, so it is null when no editor is
        /// active; the setter ignores its value and only notifies.
        /// </summary>
        public IEditorContext EditorContext
        {
            get
            {
                return Services.Viewports.ActiveEditor?.EditorContext;
            }
            set
            {
                RaisePropertyChanged(nameof(EditorContext));
            }
        }

        public DelegateCommand GoToTheSlabDefinitionCommand { get; }
        public DelegateCommand GoToTheSoilDefinitionCommand { get; }
        public DelegateCommand GoToTheConcreteDefinitionCommand { get; }
        public DelegateCommand GoToTheReinforcementDefinitionCommand { get; }
        public DelegateCommand GoToTheDesignParamDefinitionCommand { get; }
        public DelegateCommand SelectionChangedCommand { get; }

        /// <summary>
        /// After a real change, a pick made outside select mode forces the type to Solid under the
        /// guard so no defaults are applied. The choice is then broadcast and the SlabForm rebuilt,
        /// or dropped when the value is null.
        /// </summary>
        public SlabDefinitionModel SelectedItem
        {
            get
            {
                return selectedItem;
            }

            set
            {
                if (SetProperty(ref selectedItem, value))
                {
                    // In select mode the type instead follows the selected slabs, set by
                    // HandleSlabsSelectionChanged.
                    if (SelectedItem != null && !IsInSelectMode)
                    {
                        changingSlabDefinitionAndType = true;
                        SlabType = ShapeType.Solid;
                        changingSlabDefinitionAndType = false;
                    }

                    NotifyCurrentSlabSelectionChange();
                    HandleSlabFormStateUpdate(SelectedItem == null);

                    if (!IsInSelectMode)
                    {
                        lastSelectedItemLabel = SelectedItem?.Label;
                    }
                }
            }
        }

        /// <summary>
        /// Setting a different instance runs HandleCurrentSlabParameterChange, which selects a
        /// matching or newly labelled definition.
        /// </summary>
        public SlabDefinitionModel TempSlab
        {
            get
            {
                return tempSlab;
            }

            set
            {
                if (SetProperty(ref tempSlab, value))
                {
                    HandleCurrentSlabParameterChange();
                }
            }
        }

        public ObservableCollection<SlabDefinitionModel> SlabDefinitions { get; } = new ObservableCollection<SlabDefinitionModel>();

        /// <summary>
        /// The previous form's events are released before it is replaced, including when the new
        /// value is null.
        /// </summary>
        public SlabForm SlabForm
        {
            get
            {
                return slabForm;
            }

            set
            {
                slabForm?.UnsubscribeAllEvents();
                SetProperty(ref slabForm, value);
            }
        }

        public string EmptyComboBoxText
        {
            get
            {
                return emptyComboBoxText;
            }

            set
            {
                SetProperty(ref emptyComboBoxText, value);
            }
        }

        public ObservableCollection<ComboItem<ShapeType>> SlabTypes { get; } = new ObservableCollection<ComboItem<ShapeType>>()
        {
            new ComboItem<ShapeType>(ShapeType.Opening, Strings.StringOpening),
            new ComboItem<ShapeType>(ShapeType.Solid, Strings.StringSolid),
        };

        public bool PropertiesExpanderVisibility
        {
            get
            {
                return propertiesExpanderVisibility;
            }

            set
            {
                SetProperty(ref propertiesExpanderVisibility, value);
            }
        }

        public bool SectionExpanderVisibility
        {
            get
            {
                return sectionExpanderVisibility;
            }

            set
            {
                SetProperty(ref sectionExpanderVisibility, value);
            }
        }

        public bool ThicknessControlsVisibility
        {
            get
            {
                return thicknessControlsVisibility;
            }

            set
            {
                SetProperty(ref thicknessControlsVisibility, value);
            }
        }

        public bool PositionAndSizeVisibility
        {
            get
            {
                return positionAndSizeVisibility;
            }

            set
            {
                SetProperty(ref positionAndSizeVisibility, value);
            }
        }

        public bool LoadsVisibility
        {
            get
            {
                return loadsVisibility;
            }

            set
            {
                SetProperty(ref loadsVisibility, value);
            }
        }

        public bool AreAnySlabsSelected
        {
            get
            {
                return areAnySlabsSelected;
            }

            set
            {
                SetProperty(ref areAnySlabsSelected, value);
            }
        }

        /// <summary>
        /// Only an actual change acts. Going to false commits SelectedItem to the project's
        /// definitions if it is not already there, which is how a definition picked in select mode
        /// becomes part of the project.
        /// </summary>
        public bool SlabDefinitionIsChangingInSelectMode
        {
            get
            {
                return slabDefinitionIsChangingInSelectMode;
            }

            set
            {
                if (slabDefinitionIsChangingInSelectMode != value)
                {
                    slabDefinitionIsChangingInSelectMode = value;
                    if (!value && !Project.Model.SlabDefinitions.Contains(SelectedItem))
                    {
                        Project.Model.SlabDefinitions.Add(SelectedItem);
                    }
                }
            }
        }

        /// <summary>
        /// Only a real change acts. Opening commits any pending definition, clears SelectedItem and
        /// shows the opening placeholder. Unless guarded, it also writes Opening to each selected
        /// slab in one undo step, removing its definition and surface loads. Solid, unless guarded,
        /// applies the default definition. Visibility is then updated and the slabs redrawn if any
        /// are selected.
        /// </summary>
        public ShapeType SlabType
        {
            get
            {
                return slabType;
            }

            set
            {
                if (SetProperty(ref slabType, value))
                {
                    if (slabType == ShapeType.Opening)
                    {
                        SlabDefinitionIsChangingInSelectMode = false;
                        SelectedItem = null;
                        EmptyComboBoxText = "- " + Strings.StringOpening_LOWER + " -";
                        // The guard is set during selection sync and refresh, so reflecting a
                        // selected opening in the panel does not rewrite the slabs it was read
                        // from.
                        if (!changingSlabDefinitionAndType)
                        {
                            var selectedSlabs = EditorContext.Selection.Slabs.SelectedObjects;
                            if (selectedSlabs.Any())
                            {
                                UndoAction.Run(UndoManager, () =>
                                {
                                    selectedSlabs.ForEachItem(item =>
                                    {
                                        item.Assignments.Type = slabType;
                                        item.Assignments.SlabDefinition = null;
                                        item.Assignments.ClearSurfaceLoads();
                                    });
                                });
                            }
                        }
                    }
                    else if (!changingSlabDefinitionAndType)
                    {
                        ApplyDefaultSlabProperties();
                    }

                    ChangeControlsVisibility(slabType == ShapeType.Opening);

                    // Geometry is invalidated before the redraw so the changed type is drawn.
                    if (EditorContext.Selection.Slabs.Any)
                    {
                        EditorContext.ModelContext.Geometry.InvalidateAll();
                        Services.Renderer.RedrawSlabsAndDependencies();
                    }
                }
            }
        }

        public Loads.AreaLoadPropertiesEditorViewModel AreaLoadPropertiesEditor { get; }

        /// <summary>
        /// The value is kept only if the validator accepts it, it differs from the current one and
        /// MatsModelHelper.StructureDimensionChanged reports a change. A rejected value records an
        /// error under "PositionX" and leaves the field as it was. Only then is the selected slab
        /// moved.
        /// </summary>
        public double PositionX
        {
            get
            {
                return positionX;
            }

            set
            {
                var oldValue = positionX;
                if (ValidatePositionProperty(value) && SetProperty(ref positionX, value) && MatsModelHelper.StructureDimensionChanged(Project, value, oldValue))
                {
                    ModifyShapeOrPosition();
                }
            }
        }

        public double PositionY
        {
            get
            {
                return positionY;
            }

            set
            {
                var oldValue = positionY;
                if (ValidatePositionProperty(value) && SetProperty(ref positionY, value) && MatsModelHelper.StructureDimensionChanged(Project, value, oldValue))
                {
                    ModifyShapeOrPosition();
                }
            }
        }

        /// <summary>
        /// Same pattern as the position setters but with dimension validation; for a circle this
        /// value is the diameter, so 6 gives radius 3 in ModifyShapeOrPosition.
        /// </summary>
        public double DimensionX
        {
            get
            {
                return dimensionX;
            }

            set
            {
                var oldValue = dimensionX;
                if (ValidateDimensionProperty(value) && SetProperty(ref dimensionX, value) && MatsModelHelper.StructureDimensionChanged(Project, value, oldValue))
                {
                    ModifyShapeOrPosition();
                }
            }
        }

        public double DimensionY
        {
            get
            {
                return dimensionY;
            }

            set
            {
                var oldValue = dimensionY;
                if (ValidateDimensionProperty(value) && SetProperty(ref dimensionY, value) && MatsModelHelper.StructureDimensionChanged(Project, value, oldValue))
                {
                    ModifyShapeOrPosition();
                }
            }
        }

        /// <summary>
        /// Set only by SynchronizePositionAndSize, so the view can switch between the diameter-only
        /// and the width-and-height layout.
        /// </summary>
        public bool IsSlabCircural
        {
            get
            {
                return isSlabCircural;
            }

            private set
            {
                if (isSlabCircural != value)
                {
                    isSlabCircural = value;
                    RaisePropertyChanged(nameof(IsSlabCircural));
                }
            }
        }

        /// <summary>
        /// IsActive is cleared first so model-change events stop refreshing the panel, then the
        /// selection-cleared handler is removed and the area-load editor leaves selection mode.
        /// </summary>
        public void Deactivate()
        {
            IsActive = false;
            EditorContext.Selection.Slabs.ObjectsSelectionCleared -= SlabsSelection_ObjectsSelectionCleared;
            AreaLoadPropertiesEditor.AreaLoadContext.SetSelectionMode(false);
            AreaLoadPropertiesEditor?.Deactivate();
        }

        /// <summary>
        /// EditorContext is assigned only to raise its change notification before the panel is
        /// filled from the current selection or from the project's definitions.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
            EditorContext = Services.Viewports.ActiveEditor.EditorContext;
            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();
            AreaLoadPropertiesEditor.Activate();
            AreaLoadPropertiesEditor.AreaLoadContext.SetSelectionMode(IsInSelectMode);

            if (IsInSelectMode)
            {
                HandleSlabsSelectionChanged();
            }
            else
            {
                RefreshSlabDefinitionsAndSelectedItem();
                PropertiesExpanderVisibility = true;
                SectionExpanderVisibility = true;
                ThicknessControlsVisibility = true;
            }

            // Removing before adding keeps the handler attached once even when Activate runs
            // several times in a row.
            EditorContext.Selection.Slabs.ObjectsSelectionCleared -= SlabsSelection_ObjectsSelectionCleared;
            EditorContext.Selection.Slabs.ObjectsSelectionCleared += SlabsSelection_ObjectsSelectionCleared;
        }

        /// <summary>
        /// Writes the edited position and size back to the single selected slab. It does nothing
        /// outside select mode, while the guard is set (for example while
        /// SynchronizePositionAndSize fills the fields) or when the number of selected slabs is not
        /// exactly one.
        /// </summary>
        private void ModifyShapeOrPosition()
        {
            var selectionManager = EditorContext.Selection.Slabs;
            if (!IsInSelectMode || changingSlabDefinitionAndType || selectionManager.NoOfSelectedObjects != 1)
            {
                return;
            }

            MatsModelHelper.EnsureDefinitionsConsistency(Project);
            Services.Editor.Edit(() =>
            {
                var selectedShape = EditorContext.Selection.Slabs.SelectedObjects.FirstOrDefault();

                if (selectedShape == null)
                {
                    return false;
                }

                // A circle gets radius DimensionX / 2 and centre (PositionX, PositionY), and is
                // then rebuilt. DimensionY plays no part.
                if (selectedShape.PolygonType == PolygonType.Circle)
                {
                    selectedShape.UpdateCircleRadius(DimensionX / 2);
                    selectedShape.UpdateCircleCenter(new Point(PositionX, PositionY));
                    MatsSlabsHelper.RebuildSlab(Project, default, selectedShape);
                }
                else
                {
                    var polygon = selectedShape.Geometry[0];
                    var boundingBox = polygon.BoundingBoxData;
                    // Example: a box whose top-left is (2,3), with PositionX 5 and PositionY 3,
                    // gives delta (3,0), so the polygon moves 3 along X.
                    Vector delta = new Point(PositionX, PositionY) - boundingBox.TopLeft;
                    polygon = polygon.Translate(delta);
                    boundingBox = polygon.BoundingBoxData;

                    // Example: width 4 and DimensionX 6 give scaleX 1.5. A zero width or height
                    // gives an infinite or NaN ratio, and then scaling is skipped entirely.
                    var scaleX = DimensionX / boundingBox.Width;
                    var scaleY = DimensionY / boundingBox.Height;
                    if (ValidationHelpers.IsFiniteNumber(scaleY) && ValidationHelpers.IsFiniteNumber(scaleX))
                    {
                        polygon = polygon.Scale(scaleX, scaleY);
                    }

                    // The scale's origin may move the shape, so it is shifted back until its MinX
                    // and MaxY match the translated box before scaling.
                    polygon = polygon.Translate(boundingBox.MinX - polygon.BoundingBoxData.MinX, (boundingBox.MaxY - polygon.BoundingBoxData.MaxY));
                    selectedShape.Geometry = polygon;
                }

                // The snapping cache and rendering geometry are refreshed inside the edit so
                // snapping and drawing use the new outline.
                Services.SnappingCache.UpdateSnappingCache(Project);
                Services.RenderingContext.Geometry.Update(selectedShape);
                Services.Renderer.RedrawSlabsAndDependencies();

                return true;
            });
        }

        /// <summary>
        /// Fills the panel from the selected slabs in three cases: no slabs, all with the same
        /// definition label, or mixed labels. The guard is raised so the SlabType and SelectedItem
        /// setters only update the panel and write nothing to the slabs. Any pending definition is
        /// committed first.
        /// </summary>
        private void HandleSlabsSelectionChanged()
        {
            SlabDefinitionIsChangingInSelectMode = false;
            changingSlabDefinitionAndType = true;
            RefreshSlabDefinitions();

            IReadOnlyOrderedSet<ShapeModel> selectedSlabs = EditorContext.Selection.Slabs.SelectedObjects;
            AreAnySlabsSelected = selectedSlabs.Any();

            // With nothing selected the early return skips the position, loads and error updates
            // below.
            if (selectedSlabs.Count == 0)
            {
                SelectedItem = null;
                EmptyComboBoxText = "--";
                SlabType = ShapeType.Solid;
                PropertiesExpanderVisibility = SectionExpanderVisibility = EditorContext.Selection.State.Slabs.OnlySelected;
                return;
            }
            else if (HaveSelectedSlabsTheSamelabel(selectedSlabs))
            {
                SelectedItem = selectedSlabs.First().Assignments.SlabDefinition;
                SlabType = selectedSlabs.First().Assignments.Type;
                var isSlabTypeOpening = SlabType == ShapeType.Opening;
                SectionExpanderVisibility = EditorContext.Selection.State.Slabs.OnlySelected;
                ChangeControlsVisibility(isSlabTypeOpening);
            }
            else
            {
                SelectedItem = null;
                // Mixed labels show a placeholder and hide both expanders, since one definition
                // cannot be shown for all the slabs.
                EmptyComboBoxText = "- var -";
                PropertiesExpanderVisibility = SectionExpanderVisibility = false;
            }

            PositionAndSizeVisibility = selectedSlabs.Count == 1;
            LoadsVisibility = CheckLoadsVisibility();
            SynchronizePositionAndSize();
            // Clears validation errors left from a previous selection's position or size values.
            ClearErrors();
            changingSlabDefinitionAndType = false;
        }

        /// <summary>
        /// Fills position and size from the single selected slab. The guard is saved, set and
        /// restored, so the property setters only validate and store the values, with no write back
        /// through ModifyShapeOrPosition. A circle whose centre or radius is null is treated as a
        /// polygon.
        /// </summary>
        private void SynchronizePositionAndSize()
        {
            var selectedSlabs = EditorContext?.Selection.Slabs.SelectedObjects;
            var oldChangingSlabDefinitionAndType = changingSlabDefinitionAndType;
            changingSlabDefinitionAndType = true;
            if (PositionAndSizeVisibility && selectedSlabs != null && selectedSlabs.Count == 1)
            {
                var selectedSlab = selectedSlabs.First();
                var boundingBox = selectedSlab.Geometry[0].BoundingBoxData;

                if (selectedSlab.PolygonType == PolygonType.Circle && selectedSlab.CircleCenter != null && selectedSlab.CircleRadius != null)
                {
                    IsSlabCircural = true;
                    PositionX = selectedSlab.CircleCenter.Value.X;
                    PositionY = selectedSlab.CircleCenter.Value.Y;
                    // Example: radius 2.5 shows DimensionX 5.
                    DimensionX = selectedSlab.CircleRadius.Value * 2;
                }
                else
                {
                    IsSlabCircural = false;
                    PositionX = boundingBox.TopLeft.X;
                    PositionY = boundingBox.TopLeft.Y;
                    DimensionX = boundingBox.Width;
                    DimensionY = boundingBox.Height;
                }
            }

            changingSlabDefinitionAndType = oldChangingSlabDefinitionAndType;
        }

        /// <summary>
        /// If no definition matches, TempSlab gets the next free label built from the project's
        /// labels and the definition prefix. It is added only to the panel's list, not to the
        /// project. If that label is already listed, the earlier entry stays and is the one
        /// selected.
        /// </summary>
        private void HandleCurrentSlabParameterChange()
        {
            RefreshSlabDefinitions();
            // A project definition whose thickness, offset and references all match the edited
            // values is reused instead of creating a duplicate.
            var item = Project.Model.SlabDefinitions.FirstOrDefault(item => item.Thickness == tempSlab.Thickness && item.Offset == tempSlab.Offset && item.Concrete == tempSlab.Concrete && item.DesignParameters == tempSlab.DesignParameters && item.Reinforcement == tempSlab.Reinforcement && item.Soil == tempSlab.Soil);

            if (item != null)
            {
                SelectedItem = item;
            }
            else
            {
                tempSlab.Label = UniquenessHelper.GetNextLabel(Project.Model.SlabDefinitions.Select(item => item.Label).ToList(), SlabDefinition.LabelPrefix);
                if (!SlabDefinitions.Any(slab => LabelComparer.AreEqual(slab.Label, TempSlab.Label)))
                {
                    SlabDefinitions.Add(tempSlab);
                }

                SelectedItem = SlabDefinitions.First(item => LabelComparer.AreEqual(item.Label, TempSlab.Label));
            }
        }

        /// <summary>
        /// Clear-and-AddRange replaces the list with the project's definitions, so a definition
        /// added only to the panel by HandleCurrentSlabParameterChange disappears on the next
        /// rebuild.
        /// </summary>
        private void RefreshSlabDefinitions(bool forceRefresh = false)
        {
            IList<SlabDefinitionModel> temporaryList = SlabDefinitions.ToList();
            if (forceRefresh || !CollectionsComparer.AreListsEqual(temporaryList, Project.Model.SlabDefinitions))
            {
                SlabDefinitions.Clear();
                SlabDefinitions.AddRange(Project.Model.SlabDefinitions);
            }
        }

        /// <summary>
        /// In select mode the panel is re-read from the selection. Otherwise the same definition
        /// instance is reselected if it is still listed. If it is not, the definition with the last
        /// recorded label is used, and failing that the first one, which is null for an empty list.
        /// Both guard flags stay up meanwhile, so nothing is written to slabs and the selection
        /// command stays idle.
        /// </summary>
        private void RefreshSlabDefinitionsAndSelectedItem(bool forceRefreshDefinitions = false)
        {
            var lastSelected = SelectedItem;
            RefreshSlabDefinitions(forceRefreshDefinitions);

            // In select mode the panel shows the selected slabs, so it is re-read from them.
            if (IsInSelectMode)
            {
                if (IsActive)
                {
                    HandleSlabsSelectionChanged();
                }

                InvalidateCommands();
                return;
            }

            changingSlabDefinitionAndType = true;
            updateSelectedItemSilently = true;
            // Under the guard this only resets the panel's type; no defaults are applied and no
            // slab changes.
            SlabType = ShapeType.Solid;
            SelectedItem = SlabDefinitions.FirstOrDefault(item => item == lastSelected);
            if (SelectedItem == null)
            {
                SelectedItem = !string.IsNullOrEmpty(lastSelectedItemLabel) && SlabDefinitions.Any(item => LabelComparer.AreEqual(item.Label, lastSelectedItemLabel))
                    ? SlabDefinitions.FirstOrDefault(item => LabelComparer.AreEqual(item.Label, lastSelectedItemLabel))
                    : SlabDefinitions.FirstOrDefault();
            }
            // Called explicitly because the SelectedItem setter broadcasts only when the value
            // actually changes.
            NotifyCurrentSlabSelectionChange();
            changingSlabDefinitionAndType = false;
            updateSelectedItemSilently = false;
            // With no project definitions at all, the default definition is loaded into TempSlab
            // so the panel still shows usable values.
            if (!Project.Model.SlabDefinitions.Any())
            {
                ApplyDefaultSlabProperties();
            }

            InvalidateCommands();
        }

        /// <summary>
        /// Null labels count as one distinct value, so mixing slabs with and without a definition
        /// gives two and returns false.
        /// </summary>
        private bool HaveSelectedSlabsTheSamelabel(IEnumerable<ShapeModel> selectedSlabs)
        {
            var labels = selectedSlabs.Select(item => item.Assignments.SlabDefinition?.Label).Distinct().ToList();
            return labels.Count == 1;
        }

        /// <summary>
        /// A null definition never counts as equal, even when SelectedItem is null.
        /// </summary>
        private bool SlabDefinitionIsEqualSelectedItem(SlabDefinitionModel definition)
        {
            return definition != null && SelectedItem == definition;
        }

        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();
            SelectionChangedCommand.InvalidateCanExecute();
        }

        /// <summary>
        /// The form is updated for the current item first. The default definition is then routed
        /// through TempSlab, which selects an equal project definition or lists it under a new
        /// label.
        /// </summary>
        private void ApplyDefaultSlabProperties()
        {
            HandleSlabFormStateUpdate(SelectedItem == null);
            TempSlab = Services.DefaultDefinitions.GetDefaultSlabDefinition();
        }

        /// <summary>
        /// Openings hide the thickness and properties controls. In select mode, visibility follows
        /// the selection state, and position and size show only for exactly one slab. For new slabs
        /// everything but position and size is shown. Loads visibility is recomputed in every case.
        /// </summary>
        private void ChangeControlsVisibility(bool isOpening)
        {
            if (isOpening)
            {
                ThicknessControlsVisibility = false;
                PropertiesExpanderVisibility = false;
            }
            else if (IsInSelectMode)
            {
                ThicknessControlsVisibility = EditorContext.Selection.State.Slabs.OnlySelected;
                if (SelectedItem != null)
                {
                    PropertiesExpanderVisibility = SectionExpanderVisibility = EditorContext.Selection.State.Slabs.OnlySelected;
                }

                PositionAndSizeVisibility = EditorContext.Selection.Slabs.NoOfSelectedObjects == 1;
            }
            else
            {
                ThicknessControlsVisibility = true;
                PropertiesExpanderVisibility = true;
                PositionAndSizeVisibility = false;
            }

            LoadsVisibility = CheckLoadsVisibility();
        }

        /// <summary>
        /// A null selection just drops the form. Otherwise the old form is released through the
        /// setter and a new one is built for SelectedItem and filled at once.
        /// </summary>
        private void HandleSlabFormStateUpdate(bool isSelectedItemNull)
        {
            if (isSelectedItemNull)
            {
                SlabForm = null;
                return;
            }
            SlabForm = null;
            SlabForm = new SlabForm(this, view, SelectedItem);
            SlabForm.UpdateForm();
        }

        private void MyExecuteGoToTheSlabDefinitionCommand(object parameter)
        {
            // The slab dialog falls back to the first listed definition when none is selected; the
            // other dialogs below receive null in that case.
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineSlabs, SelectedItem ?? SlabDefinitions.FirstOrDefault());
        }

        private void MyExecuteGoToTheSoilDefinitionCommand(object parameter)
        {
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineSoil, SelectedItem?.Soil);
        }

        private void MyExecuteGoToTheConcreteDefinitionCommand(object parameter)
        {
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineConcrete, SelectedItem?.Concrete);
        }

        private void MyExecuteGoToTheReinforcementDefinitionCommand(object parameter)
        {
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineReinforcement, SelectedItem?.Reinforcement);
        }

        private void MyExecuteGoToTheDesignParamDefinitionCommand(object parameter)
        {
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineDesignParameters, SelectedItem?.DesignParameters);
        }

        /// <summary>
        /// True only in select mode, with slabs selected and a definition chosen, when at least one
        /// selected slab has a different definition. Example: with two slabs, one already on
        /// SelectedItem and one on another definition, the command is enabled.
        /// </summary>
        private bool MyCanExecuteSelectionChangedCommand(object parameter)
        {
            if (EditorContext == null)
            {
                return false;
            }

            var selectedSlabs = EditorContext.Selection.Slabs.SelectedObjects;

            if (IsInSelectMode && selectedSlabs.Any() && SelectedItem != null)
            {
                if (selectedSlabs.Count == 1 && !SlabDefinitionIsEqualSelectedItem(selectedSlabs.First().Assignments.SlabDefinition))
                {
                    return true;
                }
                else if (selectedSlabs.Count > 1 && SelectedItem != null && !selectedSlabs.All(item => SlabDefinitionIsEqualSelectedItem(item.Assignments.SlabDefinition)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Assigns SelectedItem to all selected slabs as Solid in one undo step, then redraws. A
        /// definition missing from the project is marked pending, and the call to
        /// HandleSlabsSelectionChanged then commits it to the project's definitions and re-reads
        /// the panel.
        /// </summary>
        private void MyExecuteSelectionChangeCommand(object parameter)
        {
            if (updateSelectedItemSilently)
            {
                return;
            }

            changingSlabDefinitionAndType = true;

            var selectedSlabs = EditorContext.Selection.Slabs.SelectedObjects;
            if (!Project.Model.SlabDefinitions.Any(item => string.Equals(item.Label, SelectedItem?.Label)))
            {
                SlabDefinitionIsChangingInSelectMode = true;
            }

            MatsModelHelper.EnsureDefinitionsConsistency(Project);
            UndoAction.Run(UndoManager, () =>
            {
                selectedSlabs.ForEachItem(item =>
                {
                    item.Assignments.SlabDefinition = SelectedItem;
                    item.Assignments.Type = ShapeType.Solid;
                });
            });
            HandleSlabsSelectionChanged();
            SlabType = ShapeType.Solid;
            changingSlabDefinitionAndType = false;

            Services.Viewports.Renderer.RedrawSlabsAndDependencies();
            Services.Viewports.Renderer.RedrawExtruded();
            Services.Viewports.Renderer.Invalidate();
        }

        /// <summary>
        /// CallerMemberName passes the calling setter's property name, so the error is shown on
        /// that field. The result decides whether the setter keeps the value.
        /// </summary>
        private bool ValidatePositionProperty(double value, [CallerMemberName]string propertyName = null)
        {
            bool isValid;
            string error;

            if (isValid = Services.Validators.SlabValidator.ValidatePosition(value, out error))
            {
                RemoveError(propertyName);
            }
            else
            {
                AddError(propertyName, error);
            }

            return isValid;
        }

        private bool ValidateDimensionProperty(double value, [CallerMemberName]string propertyName = null)
        {
            bool isValid;
            string error;

            if (isValid = Services.Validators.SlabValidator.ValidateDimension(value, false, out error))
            {
                RemoveError(propertyName);
            }
            else
            {
                AddError(propertyName, error);
            }

            return isValid;
        }

        /// <summary>
        /// True only if every selected slab has a non-empty slab label; with no slabs selected, All
        /// returns true.
        /// </summary>
        private bool CheckLoadsVisibility()
        {
            return EditorContext.Selection.Slabs.SelectedObjects.All(shape => !string.IsNullOrEmpty(shape.Assignments.SlabLabel));
        }

        /// <summary>
        /// Only the new-slab mode broadcasts the chosen definition and type; in select mode the
        /// panel reflects existing slabs instead.
        /// </summary>
        private void NotifyCurrentSlabSelectionChange()
        {
            if (!IsInSelectMode)
            {
                Services.MessageBus.NotifySlabSelectionChanged(SelectedItem, SlabType);
            }
        }
    }
}
