using System;
using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.Units.UnitSets
{
    /// <summary>
    /// One unit of a unit set: its enum code, symbol and the formatter of its values.
    /// </summary>
    public interface IUnit
    {
        Enum UnitCode { get; }

        Type UnitType { get; }

        IUnitSymbol UnitSymbol { get; }

        IUnitValueFormatter UnitValueFormatter { get; }
    }
}
