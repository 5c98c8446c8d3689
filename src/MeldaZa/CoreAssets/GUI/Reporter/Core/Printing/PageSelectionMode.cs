/*
 * Chooses which pages to print: all of them, the current one, or a selection.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing
{
    public enum PageSelectionMode
    {
        AllPages,
        CurrentPage,
        Selection
    }
}
