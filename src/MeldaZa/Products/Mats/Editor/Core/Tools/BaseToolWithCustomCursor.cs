using System.IO;
using System.Windows.Input;
using MeldaZa.Products.Mats.Resources;

namespace MeldaZa.Products.Mats.Editor.Core.Tools
{
    /// <summary>
    /// A tool that shows its own cursor in the editor while it is active.
    /// </summary>
    internal abstract class BaseToolWithCustomCursor : MatsEditorTool
    {
        protected BaseToolWithCustomCursor(IToolServices services) : base(services)
        {
        }

        public override void OnActivated()
        {
            base.OnActivated();
            this.ChangeCursor();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            if (this.Editor != null)
            {
                this.Editor.Cursor = null;
            }
        }

        protected abstract void ChangeCursor();

        /// <summary>
        /// Shows a cursor given as the bytes of a .cur file.
        /// </summary>
        protected void SetCursor(byte[] cursorData)
        {
            if (this.Editor != null && cursorData != null)
            {
                this.Editor.Cursor = new Cursor(new MemoryStream(cursorData));
            }
        }
    }

    /// <summary>
    /// Base of the tools that add objects; they show the adding cursor.
    /// </summary>
    internal abstract class BaseAddTool : BaseToolWithCustomCursor
    {
        protected BaseAddTool(IToolServices services) : base(services)
        {
        }

        protected override void ChangeCursor() => this.SetCursor(MatsResources.Cross_Add_CursorData);
    }
}
