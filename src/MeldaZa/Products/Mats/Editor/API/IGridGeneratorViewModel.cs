/*
 * Declares the grid generator's view model as callers use it: its view, close and generate
 * commands, which directions to generate, start positions, spacings, and whether existing grid
 * lines are removed.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IGridGeneratorViewModel
    {
        IGridGeneratorView View { get; }
        bool IsViewCreated { get; }
        DelegateCommand CloseCommand { get; }
        DelegateCommand GenerateCommand { get; }
        bool GenerateVertical { get; set; }
        bool GenerateHorizontal { get; set; }
        double HorizontalStart { get; set; }
        double VerticalStart { get; set; }
        /// <summary>
        /// Spacings are held as text, unlike the numeric start positions.
        /// </summary>
        string VerticalSpacing { get; set; }
        string HorizontalSpacing { get; set; }
        bool RemoveExistingGridLines { get; set; }
        void Show();
    }
}
