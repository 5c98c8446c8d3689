namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// The events of the model editor a tool listens to.
    /// </summary>
    public enum ModelEditorControlEventType
    {
        MouseLeftButtonDown,
        MouseLeftButtonUp,
        MouseRightButtonDown,
        MouseRightButtonUp,
        MouseMove
    }
}
