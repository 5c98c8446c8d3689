namespace MeldaZa.Products.Mats.Editor.Restraints
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IRestraintsPropertiesEditor : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        void CollapseDzComboBox();
        void CollapseRxComboBox();
        void CollapseRyComboBox();
    }
}
