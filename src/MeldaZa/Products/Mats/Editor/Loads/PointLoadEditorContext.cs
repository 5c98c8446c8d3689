/*
 * Holds the point-load editor's input values (moments Mx and My, force Pz) for the selected load
 * case and applies them to nodes. SetSelection reads values from the selected nodes with editing
 * suppressed. Afterwards, in selection mode, each accepted value change writes straight to the
 * selected nodes inside an undo action and raises EditionCompleted. ApplyLoadTo writes the current
 * values to given nodes, replacing or adding according to ReplaceExistingLoad. Loads are written
 * only when a load case is selected and the active editor shows point loads. A result outside ±1e9
 * raises AssignedInvalidLoad and stops, and a load that ends at all zeros is removed.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using UndoAction = MeldaZa.CoreAssets.GUI.Framework.UndoRedo.UndoAction;

namespace MeldaZa.Products.Mats.Editor.Loads
{
	internal class PointLoadEditorContext : NotifyPropertyChangedObjectWithValidation, IPointLoadEditorContext
	{
		private const double MaxValidLoadValue = 1e9;

		private readonly IUndoManager undoManager;

		private readonly IModelValidators validators;

		private readonly IViewportsManager viewports;

		/// <summary>
		/// When true, applying overwrites each component; when false, the inputs are added to the
		/// existing values.
		/// </summary>
		private bool replaceExistingLoad = true;

		/// <summary>
		/// Null means the selected nodes disagree on this component. Applying then keeps each
		/// node's own value when replacing, or adds nothing.
		/// </summary>
		private double? momentX = 0.0;

		private double? momentY = 0.0;

		private double? forceZ = 0.0;

		private LoadCaseDefinitionModel selectedLoadCase;

		private readonly List<NodeModel> currentSelection = new List<NodeModel>();

		/// <summary>
		/// Shows "-" for no selection, the node Id for one node and "- var -" for several.
		/// </summary>
		private string selectedNodeId = "-";

		private int numberOfSelectedNodes;

		private bool isSelectionModeEnabled;

		private bool areAnyLoadsSelected;

		/// <summary>
		/// True while SetSelection writes the input properties, so those writes do not reach the
		/// nodes through TryEditSelectedNodes.
		/// </summary>
		private bool disableEdition;

		private bool disableKeyboardEvents;

		/// <summary>
		/// Case name in effect at the last applied selection. SetSelection skips an identical node
		/// list only while this still equals the current case.
		/// </summary>
		private string lastLoadCase;

		bool IPointLoadEditorContext.IsValid
		{
			get
			{
				return IsValid;
			}
		}

		public IReadOnlyList<NodeModel> CurrentSelection
		{
			get
			{
				return currentSelection;
			}
		}

		public string SelectedNodeId
		{
			get
			{
				return selectedNodeId;
			}
			set
			{
				if (selectedNodeId != value)
				{
					selectedNodeId = value;
					RaisePropertyChanged("SelectedNodeId");
				}
			}
		}

		public int NumberOfSelectedNodes
		{
			get
			{
				return numberOfSelectedNodes;
			}
			set
			{
				if (numberOfSelectedNodes != value)
				{
					numberOfSelectedNodes = value;
					RaisePropertyChanged("NumberOfSelectedNodes");
				}
			}
		}

		public double? MomentX
		{
			get
			{
				return momentX;
			}
			set
			{
				// Null skips validation. ValidateProperty picks its validator from this setter's
				// name. A rejected value is recorded as an error and the old value is kept. An
				// accepted change is applied to the selection before notifying.
				if (momentX != value && (!value.HasValue || ValidateProperty(value.Value)))
				{
					momentX = value;
					TryEditSelectedNodes();
					RaisePropertyChanged("MomentX");
				}
			}
		}

		public double? MomentY
		{
			get
			{
				return momentY;
			}
			set
			{
				if (momentY != value && (!value.HasValue || ValidateProperty(value.Value)))
				{
					momentY = value;
					TryEditSelectedNodes();
					RaisePropertyChanged("MomentY");
				}
			}
		}

		public double? ForceZ
		{
			get
			{
				return forceZ;
			}
			set
			{
				if (forceZ != value && (!value.HasValue || ValidateProperty(value.Value)))
				{
					forceZ = value;
					TryEditSelectedNodes();
					RaisePropertyChanged("ForceZ");
				}
			}
		}

		public LoadCaseDefinitionModel SelectedLoadCase
		{
			get
			{
				return selectedLoadCase;
			}
			set
			{
				// Goes through UpdateSelectedLoadCase as a non-silent change, so listeners clear
				// selections and re-render.
				if (selectedLoadCase != value)
				{
					UpdateSelectedLoadCase(value, silentChange: false);
				}
			}
		}

		public bool ReplaceExistingLoad
		{
			get
			{
				return replaceExistingLoad;
			}
			set
			{
				if (replaceExistingLoad != value)
				{
					replaceExistingLoad = value;
					RaisePropertyChanged("ReplaceExistingLoad");
				}
			}
		}

		public bool AreAnyLoadsSelected
		{
			get
			{
				return areAnyLoadsSelected;
			}
			set
			{
				base.SetProperty(ref areAnyLoadsSelected, value, "AreAnyLoadsSelected");
			}
		}

		public bool DisableKeyboardEvents
		{
			get
			{
				return disableKeyboardEvents;
			}
			set
			{
				base.SetProperty(ref disableKeyboardEvents, value, "DisableKeyboardEvents");
			}
		}

		public event EventHandler EditionCompleted;

		public event EventHandler AssignedInvalidLoad;

		public event EventHandler<SelectedLoadCaseChangedEventArgs> SelectedLoadCaseChanged;

		public PointLoadEditorContext(IUndoManager undoManager, IModelValidators validators, IViewportsManager viewports)
		{
			this.undoManager = undoManager;
			this.validators = validators;
			this.viewports = viewports;
		}

		/// <summary>
		/// Null components count as non-zero because null == 0.0 is false. Example: MomentX null
		/// with the rest 0 returns true.
		/// </summary>
		public bool IsNonZero()
		{
			if (MomentX == 0.0 && MomentY == 0.0)
			{
				return ForceZ != 0.0;
			}
			return true;
		}

		/// <summary>
		/// Posted to the application thread; re-raises the value notifications so bindings re-read
		/// them, and clears errors without changing values.
		/// </summary>
		public void RefreshLoadValues()
		{
			LayoutHelper.BeginInvokeOnApplicationThread(delegate
			{
				RaisePropertyChanged("MomentX");
				RaisePropertyChanged("MomentY");
				RaisePropertyChanged("ForceZ");
				ClearErrors();
			});
		}

		/// <summary>
		/// Writes the field directly, so the event fires even for an unchanged value. The event is
		/// raised before the property notification.
		/// </summary>
		public void UpdateSelectedLoadCase(LoadCaseDefinitionModel loadCase, bool silentChange)
		{
			selectedLoadCase = loadCase;
			OnSelectedLoadCaseChanged(new SelectedLoadCaseChangedEventArgs(loadCase, silentChange));
			RaisePropertyChanged("SelectedLoadCase");
		}

		public void SetSelection(IList<NodeModel> nodes, bool force = false)
		{
			// Skips only when not forced, the node list is equal and the case matches the last
			// applied one. A null lastLoadCase, as on the first call, never skips.
			if (!force && currentSelection.HasEqualItems(nodes) && lastLoadCase != null && !(lastLoadCase != SelectedLoadCase?.Case))
			{
				return;
			}
			lastLoadCase = SelectedLoadCase?.Case;
			disableEdition = true;
			currentSelection.Clear();
			try
			{
				if (nodes != null)
				{
					currentSelection.AddRange(nodes);
				}
				NumberOfSelectedNodes = currentSelection.Count;
				if (nodes != null && nodes.Any())
				{
					AreAnyLoadsSelected = true;
					// A single node shows its own values, using 0 for components where it has no
					// load in this case.
					if (nodes.Count == 1)
					{
						int id = nodes[0].Id;
						SelectedNodeId = id.ToString(CultureInfo.InvariantCulture);
						ConcentratedLoadAssignmentModel pointLoad = nodes[0].Assignments.GetPointLoad(SelectedLoadCase?.Case);
						ForceZ = pointLoad?.Pz ?? 0.0;
						MomentX = pointLoad?.Mx ?? 0.0;
						MomentY = pointLoad?.My ?? 0.0;
					}
					else
					{
						// Each component becomes the value shared by all nodes, or null when they
						// differ, and a node without a load counts as 0. Example: Pz values 5, 5
						// and no load give 5, 5, 0, so ForceZ is null.
						List<ConcentratedLoadAssignmentModel> source = (from item in nodes
							select item.Assignments.GetPointLoad(SelectedLoadCase?.Case)).ToList();
						SelectedNodeId = "- var -";
						ForceZ = GetSelectedValue(source.Select((ConcentratedLoadAssignmentModel item) => item?.Pz ?? 0.0).ToList());
						MomentX = GetSelectedValue(source.Select((ConcentratedLoadAssignmentModel item) => item?.Mx ?? 0.0).ToList());
						MomentY = GetSelectedValue(source.Select((ConcentratedLoadAssignmentModel item) => item?.My ?? 0.0).ToList());
					}
				}
				else
				{
					AreAnyLoadsSelected = false;
					SelectedNodeId = "-";
					ResetLoadValues();
				}
			}
			finally
			{
				disableEdition = false;
			}
		}

		/// <summary>
		/// Returns the value when all entries are equal and null otherwise, including for an empty
		/// list. Example: [2, 2] gives 2 and [2, 3] gives null.
		/// </summary>
		internal static double? GetSelectedValue(IList<double> values)
		{
			values = values.Distinct().ToList();
			if (values.Count == 1)
			{
				return values[0];
			}
			return null;
		}

		/// <summary>
		/// The mode flag is set before the reset, so the reset's setter calls already see the new
		/// mode.
		/// </summary>
		public void SetSelectionMode(bool enable)
		{
			isSelectionModeEnabled = enable;
			ResetLoadValues();
		}

		public bool ApplyLoadTo(IList<NodeModel> nodes)
		{
			return ApplyLoadToImpl(nodes, ReplaceExistingLoad);
		}

		protected virtual void OnEditionCompleted()
		{
			this.EditionCompleted?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Silent mode writes the fields directly, bypassing validation and TryEditSelectedNodes.
		/// In both modes notifications are raised and errors cleared, so bound fields show zero.
		/// </summary>
		public void ResetLoadValues(bool silently = false)
		{
			if (silently)
			{
				forceZ = 0.0;
				momentX = 0.0;
				momentY = 0.0;
			}
			else
			{
				ForceZ = 0.0;
				MomentX = 0.0;
				MomentY = 0.0;
			}
			RaisePropertyChanged("ForceZ");
			RaisePropertyChanged("MomentX");
			RaisePropertyChanged("MomentY");
			ClearErrors();
		}

		protected virtual void OnSelectedLoadCaseChanged(SelectedLoadCaseChangedEventArgs e)
		{
			this.SelectedLoadCaseChanged?.Invoke(this, e);
		}

		void IPointLoadEditorContext.HandleBindingValidationError(ValidationErrorEventArgs e)
		{
			HandleBindingValidationError(e);
		}

		/// <summary>
		/// Runs only in selection mode with a non-empty selection, outside SetSelection and with no
		/// pending validation error. It always replaces, and returns ApplyLoadToImpl's result to
		/// UndoAction.Run.
		/// </summary>
		private void TryEditSelectedNodes()
		{
			if (!disableEdition && isSelectionModeEnabled && currentSelection.Any() && !HasErrors)
			{
				UndoAction.Run(undoManager, delegate
				{
					bool result = ApplyLoadToImpl(currentSelection, replaceExisting: true);
					OnEditionCompleted();
					return result;
				});
			}
		}

		/// <summary>
		/// Returns whether any node's loads changed. A missing load is created only when some input
		/// is non-zero.
		/// </summary>
		private bool ApplyLoadToImpl(IList<NodeModel> nodes, bool replaceExisting)
		{
			if (nodes != null && nodes.Any() && SelectedLoadCase != null)
			{
				IModelEditorViewport activeEditor = viewports.ActiveEditor;
				if (activeEditor != null && activeEditor.EditorContext.RenderOptions.ShowPointLoads)
				{
					bool result = false;
					foreach (NodeModel node in nodes)
					{
						ConcentratedLoadAssignmentModel pointLoad = node.Assignments.GetPointLoad(SelectedLoadCase.Case);
						if (pointLoad == null)
						{
							if (!IsNonZero())
							{
								continue;
							}
							pointLoad = new ConcentratedLoadAssignmentModel
							{
								LoadCase = SelectedLoadCase
							};
							node.Assignments.AddConcentratedLoad(pointLoad);
							result = true;
						}
						// When replacing, a null input keeps the node's value; when adding, a null
						// input adds 0. Example: existing Pz 3 and ForceZ 2 give 2 when replacing
						// and 5 when adding.
						double newMx = (replaceExisting ? (MomentX ?? pointLoad.Mx) : (pointLoad.Mx + (MomentX ?? 0.0)));
						double newMy = (replaceExisting ? (MomentY ?? pointLoad.My) : (pointLoad.My + (MomentY ?? 0.0)));
						double newPz = (replaceExisting ? (ForceZ ?? pointLoad.Pz) : (pointLoad.Pz + (ForceZ ?? 0.0)));
						// On the first out-of-range node this raises AssignedInvalidLoad and
						// returns false; nodes handled before it keep their new values.
						if (!HasDesiredLoadValidValue(newMx, newMy, newPz))
						{
							AssignedInvalidLoad?.Invoke(this, EventArgs.Empty);
							return false;
						}
						result = result || pointLoad.Mx != newMx || pointLoad.My != newMy || pointLoad.Pz != newPz;
						pointLoad.Mx = newMx;
						pointLoad.My = newMy;
						pointLoad.Pz = newPz;
						// A load that ends at all zeros is removed, so no empty assignment remains
						// on the node.
						if (pointLoad.Mx == 0.0 && pointLoad.My == 0.0 && pointLoad.Pz == 0.0)
						{
							result = node.Assignments.RemovePointLoad(SelectedLoadCase.Case) || result;
						}
					}
					return result;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// propertyName comes from the calling setter through CallerMemberName. Moments and force
		/// use different validators, and any other name passes.
		/// </summary>
		private bool ValidateProperty(double value, [CallerMemberName] string propertyName = null)
		{
			if (propertyName == "MomentX" || propertyName == "MomentY")
			{
				if (validators.LoadCaseValidator.ValidateMoment(value, out var message))
				{
					RemoveError(propertyName);
					return true;
				}
				AddError(propertyName, message);
				return false;
			}
			if (propertyName == "ForceZ")
			{
				if (validators.LoadCaseValidator.ValidatePointForce(value, out var message2))
				{
					RemoveError(propertyName);
					return true;
				}
				AddError(propertyName, message2);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Each resulting component must lie within ±1e9, bounds included.
		/// </summary>
		private bool HasDesiredLoadValidValue(double desiredMx, double desiredMy, double desiredPz)
		{
			if (desiredMx <= 1000000000.0 && desiredMx >= -1000000000.0 && desiredMy <= 1000000000.0 && desiredMy >= -1000000000.0 && desiredPz <= 1000000000.0)
			{
				return desiredPz >= -1000000000.0;
			}
			return false;
		}
	}
}
