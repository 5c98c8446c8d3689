/*
 * Declares key state queries and the committing, cancelling and error checking of edits in input
 * elements, with views passed as object, except HasErrors, which takes a DependencyObject.
 */
using System.Windows;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    public interface IMouseAndKeyboardService
    {
        bool IsKeyDown(Key key);

        bool IsAnyModifierKeyPressed();

        bool IsFocusedElementInError();

        /// <summary>
        /// Unlike the void method below, this returns a bool about committing the focused element.
        /// </summary>
        bool CommitEditionOfFocusedInputElementExt();

        void CommitEditionOfFocusedInputElement();

        void SetFocusTo(object control);

        void RemoveFocusFromGrid(object focusScope, object fallbackScopeElement);

        void CancelEdition(object viewObject, bool forceLostFocusBinding = true);

        void CommitEdition(object viewObject, bool checkParentsVisibility = true);

        void CommitOrCancelEdition(object viewObject, bool checkAllErrorsByDefault = true);

        void CommitOrCancelEditionInApplication();

        bool HasErrors(DependencyObject parent, bool checkParentsVisibility);

        void ClearCache();

        bool HasBindingValidationErrors(object viewObject);
    }
}
