namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISolverProcessingWindowViewModel
    {
        ISolverProcessingWindowView View { get; }
        bool IsViewCreated { get; }
        string AnalysisReport { get; }
        SolverProcessingState ProcessingState { get; }
        int Progress { get; }
        DelegateCommand ExecuteCloseCommand { get; }
        void Show();
    }
}
