/*
 * Translates integer codes and legacy enum values read from old archives into the enums of the
 * current storage model. Each method is a plain switch with no shared state. Any value without a
 * case throws ArgumentOutOfRangeException tagged as invalid user data, so one unknown stored code
 * stops the conversion instead of being mapped to a default.
 */
using Materials.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;
using System.Collections.Generic;
using DesignCodeId = MeldaZa.CoreAssets.AppManager.Mats.Core.DesignCodeId;
using Strings = MeldaZa.CoreAssets.Localizer.Strings;

namespace Conversions
{
    internal static class ValueConverters
    {
        /// <summary>
        /// Stored codes 0 to 4 map in order to Round, Square, Rectangular, HType1 and HType2. For
        /// example, 3 gives HType1, while 5 or -1 throws.
        /// </summary>
        public static PileType ToPileType(int value)
        {
            switch (value)
            {
                case 0:
                    return PileType.Round;
                case 1:
                    return PileType.Square;
                case 2:
                    return PileType.Rectangular;
                case 3:
                    return PileType.HType1;
                case 4:
                    return PileType.HType2;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), Strings.StringUnknownPileType.Dot(), "{8202508A-756C-4F47-A11C-50E738E83DFE}",
                        Component.AppManager, ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// Codes 0, 1 and 2 give Concrete, Steel and Precast; any other code throws.
        /// </summary>
        public static PileMaterialType ToPileMaterialType(int pileMaterialTypeValue)
        {
            switch (pileMaterialTypeValue)
            {
                case 0:
                    return PileMaterialType.Concrete;
                case 1:
                    return PileMaterialType.Steel;
                case 2:
                    return PileMaterialType.Precast;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pileMaterialTypeValue), Strings.StringUnknownPileMaterial, null, Component.AppManager,
                        ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// The case values are the indices stored in files, so an existing number must keep its
        /// meaning when codes are added. For example, 5 returns ACI31811 and 8 throws.
        /// </summary>
        public static DesignCodeId ToDesignCodeId(short value)
        {
            switch (value)
            {
                case 0:
                    return DesignCodeId.ACI31802;
                case 1:
                    return DesignCodeId.CSAA23394;
                case 2:
                    return DesignCodeId.ACI31805;
                case 3:
                    return DesignCodeId.CSAA23304;
                case 4:
                    return DesignCodeId.ACI31808;
                case 5:
                    return DesignCodeId.ACI31811;
                case 6:
                    return DesignCodeId.CSAA23314;
                case 7:
                    return DesignCodeId.ACI31814;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), Strings.StringUnknownDesignCode.Dot(), "{3C79173E-7D4C-4E31-8C8B-88D6EA61E367}",
                        Component.AppManager, ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for zero or negative codes. Codes 2 to 8 each map to
        /// one fixed combination of DZ, RX and RY: for example, 4 gives DZ and RX, and 8 gives all
        /// three. Code 1 has no case and throws, as does anything above 8. Each call builds a new
        /// list, so callers may change it.
        /// </summary>
        public static List<RestraintType> ToRestraintTypes(int value)
        {
            if (value <= 0)
            {
                return null;
            }

            switch (value)
            {
                case 2:
                    return new List<RestraintType> { RestraintType.DZ };
                case 3:
                    return new List<RestraintType> { RestraintType.RX };
                case 4:
                    return new List<RestraintType> { RestraintType.DZ, RestraintType.RX };
                case 5:
                    return new List<RestraintType> { RestraintType.RY };
                case 6:
                    return new List<RestraintType> { RestraintType.DZ, RestraintType.RY };
                case 7:
                    return new List<RestraintType> { RestraintType.RX, RestraintType.RY };
                case 8:
                    return new List<RestraintType> { RestraintType.DZ, RestraintType.RX, RestraintType.RY };
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), Strings.StringTheNodeRestraintHasAnUnknownType.Dot(), "{705071FA-C530-4CBF-BFE5-7220D12261A1}",
                        Component.AppManager, ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// Maps a single index 0, 1 or 2 to DZ, RX or RY. The values are not combined, so 3 throws
        /// rather than standing for a pair.
        /// </summary>
        public static DegreeOfFreedom ToDegreeOfFreedom(int flag)
        {
            switch (flag)
            {
                case 0:
                    return DegreeOfFreedom.DZ;
                case 1:
                    return DegreeOfFreedom.RX;
                case 2:
                    return DegreeOfFreedom.RY;
                default:
                    throw new ArgumentOutOfRangeException(nameof(flag), Strings.StringUnknownDegreeOfFreedomValue.Dot(), "{220EEDFC-0CCA-48BA-947A-FFCAB68AC3DB}",
                        Component.AppManager, ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// Only the rectangular and circular shapes are handled; any other ColumnShape member
        /// throws.
        /// </summary>
        public static ColumnType ToColumnType(ColumnShape columnShape)
        {
            switch (columnShape)
            {
                case ColumnShape.Rectangular:
                    return ColumnType.Rectangle;
                case ColumnShape.Circular:
                    return ColumnType.Round;
                default:
                    throw new ArgumentOutOfRangeException(nameof(columnShape), Strings.StringUnknownColumnType.Dot(), "{72104790-109B-4266-83F3-BEF0A03FAEFD}", Component.AppManager,
                        ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// 0 selects USCustomary and 1 selects SIMetric.
        /// </summary>
        public static UnitSystem ToUnitSystem(int value)
        {
            switch (value)
            {
                case 0:
                    return UnitSystem.USCustomary;
                case 1:
                    return UnitSystem.SIMetric;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), Strings.StringUnknownUnitSystem.Dot(), "{0F9FD13D-5A05-48D9-8D94-DC555C96F239}", Component.AppManager,
                        ErrorType.InvalidUserData);
            }
        }

        /// <summary>
        /// Translates the combination kind to the level of the same name; other kinds throw.
        /// </summary>
        public static LoadCombinationLevel ToLoadCombinationLevel(CombinationKind value)
        {
            switch (value)
            {
                case CombinationKind.Ultimate:
                    return LoadCombinationLevel.Ultimate;
                case CombinationKind.Service:
                    return LoadCombinationLevel.Service;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), Strings.StringUnknownLoadCombinationLevel.Dot(), "{99D7A484-F2C2-48AA-A62F-2BE846CC4677}",
                        Component.AppManager, ErrorType.InvalidUserData);
            }
        }
    }
}
