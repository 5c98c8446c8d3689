/*
 * Declares a single action with no arguments and no result.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Core
{
    public interface IModulePostInstallHandler
    {
        void Run();
    }
}
