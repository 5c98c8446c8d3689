/*
 * Base for property-editor view models. It forwards each binding validation error from an optional
 * view into the inherited validation handling. It also gives subclasses shared access to the
 * services, the project context and the undo manager. Subclasses call InvalidateActiveEditor to
 * request a redraw.
 */
using MeldaZa.CoreAssets.GUI;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API.Core;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal class PropertiesEditorViewModelBase : NotifyPropertyChangedObjectWithValidation
    {
        public PropertiesEditorViewModelBase(IViewModelServices services, IView view)
        {
            if (view != null)
            {
                view.BindingValidationOccurred += delegate (object s, ValidationErrorEventArgs e)
                {
                    HandleBindingValidationError(e);
                };
            }

            Services = services;
            // Set after the view subscription; the flag itself belongs to the inherited validation
            // base.
            SetBindingValidationErrorsAsHandled = true;
        }

        public PropertiesEditorViewModelBase(IViewModelServices services)
            : this(services, null)
        {
        }

        public IViewModelServices Services { get; }

        public bool IsActive { get; protected set; }

        public bool IsInSelectMode { get; set; }

        public IProjectContext Project => Services.ProjectContext;

        protected IUndoManager UndoManager => Services.UndoManager;

        protected virtual void InvalidateCommands()
        {
        }

        protected void InvalidateActiveEditor()
        {
            // The redraw is skipped while the project model is being changed. With no active
            // editor, nothing happens.
            if (!Services.ProjectContext.IsModelBeingChanged())
            {
                Services.Viewports.ActiveEditor?.Renderer.Invalidate();
            }
        }
    }
}
