namespace MeldaZa.CoreAssets.GUI.Framework.ContextualHelp
{
    public interface IHelpIdentifiersDiscoveryService
    {
    }
}
