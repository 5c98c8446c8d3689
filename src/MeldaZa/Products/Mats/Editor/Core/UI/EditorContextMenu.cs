using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Core.UI
{
    /// <summary>
    /// The commands of the editor's right-click menu.
    /// </summary>
    public enum EditorContextMenuCommands
    {
        Undo,
        Redo,
        Select,
        SelectMove,
        SelectCopy,
        SelectNodesAlignHorizontal,
        SelectNodesAlignVertical,
        SelectMergeSlabs,
        SelectSplitSlabs,
        SelectOffsetSlabs,
        BringToFront,
        BringForward,
        SendBackward,
        SendToBack,
        AddToReport,
        PrintExport
    }

    /// <summary>
    /// The right-click menu of the active model editor: one item per command set up by the main
    /// window; the select scope's own commands are shown only while that scope is active.
    /// </summary>
    internal sealed class EditorContextMenu : IEditorContextMenu
    {
        private static readonly EditorContextMenuCommands[] SelectScopeCommands =
        {
            EditorContextMenuCommands.SelectMove, EditorContextMenuCommands.SelectCopy,
            EditorContextMenuCommands.SelectNodesAlignHorizontal, EditorContextMenuCommands.SelectNodesAlignVertical,
            EditorContextMenuCommands.SelectMergeSlabs, EditorContextMenuCommands.SelectSplitSlabs,
            EditorContextMenuCommands.SelectOffsetSlabs
        };

        private readonly Dictionary<EditorContextMenuCommands, MenuItem> items = new Dictionary<EditorContextMenuCommands, MenuItem>();
        private readonly Dictionary<EditorContextMenuCommands, DelegateCommand> commands = new Dictionary<EditorContextMenuCommands, DelegateCommand>();
        private readonly ContextMenu menu = new ContextMenu();
        private MatsEditor editor;
        private bool isSelectScope;

        public EditorContextMenu()
        {
            this.menu.Opened += this.Menu_Opened;
        }

        public void SetupCommand(EditorContextMenuCommands command, Action<object> execute, Func<object, bool> canExecute)
        {
            if (!this.items.TryGetValue(command, out var item))
            {
                // The header is the command's name in words, e.g. "Bring To Front".
                item = new MenuItem { Header = Regex.Replace(command.ToString(), "(?<=[a-z])(?=[A-Z])", " ") };
                this.items[command] = item;
                this.menu.Items.Add(item);
            }

            this.commands[command] = new DelegateCommand(execute, canExecute == null ? null : new Predicate<object>(canExecute));
            this.UpdateVisibility();
        }

        public void SetupContextMenu(MatsEditor editor)
        {
            this.DisableContextMenu();
            this.editor = editor;
            if (editor != null)
            {
                editor.ContextMenu = this.menu;
            }
        }

        public void DisableContextMenu()
        {
            if (this.editor != null)
            {
                this.editor.ContextMenu = null;
                this.editor = null;
            }
        }

        public void SetupSelectScopeMenu(bool isSelectScope)
        {
            this.isSelectScope = isSelectScope;
            this.UpdateVisibility();
        }

        /// <summary>
        /// An item of a context menu asks its command whether it can execute when the command is set
        /// and when the command raises CanExecuteChanged; the commands read the active editor, so the
        /// items get them only when the menu opens on an editor, and are asked again at each opening.
        /// </summary>
        private void Menu_Opened(object sender, RoutedEventArgs e)
        {
            foreach (var pair in this.items)
            {
                pair.Value.Command = this.commands[pair.Key];
                this.commands[pair.Key].InvalidateCanExecute();
            }
        }

        private void UpdateVisibility()
        {
            foreach (var pair in this.items)
            {
                var shown = this.isSelectScope
                    ? pair.Key != EditorContextMenuCommands.Select
                    : !SelectScopeCommands.Contains(pair.Key);
                pair.Value.Visibility = shown ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
