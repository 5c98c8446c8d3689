using System;
using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.Units.UnitSets
{
    /// <summary>
    /// A unit code with the formatter its values are shown with. The symbol is the shared
    /// instance of <see cref="UnitSymbolProvider"/> for the code.
    /// </summary>
    public sealed class Unit : IUnit
    {
        public Unit(Enum unitCode, IUnitValueFormatter unitValueFormatter)
        {
            UnitCode = unitCode;
            UnitType = unitCode.GetType();
            UnitSymbol = UnitSymbolProvider.GetUnitSymbol(unitCode);
            UnitValueFormatter = unitValueFormatter;
        }

        public Enum UnitCode { get; }

        public Type UnitType { get; }

        public IUnitSymbol UnitSymbol { get; }

        public IUnitValueFormatter UnitValueFormatter { get; }

        public override string ToString()
        {
            return UnitSymbol.Symbol;
        }
    }
}
