/*
 * Holds a fixed name and symbol pair; the bracket forms wrap Symbol anew on each read, and
 * ToString returns Symbol.
 */
using MeldaZa.CoreAssets.Units.UnitSets;

namespace MeldaZa.CoreAssets.Units.Localization
{
    /// <summary>
    /// The display text of one unit; the instances live in <see cref="UnitSymbolProvider"/>.
    /// </summary>
    public sealed class UnitSymbol : IUnitSymbol
    {
        public UnitSymbol(string name, string symbol)
        {
            Name = name;
            Symbol = symbol;
        }

        public string Name { get; }

        public string Symbol { get; }

        public string SquareFormattedSymbol
        {
            // An empty Symbol gives "[]".
            get { return "[" + Symbol + "]"; }
        }

        public string RoundFormattedSymbol
        {
            get { return "(" + Symbol + ")"; }
        }

        public override string ToString()
        {
            return Symbol;
        }
    }
}
