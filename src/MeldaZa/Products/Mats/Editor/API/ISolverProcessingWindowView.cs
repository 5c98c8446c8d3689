namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISolverProcessingWindowView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        System.Windows.Visibility Visibility { get; set; }

        void Close();

        bool? ShowDialog();

        void SetOwner(object owner);

    }
}
