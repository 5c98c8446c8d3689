using System;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    /// <summary>
    /// The switches of the precise input the user may use.
    /// </summary>
    [Flags]
    public enum EnabledPreciseInputSwitches
    {
        None = 0,
        XGlobalRadioButton = 1,
        XLocalRadioButton = 2,
        YGlobalRadioButton = 4,
        YLocalRadioButton = 8,
        Radius = 16,
        All = XGlobalRadioButton | XLocalRadioButton | YGlobalRadioButton | YLocalRadioButton | Radius
    }
}
