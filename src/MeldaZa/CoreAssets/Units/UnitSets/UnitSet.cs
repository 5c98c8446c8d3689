/*
 * Holds the units of one kind, identified by the enum type TUnit, and converts values between
 * them. AddUnit rejects any unit whose UnitType is not typeof(TUnit), and Convert applies the same
 * check to both units. Convert then passes their enum codes to the UnitConverter<TUnit> that each
 * set creates for itself. Lookups by name or by code return the first matching unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.Validation;

namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public class UnitSet<TUnit> : IGenericUnitConverter, IUnitSet where TUnit : struct, IComparable
    {
        private readonly List<IUnit> unitSetUnits;
        private readonly IUnitConverter<TUnit> unitConverter;
        
        public UnitSet(UnitSystem unitSystem, params IUnit[] units)
        {
            unitSetUnits = new List<IUnit>();
            unitConverter = new UnitConverter<TUnit>();
            UnitType = typeof(TUnit);
            UnitSystem = unitSystem;

            // A null params array leaves the set empty, and units given here skip the type check
            // that AddUnit applies.
            if (units != null)
            {
                unitSetUnits.AddRange(units);
            }
        }
        
        public Type UnitType { get; private set; }
        
        public UnitSystem UnitSystem { get; private set; }
        
        public IEnumerable<IUnit> Units
        {
            get
            {
                return unitSetUnits;
            }
        }
        
        public void AddUnits(params IUnit[] newUnits)
        {
            if (newUnits != null)
            {
                foreach (var unit in newUnits)
                {
                    AddUnit(unit);
                }
            }
        }
        
        public IUnit GetUnit(string unitName)
        {
            // Matches the symbol name ordinally and case-sensitively; First throws
            // InvalidOperationException when nothing matches.
            return Units.First(item => String.Equals(item.UnitSymbol.Name, unitName));
        }
        
        public IUnit GetUnit(Enum unitCode)
        {
            ValidationHelper.IsNotNull(unitCode, "unitCode", Component.Units, "{93AAC27A-0753-45B6-899F-CD5D6C2386A8}");

            var currentType = unitCode.GetType();
            // If the code's enum type differs from UnitType, no unit matches and First throws.
            return Units.First(item => currentType == UnitType && item.UnitCode.Equals(unitCode));
        }
        
        public double Convert(IUnit fromUnit, IUnit targetUnit, double value)
        {
            ValidationHelper.IsNotNull(fromUnit, "fromUnit", Component.Units, "{5C446A32-C7AD-448D-B968-03EDD104025A}");
            ValidationHelper.IsNotNull(targetUnit, "toUnit", Component.Units, "{A592585D-4BFD-4CE8-A051-2495D3CA2B9B}");

            if (!MyIsOfValidType(fromUnit))
            {
                throw new InvalidCastException();
            }

            if (!MyIsOfValidType(targetUnit))
            {
                throw new InvalidCastException();
            }

            // Only the same instance short-circuits; two distinct units with equal codes still go
            // through the converter. The cast through object unboxes UnitCode and throws
            // InvalidCastException if the boxed code is not a TUnit.
            return ReferenceEquals(fromUnit, targetUnit) ? value : unitConverter.Convert((TUnit)(object)fromUnit.UnitCode, (TUnit)(object)targetUnit.UnitCode, value);
        }
        
        public IUnitSet AddUnit(IUnit unit)
        {
            ValidationHelper.IsNotNull(unit, "unitSetUnit", Component.Units, "{7A813FBF-82D8-43B4-966B-C6AF4647632C}");

            if (!MyIsOfValidType(unit))
            {
                throw new InvalidCastException(unit.UnitSymbol.Name + " " + UnitType);
            }

            unitSetUnits.Add(unit);
            return this;
        }

        private bool MyIsOfValidType(IUnit unit)
        {
            // A unit with a null UnitType is rejected.
            return unit.UnitType != null && unit.UnitType == UnitType;
        }
    }
}
