namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// An entity drawn in a given order: a higher visual order is drawn above a lower one.
    /// </summary>
    public interface IVisuallyOrderedEntity
    {
        double VisualOrder { get; set; }
    }
}
