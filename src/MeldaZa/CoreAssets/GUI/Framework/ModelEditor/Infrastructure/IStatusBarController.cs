namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure
{
    /// <summary>
    /// What the status bar shows of the snapping: the snapped position and what was snapped to.
    /// </summary>
    public interface IStatusBarController
    {
        MousePositionInfo SnappedMousePosition { get; }

        string SnappedObjectInfo { get; set; }

        bool ShowSnappedObjectInfo { get; set; }
    }
}
