namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Loads;
    using Telerik.Windows.Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.CoreAssets.Infrastructure;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IAreaLoadEditorContext : System.ComponentModel.INotifyPropertyChanged
    {
        event EventHandler EditionCompleted;
        event EventHandler AssignedInvalidLoad;
        event EventHandler<SelectedLoadCaseChangedEventArgs> SelectedLoadCaseChanged;
        IReadOnlyList<ShapeModel> CurrentSelection { get; }
        List<ShapeModel> PreviousSelectedSlabs { get; }
        double? Wz { get; set; }
        LoadCaseDefinitionModel SelectedLoadCase { get; set; }
        bool ReplaceExistingLoad { get; set; }
        bool DisableKeyboardEvents { get; set; }
        void UpdateSelectedLoadCase(LoadCaseDefinitionModel loadCase, bool silently = false);
        bool IsNonZero();
        void SetSelection(IList<ShapeModel> slabs, bool force = false);
        void SetSelectionMode(bool enable);
        bool IsValid { get; }
        bool ApplyLoadTo(IList<ShapeModel> slabs);
        void RefreshLoadValues();
        void ResetLoadValues(bool silently = false);
        void HandleBindingValidationError(ValidationErrorEventArgs e);
    }
}
