using System.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// The text box the grids use as their cell editor.
    /// </summary>
    public class CustomTextBox : TextBox
    {
    }
}
