using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.SharedResources.CustomCursors
{
    /// <summary>
    /// The cursors of the editing tools, in their plainest form: the system cursors of the same shape.
    /// </summary>
    public static class Cursors
    {
        public static Cursor Arrow => System.Windows.Input.Cursors.Arrow;

        public static Cursor Cross => System.Windows.Input.Cursors.Cross;

        public static Cursor Move => System.Windows.Input.Cursors.SizeAll;

        public static Cursor MoveEastWest => System.Windows.Input.Cursors.SizeWE;

        public static Cursor MoveNorthSouth => System.Windows.Input.Cursors.SizeNS;
    }
}
