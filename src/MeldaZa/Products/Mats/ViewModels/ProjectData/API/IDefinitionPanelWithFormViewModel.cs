/*
 * Exposes the form view model that belongs to a definition panel.
 */
namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
    public interface IDefinitionPanelWithFormViewModel
    {
        IFormViewModel FormViewModel { get; }
    }
}
