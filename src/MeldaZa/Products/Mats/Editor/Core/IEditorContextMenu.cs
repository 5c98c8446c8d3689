using System;
using MeldaZa.Products.Mats.Editor.Core.UI;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// The right-click menu of the active model editor viewport.
    /// </summary>
    internal interface IEditorContextMenu
    {
        void SetupCommand(EditorContextMenuCommands command, Action<object> execute, Func<object, bool> canExecute);

        void SetupContextMenu(MatsEditor editor);

        void DisableContextMenu();

        void SetupSelectScopeMenu(bool isSelectScope);
    }
}
