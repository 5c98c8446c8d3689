namespace MeldaZa.CoreAssets.GUI.SharedResources
{
    public class WpfResourcesHelper
    {
    }
}
