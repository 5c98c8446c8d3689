/*
 * Pairs a unit set with a default unit and an optional min/max range per unit symbol. Setup code
 * chains ValidationFor calls to register range validators keyed by symbol. Validate and
 * GetMinValue then look up the validator for a unit's symbol and fall back to success or null when
 * none is registered. The shared Empty instance is built by the private constructor and has no
 * unit set or default unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.Localization;
using MeldaZa.CoreAssets.Units.Validation;

namespace MeldaZa.CoreAssets.Units.UnitSets
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public sealed class DefinitionAttribute
    {
        /// <summary>
        /// Each symbol can be registered once; Dictionary.Add throws ArgumentException on a repeat.
        /// </summary>
        private readonly Dictionary<IUnitSymbol, IValidator> unitsValidators = new Dictionary<IUnitSymbol, IValidator>();
        
        private DefinitionAttribute()
        {
            
        }
        
        public DefinitionAttribute(IUnitSet unitSet, IUnit defaultUnit)
        {
            ValidationHelper.IsNotNull(unitSet, "unitSet", Component.AppManager, "{CECC6A96-9AB0-4B6A-8803-F50F307B75D9}");
            ValidationHelper.IsNotNull(defaultUnit, "defaultUnitSetUnit", Component.AppManager, "{4C53390F-3F20-44A0-B651-F248F3292AEA}");
            UnitSet = unitSet;
            DefaultUnit = defaultUnit;
        }

        public static DefinitionAttribute Empty
        {
            get { return EmptyDefinitionAttribute; }
        }
        
        /// <summary>
        /// Compares by reference with the singleton, so a separately built instance is never empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return EmptyDefinitionAttribute == this; }
        }
        
        public IUnit DefaultUnit { get; private set; }
        
        public IUnitSet UnitSet { get; private set; }
        
        /// <summary>
        /// Reads through DefaultUnit, so it needs a non-empty instance; Empty has no default unit.
        /// </summary>
        public Enum UnitCode
        {
            get { return DefaultUnit.UnitCode; }
        }

        private static readonly DefinitionAttribute EmptyDefinitionAttribute = new DefinitionAttribute();
        
        /// <summary>
        /// Delegates to the validator registered for the unit's symbol, passing the symbol's square
        /// formatted text. With none registered, the shared Success result is returned.
        /// </summary>
        public ValidationResult Validate(IUnit unit, IUnitValueFormatter unitValueFormatter, double value)
        {
            ValidationHelper.IsNotNull(unit, "unitSetUnit", Component.Units, "{2AF74B70-6B40-4336-ABA6-620039EA73D7}");
            
            var validator = unitsValidators.GetValueOrDefault(unit.UnitSymbol);
            return validator?.Validate(unitValueFormatter, value, unit.UnitSymbol.SquareFormattedSymbol) ?? ValidationResult.Success;
        }

        public double? GetMinValue(IUnit unit)
        {
            ValidationHelper.IsNotNull(unit, "unitSetUnit", Component.Units, "{0C43D48B-9533-45E4-8385-7C24CBE25CC3}");
            var validator = unitsValidators.GetValueOrDefault(unit.UnitSymbol);
            // Only a GenericRangeValidator exposes a minimum; any other validator type, or none,
            // yields null.
            return (validator as GenericRangeValidator)?.MinValue;
        }
        
        public DefinitionAttribute ValidationFor(IUnitSymbol unitSymbol, double? minValue, double? maxValue)
        {
            ValidationHelper.IsNotNull(unitSymbol, "unitDefinition", Component.Units, "{68916DB8-0DEC-4639-812B-7DAFC63848B4}");

            // The == operator on an interface type compares references, so exactly one unit in the
            // set must hold this same symbol object. Zero or two matches throw
            // InvalidOperationException.
            var countOfElemnt = UnitSet.Units.Count(item => item.UnitSymbol == unitSymbol);
            if (countOfElemnt != 1)
            {
                throw new InvalidOperationException();
            }

            unitsValidators.Add(unitSymbol, new GenericRangeValidator(minValue, maxValue));

            return this;
        }

        /// <summary>
        /// Applies one range to every unit's symbol; it returns nothing, so it cannot be chained.
        /// </summary>
        public void ValidationForAll(double? minValue, double? maxValue)
        {
            ValidationFor(UnitSet.Units.Select(item => item.UnitSymbol), minValue, maxValue);
        }
        
        public DefinitionAttribute ValidationFor(IEnumerable<IUnitSymbol> unitDefinitions, double? minValue, double? maxValue)
        {
            ValidationHelper.IsNotNull(unitDefinitions, "unitDefinitions", Component.Units, "{75ABA86B-9698-4DF6-AA0B-204E47CE3B49}");
            
            // Nothing is rolled back: if a later symbol throws, the earlier symbols keep their
            // validators.
            foreach (var item in unitDefinitions)
            {
                ValidationFor(item, minValue, maxValue);
            }

            return this;
        }
        
        public DefinitionAttribute ValidationFor(IUnitSymbol firstUnitSymbol, IUnitSymbol secondUnitSymbol, double? minValue, double? maxValue)
        {
            ValidationHelper.IsNotNull(firstUnitSymbol, "firstUnitDefinition", Component.Units, "{AB81EA3D-BA78-4342-9587-D232FF8A40B1}");
            ValidationHelper.IsNotNull(secondUnitSymbol, "secondUnitDefinition", Component.Units, "{7730DC34-77F0-4C99-9F08-E0EAEBFDA777}");

            return ValidationFor(new[] { firstUnitSymbol, secondUnitSymbol }, minValue, maxValue);
        }

        /// <summary>
        /// Finds the unit by name through the unit set, which throws when nothing matches. It then
        /// sets the precision on that unit's formatter and only afterwards makes it the default.
        /// </summary>
        public void SelectUnit(string unitName, int precision)
        {
            var result = UnitSet.GetUnit(unitName);
            result.UnitValueFormatter.Precision = precision;
            DefaultUnit = result;
        }
    }
}
