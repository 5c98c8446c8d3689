/*
 * The template editor panel's view model as its callers use it. It exposes one view model for each
 * template section, matching the panel view's child views, along with the model preview image, the
 * display toggles for grid, dimensions and extrusion, and load case navigation.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Editor.API;
    using System.Windows.Media;
    using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
    using MeldaZa.Products.Mats.Model.Entities;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ITemplatesEditorPanelViewModel : IEditorPanelViewModel
    {
        ITemplatesEditorPanelView View { get; }
        bool IsViewCreated { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        string Name { get; }
        DimensionsSectionViewModel Dimensions { get; }
        ColumnParametersEditorViewModel Columns { get; }
        SoilParametersEditorViewModel Soil { get; }
        /// <summary>
        /// A second soil view model of the same type as Soil, for the soil at the base of the
        /// piles.
        /// </summary>
        SoilParametersEditorViewModel SoilAtBaseOfPiles { get; }
        PointLoadParametersEditorViewModel PointLoads { get; }
        AreaLoadParametersEditorViewModel AreaLoads { get; }
        PileParametersEditorViewModel Piles { get; }
        ImageSource ModelImage { get; }
        bool ShowGrid { get; set; }
        bool ShowDimensions { get; set; }
        bool Extrude { get; set; }
        /// <summary>
        /// The chosen load case, alongside the LoadCases collection and the next and previous
        /// commands.
        /// </summary>
        string LoadCase { get; set; }
        RadObservableCollection<LoadCaseDefinitionModel> LoadCases { get; }
        void Load(TemplateEngine engine);
    }
}
