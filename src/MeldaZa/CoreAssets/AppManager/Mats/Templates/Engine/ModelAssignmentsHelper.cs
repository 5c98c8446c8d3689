/*
 * Completes and checks a template model before use: ApplyAssignments runs five passes over the
 * MainStorageModel in a fixed order, drawing on the TemplateEditSession's point loads, area loads
 * and units. Load values are copied from the session's per-case specs, and loads that come out as
 * all zero are dropped. Nodes and shapes get sequential ids, and labels that nodes, shapes and
 * slabs refer to must match a definition, or a ScriptException stops the run. Auto-spring piles
 * get a computed spring constant, and load cases are created for every case in use, with missing
 * letters filled in. LocatedNode is a Node subclass that adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Drafting;
using ModelSupport;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine
{
	/// <summary>
	/// Resolves the label references, loads and load cases of a template model.
	/// </summary>
	internal static class ModelAssignmentsHelper
	{
		/// <summary>
		/// The passes mutate the model in place, so an exception in a later pass leaves the earlier
		/// passes' changes applied. Zero loads are removed before IdentifyLoadCases runs, so their
		/// case letters no longer count toward the letter range it fills.
		/// </summary>
		public static void ApplyAssignments(MainStorageModel mainStorageModel, TemplateEditSession nodesShapes)
		{
			IdentifyDimensionsOrderIndices(mainStorageModel, nodesShapes);
            IdentifyColumnDefinitions(mainStorageModel);
            IdentifySlabDefinitions(mainStorageModel);
            IdentifyPointSupports(mainStorageModel, nodesShapes);
            IdentifyLoadCases(mainStorageModel, nodesShapes);
        }

        /// <summary>
        /// Only piles with IsSpringAutoCalculated set and a non-blank Soil are changed; every other
        /// pile keeps its SpringConstant. Pressure, modulus and geometry are converted into the
        /// unit system's common units, solved, and the result is converted back to the session's
        /// linear stiffness unit.
        /// </summary>
        private static void IdentifyPointSupports(MainStorageModel mainStorageModel, TemplateEditSession nodesShapes)
        {
            foreach (var pileDefinition in mainStorageModel.PileDefinitions)
            {
                if (pileDefinition.IsSpringAutoCalculated)
                {
                    if (!string.IsNullOrWhiteSpace(pileDefinition.Soil))
                    {
                        var autoSpringProperties = new PileGeometry(pileDefinition.Type, pileDefinition.Length, pileDefinition.Embedment, pileDefinition.DimensionA, pileDefinition.DimensionB, pileDefinition.DimensionC, pileDefinition.DimensionD);
                        IUnit lengthDimensionUnit = nodesShapes.Units.StructureDimension;
                        IUnit sectionDimensionUnit = nodesShapes.Units.SectionDimension;
                        UnitSystem unitSystem = mainStorageModel.ModelInfo.UnitSystem;

                        // Matched with LabelComparer.AreEqualIgnoreCase; if several soils match,
                        // the first one in the list is used.
                        var soilDefinition = mainStorageModel.SoilDefinitions.FirstOrDefault(t => LabelComparer.AreEqualIgnoreCase(t.Label, pileDefinition.Soil));
                        if (soilDefinition == null)
                        {
                            throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringNoSoilDefinitionWithLabel0, pileDefinition.Soil)));
                        }

                        var allowablePressure = SpringConstantSolver.ConvertAllowablePressureToTheCommonUnit(unitSystem, soilDefinition.AllowablePressure, nodesShapes.Units.SoilStress);
                        var youngModulus = SpringConstantSolver.ConvertYoungModulusToTheCommonUnit(unitSystem, pileDefinition.YoungModulus, nodesShapes.Units.YoungModulus);

                        // The converter returns a new geometry, so the result must be reassigned
                        // before it is passed to ComputeSpringConstant.
                        autoSpringProperties = SpringConstantSolver.ConvertToCommonUnits(unitSystem, autoSpringProperties, sectionDimensionUnit, lengthDimensionUnit);

                        var springConstant = SpringConstantSolver.ComputeSpringConstant(autoSpringProperties, allowablePressure, youngModulus);
                        springConstant = SpringConstantSolver.ConvertSpringConstantToTheCurrentUnit(unitSystem, springConstant, nodesShapes.Units.LinearStifness);
                        pileDefinition.SpringConstant = springConstant;
                    }
                }
            }
        }

        /// <summary>
        /// Every shape gets a SlabId, with or without a slab label, counting from 1 in list order.
        /// So three shapes get 1, 2 and 3 even if only the second names a slab.
        /// </summary>
        private static void IdentifySlabDefinitions(MainStorageModel mainStorageModel)
        {
            var slabId = 1;
            foreach (var shape in mainStorageModel.Shapes)
            {
                shape.SlabId = slabId++;
                if (!string.IsNullOrWhiteSpace(shape.SlabLabel))
                {
                    if (!mainStorageModel.SlabDefinitions.Any(t => LabelComparer.AreEqualIgnoreCase(t.Label, shape.SlabLabel)))
                    {
                        throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringNoSlabDefinitionWithLabel0, shape.SlabLabel)));
                    }
                }
            }

            // Slab soil labels are only checked for existence here; nothing is copied from the
            // soil definition.
            foreach (var slabDefinition in mainStorageModel.SlabDefinitions)
            {
                if (!string.IsNullOrWhiteSpace(slabDefinition.Soil))
                {
                    if (!mainStorageModel.SoilDefinitions.Any(t => LabelComparer.AreEqualIgnoreCase(t.Label, slabDefinition.Soil)))
                    {
                        throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringNoSoilDefinitionWithLabel0, slabDefinition.Soil)));
                    }
                }
            }
        }

        /// <summary>
        /// Node.Id counts every node, but ColumnId and PileId advance only on nodes that carry that
        /// label. Example: nodes 1 to 3 with column labels on nodes 1 and 3 get ColumnId 1 and 2. A
        /// repeated label still gets a new id on each node.
        /// </summary>
        private static void IdentifyColumnDefinitions(MainStorageModel mainStorageModel)
        {
            var nodeIndex = 1;
            var columnId = 1;
            var pileId = 1;
            foreach (var node in mainStorageModel.Nodes)
            {
                node.Id = nodeIndex++;
                if (!string.IsNullOrWhiteSpace(node.ColumnLabel))
                {
                    if (!mainStorageModel.ColumnDefinitions.Any(t => LabelComparer.AreEqualIgnoreCase(t.Label, node.ColumnLabel)))
                    {
                        throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringNoColumnDefinitionWithLabel0, node.ColumnLabel)));
                    }

                    node.ColumnId = columnId++;
                }

                if (!string.IsNullOrWhiteSpace(node.PileLabel))
                {
                    if (!mainStorageModel.PileDefinitions.Any(t => LabelComparer.AreEqualIgnoreCase(t.Label, node.PileLabel)))
                    {
                        throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringNoPileDefinitionWithLabel0, node.PileLabel)));
                    }

                    node.PileId = pileId++;
                }
            }
        }

        /// <summary>
        /// Fills in point and surface load values from the session's specs for their load case,
        /// then drops loads whose values are all zero.
        /// </summary>
        private static void IdentifyDimensionsOrderIndices(MainStorageModel mainStorageModel, TemplateEditSession nodesShapes)
        {
            foreach (var node in mainStorageModel.Nodes)
            {
                var nullLoads = new List<PointLoadAssignment>();
                // Only PointLoadAssignmentMetadata entries are processed; other entries in
                // ConcentratedLoads are neither filled nor removed.
                foreach (PointLoadAssignmentMetadata metadata in node.ConcentratedLoads.OfType<PointLoadAssignmentMetadata>())
                {
                    if (!metadata.IsFullySpecified)
                    {
                        // Case is matched with ==, so the match is ordinal and case-sensitive, and
                        // the first matching spec supplies all three values.
                        var pointLoadSpecs = nodesShapes.PointLoads.FirstOrDefault(t => t.Case == metadata.LoadCase);
                        if (pointLoadSpecs == null)
                        {
                            throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringCouldNotFindPointLoadForLoadCase0, metadata.LoadCase)));
                        }

                        metadata.Mx = pointLoadSpecs.Mx;
                        metadata.My = pointLoadSpecs.My;
                        metadata.Pz = pointLoadSpecs.Pz;
                    }

                    // Remove Null Loads
                    if (metadata.Mx == 0 && metadata.My == 0 && metadata.Pz == 0)
                    {
                        nullLoads.Add(metadata);
                    }
                }

                // Removal happens after the loop because changing the list while it is being
                // enumerated would break the foreach.
                ListExtensions.Remove(node.ConcentratedLoads, nullLoads);
            }

            foreach (var shape in mainStorageModel.Shapes)
            {
                var nullLoads = new List<SurfaceLoadAssignment>();
                foreach (var surfaceLoad in shape.SurfaceLoads)
                {
                    // Unlike point loads, every surface load is overwritten from its spec; there
                    // is no fully-specified check.
                    var areaLoadSpecs = nodesShapes.AreaLoads.FirstOrDefault(t => t.Case == surfaceLoad.LoadCase);
                    if (areaLoadSpecs == null)
                    {
                        throw new ScriptException(StringExtensions.Dot(StringExtensions.FormatText(Strings.StringCouldNotFindSurfaceLoadForLoadCase0, surfaceLoad.LoadCase)));
                    }

                    surfaceLoad.Wz = areaLoadSpecs.Wz;
                    if (surfaceLoad.Wz == 0)
                    {
                        nullLoads.Add(surfaceLoad);
                    }
                }

                ListExtensions.Remove(shape.SurfaceLoads, nullLoads);
            }
        }

        /// <summary>
        /// A label with exactly one '-' is split into label and type. Example: "D1 - Live" gives
        /// Label "D1" and, if "Live" names a LoadCaseType member (ignoring case), that type. Any
        /// other label, such as "Wind" or "A-B-C", is kept whole with type Others, as is a split
        /// whose type does not parse.
        /// </summary>
        private static LoadCaseDefinition CreateLoadCase(string @case, string label)
        {
            LoadCaseDefinition loadCase = new LoadCaseDefinition(@case, label, false, LoadCaseType.Others);
            if (!string.IsNullOrWhiteSpace(label))
            {
                string[] parts = label.Split('-');
                if (parts.Length == 2)
                {
                    loadCase.Label = parts[0].Trim();
                    LoadCaseType loadType;
                    if (Enum.TryParse(parts[1].Trim(), true, out loadType))
                    {
                        loadCase.LoadCaseType = loadType;
                    }
                }
            }

            return loadCase;
        }

        /// <summary>
        /// The pattern takes the first parenthesised "label - type" pair and ignores text before
        /// it. Example: "Area (Snow - Live)" gives Label "Snow" and Type "Live", which are rejoined
        /// as "Snow - Live" for CreateLoadCase.
        /// </summary>
        private static readonly Regex RegExSpaceSeparated = new Regex(".*?\\((?<Label>.*?)[\\s]{0,}\\-[\\s]{0,}(?<Type>.*?)\\)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        private static LoadCaseDefinition ExtractLoadCaseFromSpaceSeparatedStructureStringContext(string @case, string text)
        {
            var match = RegExSpaceSeparated.Match(text);
            if (match.Success)
            {
                return CreateLoadCase(@case, match.Groups["Label"].Value + " - " + match.Groups["Type"].Value);
            }

            // Without a match, the whole text becomes the label and no type parsing is tried.
            return new LoadCaseDefinition(@case, text, false, LoadCaseType.Others);
        }

        /// <summary>
        /// Point-load labels go straight to CreateLoadCase, while area-load labels first go through
        /// the parenthesised-pattern extraction. An existing definition with the same Case (exact
        /// match) is never replaced, so the first spec for a case decides its label.
        /// </summary>
        private static void IdentifyLoadCases(MainStorageModel mainStorageModel, TemplateEditSession nodesShapes)
        {
            foreach (var pointLoadSpecs in nodesShapes.PointLoads)
            {
                if (mainStorageModel.LoadCaseDefinitions.All(t => t.Case != pointLoadSpecs.Case))
                {
                    mainStorageModel.LoadCaseDefinitions.Add(CreateLoadCase(pointLoadSpecs.Case, pointLoadSpecs.LoadCaseLabel));
                }
            }

            foreach (var areaLoadSpecs in nodesShapes.AreaLoads)
            {
                if (mainStorageModel.LoadCaseDefinitions.All(t => t.Case != areaLoadSpecs.Case))
                {
                    mainStorageModel.LoadCaseDefinitions.Add(ExtractLoadCaseFromSpaceSeparatedStructureStringContext(areaLoadSpecs.Case, areaLoadSpecs.LoadCaseLabel));
                }
            }

            // Collects the first character of every non-blank case name from definitions, surface
            // loads and concentrated loads.
            IEnumerable<char> extractedLetters =
                    mainStorageModel.LoadCaseDefinitions.Where(t => !string.IsNullOrWhiteSpace(t.Case)).Select(t => t.Case[0])
                    .Union(mainStorageModel.Shapes.SelectMany(t => t.SurfaceLoads.Where(z => !string.IsNullOrWhiteSpace(z.LoadCase)).Select(z => z.LoadCase[0])))
                    .Union(mainStorageModel.Nodes.SelectMany(t => t.ConcentratedLoads.Where(z => !string.IsNullOrWhiteSpace(z.LoadCase)).Select(z => z.LoadCase[0])))
                    .Distinct().OrderBy(t => t).ToList();

            // With no cases anywhere, the method returns before the final sort as well, leaving
            // definitions in insertion order.
            if (!extractedLetters.Any())
            {
                return;
            }

            var lastLetter = extractedLetters.Max(t => char.ToUpperInvariant(t));
            // Every letter from 'A' up to the highest first letter in use gets a load case, so the
            // case list has no gaps. Example: cases starting with 'A' and 'D' add plain cases "B"
            // and "C". First letters are compared as uppercase, so lowercase ones count as their
            // uppercase letter.
            for (char letter = 'A'; letter <= lastLetter; letter++)
            {
                // The match is a case-insensitive prefix test, so a case such as "b2" already
                // counts as covering 'B'.
                if (!mainStorageModel.LoadCaseDefinitions.Any(t => !string.IsNullOrWhiteSpace(t.Case) && t.Case.StartsWith(letter.ToString(), StringComparison.OrdinalIgnoreCase)))
                {
                    // Gap-filling cases get the letter as their Case and a null label.
                    mainStorageModel.LoadCaseDefinitions.Add(new LoadCaseDefinition(letter.ToString(), null, false, LoadCaseType.Others));
                }
            }

            // Sorts ignoring case with the invariant culture, so cases added out of order end up
            // in order. Example: A, D, B, C becomes A, B, C, D.
            mainStorageModel.LoadCaseDefinitions.Sort((a, b) => string.Compare(a.Case, b.Case, true, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}

namespace ModelSupport
{
    /// <summary>
    /// Passes location and node type unchanged to the Node constructor and adds no members.
    /// </summary>
    internal sealed class LocatedNode : Node
    {
        public LocatedNode(Point location, NodeType nodeType)
            : base(location, nodeType)
        {
        }
    }
}
