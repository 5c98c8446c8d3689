namespace MeldaZa.CoreAssets.AppManager.Mats.Projects
{
    /// <summary>
    /// The reinforcing bar catalogue a CTI export uses; the value is the bar
    /// set index.
    /// </summary>
    public enum BarSetGroup
    {
        ASTM615,
        CSAG3018,
        PREN10080,
        ASTM615M
    }
}
