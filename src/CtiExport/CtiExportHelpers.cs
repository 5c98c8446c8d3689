/*
 * Builds solver-backed CTI exporters, supplies rebar bar size tables in the display unit system
 * and combines node loads for a load combination. SolverContextFactory keeps the storage, solver,
 * analytical and result models and passes them, with one NodeLoadCombiner, to each exporter that
 * Create makes from the rebar settings. BarSetCatalog picks a fixed table by standard and converts
 * diameter, area and weight per length from the table's own unit system into SI metric or US
 * customary units. NodeLoadCombiner adds up a node's concentrated loads, each weighted by its load
 * case coefficient.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using Units = MeldaZa.CoreAssets.Units;

namespace CtiExport
{
  using System.Collections.Generic;

  /// <summary>
  /// Holds the models needed for export, so Create needs only the rebar settings; every exporter it
  /// returns gets these same models and the same load combiner instance.
  /// </summary>
  internal sealed class SolverContextFactory : IContextFactory
  {
    private readonly MainStorageModel storageModel;
    private readonly SolverInterop solverInterop;
    private readonly AnalyticalModel analyticalModel;
    private readonly SolverResultsModel solverResultsModel;
    private readonly INodeLoadCalculator nodeLoadCalculator;

    public SolverContextFactory(MainStorageModel storageModel, SolverInterop solverInterop, AnalyticalModel analyticalModel, SolverResultsModel solverResultsModel)
    {
      this.storageModel = storageModel;
      this.solverInterop = solverInterop;
      this.analyticalModel = analyticalModel;
      this.solverResultsModel = solverResultsModel;
      // The combiner is created once here rather than in Create, so all exporters from this
      // factory share it; it keeps no state of its own.
      this.nodeLoadCalculator = new NodeLoadCombiner();
    }

    /// <summary>
    ///   Creates the exporter for the specified rebar design settings.
    /// </summary>
    /// <param name="settings">The rebar design settings.</param>
    /// <returns>CtiExporter.</returns>
    public CtiExporter Create(RebarDesignSettings settings)
    {
      return new CtiExporter(storageModel, settings, solverInterop, analyticalModel, solverResultsModel, nodeLoadCalculator);
    }
  }

  internal sealed class TextFileContent
  {
    public string FileName { get; set; }
    public List<string> FileLines { get; set; }
  }

  internal sealed class BarSetCatalog
  {
    /// <summary>
    ///   Provides rebar bar size lists
    /// </summary>
    /// <param name="barSetGroup">The bar set group.</param>
    /// <param name="bSIMetric">if set to <c>true</c> the output is mapped to SI metric units.</param>
    /// <returns>List&lt;BarSetItem&gt;.</returns>
    public static List<BarSetItem> GetBarSets(BarSetGroup barSetGroup, bool bSIMetric)
    {
      // The default case returns this list while it is still empty and before any conversion, so
      // an unknown group yields an empty list. originalUnit is read only after one of the table
      // helpers has set it.
      var barSetItems = new List<BarSetItem>();
      Units.UnitSystem originalUnit;
      switch (barSetGroup)
      {
        case BarSetGroup.ASTM615:
          barSetItems.AddRange(GetAstm615Bars(out originalUnit));
          break;
        case BarSetGroup.CSAG3018:
          barSetItems.AddRange(GetCsaG3018Bars(out originalUnit));
          break;
        case BarSetGroup.PREN10080:
          barSetItems.AddRange(GetPrEn10080Bars(out originalUnit));
          break;
        case BarSetGroup.ASTM615M:
          barSetItems.AddRange(GetAstm615MBars(out originalUnit));
          break;
        default:
          return barSetItems;
      }

      // Source units follow the system the helper reported: millimetres for SI tables and inches
      // otherwise.
      var originalUnitLength = originalUnit == Units.UnitSystem.SIMetric ? Units.LengthUnit.Millimeter : Units.LengthUnit.Inch;
      var originalUnitArea = originalUnit == Units.UnitSystem.SIMetric ? Units.AreaUnit.MillimeterSquared : Units.AreaUnit.InchSquared;

      var displayUnitLength = bSIMetric ? Units.LengthUnit.Millimeter : Units.LengthUnit.Inch;
      var displayUnitArea = bSIMetric ? Units.AreaUnit.MillimeterSquared : Units.AreaUnit.InchSquared;

      // Weight per length does not go through a converter. It is multiplied by a fixed factor that
      // is 1.0 when the source and display systems match and a different constant for each
      // mismatched direction. For example, ASTM615 (US customary) with bSIMetric true turns the #4
      // weight 0.668 into 0.668 × 1.488164.
      var displayUnitLinear = bSIMetric ? originalUnit == Units.UnitSystem.USCustomary ? 1.488164f : 1.0f : originalUnit == Units.UnitSystem.USCustomary ? 1.0f : 0.67197f;

      var areaConverter = new Units.AreaConverter();
      var lengthConverter = new Units.LengthConverter();

      // Each call builds new item lists, so converting the items in place never changes the tables
      // that a later call returns.
      foreach (var item in barSetItems)
      {
        item.Diameter = lengthConverter.Convert(originalUnitLength, displayUnitLength, item.Diameter);
        item.Area = areaConverter.Convert(originalUnitArea, displayUnitArea, item.Area);
        item.Weight = item.Weight * displayUnitLinear;
      }

      return barSetItems;
    }

    /// <summary>
    /// Unknown groups give String.Empty rather than throwing.
    /// </summary>
    public static string GetStandardName(BarSetGroup barSetGroup)
    {
      switch (barSetGroup)
      {
        case BarSetGroup.ASTM615:
          return "ASTM A615";
        case BarSetGroup.CSAG3018:
          return "CSA G30.18";
        case BarSetGroup.PREN10080:
          return "prEN 10080";
        case BarSetGroup.ASTM615M:
          return "ASTM A615M";
        default:
          return String.Empty;
      }
    }

    #region Private functions

    /// <summary>
    /// Entries are name, diameter, area and weight per length, in the unit system returned through
    /// the out parameter. GetBarSets uses that system to pick the source length and area units.
    /// </summary>
    private static List<BarSetItem> GetAstm615Bars(out Units.UnitSystem unitSystem)
    {
      unitSystem = Units.UnitSystem.USCustomary;
      return new List<BarSetItem> { new BarSetItem("#3", 0.375, 0.11, 0.376), new BarSetItem("#4", 0.5, 0.2, 0.668), new BarSetItem("#5", 0.625, 0.31, 1.043), new BarSetItem("#6", 0.75, 0.44, 1.502), new BarSetItem("#7", 0.875, 0.6, 2.044), new BarSetItem("#8", 1, 0.79, 2.67), new BarSetItem("#9", 1.128, 1, 3.4), new BarSetItem("#10", 1.27, 1.27, 4.303), new BarSetItem("#11", 1.41, 1.56, 5.313), new BarSetItem("#14", 1.693, 2.25, 7.65), new BarSetItem("#18", 2.257, 4, 13.6) };
    }

    private static List<BarSetItem> GetCsaG3018Bars(out Units.UnitSystem unitSystem)
    {
      unitSystem = Units.UnitSystem.SIMetric;
      return new List<BarSetItem> { new BarSetItem("#10", 11.3f, 100, 0.785f), new BarSetItem("#15", 16, 200, 1.57f), new BarSetItem("#20", 19.5f, 300, 2.356), new BarSetItem("#25", 25.2f, 500, 3.925f), new BarSetItem("#30", 29.9f, 700, 5.495f), new BarSetItem("#35", 35.7f, 1000, 7.85f), new BarSetItem("#45", 43.7f, 1500, 11.775f), new BarSetItem("#55", 56.4f, 2500, 19.625) };
    }

    private static List<BarSetItem> GetPrEn10080Bars(out Units.UnitSystem unitSystem)
    {
      unitSystem = Units.UnitSystem.SIMetric;
      return new List<BarSetItem> { new BarSetItem("#6", 6, 28.3, 0.222), new BarSetItem("#8", 8, 50.3f, 0.395), new BarSetItem("#10", 10, 78.5, 0.617), new BarSetItem("#12", 12, 113, 0.888), new BarSetItem("#14", 14, 154, 1.208f), new BarSetItem("#16", 16, 201, 1.578f), new BarSetItem("#20", 20, 314, 2.466f), new BarSetItem("#25", 25, 491, 3.853f), new BarSetItem("#28", 28, 616, 4.836f), new BarSetItem("#32", 32, 801, 6.313f), new BarSetItem("#40", 40, 1256, 9.865f) };
    }

    private static List<BarSetItem> GetAstm615MBars(out Units.UnitSystem unitSystem)
    {
      unitSystem = Units.UnitSystem.SIMetric;
      return new List<BarSetItem> { new BarSetItem("#10", 9.5f, 71, 0.56f), new BarSetItem("#13", 12.7f, 129, 0.994f), new BarSetItem("#16", 15.9f, 199, 1.552f), new BarSetItem("#19", 19.1f, 284, 2.235f), new BarSetItem("#22", 22.2f, 387, 3.042f), new BarSetItem("#25", 25.4f, 510, 3.973f), new BarSetItem("#29", 28.7f, 645, 5.06f), new BarSetItem("#32", 32.3f, 819, 6.404f), new BarSetItem("#36", 35.8f, 1006, 7.907f), new BarSetItem("#43", 43, 1452, 11.38f), new BarSetItem("#57", 57.3f, 2581, 20.24f) };
    }

    #endregion
  }

  /// <summary>
  /// Reduces a node's concentrated loads to one reaction by weighting each load with its load
  /// case's coefficient in the combination.
  /// </summary>
  internal sealed class NodeLoadCombiner : INodeLoadCalculator
  {
    public NodeReaction ComputeNodeLoad(Node node, LoadCombinationDefinition combinationDefinition)
    {
      var forces = new NodeReaction { ForcePz = 0.0f, MomentMx = 0.0f, MomentMy = 0.0f };

      foreach (var item in node.ConcentratedLoads)
      {
        var loadCase = item.LoadCase;
        // string.Equals compares ordinally and is case-sensitive. If a load case appears more than
        // once, List.Find returns the first matching coefficient.
        var coefficient = combinationDefinition.LoadCaseCoefficients.Find(m => string.Equals(loadCase, m.LoadCase));
        // Loads whose case is absent from the combination add nothing, so a node with no matching
        // loads returns all zeros.
        if (coefficient != null)
        {
          // Each product is cast to float before it is added; for example, Pz 10 with coefficient
          // 1.5 adds 15 to ForcePz.
          forces.ForcePz += (float)(item.Pz * coefficient.Coefficient);
          forces.MomentMx += (float)(item.Mx * coefficient.Coefficient);
          forces.MomentMy += (float)(item.My * coefficient.Coefficient);
        }
      }

      return forces;
    }
  }
}
