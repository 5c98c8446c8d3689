using System;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// Runs model edits as one undoable step and reports their failures to the user.
    /// </summary>
    internal interface IEditorService
    {
        bool Edit(Action action, string customErrorMessage = null);

        bool Edit(Func<bool> action, string customErrorMessage = null);

        void HandleException(Exception exception, string customErrorMessage = null);
    }
}
