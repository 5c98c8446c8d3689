/*
 * Describes the display options of the select scope: its view, the editor context it serves, the
 * render options it holds for the viewport, and the selected load case. It also offers commands to
 * go to the previous or next load.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using MeldaZa.Products.Mats.Editor.Select;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Rendering;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ISelectScopeDisplayOptionsViewModel
    {
        ISelectScopeDisplayOptionsView View { get; }
        bool IsViewCreated { get; }
        IEditorContext EditorContext { get; set; }
        DelegateCommand GoToPreviousLoadCommand { get; }
        DelegateCommand GoToNextLoadCommand { get; }
        void Activate();
        MatsRenderOptions ViewportRenderOptions { get; }
        LoadCaseDefinitionModel SelectedLoadCase { get; set; }
    }
}
