/*
 * Provides the point load editor for adding new loads, and takes all of its behaviour from
 * PointLoadEditorContext, which is built from the undo manager, validators and viewports. The
 * explicit IPointLoadEditorContext members pass validity and binding validation errors on to the
 * inherited implementations, so this type adds no state or logic of its own.
 */
using Telerik.Windows.Controls;
using System.Windows.Controls;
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
using SimpleInjector;

namespace MeldaZa.Products.Mats.Editor.Loads
{
  internal sealed class PointLoadEditorContextAddMode : PointLoadEditorContext, IPointLoadEditorContextAddMode, INotifyPropertyChanged, IPointLoadEditorContext
  {
    /// <summary>
    /// Unlike the area load context, this one takes no project context; the constructor only passes
    /// its dependencies to the base class.
    /// </summary>
    public PointLoadEditorContextAddMode(IUndoManager undoManager, IModelValidators validators, IViewportsManager viewports)
      : base(undoManager, validators, viewports)
    {
    }

    bool IPointLoadEditorContext.IsValid => IsValid;
    void IPointLoadEditorContext.HandleBindingValidationError(ValidationErrorEventArgs e)
    {
      HandleBindingValidationError(e);
    }
  }
}
