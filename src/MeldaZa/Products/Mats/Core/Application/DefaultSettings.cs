/*
 * Fallback values for application settings: US customary units, the ACI31814 design code, an en-US
 * interface culture, loading definitions from templates at startup, and the left panel open. The
 * tool highlight color is fully opaque, with only its blue component set, at 128.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal static class DefaultSettings
    {
        public static readonly string DockLayoutData = string.Empty;
        public static readonly string UserInterfaceCulture = "en-US";
        public static readonly UnitSystem StartupDefaultUnitSystem = UnitSystem.USCustomary;
        public static readonly DesignCodeId StartupDefaultDesignCode = DesignCodeId.ACI31814;
        public static readonly bool StartupDefaultLoadDefinitionsFromTemplates = true;
        public static readonly bool IsLeftPanelOpen = true;
        public static readonly System.Drawing.Color ToolHighlightColor = System.Drawing.Color.FromArgb(255, 0, 0, 128);
    }
}
