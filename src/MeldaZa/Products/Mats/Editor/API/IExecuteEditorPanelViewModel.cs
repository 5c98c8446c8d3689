/*
 * Execute panel state: solver and meshing settings as numbers and the enum for the reinforcement
 * method, mesh statistics as text, display options, and activation.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IExecuteEditorPanelViewModel : IEditorPanelViewModel
    {
        IExecuteEditorPanelView View { get; }
        bool IsViewCreated { get; }
        IExecuteEditorScopeToolbarManager Toolbar { get; }
        IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        /// <summary>
        /// The iteration limit is an int; the ratios and sizes below are doubles.
        /// </summary>
        int MaxNumberOfIterations { get; set; }
        double MinSoilContactAreaRatio { get; set; }
        double MinActiveSpringsAndPilesRatio { get; set; }
        ComputeRequiredReinforcementBasedOn ReinforcementMethod { get; set; }
        double MaxMeshSize { get; set; }
        double MaxAllowedAspectRatio { get; set; }
        /// <summary>
        /// These statistics are held as strings, not numbers, and ResetStatistics clears them.
        /// </summary>
        string NumberOfElements { get; set; }
        string MinElementSize { get; set; }
        string MaxElementSize { get; set; }
        string MaxAspectRatio { get; set; }
        /// <summary>
        /// The count of circle segments is an int.
        /// </summary>
        int CircleSegments { get; set; }
        void ResetStatistics();
        void Activate();
        void Deactivate();
    }
}
