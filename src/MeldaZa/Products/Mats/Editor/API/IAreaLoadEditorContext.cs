/*
 * State behind area load editing: the current shape selection, a selected load case and load
 * values, with events for finished edits, invalid assignments and load case changes, and property
 * change notifications for bound views.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAreaLoadEditorContext : System.ComponentModel.INotifyPropertyChanged
    {
        event EventHandler EditionCompleted;
        event EventHandler AssignedInvalidLoad;
        event EventHandler<SelectedLoadCaseChangedEventArgs> SelectedLoadCaseChanged;
        IReadOnlyList<ShapeModel> CurrentSelection { get; }
        /// <summary>
        /// A mutable list, unlike CurrentSelection, so callers can change it in place.
        /// </summary>
        List<ShapeModel> PreviousSelectedSlabs { get; }
        double? Wz { get; set; }
        LoadCaseDefinitionModel SelectedLoadCase { get; set; }
        bool ReplaceExistingLoad { get; set; }
        bool DisableKeyboardEvents { get; set; }
        /// <summary>
        /// When silently is omitted it defaults to false.
        /// </summary>
        void UpdateSelectedLoadCase(LoadCaseDefinitionModel loadCase, bool silently = false);
        bool IsNonZero();
        /// <summary>
        /// When force is omitted it defaults to false.
        /// </summary>
        void SetSelection(IList<ShapeModel> slabs, bool force = false);
        void SetSelectionMode(bool enable);
        bool IsValid { get; }
        /// <summary>
        /// Reports its outcome as a bool instead of throwing.
        /// </summary>
        bool ApplyLoadTo(IList<ShapeModel> slabs);
        void RefreshLoadValues();
        void ResetLoadValues(bool silently = false);
        /// <summary>
        /// Takes the WPF binding validation event arguments as they arrive from the view.
        /// </summary>
        void HandleBindingValidationError(ValidationErrorEventArgs e);
    }
}
