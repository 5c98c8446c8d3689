/*
 * Definitions window view model. OpenDialog either opens plainly or opens on a given data type and
 * definition, and DialogResult is a read-only nullable bool.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
    interface IDefinitionsMainViewModel : INotifyPropertyChanged, IViewModel<IDefinitionsMainWindow>
    {
        bool? DialogResult { get; }
        void OpenDialog();
        void OpenDialog(ProjectDataType projectDataType, object definition);
    }
}
