namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    public enum MoveMode
    {
    }
}
