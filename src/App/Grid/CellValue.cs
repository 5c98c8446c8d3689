namespace App.Grid
{
    /// <summary>
    /// The value held in one column of a results grid row (App.Grid); the rows only store and return it.
    /// </summary>
    public sealed class CellValue
    {
    }
}
