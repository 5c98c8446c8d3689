namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
    using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IContoursContext
    {
        ContoursDrawingData Data { get; set; }
        AnalyticalModel AnalyticalModel { get; set; }
        object SelectedItem { get; set; }
        void CopyFrom(IContoursContext other);
    }
}
