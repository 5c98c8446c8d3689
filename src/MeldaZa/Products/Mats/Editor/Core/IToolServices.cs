namespace MeldaZa.Products.Mats.Editor.Core
{
    using MeldaZa.Products.Mats.ViewModels.Core.API;

    /// <summary>
    /// The services the editor tools get: the view models' services and the editor context menu.
    /// </summary>
    internal interface IToolServices : IViewModelServices, System.ComponentModel.INotifyPropertyChanged
    {
        IEditorContextMenu EditorContextMenu { get; }
    }
}
