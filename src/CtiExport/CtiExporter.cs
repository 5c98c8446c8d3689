/*
 * Builds the text of CTI input files for the model's column and pile nodes. Export visits every
 * node that carries a column or pile label and matches the label to a definition. It pairs each
 * ultimate combination label with that node's load and hands the section records and loads to
 * CreateFile, which assembles the ordered records. The settings choose which node kinds are
 * exported and supply strengths, bar choices and duplicate removal. The formulas and factors turn
 * the design code and unit system into material and reduction values. A label with no matching
 * definition yields a warning and no file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;

namespace CtiExport
{
    /// <summary>
    /// Builds one CTI text per column node and per pile node: a comment line, then the sections
    /// [Options], [Materials], [Reduction Factors], [Section], [Reinforcement] and
    /// [Factored Loads], one "name = value" record a line. Column loads combine the node's point
    /// loads for each ultimate combination; pile loads are the solver's pile reactions.
    /// </summary>
    internal sealed class CtiExporter
    {
        private readonly MainStorageModel storageModel;
        private readonly RebarDesignSettings settings;
        /// <summary>
        /// solverInterop, analyticalModel and solverResultsModel are used only to build the
        /// reaction reader for piles.
        /// </summary>
        private readonly SolverInterop solverInterop;
        private readonly AnalyticalModel analyticalModel;
        private readonly SolverResultsModel solverResultsModel;
        /// <summary>
        /// Supplies column loads only; pile loads go through the reader built in Export.
        /// </summary>
        private readonly INodeLoadCalculator nodeLoadCalculator;
        /// <summary>
        /// formulas and factors are read only by CreateFile, for the [Materials] and [Reduction
        /// Factors] values.
        /// </summary>
        private readonly DesignCodeFormulas formulas = new DesignCodeFormulas();
        private readonly DesignCodeFactors factors = new DesignCodeFactors();

        /// <summary>
        /// Whether the design code takes the European bar sizes (prEN 10080). The codes the
        /// program offers are American (ACI 318) and Canadian (CSA A23.3), so none does.
        /// </summary>
        public static bool IsEuropeanCode(DesignCodeId designCode)
        {
            // True for any code whose enum name starts with neither "ACI" nor "CSA", compared
            // ordinally and case-sensitively.
            return !designCode.ToString().StartsWith("ACI", StringComparison.Ordinal) && !designCode.ToString().StartsWith("CSA", StringComparison.Ordinal);
        }

        public CtiExporter(MainStorageModel storageModel, RebarDesignSettings settings, SolverInterop solverInterop, AnalyticalModel analyticalModel,
            SolverResultsModel solverResultsModel, INodeLoadCalculator nodeLoadCalculator)
        {
            this.storageModel = storageModel;
            this.settings = settings;
            this.solverInterop = solverInterop;
            this.analyticalModel = analyticalModel;
            this.solverResultsModel = solverResultsModel;
            this.nodeLoadCalculator = nodeLoadCalculator;
        }

        /// <summary>
        /// Read from the model on every access rather than captured in the constructor.
        /// </summary>
        private UnitSystem UnitSystem => storageModel.ModelInfo.UnitSystem;

        private DesignCodeId DesignCode => storageModel.ModelInfo.DesignCode;

        public ElementCollections Export()
        {
            var result = new ElementCollections();
            // The load lines of both columns and piles follow the order of this list, and each
            // line is keyed by its combination label.
            List<LoadCombinationDefinition> combinations = storageModel.UltimateLoadCombinationDefinitions;

            if (settings.AreColumnsChecked)
            {
                // Skips nodes whose ColumnLabel is null, empty or only whitespace.
                foreach (Node node in storageModel.Nodes.Where(n => !string.IsNullOrWhiteSpace(n.ColumnLabel)))
                {
                    // Takes the first definition that LabelComparer treats as equal; any later
                    // duplicates are ignored.
                    ColumnDefinition column = storageModel.ColumnDefinitions.FirstOrDefault(c => LabelComparer.AreEqual(c.Label, node.ColumnLabel));
                    if (column == null)
                    {
                        result.Warnings.Add(Strings.StringNoColumnDefinitionWithLabel0.FormatText(node.ColumnLabel).Dot());
                        continue;
                    }

                    // Makes one entry per ultimate combination, in list order. Duplicates are
                    // removed later, in CreateFile, when that setting is on.
                    var loads = combinations.Select(c => new KeyValuePair<string, NodeReaction>(c.Label, nodeLoadCalculator.ComputeNodeLoad(node, c))).ToList();
                    // Round columns write a Diameter from XDimension. Every other type writes
                    // Width from XDimension and Depth from YDimension.
                    var section = column.Type == ColumnType.Round
                        ? new[] { Record("Shape", "Circular"), Record("Diameter", Format(column.XDimension)) }
                        : new[] { Record("Shape", "Rectangular"), Record("Width", Format(column.XDimension)), Record("Depth", Format(column.YDimension)) };
                    // The file name is "_C" plus the node id, so node 12 gives "_C12". The title
                    // appears in the file's first comment line.
                    result.Columns.Add(CreateFile("_C" + node.Id, Strings.StringColumn + " " + column.Label, section, loads));
                }
            }

            if (settings.ArePilesChecked)
            {
                // Pile reactions come from the solver; ultimate combinations follow the service
                // ones in the solver's list of load combinations.
                var reader = new NodeReactionReader(storageModel, new SolverInteropContext(storageModel, analyticalModel, solverResultsModel, storageModel), solverInterop);
                // Ultimate combination i is read at solver index firstUltimate + i. With 3 service
                // combinations, the first ultimate one is read at index 3 and the second at index
                // 4.
                int firstUltimate = storageModel.ServiceLoadCombinationDefinitions.Count;
                foreach (Node node in storageModel.Nodes.Where(n => !string.IsNullOrWhiteSpace(n.PileLabel)))
                {
                    PileDefinition pile = storageModel.PileDefinitions.FirstOrDefault(p => LabelComparer.AreEqual(p.Label, node.PileLabel));
                    if (pile == null)
                    {
                        result.Warnings.Add(Strings.StringNoPileDefinitionWithLabel0.FormatText(node.PileLabel).Dot());
                        continue;
                    }

                    var loads = combinations.Select((c, i) => new KeyValuePair<string, NodeReaction>(c.Label, reader.ReadNodeForce((short)(firstUltimate + i), node.Id))).ToList();
                    var section = pile.Type == PileType.Round
                        ? new[] { Record("Shape", "Circular"), Record("Diameter", Format(pile.DimensionA)) }
                        : new[] { Record("Shape", "Rectangular"), Record("Width", Format(pile.DimensionA)), Record("Depth", Format(pile.Type == PileType.Square ? pile.DimensionA : pile.DimensionB)) };
                    // Pile files use the "_P" prefix, so a column and a pile on the same node get
                    // different names.
                    result.Piles.Add(CreateFile("_P" + node.Id, Strings.StringPile + " " + pile.Label, section, loads));
                }
            }

            return result;
        }

        private TextFileContent CreateFile(string fileName, string title, IEnumerable<string> section, List<KeyValuePair<string, NodeReaction>> loads)
        {
            // The float copy is used only as an argument to the formulas; the fc record writes the
            // double itself.
            var fc = (float)settings.Fc;
            // The first line is a "//" comment holding the settings' file name and the title.
            var lines = new List<string> { "// " + settings.FileName + " - " + title };

            lines.Add("[Options]");
            // Run, Units and Code are written as their enum member names.
            lines.Add(Record("Run", settings.ExportType.ToString()));
            lines.Add(Record("Units", UnitSystem.ToString()));
            lines.Add(Record("Code", DesignCode.ToString()));

            lines.Add("[Materials]");
            lines.Add(Record("fc", Format(settings.Fc)));
            lines.Add(Record("Ec", Format(formulas.ComputeConcreteModulus(DesignCode, UnitSystem, fc))));
            lines.Add(Record("StressBlockStrength", Format(formulas.ComputeStressBlockFactor(DesignCode, UnitSystem, fc))));
            lines.Add(Record("Beta1", Format(formulas.ComputeBetaFactor(DesignCode, UnitSystem, fc))));
            lines.Add(Record("UltimateStrain", Format(formulas.GetConcreteStrainLimit(DesignCode))));
            lines.Add(Record("fy", Format(settings.Fy)));
            lines.Add(Record("Es", Format(formulas.GetSteelModulus(UnitSystem))));

            lines.Add("[Reduction Factors]");
            lines.Add(Record("Flexure", Format(factors.GetFlexureReductionFactor(DesignCode))));
            lines.Add(Record("Compression", Format(factors.GetCompressionFactor(DesignCode))));

            lines.Add("[Section]");
            lines.AddRange(section);
            lines.Add(Record("ClearCover", Format(settings.ClearCover)));

            // Investigation checks the minimum bars only; design searches up to the maximum.
            List<BarSetItem> bars = BarSetCatalog.GetBarSets((BarSetGroup)settings.BarSetIndex, UnitSystem == UnitSystem.SIMetric);
            // In Design mode, Bars and BarSize each hold a "min,max" pair; otherwise they hold the
            // minimum alone. With minimum 4 and maximum 12 bars, Design writes "Bars = 4,12" and
            // Investigation writes "Bars = 4".
            bool design = settings.ExportType == CtiRunOption.Design;
            lines.Add("[Reinforcement]");
            lines.Add(Record("BarSet", BarSetCatalog.GetStandardName((BarSetGroup)settings.BarSetIndex)));
            lines.Add(Record("Bars", design ? settings.MinNoOfBars + "," + settings.MaxNoOfBars : settings.MinNoOfBars.ToString(CultureInfo.InvariantCulture)));
            lines.Add(Record("BarSize", design ? BarName(bars, settings.MinBarSizeIndex) + "," + BarName(bars, settings.MaxBarSizeIndex) : BarName(bars, settings.MinBarSizeIndex)));

            if (settings.IsEliminateDuplicationLoadsChecked)
            {
                // Loads whose Pz, Mx and My match after formatting are merged, and the first in
                // list order keeps its label. For example, 100.00001 and 100.00004 both format as
                // "100" and merge.
                loads = loads.GroupBy(l => Format(l.Value.ForcePz) + "," + Format(l.Value.MomentMx) + "," + Format(l.Value.MomentMy)).Select(g => g.First()).ToList();
            }

            lines.Add("[Factored Loads]");
            // The count is taken after duplicate removal, so it matches the number of load lines
            // that follow.
            lines.Add(loads.Count.ToString(CultureInfo.InvariantCulture));
            // Each load line reads label,Pz,Mx,My, with the numbers formatted by Format.
            lines.AddRange(loads.Select(l => l.Key + "," + Format(l.Value.ForcePz) + "," + Format(l.Value.MomentMx) + "," + Format(l.Value.MomentMy)));

            return new TextFileContent { FileName = fileName, FileLines = lines };
        }

        /// <summary>
        /// A size index outside the list yields an empty size instead of throwing.
        /// </summary>
        private static string BarName(List<BarSetItem> bars, int index) => index >= 0 && index < bars.Count ? bars[index].Size : string.Empty;

        private static string Record(string name, string value) => name + " = " + value;

        /// <summary>
        /// Keeps up to four decimals, drops trailing zeros and uses the invariant "." separator.
        /// For example, 1.23456 gives "1.2346" and 3.0 gives "3".
        /// </summary>
        private static string Format(double value) => value.ToString("0.####", CultureInfo.InvariantCulture);
    }
}
