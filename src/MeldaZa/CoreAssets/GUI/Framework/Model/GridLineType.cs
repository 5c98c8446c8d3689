/*
 * Lists three kinds of grid line: horizontal, vertical and diagonal.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Model
{
    public enum GridLineType
    {
        Horizontal,
        Vertical,
        Diagonal
    }
}
