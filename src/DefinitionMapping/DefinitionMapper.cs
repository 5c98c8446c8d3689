/*
 * Converts legacy material records from a mat data archive into drafting definition objects, with
 * one static method for each kind of record. Every stored float passes through RoundToSixDecimals
 * before it reaches a definition. Columns and piles first turn stored shape or type codes into
 * enums through ValueConverters, and then choose which dimensions to fill. The pile conversion
 * also takes the archive, so that it can turn a soil index into a soil label.
 */
using System;
using Conversions;
using Drafting;
using Materials.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace DefinitionMapping
{
   internal static class DefinitionMapper
   {

      internal static DesignParametersDefinition ToDesignParametersDefinition(DesignParameters designParameters)
      {
         return new DesignParametersDefinition(designParameters.Label, RoundToSixDecimals(designParameters.MinimumReinforcement), RoundToSixDecimals(designParameters.TopX), RoundToSixDecimals(designParameters.TopY), RoundToSixDecimals(designParameters.BottomX), RoundToSixDecimals(designParameters.BottomY), false);
      }

      internal static SoilDefinition ToSoilDefinition(SoilMaterial soil)
      {
         return new SoilDefinition(soil.Label, RoundToSixDecimals(soil.SubgradeModulus), RoundToSixDecimals(soil.AllowablePressure), false);
      }

      internal static ColumnDefinition ToColumnDefinition(ColumnMaterial column)
      {
         var columnType = ValueConverters.ToColumnType(column.Shape);
         switch (columnType)
         {
            case ColumnType.Rectangular:
               return new ColumnDefinition(column.Label, columnType, RoundToSixDecimals(column.DimensionX), RoundToSixDecimals(column.DimensionY), false);
            // Non-rectangular column types carry one size: DimensionX goes into the fourth
            // argument and the third is fixed at 1, while rectangular columns pass DimensionX and
            // DimensionY.
            default:
               return new ColumnDefinition(column.Label, columnType, 1, RoundToSixDecimals(column.DimensionX), false);
         }
      }

      internal static SlabDefinition ToSlabDefinition(ThicknessMaterial thickness)
      {
         return new SlabDefinition(thickness.Label, RoundToSixDecimals(thickness.Value), 0, false,null,null,null,null);
      }

      internal static ConcreteDefinition ToConcreteDefinition(ConcreteMaterial concrete)
      {
         // The stored integer precast flag becomes true only when it equals exactly 1; any other
         // value, such as 0, 2 or -1, gives false.
         return new ConcreteDefinition(concrete.Label, RoundToSixDecimals(concrete.CompressiveStrength), RoundToSixDecimals(concrete.UnitWeight), RoundToSixDecimals(concrete.YoungModulus), RoundToSixDecimals(concrete.PoissonRatio), concrete.IsPrecast == 1, false);
      }

      internal static ReinforcementDefinition ToReinforcementDefinition(SteelMaterial steel)
      {
         return new ReinforcementDefinition(steel.Label, RoundToSixDecimals(steel.YieldStrength), RoundToSixDecimals(steel.YoungModulus), false);
      }

      internal static PileDefinition ToPileDefinition(PileMaterial pile, MatDataArchive archive)
      {
         var pileType = ValueConverters.ToPileType(pile.PileType);
         var pileMaterial = ValueConverters.ToPileMaterialType(pile.MaterialIndex);
         // An index below zero or past the end of archive.Soils leaves the soil label null instead
         // of throwing, so a pile whose soil index is out of range still converts.
         var soil = pile.SoilIndex < 0 || pile.SoilIndex >= archive.Soils.Count ? null : archive.Soils[pile.SoilIndex].Label;
         var geomerticDimension = GetPileDimensions(pile, pileType);

         return new PileDefinition(pile.Label, false)
         {
            Type = pileType,
            DimensionA = geomerticDimension.DimensionA,
            DimensionB = geomerticDimension.DimensionB,
            DimensionC = geomerticDimension.DimensionC,
            DimensionD = geomerticDimension.DimensionD,
            Embedment = geomerticDimension.Embedment,
            Length = geomerticDimension.Length,
            SpringConstant = RoundToSixDecimals(pile.Value),
            PileMaterial = pileMaterial,
            YoungModulus = RoundToSixDecimals(pile.ModulusElasticity),
            Soil = soil,
            IsSpringAutoCalculated = true
         };
      }

      internal static NodalSpringDefinition ToNodalSpringDefinition(SpringMaterial spring)
      {
         return new NodalSpringDefinition(spring.Label, RoundToSixDecimals(spring.Value), false);
      }

       /// <summary>
       /// The float widens to double before rounding, which trims float representation error: 0.1f
       /// widens to about 0.10000000149 and rounds to 0.1. Math.Round without a mode rounds
       /// midpoints to even.
       /// </summary>
       public static double RoundToSixDecimals(float value)
      {
         return Math.Round(value, 6);
      }

      /// <summary>
      /// Length and embedment are set the same way for every pile type, and DimensionA to
      /// DimensionD are then filled by type, with 1 in any slot that a type does not use.
      /// </summary>
      private static PileGeometry GetPileDimensions(PileMaterial pile, PileType pileType)
      {
         var pfd = new PileGeometry()
         {
            Length = RoundToSixDecimals(pile.PileLength),
            Embedment = RoundToSixDecimals(pile.Embed)
         };
         var d1 = RoundToSixDecimals(pile.Dimension1);
         var d2 = RoundToSixDecimals(pile.Dimension2);
         var d3 = RoundToSixDecimals(pile.Dimension3);
         var d4 = RoundToSixDecimals(pile.Dimension4);

         switch (pileType)
         {
            case PileType.Circular:
            case PileType.Square:
               pfd.DimensionA = d1;
               pfd.DimensionB = 1;
               pfd.DimensionC = 1;
               pfd.DimensionD = 1;
               break;
            case PileType.Rectangular:
               pfd.DimensionA = d1;
               pfd.DimensionB = d2;
               pfd.DimensionC = 1;
               pfd.DimensionD = 1;
               break;
            default:
               // Any other pile type derives DimensionA from two stored sizes: with d2 = 0.02 and
               // d3 = 0.25 it is 0.25 + 2 × 0.02 = 0.29, while B, C and D take d1, d2 and d4.
               pfd.DimensionA = d3 + 2 * d2;
               pfd.DimensionB = d1;
               pfd.DimensionC = d2;
               pfd.DimensionD = d4;
               break;
         }

         return pfd;
      }
   }
}
