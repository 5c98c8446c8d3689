namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    /// <summary>
    /// How a point may move: freely, or only along X or Y.
    /// </summary>
    public enum MoveMode
    {
        FreeDefault,
        X,
        Y
    }
}
