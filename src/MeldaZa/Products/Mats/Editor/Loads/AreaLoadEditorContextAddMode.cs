/*
 * Wraps the area load editor context without adding state or behaviour: the constructor hands its
 * four services to the base class, and the two API members forward to the base IsValid and
 * HandleBindingValidationError.
 */
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Loads
{
    internal sealed class AreaLoadEditorContextAddMode : AreaLoadEditorContext, IAreaLoadEditorContextAddMode
    {
        public AreaLoadEditorContextAddMode(
            IUndoManager undoManager,
            IProjectContext project,
            IModelValidators validators,
            IViewportsManager viewports)
            : base(undoManager, project, validators, viewports)
        {
        }

        /// <summary>
        /// Explicit implementations, so these two members are reached only through the API
        /// interface.
        /// </summary>
        bool API.IAreaLoadEditorContext.IsValid => this.IsValid;

        void API.IAreaLoadEditorContext.HandleBindingValidationError(System.Windows.Controls.ValidationErrorEventArgs e) =>
            HandleBindingValidationError(e);
    }
}
