namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    /// <summary>
    /// How a typed coordinate is read: global, relative to the last point, or polar.
    /// </summary>
    public enum CoordinateType
    {
        Global,
        Local,
        Polar
    }
}
