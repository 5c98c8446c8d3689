/*
 * Supplies the black arrow cursor for this pointing tool by overriding the base class's
 * ChangeCursor hook; all other tool behaviour comes from BaseToolWithCustomCursor.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Resources;

namespace MeldaZa.Products.Mats.Editor.Core.Tools
{
    internal class PointingTool : BaseToolWithCustomCursor, IMatsEditorTool, IPointingTool
    {
        public PointingTool(IToolServices services)
            : base(services)
        {
        }

        protected override void ChangeCursor()
        {
            SetCursor(MatsResources.Black_Arrow_CursorData);
        }
    }
}
