/*
 * Fills a new pile or column definition with default dimensions for the model's active unit
 * system. The public methods read the unit set and selected unit from model.Units, pick a base
 * unit in which the literal defaults are written (millimetres for SI metric, inches otherwise),
 * and hand them to a private per-system helper. Each helper switches on the definition's Type and
 * converts every default from the base unit to the currently selected unit before assigning it. An
 * unknown unit system or type throws ArgumentOutOfRangeException.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.Products.Mats.Model.Entities;

namespace MeldaZa.Products.Mats.Model
{
    internal static class MatsModelDefaults
    {
        /// <summary>
        /// The pile's Type must be set first, because it chooses the values; all four dimensions
        /// are overwritten, even for types that only get the placeholder 1.
        /// </summary>
        public static void ApplyDefaultPileDimensions(PileDefinitionModel pile, MatsModel model)
        {
            // The unit set doubles as the converter: it is passed to the helpers as their
            // IGenericUnitConverter argument.
            var unitSet = model.Units.PilesDimensions.UnitSet;
            var currentUnit = model.Units.PilesDimensions.SelectedUnit;
            // The ternary maps every non-SI system to inches, but the switch below accepts only
            // the two known systems.
            var baseUnit = unitSet.GetUnit(model.ModelInfo.UnitSystem == UnitSystem.SIMetric ? LengthUnit.Millimeter : LengthUnit.Inch);

            switch (model.ModelInfo.UnitSystem)
            {
                case UnitSystem.USCustomary:
                    ApplyUsDefaultPileDimensionsBasedOnType(pile, currentUnit, baseUnit, unitSet);
                    break;

                case UnitSystem.SIMetric:
                    ApplySiDefaultPileDimensionsBasedOnType(pile, currentUnit, baseUnit, unitSet);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Both X and Y dimensions are converted to the unit selected for ColumnXDim, so a
        /// different unit chosen for Y is not consulted here.
        /// </summary>
        public static void ApplyDefaultColumnDimensions(ColumnDefinitionModel column, MatsModel model)
        {
            var unitSet = model.Units.ColumnXDim.UnitSet;
            var currentUnit = model.Units.ColumnXDim.SelectedUnit;
            var baseUnit = unitSet.GetUnit(model.ModelInfo.UnitSystem == UnitSystem.SIMetric ? LengthUnit.Millimeter : LengthUnit.Inch);

            switch (model.ModelInfo.UnitSystem)
            {
                case UnitSystem.USCustomary:
                    ApplyUsColumnDimensionsBasedOnType(column, currentUnit, baseUnit, unitSet);
                    break;

                case UnitSystem.SIMetric:
                    ApplySiColumnDimensionsBasedOnType(column, currentUnit, baseUnit, unitSet);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Round and Square share one size in DimensionA, and B, C and D get 1 base unit. With
        /// millimetres as base, choosing metres as the selected unit turns 600 into 0.6.
        /// </summary>
        private static void ApplySiDefaultPileDimensionsBasedOnType(PileDefinitionModel pile, IUnit currentUnit, IUnit baseUnit, IGenericUnitConverter converter)
        {
            switch (pile.Type)
            {
                case PileType.Round:
                case PileType.Square:
                    // Each call converts from baseUnit to currentUnit; when they are the same unit
                    // the literal is assigned as written.
                    pile.DimensionA = converter.Convert(baseUnit, currentUnit, 600);
                    pile.DimensionB = converter.Convert(baseUnit, currentUnit, 1);
                    pile.DimensionC = converter.Convert(baseUnit, currentUnit, 1);
                    pile.DimensionD = converter.Convert(baseUnit, currentUnit, 1);
                    break;

                // Rectangular sets both A and B to the same size.
                case PileType.Rectangular:
                    pile.DimensionA = converter.Convert(baseUnit, currentUnit, 600);
                    pile.DimensionB = converter.Convert(baseUnit, currentUnit, 600);
                    pile.DimensionC = converter.Convert(baseUnit, currentUnit, 1);
                    pile.DimensionD = converter.Convert(baseUnit, currentUnit, 1);
                    break;

                // Both H types get identical values, and C and D match each other.
                case PileType.HType1:
                case PileType.HType2:
                    pile.DimensionA = converter.Convert(baseUnit, currentUnit, 204);
                    pile.DimensionB = converter.Convert(baseUnit, currentUnit, 207.7);
                    pile.DimensionC = converter.Convert(baseUnit, currentUnit, 11.3);
                    pile.DimensionD = converter.Convert(baseUnit, currentUnit, 11.3);
                    break;

                default:
                    // The name passed is "Type", the pile property that matched no case, not a
                    // method parameter.
                    throw new System.ArgumentOutOfRangeException("Type");
            }
        }

        /// <summary>
        /// Mirrors the SI helper case for case, with the literals in inches.
        /// </summary>
        private static void ApplyUsDefaultPileDimensionsBasedOnType(PileDefinitionModel pile, IUnit currentUnit, IUnit baseUnit, IGenericUnitConverter converter)
        {
            switch (pile.Type)
            {
                case PileType.Round:
                case PileType.Square:
                    pile.DimensionA = converter.Convert(baseUnit, currentUnit, 24);
                    pile.DimensionB = converter.Convert(baseUnit, currentUnit, 1);
                    pile.DimensionC = converter.Convert(baseUnit, currentUnit, 1);
                    pile.DimensionD = converter.Convert(baseUnit, currentUnit, 1);
                    break;

                case PileType.Rectangular:
                    pile.DimensionA = converter.Convert(baseUnit, currentUnit, 24);
                    pile.DimensionB = converter.Convert(baseUnit, currentUnit, 24);
                    pile.DimensionC = converter.Convert(baseUnit, currentUnit, 1);
                    pile.DimensionD = converter.Convert(baseUnit, currentUnit, 1);
                    break;

                case PileType.HType1:
                case PileType.HType2:
                    pile.DimensionA = converter.Convert(baseUnit, currentUnit, 8);
                    pile.DimensionB = converter.Convert(baseUnit, currentUnit, 8.155);
                    pile.DimensionC = converter.Convert(baseUnit, currentUnit, 0.445);
                    pile.DimensionD = converter.Convert(baseUnit, currentUnit, 0.445);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException("Type");
            }
        }

        /// <summary>
        /// Round fills YDimension with the size and XDimension with 1 base unit; Rectangle uses the
        /// same size for both.
        /// </summary>
        private static void ApplySiColumnDimensionsBasedOnType(ColumnDefinitionModel column, IUnit currentUnit, IUnit baseUnit, IGenericUnitConverter converter)
        {
            switch (column.Type)
            {
                case ColumnType.Round:
                    column.YDimension = converter.Convert(baseUnit, currentUnit, 600);
                    column.XDimension = converter.Convert(baseUnit, currentUnit, 1);
                    break;

                case ColumnType.Rectangle:
                    column.XDimension = converter.Convert(baseUnit, currentUnit, 600);
                    column.YDimension = converter.Convert(baseUnit, currentUnit, 600);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException("Type");
            }
        }

        /// <summary>
        /// Same cases as the SI column helper, with inch literals.
        /// </summary>
        private static void ApplyUsColumnDimensionsBasedOnType(ColumnDefinitionModel column, IUnit currentUnit, IUnit baseUnit, IGenericUnitConverter converter)
        {
            switch (column.Type)
            {
                case ColumnType.Round:
                    column.YDimension = converter.Convert(baseUnit, currentUnit, 24);
                    column.XDimension = converter.Convert(baseUnit, currentUnit, 1);
                    break;

                case ColumnType.Rectangle:
                    column.XDimension = converter.Convert(baseUnit, currentUnit, 24);
                    column.YDimension = converter.Convert(baseUnit, currentUnit, 24);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException("Type");
            }
        }
    }
}
