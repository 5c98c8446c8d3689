/*
 * Describes the editing state for point loads on nodes: the current node selection, the moment and
 * force values being entered, the target load case and whether an existing load is replaced. It
 * also raises events when editing completes, when an invalid load is assigned and when the load
 * case changes. Property changes are announced through INotifyPropertyChanged, so bound views can
 * follow the values.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IPointLoadEditorContext : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsValid { get; }
        IReadOnlyList<NodeModel> CurrentSelection { get; }
        string SelectedNodeId { get; set; }
        int NumberOfSelectedNodes { get; set; }
        /// <summary>
        /// The moments and the force are nullable, so each one can be left empty instead of being
        /// forced to zero.
        /// </summary>
        double? MomentX { get; set; }
        double? MomentY { get; set; }
        double? ForceZ { get; set; }
        LoadCaseDefinitionModel SelectedLoadCase { get; set; }
        bool ReplaceExistingLoad { get; set; }
        bool DisableKeyboardEvents { get; set; }
        event EventHandler EditionCompleted;
        event EventHandler AssignedInvalidLoad;
        event EventHandler<SelectedLoadCaseChangedEventArgs> SelectedLoadCaseChanged;
        bool IsNonZero();
        void RefreshLoadValues();
        void UpdateSelectedLoadCase(LoadCaseDefinitionModel loadCase, bool silentChange = false);
        void SetSelection(IList<NodeModel> nodes, bool force = false);
        void SetSelectionMode(bool enable);
        bool ApplyLoadTo(IList<NodeModel> nodes);
        void ResetLoadValues(bool silently = false);
        void HandleBindingValidationError(ValidationErrorEventArgs e);
    }
}
