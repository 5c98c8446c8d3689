/*
 * Drives the pile properties panel: it keeps an editable list of pile definitions that mirrors the
 * project model and tracks which one is selected. Outside select mode, the selected definition is
 * broadcast on the message bus. In select mode, the panel follows the piles selected in the active
 * editor, shows their shared definition, assigns a newly chosen definition to them, and moves a
 * single selected pile by its X and Y fields. Editing a definition's values goes through
 * HandleCurrentPileParameterChange, which either matches a stored definition or creates a
 * temporary one with a fresh label. Temporary items are later promoted or dropped when a stored
 * item is selected, or committed to the model on the next selection change. Two flags,
 * updateSelectedItemSilently and updatePilePositionSilently, suppress side effects while values
 * are written back from the model.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Resources.Images;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    /// <summary>
    /// Relies on inherited members such as Services, Project, IsActive, IsInSelectMode, SetProperty
    /// and the AddError/RemoveError pair for its state, notifications and validation.
    /// </summary>
    internal sealed class PilePropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        private readonly IPilePropertiesEditorView view;
        /// <summary>
        /// Placeholder shown while SelectedItem is null: "--" when no pile is selected and "- var
        /// -" when the selected piles carry different definitions.
        /// </summary>
        private string emptyComboBoxText;
        private Visibility sectionExpanderVisibility;
        private Visibility positionExpanderVisibility;
        private PileDefinitionEditionViewModel selectedItem;
        private bool areAnyPilesSelected;
        /// <summary>
        /// Set by the selection command when the assigned definition's label is not yet in the
        /// model, and cleared by HandlePilesSelectionChanged, which is the point where that
        /// definition is committed.
        /// </summary>
        private bool pileDefinitionIsChangingInSelectMode;
        /// <summary>
        /// True only inside RefreshPilesDefinitionsAndSelectedItem, so
        /// MyExecuteSelectionChangedCommand returns early instead of reassigning piles.
        /// </summary>
        private bool updateSelectedItemSilently;
        /// <summary>
        /// Recorded only outside select mode, and used as a fallback when the previously selected
        /// item has vanished from the list.
        /// </summary>
        private string lastSelectedItemLabel;
        private double singleSelectedPileXPosition;
        private double singleSelectedPileYPosition;
        /// <summary>
        /// True while the position fields are written from model data, so their setters store the
        /// value without moving any pile.
        /// </summary>
        private bool updatePilePositionSilently;
        private bool imageVisibility;
        private System.Windows.Controls.ScrollBarVisibility scrollBarVisibility;
        private System.Windows.Media.ImageSource displayedImagePath =
            MatsImages.PileRectangle_100X100;

        /// <summary>
        /// Subscribes to selection, pile-move, model, viewport and definition events; most of those
        /// handlers only act while IsActive is set.
        /// </summary>
        public PilePropertiesEditorViewModel(IViewModelServices services,
            IDefinitionsMainViewModel definitionsMainViewModel,
            IPilePropertiesEditorView view) : base(services, view)
        {
            this.definitionsMainViewModel = definitionsMainViewModel;
            this.view = view;
            GoToTheDefinitionCommand =
                new DelegateCommand(MyExecuteGoToTheDefinitionCommand, MyCanExecuteGoToTheDefinitionCommand);
            SelectionChangedCommand = new DelegateCommand(MyExecuteSelectionChangedCommand,
                MyCanExecuteSelectionChangedCommand);
            Services.MessageBus.EditorPilesSelectionChanged += MessageBus_EditorPilesSelectionChanged;
            Services.MessageBus.EditorPileMoved += MessageBus_EditorPileMoved;
            Project.ModelChanged += Project_PropertyChanged;
            Services.Viewports.ActiveViewportChanged += Viewports_ActiveViewportChanged;
            Services.MessageBus.DefinitionsChanged += MessageBus_DefinitionsChanged;
        }

        /// <summary>
        /// The getter always reads the current active editor, and the setter ignores its value and
        /// only raises a change notification so bindings re-read it. Most members dereference it
        /// directly, so they expect an active editor.
        /// </summary>
        public IEditorContext EditorContext
        {
            get { return Services.Viewports.ActiveEditor?.EditorContext; }
            set { RaisePropertyChanged(nameof(EditorContext)); }
        }

        public CustomObservableCollection<PileDefinitionEditionViewModel> PileDefinitions { get; } =
            new CustomObservableCollection<PileDefinitionEditionViewModel>( /*synchronizationEnabled*/ true);

        public string EmptyComboBoxText
        {
            get { return emptyComboBoxText; }
            set { SetProperty(ref emptyComboBoxText, value, nameof(EmptyComboBoxText)); }
        }

        public bool AreAnyPilesSelected
        {
            get { return areAnyPilesSelected; }
            set { SetProperty(ref areAnyPilesSelected, value, nameof(AreAnyPilesSelected)); }
        }

        public Visibility SectionExpanderVisibility
        {
            get { return sectionExpanderVisibility; }
            set { SetProperty(ref sectionExpanderVisibility, value, nameof(SectionExpanderVisibility)); }
        }

        public Visibility PositionExpanderVisibility
        {
            get { return positionExpanderVisibility; }
            set { SetProperty(ref positionExpanderVisibility, value, nameof(PositionExpanderVisibility)); }
        }

        /// <summary>
        /// Acts only on a change to false: if the model has no definition with the selected item's
        /// label, the current definition gets its spring constant from the calculator and is added
        /// to the model. When the calculator returns null, the existing spring constant is kept, so
        /// a temporary definition assigned in select mode is committed on the next selection
        /// change.
        /// </summary>
        public bool PileDefinitionIsChangingInSelecMode
        {
            get => pileDefinitionIsChangingInSelectMode;
            set
            {
                if (pileDefinitionIsChangingInSelectMode != value)
                {
                    pileDefinitionIsChangingInSelectMode = value;
                    if (!value)
                    {
                        if (!Project.Model.PileDefinitions.Any(pile =>
                            string.Equals(pile.Label, SelectedItem?.Label)))
                        {
                            PileSpringConstantCalculator pileSpringConstantCalculator =
                                new PileSpringConstantCalculator(Project.Model);
                            SelectedItem.CurrentDefinition.SpringConstant =
                                pileSpringConstantCalculator.CalculateSpringConstant(SelectedItem.CurrentDefinition, null)
                                ?? SelectedItem.CurrentDefinition.SpringConstant;
                            Project.Model.PileDefinitions.Add(SelectedItem.CurrentDefinition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On a real change this raises the notification, broadcasts the choice, and invalidates
        /// the active editor. The error refresh and the cleanup of temporary items are posted to
        /// the application thread, so they run after the current handler has finished.
        /// </summary>
        public PileDefinitionEditionViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    RaisePropertyChanged(nameof(SelectedItem));

                    if (value != null)
                    {
                        // Any in-progress mouse or keyboard edit is cancelled when a definition is
                        // picked, so it cannot continue with the old definition.
                        Services.MouseAndKeyboard.CancelEdition(view, true);
                    }

                    NotifyCurrentPileSelectionChanged();
                    InvalidateActiveEditor();

                    if (!IsInSelectMode)
                    {
                        lastSelectedItemLabel = SelectedItem?.Label;
                    }

                    LayoutHelper.BeginInvokeOnApplicationThread(() =>
                    {
                        SelectedItem?.ClearErrors();
                        SelectedItem?.RefreshErrors();

                        // Picking a stored item removes any temporary items, or promotes those
                        // that now match a model definition; picking a temporary item keeps them.
                        if (value != null && !value.IsTemporary)
                        {
                            SafelyRemoveTemporaryDefinition();
                        }
                    });
                }
            }
        }

        public DelegateCommand GoToTheDefinitionCommand { get; }
        public DelegateCommand SelectionChangedCommand { get; }

        /// <summary>
        /// The value must lie in the accepted range and count as a change according to
        /// StructureDimensionChanged. The pile is moved only when SetProperty reports a change and
        /// no silent update is running, and the point is built with the current Y so only X moves.
        /// </summary>
        public double SingleSelectedPileXPosition
        {
            get => singleSelectedPileXPosition;
            set
            {
                if (CheckIfValueIsInRange(nameof(SingleSelectedPileXPosition), value) &&
                    MatsModelHelper.StructureDimensionChanged(Project, singleSelectedPileXPosition, value))
                {
                    if (SetProperty(ref singleSelectedPileXPosition, value, nameof(SingleSelectedPileXPosition)) &&
                        !updatePilePositionSilently)
                    {
                        HandlePilePositionChange(new Point(SingleSelectedPileXPosition,
                            SingleSelectedPileYPosition));
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the X setter, passing the current X so that only the Y coordinate moves.
        /// </summary>
        public double SingleSelectedPileYPosition
        {
            get => singleSelectedPileYPosition;
            set
            {
                if (CheckIfValueIsInRange(nameof(SingleSelectedPileYPosition), value) &&
                    MatsModelHelper.StructureDimensionChanged(Project, singleSelectedPileYPosition, value))
                {
                    if (SetProperty(ref singleSelectedPileYPosition, value, nameof(SingleSelectedPileYPosition)) &&
                        !updatePilePositionSilently)
                    {
                        HandlePilePositionChange(new Point(SingleSelectedPileXPosition,
                            SingleSelectedPileYPosition));
                    }
                }
            }
        }

        public bool ImageVisibility
        {
            get => imageVisibility;
            set
            {
                if (imageVisibility != value)
                {
                    imageVisibility = value;
                    RaisePropertyChanged(nameof(ImageVisibility));
                }
            }
        }

        /// <summary>
        /// Raises a changing notification before storing the value and a changed notification after
        /// it.
        /// </summary>
        public System.Windows.Controls.ScrollBarVisibility ScrollBarVisibility
        {
            get => scrollBarVisibility;
            set
            {
                if (scrollBarVisibility != value)
                {
                    RaisePropertyChanging(nameof(ScrollBarVisibility));
                    scrollBarVisibility = value;
                    RaisePropertyChanged(nameof(ScrollBarVisibility));
                }
            }
        }

        public System.Windows.Media.ImageSource DisplayedImagePath
        {
            get => displayedImagePath;
            set => SetProperty(ref displayedImagePath, value, nameof(DisplayedImagePath));
        }

        /// <summary>
        /// The order matters: the panel is marked active and the editor binding refreshed before
        /// the selection or list state is rebuilt. Removing the cleared-selection handler before
        /// adding it keeps exactly one subscription when Activate runs repeatedly.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
            EditorContext = Services.Viewports.ActiveEditor?.EditorContext;
            RefreshImageVisibility();
            if (IsInSelectMode)
            {
                HandlePilesSelectionChanged();
            }
            else
            {
                RefreshPilesDefinitionsAndSelectedItem();
                // Outside select mode there is no specific pile to position, so only the section
                // part of the panel is shown.
                SectionExpanderVisibility = Visibility.Visible;
                PositionExpanderVisibility = Visibility.Collapsed;
            }

            EditorContext.Selection.Piles.ObjectsSelectionCleared -= PileSelection_ObjectsSelectionCleared;
            EditorContext.Selection.Piles.ObjectsSelectionCleared += PileSelection_ObjectsSelectionCleared;
        }

        /// <summary>
        /// The list is resynchronised before IsActive is cleared, and the cleared-selection handler
        /// is detached to match Activate.
        /// </summary>
        public void Deactivate()
        {
            RefreshPilesDefinitionsAndSelectedItem();
            EditorContext.Selection.Piles.ObjectsSelectionCleared -= PileSelection_ObjectsSelectionCleared;
            IsActive = false;
        }


        /// <summary>
        /// Extends the base invalidation so the go-to-definition button is re-queried as well.
        /// </summary>
        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();
            GoToTheDefinitionCommand.InvalidateCanExecute();
        }

        public void ChangeDisplayedPileImage(PileType pileType)
        {
            DisplayedImagePath = PileDefinitionEditionViewModel.GetPileImage(pileType);
        }

        /// <summary>
        /// Forces a full rebuild of the list rather than relying on the list comparison, then
        /// re-reads the editor selection when the panel is active in select mode.
        /// </summary>
        private void MessageBus_DefinitionsChanged(object sender, EventArgs e)
        {
            RefreshPilesDefinitionsAndSelectedItem(true);

            if (IsInSelectMode && IsActive)
            {
                HandlePilesSelectionChanged();
            }
        }

        private void MessageBus_EditorPilesSelectionChanged(object sender, EventArgs e)
        {
            if (IsInSelectMode && IsActive)
            {
                HandlePilesSelectionChanged();
            }
        }

        /// <summary>
        /// Runs regardless of IsActive; RefreshPositionData only writes values when exactly one
        /// pile is selected.
        /// </summary>
        private void MessageBus_EditorPileMoved(object sender, EventArgs e)
        {
            RefreshPositionData();
        }

        private void Project_PropertyChanged(object sender, ModelChangedEventArgs e)
        {
            if (IsActive)
            {
                RefreshPilesDefinitionsAndSelectedItem();
            }
        }

        /// <summary>
        /// The assigned value is ignored by the EditorContext setter; the assignment only raises
        /// the change notification.
        /// </summary>
        private void Viewports_ActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
        {
            EditorContext = (e.NewViewport as IModelEditorViewport)?.EditorContext;
        }

        private void PileSelection_ObjectsSelectionCleared(object sender, EventArgs e)
        {
            if (IsInSelectMode)
            {
                HandlePilesSelectionChanged();
            }
        }

        /// <summary>
        /// A change of pile type first resets the dimensions to that type's defaults; every change,
        /// including a type change, then goes through HandleCurrentPileParameterChange.
        /// </summary>
        private void Definition_DefinitionValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PileDefinitionEditionViewModel.Type))
            {
                PileDefinitionEditionViewModel model = sender as PileDefinitionEditionViewModel;
                if (model != null)
                {
                    OnPileTypeChanged(model);
                }
            }

            HandleCurrentPileParameterChange();
        }

        /// <summary>
        /// Works on SelectedItem: default dimensions for the model are applied to its current
        /// definition, which is then copied back into the edition view model.
        /// </summary>
        private void OnPileTypeChanged(PileDefinitionEditionViewModel pileDefinition)
        {
            PileDefinitionModel model = SelectedItem.CurrentDefinition;
            MatsModelDefaults.ApplyDefaultPileDimensions(model, Project.Model);
            SelectedItem.CopyFrom(model);
        }

        /// <summary>
        /// A snapshot of the temporary items is taken so the collection can be modified while
        /// looping. A temporary item with an IsEqual match in the model takes that definition's
        /// values and becomes permanent; an item without a match is unsubscribed and removed.
        /// </summary>
        private void SafelyRemoveTemporaryDefinition()
        {
            var temporaryDefinitions = PileDefinitions.Where(item => item.IsTemporary).ToList();
            foreach (var definition in temporaryDefinitions)
            {
                PileDefinitionModel def =
                    Project.Model.PileDefinitions.FirstOrDefault(item => definition.CurrentDefinition.IsEqual(item));
                if (def == null)
                {
                    definition.UnsubscribeAllEvents();
                    PileDefinitions.Remove(definition);
                }
                else
                {
                    definition.CopyFrom(def);
                    definition.SetIsTemporary(false);
                }
            }
        }

        /// <summary>
        /// Only outside select mode: a temporary item sends the result of ModelCopy of its current
        /// definition, a stored item sends its OriginalDefinition, and null is sent when nothing is
        /// selected.
        /// </summary>
        private void NotifyCurrentPileSelectionChanged()
        {
            if (!IsInSelectMode)
            {
                PileDefinitionModel model = null;
                if (SelectedItem != null)
                {
                    if (SelectedItem.IsTemporary)
                    {
                        model = SelectedItem.CurrentDefinition.ModelCopy() as PileDefinitionModel;
                    }
                    else
                    {
                        model = SelectedItem.OriginalDefinition;
                    }
                }

                Services.MessageBus.NotifyPilesSelectionChanged(model);
            }
        }

        /// <summary>
        /// Outside select mode the image is always shown. In select mode it is shown only when the
        /// state is OnlySelected and every selected pile has a definition of the first pile's type;
        /// for example, types A and A show the image, while A and B hide it. With an empty
        /// selection All returns true, but the image source is left unchanged because the first
        /// type is null.
        /// </summary>
        private void RefreshImageVisibility()
        {
            var selectionState = EditorContext.Selection.State.Piles;
            var fistType = EditorContext.Selection.Piles.SelectedObjects.FirstOrDefault()?.Assignments.PileDefinition
                ?.Type;
            ImageVisibility = !IsInSelectMode || selectionState.OnlySelected && EditorContext.Selection.Piles.SelectedObjects.
                All(item => item.Assignments.PileDefinition != null && item.Assignments.PileDefinition.Type == fistType);
            if (ImageVisibility && fistType != null)
            {
                ChangeDisplayedPileImage(fistType.Value);
            }
        }

        /// <summary>
        /// Unsubscribing first means each item holds the handler at most once, however often this
        /// runs.
        /// </summary>
        private void SubscribeItems()
        {
            UnsubcribeItems();
            foreach (var pileDefinition in PileDefinitions)
            {
                pileDefinition.DefinitionValueChanged += Definition_DefinitionValueChanged;
            }
        }

        private void UnsubcribeItems()
        {
            foreach (var pileDefinition in PileDefinitions)
            {
                pileDefinition.DefinitionValueChanged -= Definition_DefinitionValueChanged;
            }
        }

        /// <summary>
        /// Ignored while the project model is changing. The previous selection is captured, the
        /// list is resynchronised, and a stored item whose original equals the edited values is
        /// searched for. If one is found it is selected and a temporary predecessor is discarded;
        /// otherwise a new temporary item is created from the edited values with the next free
        /// label.
        /// </summary>
        private void HandleCurrentPileParameterChange()
        {
            if (Project.IsChangingModel)
            {
                return;
            }

            var selectedDefinition = SelectedItem;
            RefreshPileDefinitions();
            // Handlers stay detached while the selection and the temporary item are rewritten, so
            // value changes made here do not re-enter this method; SubscribeItems at the end
            // restores them.
            UnsubcribeItems();
            var selectedModel = PileDefinitions.FirstOrDefault(item =>
                item.OriginalDefinition.IsEqual(selectedDefinition?.CurrentDefinition));

            if (selectedModel != null)
            {
                SelectedItem = selectedModel;
                if (selectedDefinition?.IsTemporary == true)
                {
                    PileDefinitions.Remove(selectedDefinition);
                    selectedDefinition?.UnsubscribeAllEvents();
                }
            }
            else
            {
                PileDefinitions.RemoveWhere(item => item.IsTemporary, item => { item.UnsubscribeAllEvents(); });
                var temporaryDefinition = PileDefinitions.FirstOrDefault(item => item.IsTemporary) ??
                                          new PileDefinitionEditionViewModel(Services.ProjectContext, view, true);
                temporaryDefinition.CopyFrom(selectedDefinition.CurrentDefinition);
                // The label is derived from the labels already in the model plus the pile label
                // prefix, so it does not clash with a stored definition.
                temporaryDefinition.Label = UniquenessHelper.GetNextLabel(Project.Model.PileDefinitions.Select(item => item.Label).ToList(), PileDefinition.LabelPrefix);
                PileDefinitions.Add(temporaryDefinition);
                SelectedItem = temporaryDefinition;
            }

            // In select mode, when the temporary assignments report an update for the edited
            // definition, the selected piles are reassigned through the selection command.
            if (IsInSelectMode && Project.TemporaryAssignments.UpdatePile(SelectedItem.CurrentDefinition))
            {
                SelectionChangedCommand.Execute(null);
            }

            MatsPilesHelper.RedrawAfterPileChange(Services.Renderer);
            SubscribeItems();
        }

        /// <summary>
        /// The accepted range is -1000000 to 1000000, both inclusive; the negated comparison also
        /// rejects NaN. Any previous error for the property is cleared first. For example, 1000000
        /// passes, while 1000000.5 adds an error and returns false.
        /// </summary>
        private bool CheckIfValueIsInRange(string propertyName, double value)
        {
            RemoveError(propertyName);

            if (value > 1000000 || !(value >= -1000000))
            {
                AddError(propertyName, Strings.StringValueShallBeBetweenAAndB.FormatText(-1000000, 1000000));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The offset is measured from the first selected pile. For example, a pile at (2, 3) with
        /// X set to 5 gives a change of (3, 0). The move runs inside an undo action so it can be
        /// undone as one step. Nodes reported by PutPilesAtRightPosition refresh the selection,
        /// after which snapping and rendering are updated.
        /// </summary>
        private void HandlePilePositionChange(Point endPoint)
        {
            var pile = EditorContext.Selection.Piles.SelectedObjects.First();
            var change = new Point(endPoint.X - pile.Location.X, endPoint.Y - pile.Location.Y);
            var selectionsToUpdate = new List<NodeModel>();
            MatsModelHelper.EnsureDefinitionsConsistency(Project, null);

            UndoAction.Run(Services.UndoManager, () =>
            {
                MatsModelHelper.PutPilesAtRightPosition(EditorContext.ProjectContext.Model, pile, change,
                    selectionsToUpdate,
                    EditorContext.Selection.Piles.SelectedObjects);
            });

            if (selectionsToUpdate.Count > 0)
            {
                EditorContext.Selection.Piles.UpdateSelections(selectionsToUpdate);
            }

            EditorContext.Snapping.Cache.UpdateSnappingCache(Project);
            Services.Viewports.Renderer.RedrawNodesAndAssignments();
            Services.Viewports.ActiveEditor?.Renderer.PilesRenderer.InvalidateSelection();
            MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);
        }

        /// <summary>
        /// Matches by label through LabelComparer; a null definition compares a null label, and no
        /// match clears the selection.
        /// </summary>
        private void Select(PileDefinitionModel pileDefinition)
        {
            SelectedItem = PileDefinitions.FirstOrDefault(item => LabelComparer.AreEqual(item.Label, pileDefinition?.Label));
        }

        /// <summary>
        /// Clearing the pending flag first commits a definition assigned earlier, before the list
        /// is rebuilt. Position fields are zeroed silently, and then three cases follow: no
        /// selection, one shared label, or mixed labels.
        /// </summary>
        private void HandlePilesSelectionChanged()
        {
            PileDefinitionIsChangingInSelecMode = false;
            RefreshPileDefinitions();
            var selectedItems = EditorContext.Selection.Piles.SelectedObjects;
            AreAnyPilesSelected = selectedItems.Any();

            ResetPositionData();
            if (!selectedItems.Any())
            {
                SelectedItem = null;
                EmptyComboBoxText = "--";

                SectionExpanderVisibility =
                    EditorContext.Selection.State.Piles.OnlySelected.ToVisibility();
                PositionExpanderVisibility =
                    EditorContext.Selection.State.Piles.OnlySelected.ToVisibility();
                return;
            }

            // With a shared label, the position fields are offered only for exactly one pile while
            // the selection state is OnlySelected.
            if (HaveSelectedPilesTheSamelabel(selectedItems))
            {
                Select(selectedItems.First().Assignments.PileDefinition);
                SectionExpanderVisibility =

                    EditorContext.Selection.State.Piles.OnlySelected.ToVisibility();
                PositionExpanderVisibility = selectedItems.Count == 1 &&
                                             EditorContext.Selection.State.Piles.OnlySelected
                    ? Visibility.Visible
                    : Visibility.Collapsed;
                RefreshPositionData();
            }
            else
            {
                SelectedItem = null;
                EmptyComboBoxText = "- var -";
                SectionExpanderVisibility = Visibility.Collapsed;
                PositionExpanderVisibility = Visibility.Collapsed;
            }

            MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);

            RefreshImageVisibility();
        }

        /// <summary>
        /// Selection is kept by label across the rebuild, falling back to lastSelectedItemLabel and
        /// then to the first item. For example, if "P2" was selected and removed from the model,
        /// and the remembered label is also "P2", the first item is chosen. The silent flag is held
        /// until after the broadcast.
        /// </summary>
        private void RefreshPilesDefinitionsAndSelectedItem(bool forceRefreshDefinitions = false)
        {
            var lastSelected = SelectedItem;
            RefreshPileDefinitions(forceRefreshDefinitions);

            updateSelectedItemSilently = true;
            SelectedItem = PileDefinitions.FirstOrDefault(item =>
                lastSelected != null && (string.Equals(item?.Label, lastSelected.Label)));


            if (SelectedItem == null)
            {
                SelectedItem = string.IsNullOrEmpty(lastSelectedItemLabel) ||
                               !PileDefinitions.Any(item => string.Equals(item.Label, lastSelectedItemLabel))
                    ? PileDefinitions.FirstOrDefault()
                    : PileDefinitions.FirstOrDefault(item => string.Equals(item.Label, lastSelectedItemLabel));
            }

            NotifyCurrentPileSelectionChanged();
            updateSelectedItemSilently = false;
            InvalidateCommands();
        }

        /// <summary>
        /// Fills the X and Y fields only when exactly one pile is selected, and writes them
        /// silently so no move is triggered.
        /// </summary>
        private void RefreshPositionData()
        {
            var selectedItems = EditorContext.Selection.Piles.SelectedObjects;
            var setVisibility = selectedItems.Count == 1;
            if (setVisibility)
            {
                updatePilePositionSilently = true;
                SingleSelectedPileXPosition = selectedItems.First().Location.X;
                SingleSelectedPileYPosition = selectedItems.First().Location.Y;
                updatePilePositionSilently = false;
            }
        }

        /// <summary>
        /// The edition items are rebuilt only when forced or when their current definitions differ
        /// from the model's list. An empty model still yields one temporary item built from the
        /// default definition. The item handlers are re-attached afterwards.
        /// </summary>
        private void RefreshPileDefinitions(bool forceRefresh = false)
        {
            UnsubcribeItems();
            IList<PileDefinitionModel> currentCollection =
                PileDefinitions.Select(item => item.CurrentDefinition).ToList();

            if (forceRefresh || !CollectionsComparer.AreListsEqual(currentCollection, Project.Model.PileDefinitions))
            {
                PileDefinitions.ForEachItem(item => { item.UnsubscribeAllEvents(); });
                PileDefinitions.Clear();
                PileDefinitions.AddRange(Project.Model.PileDefinitions.Select(item =>
                    new PileDefinitionEditionViewModel(view, Services.ProjectContext, item, false)).ToList());
            }

            if (PileDefinitions.Any() == false)
            {
                PileDefinitions.Add(new PileDefinitionEditionViewModel(view, Services.ProjectContext,
                    Services.DefaultDefinitions.GetDefaultPileDefinition(), true));
            }

            SubscribeItems();
        }

        /// <summary>
        /// Y and X are zeroed silently; each setter still applies its range and change checks.
        /// </summary>
        private void ResetPositionData()
        {
            updatePilePositionSilently = true;
            SingleSelectedPileYPosition = 0f;
            SingleSelectedPileXPosition = 0f;

            updatePilePositionSilently = false;
        }

        /// <summary>
        /// Each label comes from the temporary assignments and is null for a pile without one, and
        /// the result is true for exactly one distinct value. For example, P1 and P1 give true, P1
        /// and null give false, and piles that are all unassigned give true.
        /// </summary>
        private bool HaveSelectedPilesTheSamelabel(IEnumerable<NodeModel> selectedPiles)
        {
            var labels = selectedPiles.Select(item => Project.TemporaryAssignments.GetPile(item)?.Label).Distinct()
                .ToList();
            return labels.Count == 1;
        }

        #region Commands

        /// <summary>
        /// Only in select mode, with piles and a SelectedItem present. For a single pile it is
        /// enabled when that pile's definition differs from the selected original; for several
        /// piles it is enabled unless every pile already has the selected current definition.
        /// </summary>
        private bool MyCanExecuteSelectionChangedCommand(object parameter)
        {
            if (EditorContext == null)
            {
                return false;
            }

            var selectedItems = EditorContext.Selection.Piles.SelectedObjects;
            if (IsInSelectMode &&
                selectedItems.Any() &&
                SelectedItem != null)
            {
                if (selectedItems.Count == 1 &&
                    selectedItems.First().Assignments.PileDefinition?.Equals(SelectedItem.OriginalDefinition) != true)
                {
                    return true;
                }

                return selectedItems.Count > 1 && SelectedItem != null &&
                       !selectedItems.All(item => item.Assignments.PileDefinition.Equals(SelectedItem.CurrentDefinition));
            }

            return false;
        }

        /// <summary>
        /// Skipped during a silent refresh. A label missing from the model marks the definition as
        /// pending, to be committed on the next selection change. The snapshot list is then
        /// assigned through the temporary assignments and redrawn.
        /// </summary>
        private void MyExecuteSelectionChangedCommand(object parameter)
        {
            if (updateSelectedItemSilently)
            {
                return;
            }

            var selectedItems = EditorContext.Selection.Piles.SelectedObjects.ToList();
            if (!Project.Model.PileDefinitions.Any(item => string.Equals(item.Label, SelectedItem.Label)))
            {
                PileDefinitionIsChangingInSelecMode = true;
            }

            selectedItems.ForEachItem(item =>
            {
                Project.TemporaryAssignments.AssignPile(item, SelectedItem.CurrentDefinition);
            });
            if (HaveSelectedPilesTheSamelabel(selectedItems) && EditorContext.Selection.State.Piles.OnlySelected)
            {
                SectionExpanderVisibility = Visibility.Visible;
            }

            MatsPilesHelper.RedrawAfterPileChange(Services.Viewports.Renderer);
        }

        private bool MyCanExecuteGoToTheDefinitionCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// A parameter that is not a ProjectDataType counts as Undefined. The pile dialog opens on
        /// the selected original definition or the first item, the soil dialog opens on the
        /// selected soil, and any other type opens with no target.
        /// </summary>
        private void MyExecuteGoToTheDefinitionCommand(object parameter)
        {
            var dataType = parameter is ProjectDataType
                ? (ProjectDataType)parameter
                : ProjectDataType.Undefined;
            if (dataType == ProjectDataType.DefinePiles)
            {
                definitionsMainViewModel.OpenDialog(ProjectDataType.DefinePiles, SelectedItem?.OriginalDefinition ?? PileDefinitions.FirstOrDefault()?.OriginalDefinition);
            }
            else if (dataType == ProjectDataType.DefineSoil)
            {
                definitionsMainViewModel.OpenDialog(ProjectDataType.DefineSoil, SelectedItem?.Soil);
            }
            else
            {
                definitionsMainViewModel.OpenDialog(dataType, null);
            }
        }

        #endregion
    }
}
