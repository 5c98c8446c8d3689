/*
 * Converts a legacy project archive into a new MainStorageModel. Convert first builds model
 * settings and solver parameters. It then copies the legacy named definitions into the model
 * before building nodes and shapes, because those steps turn numeric assignments into labels by
 * looking them up in the copied definitions. The legacy grid is a row-major array of cells laid
 * across X and Y grid lines: nodes come from grid-line intersections and rectangular shapes from
 * cells with positive thickness. AddLoadCases stores the load case positions in use in
 * _usedLoadsCasesIndex, which AddLoadCombination reads later, so their call order matters.
 */
using App.ModelMapping;
using Conversions;
using DefinitionMapping;
using Materials.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using GridLine = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.GridLine;
using LegacyGridLine = MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities.GridLine;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    /// <summary>
    /// Handles conversion from the old storage model to the new one.
    /// </summary>
    internal sealed class ModelConverter
    {
        /// <summary>
        /// Project name used when the archive's project name is null or empty.
        /// </summary>
        private const string DefaultName = "Untitled";

        /// <summary>
        /// Read only in Convert, to decide whether a structural grid is generated from column
        /// positions.
        /// </summary>
        private readonly LegacyModelImportOptions _importOptions;
        private readonly IMatsLimits _matsLimits;
        /// <summary>
        /// Sorted positions of load cases treated as in use; overwritten by AddLoadCases on each
        /// Convert and read by AddLoadCombination, so it is null until load cases have been added.
        /// </summary>
        private List<int> _usedLoadsCasesIndex;

        /// <summary>
        /// Names of the Cases enum sorted alphabetically; a position in this array is the index
        /// into each element's NodalLoads and SurfaceLoads slots and into each combination's Factor
        /// array, and its length bounds every per-load-case loop here.
        /// </summary>
        private readonly string[] _loadCaseArray = Enum.GetValues(typeof(Cases))
            .Cast<Cases>()
            .Select(a => a.ToString())
            .OrderBy(a => a)
            .ToArray();

        public ModelConverter(LegacyModelImportOptions importOptions)
        {
            _importOptions = importOptions;
            // Only CircleSegments is read from these limits, in CreateSettings.
            _matsLimits = new MatsLimits();
        }

        public MainStorageModel Convert(ProjectArchive archive)
        {
            MatDataArchive matData = archive.MatData;

            // The unit system chosen here also sets the solver mesh size and the drafting settings
            // further down.
            ModelInfo modelInfo = CreateSettings(matData);
            ModelAttributes siMetric = CreateModelIndependentSettings(UnitSystem.SIMetric);
            ModelAttributes usCustomary = CreateModelIndependentSettings(UnitSystem.USCustomary);

            MainStorageModel model = new MainStorageModel(
                modelInfo,
                siMetric,
                usCustomary,
                CreateSolverParameters(matData, modelInfo.UnitSystem));

            // The archive date is passed for both date arguments of the project info.
            var projectInfo = new ProjectInfo(
                (!string.IsNullOrEmpty(matData.Project)) ? matData.Project : DefaultName,
                "8.10",
                matData.Date,
                matData.Date);

            model.ProjectInfo = projectInfo;
            // Definitions must be filled before the grid, elements and shapes are built, since
            // those steps resolve labels from them; this also runs AddLoadCases before the
            // combination mapping that needs _usedLoadsCasesIndex.
            FillNamedTypes(model, matData);
            if (_importOptions.StructuralGridOnlyForColumns)
            {
                model.GridLines.AddRange(CreateStructuralGrid(archive.Grid, modelInfo));
            }
            AddRestraints(model);
            BuildElements(archive, model);
            BuildShapes(archive, model);
            // Must follow BuildShapes, because it keeps only slab definitions that some shape
            // references by label.
            RemoveUnusedSlabs(model);

            model.DraftingSettings = ModelFactory.CreateDraftingSettings(modelInfo.UnitSystem);
            // AddLoadCases only flags self weight when Self is exactly 1 and the definition is at
            // index 0; this block covers any positive value by flagging case "A", or adding it if
            // no definition has that name.
            if (matData.BitFields.Self > 0)
            {
                LoadCaseDefinition selfWeightLoadCase = model.LoadCaseDefinitions.FirstOrDefault(c => c.Case == "A");
                if (selfWeightLoadCase == null)
                {
                    model.LoadCaseDefinitions.Add(new LoadCaseDefinition("A", null, true, LoadCaseType.Others));
                }
                else
                {
                    selfWeightLoadCase.IsSelfWeightIncluded = true;
                }
            }

            return model;
        }

        private void FillNamedTypes(MainStorageModel part, MatDataArchive matData)
        {
            part.SoilDefinitions.AddRange(matData.Soils.Select(DefinitionMapper.ToSoilDefinition));
            part.ColumnDefinitions.AddRange(matData.Columns.Select(DefinitionMapper.ToColumnDefinition));
            part.DesignParametersDefinitions.AddRange(matData.DesignParameters.Select(DefinitionMapper.ToDesignParametersDefinition));
            part.SlabDefinitions.AddRange(matData.Thickness.Select(DefinitionMapper.ToSlabDefinition));
            part.ConcreteDefinitions.AddRange(matData.Concretes.Select(DefinitionMapper.ToConcreteDefinition));
            part.ReinforcementDefinitions.AddRange(matData.Steels.Select(DefinitionMapper.ToReinforcementDefinition));
            part.PileDefinitions.AddRange(matData.Piles.Select(a => DefinitionMapper.ToPileDefinition(a, matData)));
            // Must stay ahead of the two combination lines below, which read the used-index list
            // this call sets.
            part.LoadCaseDefinitions.AddRange(AddLoadCases(matData));
            part.ServiceLoadCombinationDefinitions.AddRange(AddLoadCombination(matData, CombinationKind.ServiceLoadCombination));
            part.UltimateLoadCombinationDefinitions.AddRange(AddLoadCombination(matData, CombinationKind.UltimateLoadCombination));
            part.NodalSpringDefinitions.AddRange(matData.Springs.Select(DefinitionMapper.ToNodalSpringDefinition));
            part.SlavedNodeDefinitions.AddRange(matData.Slaves.Select(ToSlavedNodeDefinition));
        }

        /// <summary>
        /// Adds three restraint definitions, for DZ, RX and RY, each named by filling the same
        /// resource string with its axis letter and each created with false as the last argument.
        /// </summary>
        private void AddRestraints(MainStorageModel part)
        {
            part.RestraintDefinitions.Add(new RestraintDefinition(Strings.StringRestraintInXDir.FormatText("Z"), RestraintType.DZ, false));
            part.RestraintDefinitions.Add(new RestraintDefinition(Strings.StringRestraintInXDir.FormatText("X"), RestraintType.RX, false));
            part.RestraintDefinitions.Add(new RestraintDefinition(Strings.StringRestraintInXDir.FormatText("Y"), RestraintType.RY, false));
        }

        private SlavedNodeDefinition ToSlavedNodeDefinition(SlaveMaterial slaveInfo)
        {
            // The legacy flag value is mapped to a degree of freedom; the label is kept as-is.
            DegreeOfFreedom flag = ValueConverters.ToDegreeOfFreedom(slaveInfo.Flag);
            SlavedNodeDefinition item = new SlavedNodeDefinition(slaveInfo.Label, flag, false);

            return item;
        }

        private SolverParameters CreateSolverParameters(MatDataArchive matData, UnitSystem unitSystem)
        {
            // Most values come straight from the archive; the mesh size depends on the unit system
            // (100 for US customary, 30 otherwise) and the aspect ratio is fixed at 10. The
            // reinforcement method is a plain cast, so its numeric values must line up with the
            // new enum.
            return new SolverParameters()
            {
                MaximumAllowedServiceDisplacement = matData.MaxDisplacementArea,
                MatUpliftOccursForPositiveNodalDisplacementExceeding = matData.UpliftLimit,
                ComputeRequiredReinforcementBasedOn = (ComputeRequiredReinforcementBasedOn)matData.ReinforcementMethod,
                MaximumMeshSize = unitSystem == UnitSystem.USCustomary ? 100 : 30,
                MaximumNumberOfIterations = matData.MaxNumberOfIterations,
                MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = matData.MinActiveSpringRatio,
                MinimumRatioOfSoilContactAreaInitialSoilSupportedArea = matData.MinSoilContactRatio,
                MaxAllowedAspectRatio = 10
            };
        }

        /// <summary>
        /// Builds one definition for each legacy combination whose level matches the requested
        /// kind. Each one gets a coefficient for every load case position, so combinations always
        /// have _loadCaseArray.Length entries.
        /// </summary>
        private IList<LoadCombinationDefinition> AddLoadCombination(MatDataArchive matData, CombinationKind level)
        {
            List<LoadCombinationDefinition> combinationDefinitions = new List<LoadCombinationDefinition>();
            foreach (LoadCombination loadCombination in matData.LoadCombinations)
            {
                MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.LoadCombinationLevel value = ValueConverters.ToLoadCombinationLevel(loadCombination.LoadCombinationLevel);
                if (loadCombination.LoadCombinationLevel.Equals(level))
                {
                    List<LoadCaseCoefficient> coefficients = new List<LoadCaseCoefficient>(_loadCaseArray.Length);
                    for (int i = 0; i < _loadCaseArray.Length; i++)
                    {
                        // Positions not in use get 0.0, so a factor stored there is dropped; used
                        // positions keep the factor rounded to six decimals.
                        double coefficient = (_usedLoadsCasesIndex.Contains(i)) ? DefinitionMapper.RoundToSixDecimals(loadCombination.Factor[i]) : 0.0;
                        // The coefficient's case name comes from the helper given the names
                        // already produced for this combination, so names follow the order of
                        // positions and not the enum names.
                        coefficients.Add(new LoadCaseCoefficient(UniquenessHelper.GetNextCase(coefficients.Select(a => a.LoadCase).ToList()), coefficient));
                    }

                    // Combinations with a null or empty label are dropped.
                    if (coefficients.Count > 0 && !string.IsNullOrEmpty(loadCombination.Label))
                    {
                        combinationDefinitions.Add(new LoadCombinationDefinition(loadCombination.Label, value, coefficients));
                    }
                }
            }

            return combinationDefinitions;
        }

        /// <summary>
        /// Adds one load case definition for each used position. If no position is used, position 0
        /// still gets one, so the model always has at least one load case.
        /// </summary>
        private IList<LoadCaseDefinition> AddLoadCases(MatDataArchive matData)
        {
            var definitions = new List<LoadCaseDefinition>();
            _usedLoadsCasesIndex = InspectLoadCases(matData);

            for (int i = 0; i < _loadCaseArray.Length; i++)
            {
                // The name is produced from the names already added, so it depends on how many
                // definitions precede it and not on i. For example, if positions 0 and 3 are used,
                // they get the first and second names from the helper.
                string name = UniquenessHelper.GetNextCase(definitions.Select(a => a.Case).ToList());
                if (_usedLoadsCasesIndex.Contains(i) || (i == 0 && !_usedLoadsCasesIndex.Any()))
                {
                    // The legacy label at this position becomes the description; self weight is
                    // flagged only for position 0 and only when Self equals 1.
                    definitions.Add(new LoadCaseDefinition(name, matData.LoadCaseArray[i], i == 0 && matData.BitFields.Self == 1, LoadCaseType.Others));
                }
            }

            return definitions;
        }

        /// <summary>
        /// Walks every grid-line intersection, row by row, and creates a node where at least one
        /// touching cell has thickness and the intersection's own element needs a node. Node,
        /// column and pile ids are separate counters starting at 1. For example, if nodes 1 and 3
        /// carry columns and node 2 does not, their column ids are 1 and 2.
        /// </summary>
        private void BuildElements(ProjectArchive archive, MainStorageModel model)
        {
            GridMaterial grid = archive.Grid;
            model.Shapes.Capacity = grid.Elements.Count;
            var nodeId = 1;
            var columnId = 1;
            var pileId = 1;

            for (int i = 0; i < grid.YGridLines.Count; i++)
            {
                LegacyGridLine y = grid.YGridLines[i];

                for (int j = 0; j < grid.XGridLines.Count; j++)
                {
                    // Intersections with no solid cell around them are skipped, even if their
                    // element carries assignments.
                    if (!IsOneOfNearbyElementsExists(grid, j, i))
                    {
                        continue;
                    }

                    // The element stored at the intersection's own cell index holds the node-level
                    // data: column, pile, spring, slaves, restraint and nodal loads.
                    GridElement element = grid.Elements[ToLinearIndex(grid, j, i)];
                    if (element != null && NeedNode(element))
                    {
                        LegacyGridLine x = grid.XGridLines[j];
                        Node node = CreateNode(model, x, y, element);
                        // Ids are assigned only to nodes that are actually created, so they stay
                        // consecutive.
                        node.Id = nodeId++;
                        if (!string.IsNullOrWhiteSpace(node.ColumnLabel))
                        {
                            node.ColumnId = columnId++;
                        }

                        if (!string.IsNullOrWhiteSpace(node.PileLabel))
                        {
                            node.PileId = pileId++;
                        }

                        AddSlaveNodes(model, element, node);
                        // A null result from the converter means no restraint is added.
                        List<RestraintType> restraintTypes = ValueConverters.ToRestraintTypes(element.Restraint);
                        if (restraintTypes != null)
                        {
                            node.Restraints.AddRange(restraintTypes);
                        }

                        AddNodalLoads(matData: archive.MatData, element, node);
                        model.Nodes.Add(node);
                    }
                }
            }
        }

        private static Node CreateNode(MainStorageModel model, LegacyGridLine x, LegacyGridLine y, GridElement element)
        {
            // Coordinates are rounded to six decimals. Column, spring and pile labels are looked
            // up by the element's numbers in the definitions already copied into the model.
            return new Node(new Point(DefinitionMapper.RoundToSixDecimals(x.Coordinate), DefinitionMapper.RoundToSixDecimals(y.Coordinate)), NodeType.Free)
            {
                ColumnLabel = AssignmentsHelper.GetLabel(model.ColumnDefinitions, element.Column),
                NodalSpringLabel = AssignmentsHelper.GetLabel(model.NodalSpringDefinitions, element.Spring),
                PileLabel = AssignmentsHelper.GetLabel(model.PileDefinitions, element.Pile)
            };
        }

        private static void AddSlaveNodes(MainStorageModel model, GridElement dbElement, Node node)
        {
            foreach (short s in dbElement.Slaves)
            {
                // Zero or negative entries mean an empty slave slot.
                if (s > 0)
                {
                    node.SlavedNodes.Add(AssignmentsHelper.GetLabel(model.SlavedNodeDefinitions, s));
                }
            }
        }

        /// <summary>
        /// Each positive slot i is a 1-based index into the archive's nodal loads, assigned to the
        /// load case named at position i. For example, NodalLoads[2] = 4 adds matData.NodalLoads[3]
        /// under _loadCaseArray[2].
        /// </summary>
        private void AddNodalLoads(MatDataArchive matData, GridElement dbElement, Node node)
        {
            for (int i = 0; i < _loadCaseArray.Length; i++)
            {
                short loadNumber = dbElement.NodalLoads[i];
                if (loadNumber > 0)
                {
                    string loadCase = _loadCaseArray[i];
                    NodalMaterial load = matData.NodalLoads[loadNumber - 1];
                    node.ConcentratedLoads.Add(new PointLoadAssignment()
                    {
                        LoadCase = loadCase,
                        Mx = load.Mx,
                        My = load.My,
                        Pz = load.Pz
                    });
                }
            }
        }

        private static bool NeedNode(GridElement el)
        {
            // An element with no column, pile, spring, slave or nodal load needs a node only if it
            // has a positive restraint; any one of those assignments is enough on its own.
            if (el.Column <= 0 && el.Pile <= 0 && el.Spring <= 0 && !el.Slaves.Any(a => a > 0) && !el.NodalLoads.Any(a => a > 0))
            {
                return el.Restraint > 0;
            }

            return true;
        }

        /// <summary>
        /// Here column and row name the cell. The three neighbours are to the left, diagonally
        /// below-left and below.
        /// </summary>
        private static bool IsOneOfNearbyElementsExists(GridMaterial grid, int column, int row)
        {
            // The four cells around an intersection are checked; an index outside the array is
            // rejected by Exists, not here.
            return Exists(grid, column, row) || Exists(grid, column - 1, row) || Exists(grid, column - 1, row - 1) || Exists(grid, column, row - 1);
        }

        private static bool Exists(GridMaterial grid, int column, int row)
        {
            // An index out of range counts as no element, and so does a null element or one whose
            // thickness is zero or less.
            int index = ToLinearIndex(grid, column, row);
            if (grid.Elements.IsInRange(index))
            {
                GridElement element = grid.Elements[index];
                return element != null && element.Thickness > 0;
            }

            return false;
        }

        /// <summary>
        /// Creates one closed rectangle shape for each cell between consecutive grid lines that has
        /// positive thickness. Each cell's slab, soil, concrete, reinforcement and design labels
        /// are reduced to a slab definition: an existing one is reused where possible and a new one
        /// is created otherwise.
        /// </summary>
        private void BuildShapes(ProjectArchive archive, MainStorageModel model)
        {
            GridMaterial grid = archive.Grid;
            model.Shapes.Capacity = grid.Elements.Count;
            // Shape ids and order both start at 1 and advance once per created shape.
            var createdElementsCount = 1;

            var slabDefinitions = model.SlabDefinitions;
            // Snapshot of the original slab definitions not yet claimed by a cell; an entry is
            // removed the first time a cell with its thickness claims it.
            var inUse = model.SlabDefinitions.ToList();
            // The loops stop one line short in each direction, because a cell needs the next grid
            // line as its far edge.
            for (int i = 0; i < grid.YGridLines.Count - 1; i++)
            {
                LegacyGridLine yGrid = grid.YGridLines[i];
                LegacyGridLine yGridNext = grid.YGridLines[i + 1];
                for (int j = 0; j < grid.XGridLines.Count - 1; j++)
                {
                    LegacyGridLine xGrid = grid.XGridLines[j];
                    LegacyGridLine xGridNext = grid.XGridLines[j + 1];
                    // The cell uses the same row-major index as the intersection at its lower-left
                    // corner.
                    GridElement current = grid.Elements[ToLinearIndex(grid, j, i)];
                    if (current == null || HasNoThickness(current))
                    {
                        continue;
                    }

                    var slabLabel = AssignmentsHelper.GetLabel(model.SlabDefinitions, current.Thickness);
                    var soilLabel = AssignmentsHelper.GetLabel(model.SoilDefinitions, current.SubgradeSoil);
                    var concreteLabel = AssignmentsHelper.GetLabel(model.ConcreteDefinitions, current.Concrete);
                    var reinforcementLabel = AssignmentsHelper.GetLabel(model.ReinforcementDefinitions, current.Steel);
                    var desginParameterLabel = AssignmentsHelper.GetLabel(model.DesignParametersDefinitions, current.DesignParameter);
                    // First requires a slab definition with this label to exist; only its
                    // thickness is used from here on.
                    var thickness = slabDefinitions.First(a => string.Equals(a.Label, slabLabel)).Thickness;

                    // Matching is by thickness within 1e-7, not by label. The first cell of a
                    // given thickness claims any unclaimed original with that thickness and stamps
                    // its own material labels on it.
                    SlabDefinition slabDefinition = inUse.FirstOrDefault(a => Math.Abs(a.Thickness - thickness) < 1e-7);
                    if (slabDefinition != null)
                    {
                        inUse.Remove(slabDefinition);
                        slabDefinition.Soil = soilLabel;
                        slabDefinition.Concrete = concreteLabel;
                        slabDefinition.Reinforcement = reinforcementLabel;
                        slabDefinition.DesignParameters = desginParameterLabel;
                    }
                    else
                    {
                        // Later cells reuse a definition only if thickness and all four material
                        // labels match.
                        slabDefinition = slabDefinitions.FirstOrDefault(a => Math.Abs(a.Thickness - thickness) < 1e-7
                            && string.Equals(a.Soil, soilLabel)
                            && string.Equals(a.Concrete, concreteLabel)
                            && string.Equals(a.Reinforcement, reinforcementLabel)
                            && string.Equals(a.DesignParameters, desginParameterLabel));
                    }

                    if (slabDefinition == null)
                    {
                        // The suffix counts every definition whose label contains the base label.
                        // For example, with "S1" alone present the new one is "S1_1", and the next
                        // is "S1_2".
                        var count = slabDefinitions.Count(a => a.Label.Contains(slabLabel));
                        slabDefinition = new SlabDefinition(string.Format("{0}_{1}", slabLabel, count), thickness, 0.0, false, soilLabel, concreteLabel, reinforcementLabel, desginParameterLabel);
                        slabDefinitions.Add(slabDefinition);
                    }

                    // In the initializer, SlabId reads the counter before SlabOrder
                    // post-increments it, so both get the same value.
                    Shape item = new Shape()
                    {
                        SlabLabel = slabDefinition.Label,
                        SlabId = createdElementsCount,
                        SlabOrder = createdElementsCount++,
                        PolygonType = PolygonType.Rectangle,
                        RectWidth = xGridNext.Coordinate - xGrid.Coordinate,
                        RectHeight = yGridNext.Coordinate - yGrid.Coordinate,
                        RectStartPoint = new Point(xGrid.Coordinate, yGrid.Coordinate)
                    };

                    // The ring lists the four corners counter-clockwise from the lower-left, with
                    // the first point repeated to close it.
                    List<Point> list = new List<Point>()
                    {
                        new Point(xGrid.Coordinate, yGrid.Coordinate),
                        new Point(xGridNext.Coordinate, yGrid.Coordinate),
                        new Point(xGridNext.Coordinate, yGridNext.Coordinate),
                        new Point(xGrid.Coordinate, yGridNext.Coordinate),
                        new Point(xGrid.Coordinate, yGrid.Coordinate)
                    };

                    item.Polygons.Add(new PolygonGeometry(list, isOpening: false, PolygonType.Rectangle));
                    AddLoadCaseToElement(archive.MatData, current, item);
                    model.Shapes.Add(item);
                }
            }
        }

        /// <summary>
        /// Definitions whose labels no shape references are removed, including originals that no
        /// cell claimed.
        /// </summary>
        private void RemoveUnusedSlabs(MainStorageModel model)
        {
            var inUse = model.SlabDefinitions.Select(a => a.Label).ToHashSet();
            var used = model.Shapes.Select(a => a.SlabLabel).ToHashSet();
            inUse.ExceptWith(used);
            model.SlabDefinitions.RemoveAll(a => inUse.Contains(a.Label));
        }

        /// <summary>
        /// Each positive slot i is a 1-based index into the archive's surface loads, assigned to
        /// the load case named at position i, the same way as nodal loads.
        /// </summary>
        private void AddLoadCaseToElement(MatDataArchive matData, GridElement current, Shape item)
        {
            item.SurfaceLoads.Capacity = _loadCaseArray.Length;
            IList<short> surfaceLoads = current.SurfaceLoads;
            List<SurfaceLoadAssignment> assignments = item.SurfaceLoads;
            for (int i = 0; i < _loadCaseArray.Length; i++)
            {
                short loadNumber = surfaceLoads[i];
                if (loadNumber > 0)
                {
                    string loadCase = _loadCaseArray[i];
                    SurfaceMaterial load = matData.SurfaceLoads[loadNumber - 1];
                    // Loads whose Pz is exactly zero are not added.
                    if (load.Pz != 0.0)
                    {
                        assignments.Add(new SurfaceLoadAssignment()
                        {
                            LoadCase = loadCase,
                            Wz = load.Pz
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Row-major index. For example, with NumberOfColumns = 5, column 2 of row 3 gives 2 + 5 *
        /// 3 = 17.
        /// </summary>
        private static int ToLinearIndex(GridMaterial grid, int column, int row)
        {
            return column + grid.Elements.NumberOfColumns * row;
        }

        private static bool HasNoThickness(GridElement element)
        {
            return element.Thickness <= 0;
        }

        /// <summary>
        /// Collects the distinct Y coordinates of intersections that carry a column as horizontal
        /// lines, and their X coordinates as vertical lines.
        /// </summary>
        private IList<GridLine> CreateStructuralGrid(GridMaterial grid, ModelInfo modelInfo)
        {
            var horizontalGridLines = new HashSet<double>();
            var verticalGridLines = new HashSet<double>();
            for (int i = 0; i < grid.YGridLines.Count; i++)
            {
                LegacyGridLine y = grid.YGridLines[i];
                for (int j = 0; j < grid.XGridLines.Count; j++)
                {
                    LegacyGridLine x = grid.XGridLines[j];
                    GridElement element = grid.Elements[ToLinearIndex(grid, j, i)];
                    if (element != null && element.Column > 0)
                    {
                        horizontalGridLines.Add(y.Coordinate);
                        verticalGridLines.Add(x.Coordinate);
                    }
                }
            }

            // Both kinds are merged and sorted by location, so labels are handed out in coordinate
            // order whatever the kind.
            List<GridLine> list = horizontalGridLines.Select(a => new GridLine(a, 0, string.Empty, true))
                .Union(verticalGridLines.Select(a => new GridLine(a, 0, string.Empty, false)))
                .OrderBy(a => a.Location)
                .ToList();

            // Every label produced so far, of either kind, is passed to the helper when picking
            // the next one.
            List<string> result = new List<string>(list.Count);
            foreach (GridLine gridLine in list)
            {
                // Horizontal lines use the letter order and vertical lines the numeric order set
                // in CreateSettings.
                LabelOrderAndType labelOrderAndType = (gridLine.IsHorizontal) ? (modelInfo.HorizontalLabelOrderAndType) : modelInfo.VerticalLabelOrderAndType;
                string nextGridLabel = AssignmentsHelper.GetNextGridLabel(result, labelOrderAndType);
                gridLine.Label = nextGridLabel;
                result.Add(nextGridLabel);
            }

            return list;
        }

        private static ModelAttributes CreateModelIndependentSettings(UnitSystem system)
        {
            return UnitAttributeConverter.GetAttributesForUnitSystem(system);
        }

        private ModelInfo CreateSettings(MatDataArchive matData)
        {
            // The unit system from the archive drives the solver mesh size and the drafting
            // settings built later in Convert.
            var u = ValueConverters.ToUnitSystem(matData.BitFields.Unit);
            return new ModelInfo()
            {
                UnitSystem = u,
                DesignCode = ValueConverters.ToDesignCodeId(matData.BitFields.Code),
                RightWorkspaceBound = 100.0,
                TopWorkspaceBound = 100.0,
                UserDateTime = matData.Date,
                ProjectDescription = matData.Description,
                VerticalLabelOrderAndType = LabelOrderAndType.NumericalAscending,
                HorizontalLabelOrderAndType = LabelOrderAndType.LetterAscending,
                NumberOfSegmentsInCircle = _matsLimits.CircleSegments,
                ContourLimitedByMaxMin = matData.BitFields.ContourLimitedByMaxMin > 0,
            };
        }

        /// <summary>
        /// Returns the sorted, distinct load case positions treated as in use. These are positions
        /// with a non-empty label, plus positions drawn from the combination factors as described
        /// below.
        /// </summary>
        private static List<int> InspectLoadCases(MatDataArchive matData)
        {
            List<int> values = new List<int>();

            // IndexOf returns the first position holding this label, so a label repeated at
            // several positions adds only its first one.
            foreach (string loadLabel in matData.LoadCaseArray)
            {
                if (!loadLabel.Equals("")) { values.Add(matData.LoadCaseArray.IndexOf(loadLabel)); }
            }

            List<List<int>> usedInCombinations = new List<List<int>>();
            // Highest last non-zero factor position across all combinations; -1 when there are
            // none, and the Any guard keeps Max off an empty sequence.
            int lastCoefficientIndex = matData.LoadCombinations.Any() ? matData.LoadCombinations.Max(a => Array.FindLastIndex(a.Factor, m => !m.Equals(0.0f))) : -1;
            foreach (LoadCombination combination in matData.LoadCombinations)
            {
                List<int> coefficients = new List<int>();
                for (int i = 0; i < combination.Factor.Length; i++)
                {
                    if (combination.Factor[i] != 0.0f)
                    {
                        coefficients.Add(i);
                    }

                    // Every position below that highest index is added for every combination, even
                    // where its own factor is zero. For example, factors [0,2,0] and [1,0,3] give
                    // a highest index of 2, so positions 0 and 1 come from both combinations and 2
                    // from the second.
                    if (i < lastCoefficientIndex)
                    {
                        coefficients.Add(i);
                    }
                }

                if (coefficients.Count > 0)
                {
                    usedInCombinations.Add(coefficients);
                }
            }

            IEnumerable<int> source = values;
            foreach (List<int> item in usedInCombinations)
            {
                source = source.Concat(item);
            }

            // The result is in ascending order with each position listed once.
            return source.OrderBy(i => i).Union(source).Distinct().ToList();
        }
    }
}
