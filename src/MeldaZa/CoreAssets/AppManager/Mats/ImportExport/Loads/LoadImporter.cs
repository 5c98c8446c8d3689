/*
 * Reads a sectioned load file through a DataReader and merges it into a MainStorageModel. The
 * LOADCASES section is read first, then POINTS, then LOADS, because load rows are checked against
 * both the case definitions and the point numbers already read. Case definitions are lettered A,
 * B, C… by row order. Points become free nodes keyed by their file number. Non-zero load rows
 * become point load assignments on those nodes. The model's current definitions are then compared
 * with the loaded ones. If they differ, the model's definitions, point loads and surface loads are
 * all replaced; otherwise only point loads are replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.LoadCombinationExport;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;


namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Loads
{
    /// <summary>
    /// Class provides functions for loads import from Sxde file.
    /// </summary>
    public sealed class LoadImporter : ImportBase
    {
        #region Constants

        /// <summary>
        /// Section names are passed to MoveToSectionBegin. The reader is positioned on the first
        /// row of the named section.
        /// </summary>
        private const string POINTS_NAME = "POINTS";
        private const string LOADS_NAME = "LOADS";
        private const string LOADCASES_NAME = "LOADCASES";

        #endregion

        #region Nested classes

        /// <summary>
        /// Point load read from the file.
        /// </summary>
        private sealed class ImportedPointLoad
        {
            /// <summary>
            /// Line of the row in the file, captured before its fields are read. Errors found
            /// later, after grouping by point, can then still cite the original row.
            /// </summary>
            public int LineNumber { get; set; }

            /// <summary>
            /// Key into the dictionary filled from the POINTS section.
            /// </summary>
            public int PointNumber { get; set; }

            /// <summary>
            /// Matched by exact, case-sensitive string comparison against LoadCaseDefinition.Label.
            /// </summary>
            public string LoadCaseLabel { get; set; }

            /// <summary>
            /// Pz, Mx and My are copied unchanged into the PointLoadAssignment.
            /// </summary>
            public double Pz { get; set; }

            public double Mx { get; set; }

            public double My { get; set; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports load and load cases to the main storage model.
        /// </summary>
        /// <param name="fileStream">Input file stream.</param>
        /// <param name="mainStorageModel">Main model where load items will be added.</param>
        /// <param name="isLoadCaseDefinitionDifferent">Indicates whether the loaded load cases differ from the existing ones.</param>
        /// <exception cref="InvalidDataException"><paramref name="fileStream"/> is invalid.</exception>
        public void Import(DataReader fileStream, MainStorageModel mainStorageModel, out bool isLoadCaseDefinitionDifferent)
        {
            // The file's definitions, lettered from A, collected by
            // ImportLoadCaseDefinitionDataFromFile.
            var loadedLoadCases = new List<LoadCaseDefinition>();
            // Point number to node. The same Node objects later receive their ConcentratedLoads in
            // ImportLoadDataFromFile.
            var loadedPointData = new Dictionary<int, Node>();
            // New definitions are built from the model's definitions before the model changes. The
            // comparison below therefore sees the state before import, even though the replacement
            // path clears the model's list.
            var existingLoadCases = mainStorageModel.LoadCaseDefinitions.Select(x => new LoadCaseDefinition(x)).ToList();

            // Call order matters: the load reader needs both the points dictionary and the
            // definitions list already filled.
            ImportLoadCaseDefinitionDataFromFile(fileStream, loadedLoadCases);
            ImportPointDataFromFile(fileStream, loadedPointData);
            ImportLoadDataFromFile(fileStream, loadedPointData, loadedLoadCases);

            // Only a file with neither load cases nor points is rejected. A file with cases and
            // points but an empty LOADS section passes.
            if (!(loadedLoadCases.Any() || loadedPointData.Any()))
            {
                throw new GenerationException();
            }

            // Points that received no non-zero load are dropped here and never reach the model.
            var newPointLoads = FindOnlyNodesWithLoad(loadedPointData.Values).ToList();
            // Assigned on every path that gets past the reading steps. It tells the caller whether
            // the model's definitions were replaced.
            isLoadCaseDefinitionDifferent = AreDefinitionsNotEqual(existingLoadCases, loadedLoadCases);

            if (isLoadCaseDefinitionDifferent)
            {
                ImportLoadAndLoadCasesToMainStorageModel(mainStorageModel, loadedLoadCases, newPointLoads);
            }
            else
            {
                // Reached only when count, type, label and letter match position by position, so
                // case A exists in both lists or in neither. The self-weight flag is copied
                // because the comparison ignores it.
                var dlAloadCase = mainStorageModel.LoadCaseDefinitions.FirstOrDefault(x => x.Case == "A");
                var dlAloadCaseFromLoadedData = loadedLoadCases.FirstOrDefault(x => x.Case == "A");

                if (dlAloadCase != null && dlAloadCaseFromLoadedData != null)
                {
                    dlAloadCase.IsSelfWeightIncluded = dlAloadCaseFromLoadedData.IsSelfWeightIncluded;
                }

                ImportLoadToMainStorageModel(mainStorageModel, newPointLoads);
            }

            // Runs after either branch, once the model's nodes and definitions are final.
            LabelComparer.FixLoadData(mainStorageModel);
        }

        /// <summary>
        /// Imports load and load cases to the main storage model.
        /// </summary>
        /// <param name="fileStream">Input file stream.</param>
        /// <param name="mainStorageModel">Main model where load items will be added.</param>
        /// <exception cref="InvalidDataException"><paramref name="fileStream"/> is invalid.</exception>
        public void Import(DataReader fileStream, MainStorageModel mainStorageModel)
        {
            // Same import with the definition-difference flag discarded.
            Import(fileStream, mainStorageModel, out _);
        }

        /// <summary>
        /// Definitions are cleared before the loaded ones are added. Because the loaded letters are
        /// unique, all of them pass the existence check in ImportLoadCasesToMainStorageModel.
        /// </summary>
        private void ImportLoadAndLoadCasesToMainStorageModel(MainStorageModel mainStorageModel, List<LoadCaseDefinition> loadedLoadCases, List<Node> pointLoads)
        {
            mainStorageModel.LoadCaseDefinitions.Clear();

            RemovePreparedLoads(mainStorageModel);
            // Surface loads are cleared only on this path; the other path leaves them untouched.
            RemovePreparedSurfaceLoads(mainStorageModel);

            ImportLoadCasesToMainStorageModel(mainStorageModel, loadedLoadCases);
            AddModelLoadInformationIntoModelData(pointLoads, mainStorageModel);
        }

        /// <summary>
        /// Keeps the model's definitions and surface loads and swaps only point loads.
        /// </summary>
        private void ImportLoadToMainStorageModel(MainStorageModel mainStorageModel, List<Node> pointLoads)
        {
            RemovePreparedLoads(mainStorageModel);
            AddModelLoadInformationIntoModelData(pointLoads, mainStorageModel);
        }

        /// <summary>
        /// Compares by position, not by letter lookup. IsSelfWeightIncluded is not compared, and
        /// labels use ordinal !=, so "DL" and "dl" count as different. Example: existing [A Dead
        /// "DL"] against loaded [A Dead "DL", B Live "LL"] returns true on the count check.
        /// </summary>
        private bool AreDefinitionsNotEqual(List<LoadCaseDefinition> existingLoadCases, List<LoadCaseDefinition> loadedLoadCases)
        {
            if (existingLoadCases.Count != loadedLoadCases.Count)
            {
                return true;
            }

            for (int index = 0; index < existingLoadCases.Count; index++)
            {
                var existingLoadCase = existingLoadCases[index];
                var loadedLoadCase = loadedLoadCases[index];

                if (existingLoadCase.LoadCaseType != loadedLoadCase.LoadCaseType ||
                   existingLoadCase.Label != loadedLoadCase.Label ||
                   existingLoadCase.Case != loadedLoadCase.Case)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Imports load case definition from the file into the storage model items.
        /// </summary>
        /// <param name="fileStream">Input file stream.</param>
        /// <param name="loadCaseDefinitions">Collection where load case definitions will be added.</param>
        /// <exception cref="InvalidDataException"><paramref name="fileStream"/> is invalid.</exception>
        private void ImportLoadCaseDefinitionDataFromFile(DataReader fileStream, List<LoadCaseDefinition> loadCaseDefinitions)
        {
            fileStream.MoveToSectionBegin(LOADCASES_NAME, true);

            // The section's first value is the self-weight flag; only the value 1 means true.
            bool selfWeightWasWrittenAsTrue = fileStream.ReadInt() == 1;
            fileStream.MoveToNextLine(false);

            // Each definition row takes the next character: the first row is A, the second B, and
            // so on.
            char loadCaseName = 'A';
            while (!fileStream.IsAtTheEnd())
            {
                // Each row holds a type token, then an optional label. The label is trimmed and
                // may come back null or blank.
                string readLabel = fileStream.ReadString();
                string label = fileStream.ReadString()?.Trim();
                fileStream.MoveToLineEnd();

                // Blank labels skip the duplicate check, so several unlabeled cases are allowed.
                // Non-blank labels are compared through LabelComparer.AreLabelsEqual, not by plain
                // equality.
                if (!string.IsNullOrWhiteSpace(label) && loadCaseDefinitions.Any(x => LabelComparer.AreLabelsEqual(x.Label, label)))
                {
                    throw new InvalidDataException(Strings.StringLine0DuplicateLoadCaseLabelDetected.FormatText(fileStream.CurrentLine));
                }

                // Parsing ignores case, so "dead" and "DEAD" both map to the same LoadCaseType.
                if (!Enum.TryParse(readLabel, true, out LoadCaseType loadCaseType))
                {
                    throw new InvalidDataException(Strings.StringLine0InvalidLoadCaseType1.FormatText(fileStream.CurrentLine - 1, readLabel));
                }

                loadCaseDefinitions.Add(new LoadCaseDefinition
                {
                    Case = loadCaseName.ToString(),
                    IsSelfWeightIncluded = false,
                    LoadCaseType = loadCaseType,
                    Label = label
                });

                // Only case A carries the self-weight flag, and only Dead or Others may carry it
                // when it is set. Otherwise the whole import stops with an exception.
                if (loadCaseName == 'A')
                {
                    loadCaseDefinitions.Last().IsSelfWeightIncluded = selfWeightWasWrittenAsTrue;
                    if (selfWeightWasWrittenAsTrue && loadCaseType != LoadCaseType.Dead && loadCaseType != LoadCaseType.Others)
                    {
                        throw new InvalidDataException(Strings.StringSelfWeightCanOnlyBeAppliedToLoadCasesDeadAndOthers);
                    }
                }

                ++loadCaseName;

                fileStream.MoveToNextLine(false);
            }
        }

        /// <summary>
        /// Imports node locations from the file into the dictionary.
        /// </summary>
        /// <param name="fileStream">Input file stream.</param>
        /// <param name="nodePoints">Point dictionary where nodes will be added.</param>
        /// <exception cref="InvalidDataException"><paramref name="fileStream"/> is invalid.</exception>
        private void ImportPointDataFromFile(DataReader fileStream, Dictionary<int, Node> nodePoints)
        {
            // Each POINTS row is a point number, then x, then y.
            fileStream.MoveToSectionBegin(POINTS_NAME, false);

            while (!fileStream.IsAtTheEnd())
            {
                var pointNumber = fileStream.ReadInt();
                var x = fileStream.ReadDouble();
                var y = fileStream.ReadDouble();
                fileStream.MoveToLineEnd();
                // No Id is given here. AddModelLoadInformationIntoModelData later numbers every
                // node whose Id is not positive.
                var node = new Node(new Point(x, y), NodeType.Free);

                // Point numbers must be unique, because load rows refer to points by number.
                if (nodePoints.Keys.Contains(pointNumber))
                {
                    throw new InvalidDataException(Strings.StringLine01.FormatText(fileStream.CurrentLine, Strings.StringDuplicatedPointNumber));
                }

                nodePoints.Add(pointNumber, node);
                fileStream.MoveToNextLine(false);
            }
        }

        /// <summary>
        /// Imports load densities from the file to the dictionary.
        /// </summary>
        /// <param name="fileStream">Input file stream.</param>
        /// <param name="nodePoints">Point dictionary where nodes will be added.</param>
        /// <param name="loadCaseDefinitions">Collection of load case definitions.</param>
        /// <exception cref="InvalidDataException"><paramref name="fileStream"/> is invalid.</exception>
        private void ImportLoadDataFromFile(DataReader fileStream, Dictionary<int, Node> nodePoints, List<LoadCaseDefinition> loadCaseDefinitions)
        {
            // Each LOADS row is a point number, a case label, Pz, Mx and My, in that order.
            fileStream.MoveToSectionBegin(LOADS_NAME, false);

            var loadData = new List<ImportedPointLoad>();

            while (!fileStream.IsAtTheEnd())
            {
                // Object initializers evaluate left to right, so LineNumber is taken before the
                // reads advance the reader.
                loadData.Add(new ImportedPointLoad
                {
                    LineNumber = fileStream.CurrentLine,
                    PointNumber = fileStream.ReadInt(),
                    LoadCaseLabel = fileStream.ReadString(),
                    Pz = fileStream.ReadDouble(),
                    Mx = fileStream.ReadDouble(),
                    My = fileStream.ReadDouble()
                });
                fileStream.MoveToLineEnd();

                // A load row may only refer to a point number already read from POINTS.
                if (!nodePoints.TryGetValue(loadData.Last().PointNumber, out _))
                {
                    throw new InvalidDataException(Strings.StringLine01.FormatText(fileStream.CurrentLine, Strings.StringLoadAssignedToPointNumberThatDoesNotExist));
                }

                fileStream.MoveToNextLine(false);
            }

            // An empty LOADS section leaves every node without loads; FindOnlyNodesWithLoad then
            // yields none.
            if (loadData.Count == 0)
            {
                //Don't throw error when there are no loads. It's possible to have empty load files.
                return;
            }

            // GroupBy keeps points in first-appearance order and each point's rows in file order.
            // Positional mode below relies on that row order.
            var groupedLoadDataPerPoint = loadData.GroupBy(x => x.PointNumber).Select(x => new
            {
                PointNumber = x.Key,
                Loads = x.ToList()
            }).ToList();
            // Positional mode applies when more than one definition has a blank label. Labels then
            // cannot tell those cases apart, so a point's i-th row goes to the i-th definition.
            // Example: three unlabeled cases require exactly three rows per point, and the second
            // row is assigned to case B.
            bool ignoreLoadCaseLabel = loadCaseDefinitions.Count(x => string.IsNullOrWhiteSpace(x.Label)) > 1;
            foreach (var groupedLoads in groupedLoadDataPerPoint)
            {
                // In positional mode a point missing a row, or having an extra one, is rejected at
                // its first row.
                if (ignoreLoadCaseLabel && groupedLoads.Loads.Count != loadCaseDefinitions.Count)
                {
                    throw new InvalidDataException(
                        Strings.StringLine01.FormatText(groupedLoads.Loads[0].LineNumber, Strings.StringPoint0DoesNotHaveDefinedLoadsForAllLoadCases.FormatText(groupedLoads.PointNumber)));
                }

                var labelsUsedForSinglePoint = new HashSet<string>();
                foreach (var load in groupedLoads.Loads)
                {
                    // Even in positional mode, each row's label must equal some definition's label
                    // exactly.
                    if (!loadCaseDefinitions.Any(x => string.Equals(x.Label, load.LoadCaseLabel)))
                    {
                        throw new InvalidDataException(Strings.StringLine01.FormatText(load.LineNumber, Strings.StringLoadCaseLabelNotRecognized));
                    }

                    // In labeled mode, each label may appear only once per point.
                    if (!ignoreLoadCaseLabel && labelsUsedForSinglePoint.Contains(load.LoadCaseLabel))
                    {
                        throw new InvalidDataException(Strings.StringLine01.FormatText(load.LineNumber, Strings.StringLoadWithSpecifiedLabelIsAlreadyDefined));
                    }

                    labelsUsedForSinglePoint.Add(load.LoadCaseLabel);
                }
            }


            //Inserted loads into import model

            foreach (var groupedLoads in groupedLoadDataPerPoint)
            {
                // The key exists, since every row's point number was checked while the rows were
                // read.
                var node = nodePoints[groupedLoads.PointNumber];

                for (int i = 0; i < groupedLoads.Loads.Count; i++)
                {
                    var load = groupedLoads.Loads[i];
                    // In labeled mode the first definition with an equal label is used.
                    // Blank-label rows therefore map to the first blank-labeled case.
                    var loadCaseDefinition = ignoreLoadCaseLabel ? loadCaseDefinitions[i] : loadCaseDefinitions.FirstOrDefault(x => string.Equals(x.Label, load.LoadCaseLabel));

                    //Disregard loads if they are zero.
                    if ((!PointsConverter.IsNear(load.Pz, 0d) ||
                       !PointsConverter.IsNear(load.Mx, 0d) ||
                       !PointsConverter.IsNear(load.My, 0d)) && loadCaseDefinition != null)
                    {
                        // Rows whose Pz, Mx and My are all near zero by PointsConverter.IsNear are
                        // validated but create no assignment. The assignment stores the case
                        // letter, not the label.
                        node.ConcentratedLoads.Add(new PointLoadAssignment
                        {
                            LoadCase = loadCaseDefinition.Case,
                            Mx = load.Mx,
                            My = load.My,
                            Pz = load.Pz
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Filters nodes to return only nodes with loads.
        /// </summary>
        /// <param name="nodes">Collection of nodes.</param>
        /// <returns>Nodes with load is returned.</returns>
        private IEnumerable<Node> FindOnlyNodesWithLoad(IEnumerable<Node> nodes)
        {
            // Nodes whose rows were all zero have no ConcentratedLoads and are excluded.
            return nodes.Where(x => x.ConcentratedLoads.Any());
        }

        private void RemovePreparedLoads(MainStorageModel mainStorageModel)
        {
            // ToList takes a snapshot because nodes are removed from the same collection inside
            // the loop.
            foreach (var node in mainStorageModel.Nodes.Where(x => x.ConcentratedLoads.Any()).ToList())
            {
                node.ConcentratedLoads.Clear();
                // A node left with no other assigned data exists only for its loads, so it is
                // removed from the model.
                if (!node.HasAssignedData())
                {
                    mainStorageModel.Nodes.Remove(node);
                }
            }
        }

        private void RemovePreparedSurfaceLoads(MainStorageModel mainStorageModel)
        {
            foreach (var shape in mainStorageModel.Shapes)
            {
                shape.SurfaceLoads.Clear();
            }
        }

        private void ImportLoadCasesToMainStorageModel(MainStorageModel mainStorageModel, List<LoadCaseDefinition> loadCaseDefinitions)
        {
            foreach (var loadCase in loadCaseDefinitions)
            {
                // Adds only letters not already present. After a Clear, this check filters nothing
                // because the loaded letters are unique.
                if (mainStorageModel.LoadCaseDefinitions.FirstOrDefault(x => x.Case == loadCase.Case) == null)
                {
                    mainStorageModel.LoadCaseDefinitions.Add(loadCase);
                }
            }

            // Rebuilds the list ordered by case letter, so definitions read A, B, C regardless of
            // insertion order.
            var sortedList = mainStorageModel.LoadCaseDefinitions.OrderBy(x => x.Case).ToList();
            mainStorageModel.LoadCaseDefinitions.Clear();
            mainStorageModel.LoadCaseDefinitions.AddRange(sortedList);
        }

        private void AddModelLoadInformationIntoModelData(IEnumerable<Node> nodes, MainStorageModel mainStorageModel)
        {
            // One id is fetched, then incremented per node needing one. Example: if GetNewNodeId
            // returns 12 and two imported nodes lack positive ids, they get 12 and 13.
            int id = mainStorageModel.GetNewNodeId();
            // New nodes are placed after the existing ones, and the model's list is replaced with
            // the combined list.
            List<Node> newListOfNodes = mainStorageModel.Nodes.Concat(nodes).ToList();
            mainStorageModel.Nodes.Clear();
            mainStorageModel.Nodes.AddRange(newListOfNodes);

            foreach (var node in newListOfNodes)
            {
                // Existing nodes keep their positive ids; only nodes with Id zero or below are
                // renumbered.
                if (node.Id <= 0)
                {
                    node.Id = id++;
                }
            }
        }
        #endregion
    }
}
