namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// The situation an object is drawn in (picks its colours and line styles).
    /// </summary>
    public enum ObjectDrawContext
    {
        View,
        Hover,
        Adding,
        Moving,
        ValidShape,
        Invalid,
        Error
    }
}
