namespace MeldaZa.CoreAssets.Units.UnitSets
{
    /// <summary>
    /// The name and display symbol of one unit.
    /// </summary>
    public interface IUnitSymbol
    {
        /// <summary>The stored identifier of the unit, for example Millimeter.</summary>
        string Name { get; }

        /// <summary>The text shown beside values, for example mm.</summary>
        string Symbol { get; }

        /// <summary>The symbol in square brackets, for example [mm].</summary>
        string SquareFormattedSymbol { get; }

        /// <summary>The symbol in round brackets, for example (mm).</summary>
        string RoundFormattedSymbol { get; }
    }
}
