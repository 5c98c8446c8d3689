using System;
using System.Linq;
using System.Windows.Controls;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.UI;
using Xunit;

namespace Shell
{
    public class EditorContextMenuTests
    {
        /// <summary>
        /// The main window sets up the menu's commands at its start, before any editor exists, and
        /// their predicates read the active editor (here: throw while there is none). An item is asked
        /// only when the menu opens on an editor, and asked again at each opening.
        /// </summary>
        [Fact]
        public void ItemsAreAskedWhenTheMenuOpensOnAnEditor()
        {
            bool? canUndo = null;
            var contextMenu = new EditorContextMenu();
            contextMenu.SetupCommand(EditorContextMenuCommands.Undo, _ => { }, _ => canUndo ?? throw new NullReferenceException());
            var editor = new MatsEditor(true);
            contextMenu.SetupContextMenu(editor);
            var menu = editor.ContextMenu;
            var undo = Assert.Single(menu.Items.OfType<MenuItem>());

            canUndo = false;
            menu.IsOpen = true;
            Assert.False(undo.IsEnabled);

            menu.IsOpen = false;
            canUndo = true;
            menu.IsOpen = true;
            Assert.True(undo.IsEnabled);
        }
    }
}
