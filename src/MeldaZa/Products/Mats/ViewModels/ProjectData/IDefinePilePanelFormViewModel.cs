/*
 * Pile form view model that adds UpdateForm, whose flag chooses whether validation runs too.
 */
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal interface IDefinePilePanelFormViewModel : IFormViewModel
    {
        void UpdateForm(bool validate);
    }
}
