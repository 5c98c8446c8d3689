/*
 * Definition panel that scrolls to an item and returns the last selected item, both typed as
 * object.
 */
using MeldaZa.Products.Mats.ViewModels.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
    interface IDefinitionPanelViewModel : IProjectDataPanel
    {
        void ScrollTo(object item);
        object GetLastSelectedItem();
    }
}
