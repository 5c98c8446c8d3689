using System;
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.Units.UnitSets
{
    /// <summary>
    /// The units of one kind offered in one unit system.
    /// </summary>
    public interface IUnitSet : IGenericUnitConverter
    {
        Type UnitType { get; }

        UnitSystem UnitSystem { get; }

        IEnumerable<IUnit> Units { get; }

        void AddUnits(params IUnit[] newUnits);

        IUnitSet AddUnit(IUnit unit);

        IUnit GetUnit(string unitName);

        IUnit GetUnit(Enum unitCode);
    }
}
