namespace MeldaZa.CoreAssets.GUI.SharedResources
{
    public interface IResourcesHelper
    {
    }
}
