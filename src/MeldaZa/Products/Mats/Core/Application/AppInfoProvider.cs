/*
 * Supplies the application name to the GUI framework, read once from MatsGlobalInfo.ShortName when
 * the provider is constructed.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.Framework;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class AppInfoProvider : IApplicationInfoProvider
    {
        public AppInfoProvider()
        {
            this.ApplicationName = MatsGlobalInfo.ShortName;
        }

        public string ApplicationName { get; }
    }
}
