/*
 * Project-data panel view model for general grid settings, with settable vertical and horizontal
 * edge extensions as doubles.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface IGeneralGridsSettingsPanelViewModel : INotifyPropertyChanged,
        IViewModel<IGeneralGridsSettingsPanelView>,
        IProjectDataPanel
    {
        double EdgeExtensionVertical { get; set; }
        double EdgeExtensionHorizontal { get; set; }
    }
}
