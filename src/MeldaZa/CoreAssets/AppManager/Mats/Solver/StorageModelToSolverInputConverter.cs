/*
 * Builds the complete text input for a mat solver from a storage model and a meshed analytical
 * model, appending section after section to one StringBuilder. Convert runs fifteen section
 * writers in a fixed order, then lets a punching-shear generator and a model text writer append
 * their own text. Many sections are linked by position: counts written early must equal the number
 * of detail lines written later, and mesh and joint lines hold 1-based positions into value lists
 * that are rebuilt in the same order wherever they are used. Load cases are always the letters A
 * to Z, so each per-case section writes 26 columns. A cancellation token is checked between
 * sections and in the long loops, and when a check finds it set, Convert returns an empty string
 * instead of partial text.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Solver
{
    using Io;
    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Infrastructure;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using BaseMainStorageModel = StorageModel.MainStorageModel;
    using LayoutMainStorageModel = StorageModel.MainStorageModel;
    using Path = Alphaleonis.Win32.Filesystem.Path;
    using UnitSystem = MeldaZa.CoreAssets.Units.UnitSystem;

    /// <summary>
    /// MAT Storage model to solver input file converter.
    /// </summary>
    public sealed class StorageModelToSolverInputConverter
    {
        /// <summary>
        /// The maximum number of alphabets supported.
        /// </summary>
        private const int MaxAlphabetCount = 26;

        /// <summary>
        /// The project file path.
        /// </summary>
        private readonly string projectFilePath;

        /// <summary>
        /// The cancel token.
        /// </summary>
        private readonly CancellationToken cancelToken;

        /// <summary>
        /// The storage model.
        /// </summary>
        private MainStorageModel storageModel;

        /// <summary>
        /// The invariant culture.
        /// </summary>
        private readonly CultureInfo invariantCulture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageModelToSolverInputConverter"/> class.
        /// </summary>
        /// <param name="projectFilePath">The project file path.</param>
        public StorageModelToSolverInputConverter(string projectFilePath)
        {
            // A null path fails here at construction, so GetRootDirectory can later pass the field
            // on without checking it.
            this.projectFilePath = projectFilePath ?? throw new ArgumentNullException(nameof(projectFilePath));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageModelToSolverInputConverter"/> class.
        /// </summary>
        /// <param name="projectFilePath">The project file path.</param>
        /// <param name="cancelToken">The cancel token.</param>
        public StorageModelToSolverInputConverter(string projectFilePath, CancellationToken cancelToken)
            : this(projectFilePath)
        {
            // With the one-argument constructor this field keeps its default token, which can
            // never be cancelled, so IsCancelled then always returns false.
            this.cancelToken = cancelToken;
        }

        /// <summary>
        /// Converts the specified storage model to input files.
        /// </summary>
        /// <param name="storageModel">The storage model to convert.</param>
        /// <param name="transientModel">The transient storage model.</param>
        /// <param name="analyticalModel">The analytical model to convert.</param>
        /// <returns>The converted input text.</returns>
        public string Convert(
            BaseMainStorageModel storageModel,
            LayoutMainStorageModel transientModel,
            AnalyticalModel analyticalModel)
        {
            // Only CreateUnit reads this field; every other section uses the storageModel argument
            // handed through the action list, so the unit flag comes from the transient model
            // while all other data comes from the base model.
            this.storageModel = transientModel;
            var sb = new StringBuilder();
            // The array order is the section order of the solver text; the count sections (sizes,
            // properties, CreateLoadCombinationsA) must stay ahead of the detail sections whose
            // line counts they announce.
            var actions = new Action<StringBuilder, BaseMainStorageModel, AnalyticalModel>[]
            {
                this.CreateInputFilePaths,
                this.CreateExecutionSettings,
                this.CreateMatSizes,
                this.CreateMatJointSizes,
                this.CreateSlavedNodes,
                this.CreateProperties,
                this.CreateDefinitionSizes,
                this.CreateLoadCombinationsA,
                this.CreateLoadCombinationsB,
                this.CreateJointLoadIndices,
                this.CreateLoadings,
                this.CreateGeometryMeshes,
                this.CreateLoadCombinations,
                this.CreateMeshJoints,
                this.CreateUnit
            };
            // Sections run one at a time on the shared builder, each appending directly after the
            // previous one.
            foreach (var action in actions)
            {
                // Checked before each section; CreateGeometryMeshes and CreateMeshJoints also stop
                // early on cancellation, and the next check here then turns that into an empty
                // result.
                if (this.IsCancelled())
                {
                    return string.Empty;
                }

                // Every section receives the same base storage model and analytical model; the
                // converter keeps no per-section state apart from the storageModel field set
                // above.
                action.Invoke(sb, storageModel, analyticalModel);
            }

            // Runs after the last between-section check, so cancellation from here on is left to
            // the generator through the wrapped token.
            var punchingShearSolverInputGenerator = new PunchingShearSolverInputGenerator(
                storageModel,
                analyticalModel,
                new DefaultCancellationToken(this.cancelToken));
            punchingShearSolverInputGenerator.Generate(sb);
            // Appends after the punching-shear text, so its output is the last block before the
            // closing blank line.
            var modelTextWriter = new ModelTextWriter(storageModel);
            modelTextWriter.Generate(sb);
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Creates the MAT input file paths section.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateInputFilePaths(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // The first line is the character count of the root directory string, since Count() on
            // a string counts characters; a 20-character path writes "20" and then the path.
            var rootDirectory = this.GetRootDirectory();
            sb.AppendLine(rootDirectory.Count().ToString());
            sb.AppendLine(rootDirectory);
            // Six file paths follow in this fixed order, each joined to the same root directory,
            // so the solver reads them by position.
            sb.AppendLine(this.GetInputFilePath(rootDirectory, SolverFileNames.Matrix0022FileName));
            sb.AppendLine(this.GetInputFilePath(rootDirectory, SolverFileNames.Matrix0002FileName));
            sb.AppendLine(this.GetInputFilePath(rootDirectory, SolverFileNames.Matrix0003FileName));
            sb.AppendLine(this.GetInputFilePath(rootDirectory, SolverFileNames.Matrix0004FileName));
            sb.AppendLine(this.GetInputFilePath(rootDirectory, SolverFileNames.Matrix0005FileName));
            sb.AppendLine(this.GetInputFilePath(rootDirectory, SolverFileNames.Matrix0006FileName));
        }

        /// <summary>
        /// Creates the execution settings.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateExecutionSettings(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // GetDesignCodeIndex is 0-based and the solver value 1-based, giving 1 to 8; any code
            // not matched there also becomes 1.
            var designCode = this.GetDesignCodeIndex(storageModel.ModelInfo.DesignCode) + 1;
            // 1 when any soil definition or any nodal spring definition exists, otherwise 0; pile
            // definitions alone leave it at 0.
            var requireSoil = storageModel.SoilDefinitions.Any() || storageModel.NodalSpringDefinitions.Any() ? 1 : 0;
            var maxIterations = storageModel.SolverParameters.MaximumNumberOfIterations;
            // Only load case "A" decides the self-weight flag; with no "A" definition the result
            // is null and GetValueOrDefault turns it into "0".
            var loadCase = storageModel.LoadCaseDefinitions.FirstOrDefault(a => a.Case == "A")?.IsSelfWeightIncluded;
            var includeSelfWeight = loadCase.GetValueOrDefault(false) ? "1" : "0";
            // The enum is written as its integer value.
            var reinforcementBasedOn = (int)storageModel.SolverParameters.ComputeRequiredReinforcementBasedOn;
            var maxAllowedDisplacement = (float)storageModel.SolverParameters.MaximumAllowedServiceDisplacement;
            // Both ratios are stored as percentages and written as fractions, so 80 becomes 0.8
            // before formatting.
            var minimumSoilRatio =
                this.NumberToString(storageModel.SolverParameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea / 100d);
            var minimumPileRatio =
                this.NumberToString(storageModel.SolverParameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles / 100d);
            var matUpliftOccurs =
                this.NumberToString(storageModel.SolverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding);
            // The first line holds integers only; the second goes through string.Format with the
            // invariant culture so the float displacement always uses a period as decimal
            // separator.
            var firstLine = $"{designCode}, {requireSoil}, {maxIterations}";
            var secondLine = string.Format(
                this.invariantCulture,
                "{0}, {1}, {2}, {3}, {4}, {5}",
                includeSelfWeight,
                reinforcementBasedOn,
                maxAllowedDisplacement,
                minimumSoilRatio,
                minimumPileRatio,
                matUpliftOccurs);
            sb.AppendLine(firstLine);
            sb.AppendLine(secondLine);
        }

        /// <summary>
        /// Creates the MAT sizes section.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateMatSizes(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // The second count equals the number of lines CreateMatJointSizes writes, and the
            // third the number of groups CreateSlavedNodes writes, so the three filters must stay
            // alike.
            var numberOfJoints = analyticalModel.Joints.Count;
            var numberOfConstraints = storageModel.Nodes.Count(a => a.Restraints.Any());
            var numberOfSlavedNodes = storageModel.SlavedNodeDefinitions.Count;
            var line = $"{numberOfJoints}, {numberOfConstraints}, {numberOfSlavedNodes}";
            sb.AppendLine(line);
        }

        /// <summary>
        /// Creates the MAT joint sizes.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateMatJointSizes(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            foreach (var node in storageModel.Nodes)
            {
                // Unrestrained nodes are skipped with the same test used for the constraint count
                // in CreateMatSizes.
                if (!node.Restraints.Any())
                {
                    continue;
                }

                // A node with no joint in the analytical model gets joint id 0, since
                // GetValueOrDefault on the nullable id yields 0.
                var nodeId = analyticalModel.FindJointIdForNode(node).GetValueOrDefault();
                // The three flags come from DZ, RX and RY in that order; a node restrained in DZ
                // and RY with joint 7 writes "7, 1, 0, 1".
                var restraintDx = node.Restraints.Contains(RestraintType.DZ) ? 1 : 0;
                var restraintRx = node.Restraints.Contains(RestraintType.RX) ? 1 : 0;
                var restraintRy = node.Restraints.Contains(RestraintType.RY) ? 1 : 0;
                var jointSize = $"{nodeId}, {restraintDx}, {restraintRx}, {restraintRy}";
                sb.AppendLine(jointSize);
            }
        }

        /// <summary>
        /// Creates the slaved nodes.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateSlavedNodes(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            foreach (var slavedNode in storageModel.SlavedNodeDefinitions)
            {
                // The enum value is shifted to 1-based for the solver.
                var slave = (int)slavedNode.Slave + 1;
                var label = slavedNode.Label;
                // A node is in the group when its SlavedNodes holds this label, so a node with
                // several labels appears in several groups.
                var jointIds = storageModel.Nodes
                    .Where(a => a.SlavedNodes.Contains(label))
                    .Select(a => analyticalModel.FindJointIdForNode(a).GetValueOrDefault())
                    .ToList();
                // The group header gives the slave value and member count, followed by one joint
                // id per line in ascending order.
                var slavedLine = $"{slave}, {jointIds.Count()}";
                sb.AppendLine(slavedLine);
                foreach (var jointId in jointIds.OrderBy(a => a))
                {
                    sb.AppendLine(jointId.ToString());
                }
            }
        }

        /// <summary>
        /// Creates the loadings.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateLoadings(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // Loadings
            var spLoadingValues = this.GetPointLoadingValues(storageModel);
            // Pairs of joint id and 1-based position in the spring value list, one per node that
            // has a nodal spring or a pile.
            var spLoadingIndices = this.GetNodeToPointLoadAssignmentIndices(storageModel, analyticalModel);
            var loadingLine = $"1, {spLoadingIndices.Count}";

            // Analysis Header
            sb.AppendLine("2");
            // The header "2" is followed by "1, n", where n is the number of spring or pile nodes.
            sb.AppendLine(loadingLine);

            // With no spring or pile nodes the section ends after the header, so no value list is
            // written even when pile definitions exist.
            if (!spLoadingIndices.Any())
            {
                return;
            }

            // Analysis Details
            sb.AppendLine(spLoadingValues.Count.ToString());
            // Each value line holds the constant and a 1 or 0 pile flag; the label is used only
            // for matching in GetNodeToPointLoadAssignmentIndices and is not written.
            foreach (var (item1, item2, item3) in spLoadingValues)
            {
                var item2Value = item2 ? 1 : 0;
                var item1Value = this.NumberToString(item1);
                var spLoadingLine = $"{item1Value}, {item2Value}";
                sb.AppendLine(spLoadingLine);
            }

            // Loadings
            foreach (var value in spLoadingIndices)
            {
                // Pairs follow node order in the storage model, with the index pointing into the
                // value lines written just above.
                var spLoadingIndicesLine = $"{value.Item1}, {value.Item2}";
                sb.AppendLine(spLoadingIndicesLine);
            }
        }

        /// <summary>
        /// Creates the properties.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateProperties(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // The four counts are in the order soil, concrete, reinforcement, design parameters,
            // the same order in which CreateDefinitionSizes writes their lines and that mesh lines
            // index into.
            var soilProp = storageModel.SoilDefinitions.Count();
            var concProp = storageModel.ConcreteDefinitions.Count();
            var reinProp = storageModel.ReinforcementDefinitions.Count();
            var desProp = storageModel.DesignParametersDefinitions.Count();
            var line = $"{soilProp}, {concProp}, {reinProp}, {desProp}";
            sb.AppendLine(line);
        }

        /// <summary>
        /// Creates the definition sizes.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateDefinitionSizes(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // One line per definition in list order; a definition's line position is the 1-based
            // index written for it in CreateGeometryMeshes.
            foreach (var soil in storageModel.SoilDefinitions)
            {
                var subgrade = this.NumberToString(soil.SubgradeModulus);
                var bearing = this.NumberToString(soil.AllowablePressure);
                var soilDim = $"{subgrade}, {bearing}";
                sb.AppendLine(soilDim);
            }

            foreach (var con in storageModel.ConcreteDefinitions)
            {
                var fc = this.NumberToString(con.CompressiveStrength);
                var youngMod = this.NumberToString(con.YoungModulus);
                var nu = this.NumberToString(con.PoissonRatio);
                var rho = this.NumberToString(con.DensityAndUnitWeight);
                // The default marker is written as 1 or 0.
                var def = con.IsDefault ? 1 : 0;
                var conDim = $"{fc}, {youngMod:g}, {nu}, {rho}, {def}";
                sb.AppendLine(conDim);
            }

            foreach (var reinforcement in storageModel.ReinforcementDefinitions)
            {
                var fy = this.NumberToString(reinforcement.YieldStrength);
                var youngMod = this.NumberToString(reinforcement.YoungModulus);
                var barDim = $"{fy}, {youngMod}";
                sb.AppendLine(barDim);
            }

            foreach (var des in storageModel.DesignParametersDefinitions)
            {
                var desXt = this.NumberToString(des.TopLayerX);
                var desYt = this.NumberToString(des.TopLayerY);
                // Top and bottom cover are both written as the fixed 3.25, not read from the
                // definition.
                var desCovt = this.NumberToString(3.25);
                var desXb = this.NumberToString(des.BottomLayerX);
                var desYb = this.NumberToString(des.BottomLayerY);
                var desCovb = this.NumberToString(3.25);
                var desRatio = this.NumberToString(des.Ratio);
                var deDim = $"{desXt}, {desYt}, {desCovt}, {desXb}, {desYb}, {desCovb}, {desRatio}";
                sb.AppendLine(deDim);
            }
        }

        /// <summary>
        /// Creates the slabs.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateGeometryMeshes(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // Get Analytical shape data and resolve shape
            var meshElements = analyticalModel.Elements
                .Where(a =>
                    a?.ShapeGeometry?.AnalyticalShapeData?.ShapeEntity?.SlabId != null)
                .ToList();
            // The shapes and slabs lists run parallel to meshElements, so index i in all three
            // refers to the same element; shapes are matched by SlabId and slabs by the shape's
            // slab label.
            var shapes = meshElements
                .Select(a =>
                    storageModel.Shapes
                        .FirstOrDefault(
                            b =>
                                b.SlabId ==
                                a.ShapeGeometry.AnalyticalShapeData.ShapeEntity.SlabId))
                .ToList();
            var slabs = shapes
                .Select(a =>
                    storageModel.SlabDefinitions.FirstOrDefault(
                        b => b.Label == a.SlabLabel))
                .ToList();

            // Meshes
            var meshesLine = $"2, {analyticalModel.NumberOfElements}";
            // The count written here is the analytical model's NumberOfElements, while the lines
            // below are written only for the slab-backed meshElements.
            sb.AppendLine(meshesLine);

            // Mesh Values Header
            var uniqueMeshWidthCount =
                meshElements.Select(a => a.Width).Distinct().ToList();
            var uniqueMeshHeightCount =
                meshElements.Select(a => a.Height).Distinct().ToList();
            var uniqueSlabThicknessCount =
                slabs.Select(a => a.Thickness).Distinct().ToList();
            var meshValuesHeader =
                $"{uniqueMeshWidthCount.Count()}, {uniqueMeshHeightCount.Count()}, {uniqueSlabThicknessCount.Count()}";
            // Three counts precede the width, height and thickness values, written one per line in
            // that order.
            sb.AppendLine(meshValuesHeader);

            // Mesh Values
            uniqueMeshWidthCount.ForEach(a => sb.AppendLine(this.NumberToString(a)));
            uniqueMeshHeightCount.ForEach(a => sb.AppendLine(this.NumberToString(a)));
            uniqueSlabThicknessCount.ForEach(
                a => sb.AppendLine(this.NumberToString(a)));

            // The distinct non-zero surface load list of each letter is built once here;
            // CreateLoadCombinationsB writes the values from the same method, so the indices below
            // point to those lines.
            var csl = this.GetLoadCaseList();
            var loadDivisionDic = csl.ToDictionary(
                a => a,
                a => this.GetSurfaceLoadings(storageModel, a));

            for (var i = 0; i < meshElements.Count; i++)
            {
                // Returning leaves a partial mesh section, but the next check in Convert then
                // returns an empty string.
                if (this.IsCancelled())
                {
                    return;
                }

                var element = meshElements[i];
                var shape = shapes[i];
                var slab = slabs[i];
                // The first four joint ids are written, so each element needs at least four
                // joints.
                var joints = element.Joints.Select(a => a.JointId).ToList();
                var testWidth = uniqueMeshWidthCount.FindIndex(a => a == element.Width) + 1;
                var testHeight = uniqueMeshHeightCount.FindIndex(a => a == element.Height) + 1;
                var testThickness =
                    uniqueSlabThicknessCount.FindIndex(
                        a => a == slab.Thickness) + 1;
                // Definition lookups return the 1-based position in their list, or 0 when the slab
                // names a label not found there (FindIndex gives -1).
                var testConcrete =
                    storageModel.ConcreteDefinitions.FindIndex(a => a.Label == slab.Concrete) + 1;
                var testReinforcement =
                    storageModel.ReinforcementDefinitions.FindIndex(
                        a => a.Label == slab.Reinforcement) + 1;
                var testSoil =
                    storageModel.SoilDefinitions.FindIndex(
                        a => a.Label == slab.Soil) +
                    1;
                var testDesignParameter =
                    storageModel.DesignParametersDefinitions.FindIndex(
                        a => a.Label == slab.DesignParameters) + 1;
                // The leading number is the position in meshElements plus one, not an element id.
                var meshValuesLine = $"{i + 1}, {joints[0]}, {joints[1]}, {joints[2]}, {joints[3]}, {testWidth}, {testHeight}, {testThickness}, {testConcrete}, {testReinforcement}, {testSoil}, {testDesignParameter}";
                // Append rather than AppendLine, because 26 load columns follow on the same line.
                sb.Append(meshValuesLine);

                foreach (var lc in csl)
                {
                    var loadDivision = loadDivisionDic.GetValueOrDefault(lc);
                    var surfaceLoad = shape.SurfaceLoads.FirstOrDefault(
                        a => a.LoadCase == lc);
                    // 0 when the shape has no surface load for this case or its Wz is zero, since
                    // zero is left out of the list; with case B values [5, -2], a shape with Wz -2
                    // gets 2.
                    var wvalue = surfaceLoad != null && loadDivision != null ? loadDivision.FindIndex(
                        a => a == surfaceLoad.Wz) + 1 : 0;
                    var loadValueLine = $", {wvalue}";
                    sb.Append(loadValueLine);
                }

                // Ends the element's line after its 26 load columns.
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Creates the mesh joints.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateMeshJoints(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // Joints are written in ascending JointId order, whatever their order in the
            // analytical model.
            foreach (var joint in analyticalModel.Joints.OrderBy(a => a.JointId))
            {
                if (this.IsCancelled())
                {
                    return;
                }

                var pointX = this.NumberToString(joint.Location.X);
                var pointY = this.NumberToString(joint.Location.Y);
                // Z is always written as 0; only the X and Y location is taken from the joint.
                var pointZ = this.NumberToString(0d);
                var jointId = joint.JointId;
                var jointLine = $"{jointId}, {pointX}, {pointY}, {pointZ}";
                sb.AppendLine(jointLine);
            }
        }

        /// <summary>
        /// Creates the unit.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateUnit(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // 0 when the transient model's unit system differs from the enum default, 1 when it
            // equals it.
            var unit = this.storageModel.ModelInfo.UnitSystem != default(UnitSystem) ? 0 : 1;
            sb.AppendLine(unit.ToString());
        }

        /// <summary>
        /// Creates the load case combinations.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateLoadCombinations(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            var loadCaseList = this.GetLoadCaseList();
            // The same node filter as CreateJointLoadIndices, so this count equals the number of
            // joint lines written there.
            var numberOfJoints = storageModel.Nodes.Count(a => a.ConcentratedLoads.Any());
            // When any load case includes self weight every element counts; otherwise twice the
            // elements with surface loads, so 10 such elements give 20.
            var numberOfElements = storageModel.LoadCaseDefinitions.Any(a => a.IsSelfWeightIncluded) ?
                analyticalModel.NumberOfElements :
                2 * analyticalModel.Elements
                    .Where(a => a?.ShapeGeometry?.AnalyticalShapeData?.ShapeEntity?.SurfaceLoads != null)
                    .Count(a => a.ShapeGeometry.AnalyticalShapeData.ShapeEntity.SurfaceLoads.Any());
            // Service combinations come first, then ultimate ones; their total is the count
            // written by CreateLoadCombinationsA.
            var loadCombinationDefinitions = storageModel.ServiceLoadCombinationDefinitions
                .Select(a => (a.LoadCombinationLevel, a.LoadCaseCoefficients))
                .Concat(storageModel.UltimateLoadCombinationDefinitions
                    .Select(a => (a.LoadCombinationLevel, a.LoadCaseCoefficients)));
            foreach (var (item1, item2) in loadCombinationDefinitions)
            {
                // The combination number is 1 on every line.
                var combinationNumber = 1;
                // 1 for the default combination level value, 2 for any other.
                var loadType = item1 == default(LoadCombinationLevel) ? 1 : 2;
                var json = $"{combinationNumber}, {loadType}, {numberOfJoints}, 0, {numberOfElements}, 0";
                sb.Append(json);

                foreach (var item in loadCaseList)
                {
                    // A case missing from the combination's coefficients is written as 0, so each
                    // line has exactly 26 coefficients.
                    var value = item2.FirstOrDefault(a => a.LoadCase == item)?.Coefficient ?? 0;
                    var valueLine = $", {this.NumberToString(value)}";
                    sb.Append(valueLine);
                }

                // Ends the combination's line after its coefficients.
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Creates the load combination count with the number of point and surface loads per load case.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateLoadCombinationsA(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            var loadCaseList = this.GetLoadCaseList();
            // The combination count, then 26 concentrated-load counts, then 26 surface-load counts
            // go on one line; each count equals the number of lines CreateLoadCombinationsB writes
            // for that case.
            var combinationCount = storageModel.ServiceLoadCombinationDefinitions.Count +
                storageModel.UltimateLoadCombinationDefinitions.Count;
            sb.Append(string.Format(this.invariantCulture, "{0}", combinationCount));
            foreach (var loadCase in loadCaseList)
            {
                var concLoadList = this.GetSlabConcentratedLoadings(storageModel, loadCase);
                var numConcLoad = concLoadList.Count();
                var line = $", {numConcLoad}";
                sb.Append(line);
            }

            foreach (var loadCase in loadCaseList)
            {
                var distLoadList = this.GetSurfaceLoadings(storageModel, loadCase);
                var numDistLoad = distLoadList.Count();
                var line = $", {numDistLoad}";
                sb.Append(line);
            }

            sb.AppendLine();
        }

        /// <summary>
        /// Creates the point load values and the surface load values per load case.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateLoadCombinationsB(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            var loadCaseList = this.GetLoadCaseList();
            // Writes all concentrated-load lines for A to Z, then all surface-load values for A to
            // Z, the same order as the counts in CreateLoadCombinationsA.
            foreach (var loadCase in loadCaseList)
            {
                var concLoadList = this.GetSlabConcentratedLoadings(storageModel, loadCase);
                foreach (var (item1, item2, item3) in concLoadList)
                {
                    var concLoadNz = this.NumberToString(item1);
                    var concLoadMr = this.NumberToString(item2);
                    var concLoadMs = this.NumberToString(item3);
                    var concLine = $"{concLoadNz}, {concLoadMr}, {concLoadMs}";
                    // One line holds Pz, Mx and My of a distinct load; its place within the case
                    // is the index used by CreateJointLoadIndices.
                    sb.AppendLine(concLine);
                }
            }

            foreach (var loadCase in loadCaseList)
            {
                var distLoadList = this.GetSurfaceLoadings(storageModel, loadCase);
                foreach (var item in distLoadList)
                {
                    var distLoadValue = this.NumberToString(item);
                    sb.AppendLine(distLoadValue);
                }
            }
        }

        /// <summary>
        /// Creates the joints with concentrated loads and their load value index per load case.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        private void CreateJointLoadIndices(
            StringBuilder sb,
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            // Any node with a concentrated-load entry is listed, including nodes whose loads are
            // all zero; those get index 0 in every column.
            var loadedNodes = storageModel.Nodes.Where(a => a.ConcentratedLoads.Any()).ToList();
            var loadCaseList = this.GetLoadCaseList();
            sb.AppendLine(loadedNodes.Count().ToString());
            foreach (var node in loadedNodes)
            {
                var jointId = analyticalModel.FindJointIdForNode(node).GetValueOrDefault();
                sb.Append(jointId.ToString());
                foreach (var loadCase in loadCaseList)
                {
                    // Rebuilt for each node and case with the same method CreateLoadCombinationsB
                    // uses, so the positions match the written lines.
                    var concLoadList = this.GetSlabConcentratedLoadings(storageModel, loadCase);
                    var concLoad = node.ConcentratedLoads.FirstOrDefault(a => a.LoadCase == loadCase);
                    // The match needs all three components equal; with case A list
                    // [(10,0,0),(5,1,0)], a node load of Pz 5, Mx 1, My 0 writes 2, while no load
                    // or an all-zero load writes 0.
                    var loadIndex = concLoad != null ?
                        concLoadList.FindIndex(
                            a => a.Item1 == concLoad.Pz && a.Item2 == concLoad.Mx && a.Item3 == concLoad.My) + 1 :
                        0;
                    var loadIndexLine = $", {loadIndex}";
                    sb.Append(loadIndexLine);
                }

                // Ends the node's line after its 26 indices.
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Gets the spring constant index for each node with a spring or pile.
        /// </summary>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        /// <returns>The list of joint and spring constant indices.</returns>
        private List<(int jointId, int loadIndex)> GetNodeToPointLoadAssignmentIndices(
            BaseMainStorageModel storageModel,
            AnalyticalModel analyticalModel)
        {
            var springValues = this.GetPointLoadingValues(storageModel);

            // Only nodes carrying a nodal spring label or a pile label get an entry.
            return storageModel.Nodes
                .Where(
                    a => !string.IsNullOrEmpty(a.NodalSpringLabel) || !string.IsNullOrEmpty(a.PileLabel))
                .Select(
                    a =>
                    {
                        var isPile = !string.IsNullOrEmpty(a.PileLabel);
                        // When a node has both labels the pile label is used.
                        var springLabel = isPile ? a.PileLabel : a.NodalSpringLabel;
                        var nodeId = analyticalModel.FindJointIdForNode(a).GetValueOrDefault();
                        // Matched on pile flag and label, 1-based; values
                        // [(k1,false,"S1"),(k2,true,"P1")] give a pile node labelled "P1" index 2,
                        // and a label with no definition gives 0.
                        var testSpringConstant = springValues.FindIndex(
                            b => b.Item2 == isPile && b.Item3 == springLabel) + 1;
                        return (nodeId, testSpringConstant);
                    })
                .ToList();
        }

        /// <summary>
        /// Gets the nodal spring constants.
        /// </summary>
        /// <param name="storageModel">The storage model.</param>
        /// <returns>The list of nodal spring constants.</returns>
        private List<(double, bool, string)> GetPointLoadingValues(BaseMainStorageModel storageModel)
        {
            // Nodal spring definitions referenced by at least one node, deduplicated on constant,
            // flag and label, so a definition shared by many nodes appears once, in order of first
            // reference.
            var nodal = storageModel.Nodes
                .Where(a => !string.IsNullOrEmpty(a.NodalSpringLabel))
                .SelectMany(
                    a => storageModel.NodalSpringDefinitions.Where(
                        b => b.Label == a.NodalSpringLabel))
                .Select(a => (a.SpringConstant, IsPile: false, a.Label))
                .Distinct();
            // Every pile definition is added after the nodal springs, whether or not a node refers
            // to it.
            var pile = storageModel.PileDefinitions.Select(a => (a.SpringConstant, IsPile: true, a.Label));
            var springLoadings = nodal.Concat(pile).ToList();
            return springLoadings;
        }

        /// <summary>
        /// Gets the distinct non-zero concentrated loadings of a load case.
        /// </summary>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="loadCase">The load case.</param>
        /// <returns>The list of concentrated loadings.</returns>
        private List<(double, double, double)> GetSlabConcentratedLoadings(BaseMainStorageModel storageModel, string loadCase)
        {
            // Distinct (Pz, Mx, My) tuples of the case across all nodes in first-appearance order,
            // leaving out tuples whose three values are all zero.
            return storageModel.Nodes
                .SelectMany(a => a.ConcentratedLoads)
                .Where(a => a.LoadCase == loadCase)
                .Select(a => (a.Pz, a.Mx, a.My))
                .Where(a => a.Item2 != 0d || a.Item3 != 0d || a.Item1 != 0d)
                .Distinct()
                .Select(a => (a.Item1, a.Item2, a.Item3))
                .ToList();
        }

        /// <summary>
        /// Gets the slab surface loadings.
        /// </summary>
        /// <param name="storageModel">The storage model.</param>
        /// <param name="loadCase">The load case.</param>
        /// <returns>The list of slab surface loadings.</returns>
        private List<double> GetSurfaceLoadings(BaseMainStorageModel storageModel, string loadCase)
        {
            // Distinct non-zero Wz values of the case across all shapes in first-appearance order;
            // a zero load therefore has no position and is indexed as 0 by callers.
            return storageModel.Shapes
                .SelectMany(a => a.SurfaceLoads.Where(b => b.LoadCase == loadCase))
                .Select(a => a.Wz)
                .Where(a => a != 0d)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Gets the list of load cases.
        /// </summary>
        /// <returns>The list of load cases.</returns>
        private List<string> GetLoadCaseList()
        {
            // Builds the 26 single-letter cases "A" to "Z" in order; each call returns a new list.
            var asciiA = 65; // ASCII value for 'A'
            var list = new List<string>(MaxAlphabetCount);
            for (var i = 1; i <= MaxAlphabetCount; i++)
            {
                var letter = System.Convert.ToChar(asciiA + i - 1);
                list.Add(letter.ToString());
            }

            return list;
        }

        /// <summary>
        /// Gets the design code index.
        /// </summary>
        /// <param name="designCodeId">The design code ID.</param>
        /// <returns>The design code index.</returns>
        private int GetDesignCodeIndex(DesignCodeId designCodeId)
        {
            // Maps each supported design code to a position from 0 to 7.
            switch (designCodeId)
            {
                case DesignCodeId.ACI31802: return 0;
                case DesignCodeId.CSAA23394: return 1;
                case DesignCodeId.ACI31805: return 2;
                case DesignCodeId.CSAA23304: return 3;
                case DesignCodeId.ACI31808: return 4;
                case DesignCodeId.ACI31811: return 5;
                case DesignCodeId.CSAA23314: return 6;
                case DesignCodeId.ACI31814: return 7;
                // Unknown codes share 0 with the first case, so the solver cannot tell them apart.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the root directory.
        /// </summary>
        /// <returns>The root directory.</returns>
        private string GetRootDirectory()
        {
            // The results path derived from the project file path is the root for every input file
            // path written.
            return SolverFileProvider.GetResultsPath(this.projectFilePath);
        }

        /// <summary>
        /// Gets the Mats input file path.
        /// </summary>
        /// <param name="directory">The root folder.</param>
        /// <param name="matsFileName">The mats folder.</param>
        /// <returns>The Mats input path.</returns>
        private string GetInputFilePath(string directory, string matsFileName)
        {
            return Path.Combine(directory, matsFileName);
        }

        /// <summary>
        /// Numbers to string.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The invariant number string.</returns>
        private string NumberToString(double? number)
        {
            // Formatting is left entirely to the solver number formatter, which also receives null
            // values unchanged.
            return ReportFormatting.NumberFormatter.FormatForSolver(number);
        }

        /// <summary>
        /// Determines whether the project creation has been aborted.
        /// </summary>
        /// <returns>True or false.</returns>
        private bool IsCancelled()
        {
            // Reflects the token given to the constructor; once set it stays set, so every later
            // check also sees it.
            return this.cancelToken.IsCancellationRequested;
        }
    }
}
