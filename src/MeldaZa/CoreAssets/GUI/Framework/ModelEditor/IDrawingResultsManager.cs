/*
 * Empty marker interface; it declares no members for implementers to provide.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    public interface IDrawingResultsManager
    {
    }
}
