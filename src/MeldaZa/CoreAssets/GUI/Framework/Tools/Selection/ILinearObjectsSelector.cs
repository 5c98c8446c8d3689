/*
 * Selector for linear objects; it adds no members to IEntitiesSelector.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
    public interface ILinearObjectsSelector : IEntitiesSelector
    {
    }
}
