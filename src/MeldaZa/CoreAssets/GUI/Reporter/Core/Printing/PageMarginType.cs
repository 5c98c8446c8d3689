/*
 * Lists the margin presets a printed report page can use, custom ones included.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing
{
    public enum PageMarginType
    {
        Narrow,
        Normal,
        Wide,
        Custom
    }
}
