namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    public enum CoordinateType
    {
    }
}
