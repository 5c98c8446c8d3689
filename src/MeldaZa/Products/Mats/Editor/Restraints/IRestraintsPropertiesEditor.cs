namespace MeldaZa.Products.Mats.Editor.Restraints
{
    using System.Windows.Input;
    using MeldaZa.Products.Mats.Views.API.Core;
    using MeldaZa.Products.Mats.Views.Core;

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
