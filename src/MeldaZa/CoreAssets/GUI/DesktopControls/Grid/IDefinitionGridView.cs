using MeldaZa.CoreAssets.GUI.Framework;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Grid
{
    /// <summary>
    /// A view that shows a definition grid of its view model.
    /// </summary>
    public interface IDefinitionGridView
    {
        string Title { get; set; }

        IViewModel ViewModel { get; }

        bool IsActive { get; set; }

        IGridControl CurrentGridControl { get; }

        void SetViewModel(IViewModel viewModel);
    }
}
