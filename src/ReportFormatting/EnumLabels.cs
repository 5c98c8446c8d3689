/*
 * Maps storage-model enums to localized display labels from Strings for report text: load case
 * type, degree of freedom, pile type, pile material and column type. Each method is a switch with
 * one case per handled value. Any other value, including an undefined integer cast to the enum,
 * throws ArgumentOutOfRangeException instead of returning a fallback, so a new enum member needs a
 * new case here before it can be labelled.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;

namespace ReportFormatting
{
    internal static class EnumLabels
    {
        /// <summary>
        /// Six load case types are handled; EQ and Others use labels without the _PASCAL suffix
        /// that the other four use.
        /// </summary>
        public static string LoadCaseTypeLabel(LoadCaseType loadCaseType)
        {
            switch (loadCaseType)
            {
                case LoadCaseType.Dead:
                    return Strings.StringDead_PASCAL;

                case LoadCaseType.Live:
                    return Strings.StringLive_PASCAL;

                case LoadCaseType.Snow:
                    return Strings.StringSnow_PASCAL;

                case LoadCaseType.Wind:
                    return Strings.StringWind_PASCAL;

                case LoadCaseType.EQ:
                    return Strings.StringEq;

                case LoadCaseType.Others:
                    return Strings.StringOthers;

                default:
                    throw new ArgumentOutOfRangeException(nameof(loadCaseType), loadCaseType, null);
            }
        }

        /// <summary>
        /// Only DZ, RX and RY have labels; any other DegreeOfFreedom value throws.
        /// </summary>
        public static string DegreeOfFreedomLabel(DegreeOfFreedom degreeOfFreedom)
        {
            switch (degreeOfFreedom)
            {
                case DegreeOfFreedom.DZ:
                    return Strings.StringDz;

                case DegreeOfFreedom.RX:
                    return Strings.StringRx;

                case DegreeOfFreedom.RY:
                    return Strings.StringRy;

                default:
                    throw new ArgumentOutOfRangeException(nameof(degreeOfFreedom), degreeOfFreedom, null);
            }
        }

        /// <summary>
        /// Round shares Strings.StringRound with ColumnTypeLabel.
        /// </summary>
        public static string PileTypeLabel(PileType pileType)
        {
            switch (pileType)
            {
                case PileType.Round:
                    return Strings.StringRound;

                case PileType.Square:
                    return Strings.StringSquare;

                case PileType.Rectangular:
                    return Strings.StringRectangular;

                case PileType.HType1:
                    return Strings.StringHType1;

                case PileType.HType2:
                    return Strings.StringHType2;

                default:
                    throw new ArgumentOutOfRangeException(nameof(pileType), pileType, null);
            }
        }

        /// <summary>
        /// Concrete, Steel and Precast are the only materials with labels.
        /// </summary>
        public static string PileMaterialTypeLabel(PileMaterialType pileMaterialType)
        {
            switch (pileMaterialType)
            {
                case PileMaterialType.Concrete:
                    return Strings.StringConcrete;

                case PileMaterialType.Steel:
                    return Strings.StringSteel;

                case PileMaterialType.Precast:
                    return Strings.StringPrecast;

                default:
                    throw new ArgumentOutOfRangeException(nameof(pileMaterialType), pileMaterialType, null);
            }
        }

        /// <summary>
        /// Only Round and Rectangle are handled.
        /// </summary>
        public static string ColumnTypeLabel(ColumnType columnType)
        {
            switch (columnType)
            {
                case ColumnType.Round:
                    return Strings.StringRound;

                case ColumnType.Rectangle:
                    return Strings.StringRectangle;

                default:
                    throw new ArgumentOutOfRangeException(nameof(columnType), columnType, null);
            }
        }
    }
}
