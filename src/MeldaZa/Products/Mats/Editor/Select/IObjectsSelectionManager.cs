namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// The selection of one kind of object, as the selection manager handles all kinds together.
    /// </summary>
    public interface IObjectsSelectionManager
    {
        bool Any { get; }

        int NoOfSelectedObjects { get; }

        bool ClearAll();

        void ClearHovered();

        void UpdateSelectedObjects(bool isControlKeyPressed, bool isMultiSelectEnabled);
    }
}
