/*
 * Exposes display toggles for the active model-editor viewport as bindable properties. Most
 * properties read and write that viewport's render options, found again on every access, so they
 * follow whichever viewport is active. Setters that change a value usually request a full redraw
 * and raise change notifications. Initialize should run once a viewport is active: it attaches the
 * editor context, restores extrude state, derives ShowTexts, seeds the load-case color filter and
 * picks the selected load case. Cleanup saves extrude state and drops any label snapshot, and two
 * commands step the selected load case through the model's load-case list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;

using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.DisplayOptions
{
    /// <summary>
    /// Keeps little state of its own: the load-case selection, the ShowTexts switch, the label
    /// snapshot and the editor context. Every other value lives in render options owned by the
    /// viewport.
    /// </summary>
    internal sealed class DisplayOptionsController : NotifyPropertyChangedObjectBase
	{
		#region Fields

		private readonly IViewModelServices services;
		private readonly IPointLoadEditorContext pointLoadContext;
		/// <summary>
		/// Fixed at construction. When false, Extrude always reads false, its setter does nothing,
		/// and Initialize and Cleanup leave extrude state alone.
		/// </summary>
		private readonly bool isExtrudeAvailable;
		/// <summary>
		/// Starts true. Initialize recomputes it from the six label flags.
		/// </summary>
		private bool showTexts = true;
		/// <summary>
		/// Set only while RestoreObjectsSettings runs. It stops redraws but not change
		/// notifications.
		/// </summary>
		private bool disableEventHandlers;
        /// <summary>
        /// Snapshot filled by StoreCurrentObjectsSettings when texts are hidden and read back when
        /// they are shown again. Cleanup resets these four to null.
        /// </summary>
        private ObjectSetting lastColumnSettings;
        private ObjectSetting lastPileSettings;
        private ObjectSetting lastSlabSettings;
        private ObjectSetting lastNodeSettings;
        /// <summary>
        /// These two bools have no empty state. They are restored only when all four object
        /// snapshots are present.
        /// </summary>
        private bool lastShowPointLoadTexts;
        private bool lastShowRestraintLabels;
        /// <summary>
        /// May be null when no load case matches the filter. The commands then see index -1.
        /// </summary>
        private LoadCaseDefinitionModel selectedLoadCase;
		/// <summary>
		/// Set by Initialize and on every viewport switch. It is null while the active viewport is
		/// not a model editor, which makes RedrawAfterPropertyChange do nothing.
		/// </summary>
		private IEditorContext editorContext;

		#endregion


		#region  Constructors and destructors

		/// <summary>
		/// The initial selection comes from GetSelectedLoadCase, which reads Project.Model without
		/// a null check. A model must therefore exist at construction.
		/// </summary>
		public DisplayOptionsController(IViewModelServices services, IPointLoadEditorContext pointLoadContext, bool isExtrudeAvailable = false)
		{
			this.services = services;
			this.pointLoadContext = pointLoadContext;
			this.isExtrudeAvailable = isExtrudeAvailable;

			// Each command pairs an action with a predicate, and InvalidateCommands makes the
			// predicates be asked again.
			this.GoToPreviousLoadCommand = new DelegateCommand(this.MyExecuteGoToPreviousLoadCommand, this.MyCanExecuteGoToPreviousLoadCommand);
			this.GoToNextLoadCommand = new DelegateCommand(this.MyExecuteGoToNextLoadCommand, this.MyCanExecuteGoToNextLoadCommand);

			// Only EditorContext needs swapping on a switch, because ViewportRenderOptions is
			// recomputed on each access.
			this.services.Viewports.ActiveViewportChanged += this.ViewportsActiveViewportChanged;

			// Any property change on the undo manager re-queries both commands.
			services.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;

			// Writes the field directly, bypassing the setter, so construction neither writes the
			// render filter nor redraws.
			selectedLoadCase = this.GetSelectedLoadCase();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Holds the active viewport's editor context, or null when that viewport is not a model
		/// editor.
		/// </summary>
		public IEditorContext EditorContext
		{
			get => this.editorContext;
			set => this.SetProperty(ref this.editorContext, value);
		}

		/// <summary>
		/// Hiding takes a snapshot and then clears all six label flags. Showing restores the
		/// snapshot if one exists. Example: column labels on and slab labels off; after off then
		/// on, columns are on and slabs off again. Without a snapshot, showing restores nothing and
		/// the labels stay off.
		/// </summary>
		public bool ShowTexts
		{
			get => this.showTexts;
			set
			{
				if (this.showTexts != value)
				{
					this.RaisePropertyChanging("ShowTexts");
					this.showTexts = value;
					if (!value)
					{
                        // The snapshot must come before the clearing, or it would record the
                        // cleared false values.
                        this.StoreCurrentObjectsSettings();

                        this.ShowRestraintLabels = false;
                        this.ShowPointLoadTexts = false;
                        this.ShowNodeLabels = false;
                        this.ShowPileLabels = false;
                        this.ShowColumnLabels = false;
                        this.ShowSlabLabels = false;
					}
					else
                    {
                        this.RestoreObjectsSettings();
                    
                    }

					// When restoring, the label setters' redraws were suppressed, so this is the
					// one redraw. When hiding, each label that actually changed has already
					// redrawn once.
					this.RedrawAfterPropertyChange();

					// Notification is posted to the application thread, so bindings see it after
					// the setter returns rather than during it.
					LayoutHelper.BeginInvokeOnApplicationThread(
						() =>
						{
							this.RaisePropertyChanged("ShowTexts");
						});

					LayoutHelper.BeginInvokeOnApplicationThread(
						() =>
						{
							this.RaisePropertyChanged("ShowTexts");
						});

                }
            }
        }

		/// <summary>
		/// Example: feature available and extruding gives false, and feature unavailable gives true
		/// whatever the render options hold.
		/// </summary>
		public bool IsExtrudeDisabled => !this.isExtrudeAvailable || !this.Extrude;

		public bool Extrude
		{
			// The getter tolerates a missing model editor and returns false. The setter
			// dereferences ViewportRenderOptions and needs one.
			get => this.isExtrudeAvailable && this.ViewportRenderOptions?.Extrude == true;
			set
			{
				// A write while extrude is unavailable changes nothing and raises no notification.
				if (this.ViewportRenderOptions.Extrude != value && this.isExtrudeAvailable)
				{
					this.ViewportRenderOptions.Extrude = value;
					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged("Extrude");
					this.RaisePropertyChanged("IsExtrudeDisabled");
				}
			}
		}

		/// <summary>
		/// Always reads false, and writes are discarded.
		/// </summary>
		public bool DummyExtrude
		{
			get => false;
			set
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Both accessors dereference ViewportRenderOptions without a null check.
		/// </summary>
		public SlabsAlignmentInExtrudeView SelectedSlabsAlignmentInExtrudeView
		{
			get => this.ViewportRenderOptions.SlabsAlignmentInExtrudeView;
			set
			{
				if (this.ViewportRenderOptions.SlabsAlignmentInExtrudeView != value)
				{
					this.ViewportRenderOptions.SlabsAlignmentInExtrudeView = value;
					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged(() => this.SelectedSlabsAlignmentInExtrudeView);
				}
            }
        }

		public bool ShowLoads
		{
			// This reads from the point- and area-load flags that the setter writes.
			get => this.ShowPointLoads || this.ShowAreaLoads;
			set
			{
				// The chained assignment sets ShowAreaLoads first, then ShowPointLoads to the same
				// value. Each setter redraws only if its own flag changed, so this gives zero to
				// two redraws.
				this.ShowPointLoads = this.ShowAreaLoads = value;
				// Runs even when neither flag changed.
				this.RefreshAllProperties();
			}
		}

		/// <summary>
		/// Only RefreshAllProperties reports this change. No separate notification is raised for
		/// ShowLoads, which depends on it.
		/// </summary>
		public bool ShowPointLoads
		{
			get => this.ViewportRenderOptions.ShowPointLoads;
			set
			{
				if (this.ViewportRenderOptions.ShowPointLoads != value)
				{
					this.ViewportRenderOptions.ShowPointLoads = value;
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowAreaLoads
		{
			get => this.ViewportRenderOptions.ShowAreaLoads;
			set
			{
				if (this.ViewportRenderOptions.ShowAreaLoads != value)
				{
					this.ViewportRenderOptions.ShowAreaLoads = value;
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowGrid
		{
			get => this.ViewportRenderOptions.ShowGrid;
			set
			{
				if (this.ViewportRenderOptions.ShowGrid != value)
				{
					this.ViewportRenderOptions.ShowGrid = value;
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		/// <summary>
		/// Example: slaved and fixed off, springs on gives true. Both input setters raise this name
		/// themselves because it has no backing value.
		/// </summary>
		public bool ShowAnyRestraint => this.ShowSlavedAndFixed || this.ShowSprings;

		public bool ShowSlavedAndFixed
		{
			get => this.ViewportRenderOptions.ShowSlavedAndFixed;
			set
			{
				if (this.ViewportRenderOptions.ShowSlavedAndFixed != value)
				{
					this.ViewportRenderOptions.ShowSlavedAndFixed = value;
					this.RaisePropertyChanged("ShowAnyRestraint");
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

        /// <summary>
        /// Unlike ShowSlabs and ShowNodes, this raises only its own name, not a full refresh.
        /// </summary>
        public bool ShowColumns
        {
            get => this.ViewportRenderOptions.ShowColumns;
            set
            {
                if (this.ViewportRenderOptions.ShowColumns != value)
                {
                    this.ViewportRenderOptions.ShowColumns = value;
                    this.RaisePropertyChanged("ShowColumns");
                    this.RedrawAfterPropertyChange();
                }
            }
        }

        public bool ShowColumnLabels
        {
            get => this.ViewportRenderOptions.ShowColumnLabels;
            set
            {
                if (this.ViewportRenderOptions.ShowColumnLabels != value)
                {
                    // During a restore the redraw is skipped, but the notification below is still
                    // raised.
                    this.ViewportRenderOptions.ShowColumnLabels = value;
   
                    this.RedrawAfterPropertyChange();
                    this.RaisePropertyChanged("ShowColumnLabels");
                }
            }
        }

        /// <summary>
        /// The setter raises no notification. A restore reaches bindings through the
        /// RefreshAllProperties call at its end.
        /// </summary>
        public ObjectTextCategory SelectedColumnTextCategory
        {
            get => this.ViewportRenderOptions.SelectedColumnTextCategory;
            set
            {
                if(this.ViewportRenderOptions.SelectedColumnTextCategory != value)
                {
                    this.ViewportRenderOptions.SelectedColumnTextCategory = value;
                    this.RedrawAfterPropertyChange();
                }
            }
        }

        /// <summary>
        /// Same pattern as ShowColumns: only its own name is raised.
        /// </summary>
        public bool ShowPiles
        {
            get => this.ViewportRenderOptions.ShowPiles;
            set
            {
                if (this.ViewportRenderOptions.ShowPiles != value)
                {
                    this.ViewportRenderOptions.ShowPiles = value;
                    this.RaisePropertyChanged("ShowPiles");
                    this.RedrawAfterPropertyChange();
                }
            }
        }

        public bool ShowPileLabels
        {
            get => this.ViewportRenderOptions.ShowPileLabels;
            set
            {
                if (this.ViewportRenderOptions.ShowPileLabels != value)
                {
                    this.ViewportRenderOptions.ShowPileLabels = value;

                    this.RedrawAfterPropertyChange();
                    this.RaisePropertyChanged("ShowPileLabels");
                }
            }
        }

        public ObjectTextCategory SelectedPileTextCategory
        {
            get => this.ViewportRenderOptions.SelectedPileTextCategory;
            set
            {
                if (this.ViewportRenderOptions.SelectedPileTextCategory != value)
                {
                    this.ViewportRenderOptions.SelectedPileTextCategory = value;
                }

                this.RedrawAfterPropertyChange();
            }
        }

        /// <summary>
        /// Raises a full refresh, like ShowNodes.
        /// </summary>
        public bool ShowSlabs
		{
			get => this.ViewportRenderOptions.ShowSlabs;
			set
			{
				if (this.ViewportRenderOptions.ShowSlabs != value)
				{
					this.ViewportRenderOptions.ShowSlabs = value;
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowSlabLabels
		{
			get => this.ViewportRenderOptions.ShowSlabLabels;
			set
			{
				if (this.ViewportRenderOptions.ShowSlabLabels != value)
				{
					this.ViewportRenderOptions.ShowSlabLabels = value;

					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged("ShowSlabLabels");
				}
			}
		}

		public ObjectTextCategory SelectedSlabTextCategory
		{
			get => this.ViewportRenderOptions.SelectedSlabTextCategory;
			set
			{
				if (this.ViewportRenderOptions.SelectedSlabTextCategory != value)
				{
					this.ViewportRenderOptions.SelectedSlabTextCategory = value;
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowNodes
		{
			get => this.ViewportRenderOptions.ShowNodes;
			set
			{
				if (this.ViewportRenderOptions.ShowNodes != value)
				{
					this.ViewportRenderOptions.ShowNodes = value;
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowNodeLabels
		{
			get => this.ViewportRenderOptions.ShowNodeLabels;
			set
			{
				if (this.ViewportRenderOptions.ShowNodeLabels != value)
				{
					this.ViewportRenderOptions.ShowNodeLabels = value;

					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged("ShowNodeLabels");
				}
			}
		}

		public ObjectTextCategory SelectedNodeTextCategory
		{
			get => this.ViewportRenderOptions.SelectedNodeTextCategory;
			set
			{
				if (this.ViewportRenderOptions.SelectedNodeTextCategory != value)
				{
					this.ViewportRenderOptions.SelectedNodeTextCategory = value;
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public LoadCaseDefinitionModel SelectedLoadCase
		{
			get => this.selectedLoadCase;
			set
			{
				// The block runs only when SetProperty reports a changed value, so reassigning the
				// same case does nothing.
				if (this.SetProperty(ref this.selectedLoadCase, value))
				{
					// While the model is being changed, only the selection is updated, and the
					// render filter keeps its old case until a later change. With no model editor
					// active there is no filter to write.
					if (!this.Project.IsModelBeingChanged() && this.ViewportRenderOptions != null)
					{
						// The filter stores the case name, which is null when the selection is
						// null.
						this.ViewportRenderOptions.NodesLoadCasePointLoadColorFilter = this.selectedLoadCase?.Case;
					}

					// Both commands depend on the selection's index, so they are re-queried after
					// every change.
					this.InvalidateCommands();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowPointLoadTexts
		{
			get => this.ViewportRenderOptions.ShowPointLoadTexts;
			set
			{
				if (this.ViewportRenderOptions.ShowPointLoadTexts != value)
				{
					this.ViewportRenderOptions.ShowPointLoadTexts = value;

					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged("ShowPointLoadTexts");
				}
			}
		}

		/// <summary>
		/// Uses exact double comparison, so any different value triggers a redraw and a refresh.
		/// </summary>
		public double PointLoadSize
		{
			get => this.ViewportRenderOptions.PointLoadSize;
			set
			{
				if (this.ViewportRenderOptions.PointLoadSize != value)
				{
					this.ViewportRenderOptions.PointLoadSize = value;
					this.RedrawAfterPropertyChange();
					this.RefreshAllProperties();
				}
			}
		}

		/// <summary>
		/// Goes through EditorContext rather than ViewportRenderOptions, so EditorContext must be
		/// set before this is read or written.
		/// </summary>
		public bool ShowSprings
		{
			get => this.EditorContext.RenderOptions.ShowSprings;
			set
			{
				if (this.EditorContext.RenderOptions.ShowSprings != value)
				{
					this.EditorContext.RenderOptions.ShowSprings = value;
					this.RaisePropertyChanged("ShowAnyRestraint");
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		/// <summary>
		/// Also reached through EditorContext. ShowTexts clears and restores it along with the
		/// object labels.
		/// </summary>
		public bool ShowRestraintLabels
		{
			get => this.EditorContext.RenderOptions.ShowRestraintLabels;
			set
			{
				if (this.EditorContext.RenderOptions.ShowRestraintLabels != value)
				{
					this.EditorContext.RenderOptions.ShowRestraintLabels = value;
					this.RefreshAllProperties();
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public double RestraintsSize
		{
			get => this.ViewportRenderOptions.RestraintsSize;
			set
			{
				if (this.ViewportRenderOptions.RestraintsSize != value)
				{
					this.ViewportRenderOptions.RestraintsSize = value;
					this.RedrawAfterPropertyChange();
					this.RefreshAllProperties();
				}
			}
		}

		public bool ShowGridLabels
		{
			get => this.ViewportRenderOptions.ShowGridLabels;
			set
			{
				if (this.ViewportRenderOptions.ShowGridLabels != value)
				{
					this.ViewportRenderOptions.ShowGridLabels = value;
					this.RedrawAfterPropertyChange();
				}
			}
		}

		public bool ShowGridDimensions
		{
			get => this.ViewportRenderOptions.ShowGridDimensions;
			set
			{
				if (this.ViewportRenderOptions.ShowGridDimensions != value)
				{
					this.ViewportRenderOptions.ShowGridDimensions = value;
					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged(() => this.ShowGridDimensions);
				}
			}
		}

		/// <summary>
		/// Bound name differs from the render option it maps to, ShowUnits.
		/// </summary>
		public bool ShowGridUnits
		{
			get => this.ViewportRenderOptions.ShowUnits;
			set
			{
				if (this.ViewportRenderOptions.ShowUnits != value)
				{
					this.ViewportRenderOptions.ShowUnits = value;
					this.RedrawAfterPropertyChange();
				}
			}
		}

		/// <summary>
		/// Maps to the render option LabelSize.
		/// </summary>
		public double GridLabelSize
		{
			get => this.ViewportRenderOptions.LabelSize;
			set
			{
				if (this.ViewportRenderOptions.LabelSize != value)
				{
					this.ViewportRenderOptions.LabelSize = value;
					this.RedrawAfterPropertyChange();
					this.RaisePropertyChanged(() => this.GridLabelSize);
				}
			}
		}

		#endregion

		#region Commands

		public DelegateCommand GoToPreviousLoadCommand { get; }
		public DelegateCommand GoToNextLoadCommand { get; }

        #endregion

        #region ViewTypes

        /// <summary>
        /// Type-level collections read from MatsRenderOptions, so every controller binds to the
        /// same lists.
        /// </summary>
        public ObservableCollection<ComboItem<ObjectTextCategory>> ColumnTextCategories => MatsRenderOptions.ColumnTextCategories;
        public ObservableCollection<ComboItem<ObjectTextCategory>> PileTextCategories => MatsRenderOptions.PileTextCategories;
        public ObservableCollection<ComboItem<ObjectTextCategory>> SlabTextCategories => MatsRenderOptions.SlabTextCategories;
        public ObservableCollection<ComboItem<ObjectTextCategory>> NodeTextCategories => MatsRenderOptions.NodeTextCategories;
        public ObservableCollection<ComboItem<SlabsAlignmentInExtrudeView>> SlabAlignmentsInExtrudeView => MatsRenderOptions.SlabAlignments;

        #endregion

        #region Other

        /// <summary>
        /// Null when the active viewport is not an IModelEditorViewport or has no editor context.
        /// Most setters dereference it without a check.
        /// </summary>
        private MatsRenderOptions ViewportRenderOptions => (this.services.Viewports.ActiveViewport as IModelEditorViewport)?.EditorContext?.RenderOptions;

		private IProjectContext Project => this.services.ProjectContext;

		/// <summary>
		/// Runs the steps in order: attach the context, restore extrude, derive ShowTexts, seed the
		/// filter, pick the selection, then refresh bindings and commands.
		/// </summary>
		public void Initialize()
		{
			if (this.services.Viewports.ActiveViewport is IModelEditorViewport viewport)
			{
				this.EditorContext = viewport.EditorContext;
				if (this.isExtrudeAvailable)
				{
					// Restores the value that Cleanup saved when the panel was last closed.
					this.EditorContext.RenderOptions.Extrude = this.EditorContext.RenderOptions.WasExtrudePreviouslyEnabled;
					this.RaisePropertyChanged("Extrude");
				}

				// Redraws only a viewport that has already rendered and is now in extrude mode.
				if (viewport.EditorContext.ViewportOptions.AlreadyRendered && viewport.EditorContext.RenderOptions.Extrude)
				{
					viewport.Renderer.RedrawAll(true);
				}

				// Example: all six label flags off makes this false. The setter then snapshots the
				// all-off state, so showing texts later restores all-off.
				this.ShowTexts = this.ShowSlabLabels || this.ShowColumnLabels || this.ShowPileLabels || this.ShowNodeLabels || this.ShowPointLoadTexts || this.ShowRestraintLabels;
            }

			// The filter is seeded only when empty, from the point-load editor's selected case or
			// else the first load case. With no load cases it stays null and no redraw is made.
			// With no model editor active there is no filter to seed.
			if (this.ViewportRenderOptions != null && string.IsNullOrWhiteSpace(this.ViewportRenderOptions.NodesLoadCasePointLoadColorFilter))
			{
				// Here oldValue is null or whitespace. The point-load editor's case wins over the
				// model's first case.
				string oldValue = this.ViewportRenderOptions.NodesLoadCasePointLoadColorFilter;
				string newValue = this.pointLoadContext?.SelectedLoadCase?.Case ?? this.Project.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;
				// Example: filter null and editor case "X" sets "X" and redraws only nodes and
				// assignments, not the whole viewport.
				if (!string.Equals(oldValue, newValue))
				{
					this.ViewportRenderOptions.NodesLoadCasePointLoadColorFilter = newValue;
					(this.services.Viewports.ActiveViewport as IModelEditorViewport)?.Renderer.RedrawNodesAndAssignments();
				}
			}

            // The selection is looked up by case name in the filter, so it ends up null when no
            // case matches or no model editor is active. The prev/next commands then see index -1.
            this.SelectedLoadCase = this.Project.Model.LoadCaseDefinitions.FirstOrDefault(item => item.Case.Equals(this.ViewportRenderOptions?.NodesLoadCasePointLoadColorFilter));

            // Runs after the selection is set, so bindings see the seeded filter and the new
            // selection together.
            this.RefreshAllProperties();
            this.InvalidateCommands();
		}

		/// <summary>
		/// Must run only after Initialize has set EditorContext when extrude is available, since it
		/// dereferences it.
		/// </summary>
		public void Cleanup()
		{
			if (this.isExtrudeAvailable)
			{
				// Read back by the next Initialize.
				this.EditorContext.RenderOptions.WasExtrudePreviouslyEnabled = this.EditorContext.RenderOptions.Extrude;
            }

            // With the snapshots cleared, turning texts on after re-initialization restores
            // nothing until texts have been hidden once more. The two bool snapshots are left but
            // are unused without these.
            this.lastNodeSettings = this.lastSlabSettings = this.lastPileSettings = this.lastColumnSettings = null;
        }

		private void UndoManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.InvalidateCommands();
		}

		private void ViewportsActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
		{
			// Null when the new viewport is not a model editor. Redraws then stop until a
			// model-editor viewport becomes active again.
			this.EditorContext = (e.NewViewport as IModelEditorViewport)?.EditorContext;
			this.InvalidateCommands();
		}

		private void InvalidateCommands()
		{
			this.GoToNextLoadCommand.InvalidateCanExecute();
			this.GoToPreviousLoadCommand.InvalidateCanExecute();
		}

		/// <summary>
		/// Redraw is skipped with no editor context, while the project model is being changed or
		/// while settings are being restored in bulk. With an editor context, the active viewport
		/// must be set, or this throws.
		/// </summary>
		private void RedrawAfterPropertyChange()
		{
			if (this.EditorContext != null && !this.EditorContext.ProjectContext.IsModelBeingChanged() && !this.disableEventHandlers)
			{
				((IModelEditorViewport)this.services.Viewports.ActiveViewport).Renderer.RedrawAll(true);
			}
		}

		/// <summary>
		/// IndexOf gives -1 for a null or unknown selection, so this is false then. Example: index
		/// 0 gives false, index 2 gives true.
		/// </summary>
		private bool MyCanExecuteGoToPreviousLoadCommand(object parameter)
		{
			if (this.Project.Model == null)
			{
				return false;
			}

			int selectedLoadCaseIndex = this.Project.Model.LoadCaseDefinitions.IndexOf(this.SelectedLoadCase);
			return selectedLoadCaseIndex > 0;
		}

		private void MyExecuteGoToPreviousLoadCommand(object parameter)
		{
			// Checks the index again so a direct call at index 0 or -1 changes nothing.
			int selectedLoadCaseIndex = this.Project.Model.LoadCaseDefinitions.IndexOf(this.SelectedLoadCase);
			if (selectedLoadCaseIndex > 0)
			{
				this.SelectedLoadCase = this.Project.Model.LoadCaseDefinitions[selectedLoadCaseIndex - 1];
			}
		}

		/// <summary>
		/// Example: with three cases, index -1 &lt; 2 gives true, so Next from no selection goes to
		/// index 0. With no cases, -1 &lt; -1 gives false.
		/// </summary>
		private bool MyCanExecuteGoToNextLoadCommand(object parameter)
		{
			if (this.Project.Model == null)
			{
				return false;
			}

			int selectedLoadCaseIndex = this.Project.Model.LoadCaseDefinitions.IndexOf(this.SelectedLoadCase);
			return selectedLoadCaseIndex < this.Project.Model.LoadCaseDefinitions.Count - 1;
		}

		private void MyExecuteGoToNextLoadCommand(object parameter)
		{
			int selectedLoadCaseIndex = this.Project.Model.LoadCaseDefinitions.IndexOf(this.SelectedLoadCase);
			if (selectedLoadCaseIndex < this.Project.Model.LoadCaseDefinitions.Count - 1)
			{
				this.SelectedLoadCase = this.Project.Model.LoadCaseDefinitions[selectedLoadCaseIndex + 1];
			}
        }

        /// <summary>
        /// Reads through the public getters, so it captures the active viewport's current render
        /// options. It needs EditorContext set for the restraint flag.
        /// </summary>
        private void StoreCurrentObjectsSettings()
        {
            this.lastColumnSettings = new ObjectSetting
            {
                ShowObject = this.ShowColumns,
                ShowObjectLabels = this.ShowColumnLabels,
                SelectedObjectTextCategory = this.SelectedColumnTextCategory
            };

            this.lastPileSettings = new ObjectSetting
            {
                ShowObject = this.ShowPiles,
                ShowObjectLabels = this.ShowPileLabels,
                SelectedObjectTextCategory = this.SelectedPileTextCategory
            };

            this.lastSlabSettings = new ObjectSetting
            {
                ShowObject = this.ShowSlabs,
                ShowObjectLabels = this.ShowSlabLabels,
                SelectedObjectTextCategory = this.SelectedSlabTextCategory
            };

            this.lastNodeSettings = new ObjectSetting
            {
                ShowObject = this.ShowNodes,
                ShowObjectLabels = this.ShowNodeLabels,
                SelectedObjectTextCategory = this.SelectedNodeTextCategory
            };

            this.lastShowPointLoadTexts = this.ShowPointLoadTexts;
            this.lastShowRestraintLabels = this.ShowRestraintLabels;
        }

        private void RestoreObjectsSettings()
        {
            // All four snapshots must be present. After Cleanup or before any hide, this does
            // nothing.
            if (this.lastColumnSettings != null && this.lastPileSettings != null && this.lastSlabSettings != null && this.lastNodeSettings != null)
            {
                // Each setter below would otherwise redraw the whole viewport. With the flag set,
                // RedrawAfterPropertyChange skips the redraw, so fourteen assignments cost no
                // redraws here and one redraw in the caller.
                this.disableEventHandlers = true;

                this.ShowColumns = this.lastColumnSettings.ShowObject;
                this.ShowColumnLabels = this.lastColumnSettings.ShowObjectLabels;
                this.SelectedColumnTextCategory = this.lastColumnSettings.SelectedObjectTextCategory;

                this.ShowPiles = this.lastPileSettings.ShowObject;
                this.ShowPileLabels = this.lastPileSettings.ShowObjectLabels;
                this.SelectedPileTextCategory = this.lastPileSettings.SelectedObjectTextCategory;

                this.ShowSlabs = this.lastSlabSettings.ShowObject;
                this.ShowSlabLabels = this.lastSlabSettings.ShowObjectLabels;
                this.SelectedSlabTextCategory = this.lastSlabSettings.SelectedObjectTextCategory;

                this.ShowNodes = this.lastNodeSettings.ShowObject;
                this.ShowNodeLabels = this.lastNodeSettings.ShowObjectLabels;
                this.SelectedNodeTextCategory = this.lastNodeSettings.SelectedObjectTextCategory;

                this.ShowPointLoadTexts = this.lastShowPointLoadTexts;
                this.ShowRestraintLabels = this.lastShowRestraintLabels;

                // The flag is cleared before the refresh so that later setters redraw normally.
                // The caller, ShowTexts, performs the single redraw.
                this.disableEventHandlers = false;
                this.RefreshAllProperties();
            }
        }

        /// <summary>
        /// Uses the same preference as Initialize's seeding but ignores any existing filter.
        /// Example: no point-load editor selection gives the first case's name, which finds that
        /// first case. With no cases it returns null.
        /// </summary>
        private LoadCaseDefinitionModel GetSelectedLoadCase()
        {
            string currentFilter = this.pointLoadContext?.SelectedLoadCase?.Case ?? this.Project.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;
            return this.Project.Model.LoadCaseDefinitions.FirstOrDefault(item => item.Case.Equals(currentFilter));
        }

        /// <summary>
        /// One snapshot entry per object kind: visibility, label visibility and label category.
        /// </summary>
        private sealed class ObjectSetting
        {
            public bool ShowObject { get; set; }
            public bool ShowObjectLabels { get; set; }
            public ObjectTextCategory SelectedObjectTextCategory { get; set; }
        }

        #endregion
    }
}
