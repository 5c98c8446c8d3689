namespace MeldaZa.CoreAssets.Geometry.Misc
{
    /// <summary>
    /// Directions in which a point or segment may be moved.
    /// </summary>
    public enum MoveMode
    {
        FreeDefault,
        X,
        Y
    }
}
