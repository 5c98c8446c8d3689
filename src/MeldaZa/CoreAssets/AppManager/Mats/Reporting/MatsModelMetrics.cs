using System;
using System.Collections.Generic;
using System.Linq;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting
{
    /// <summary>
    /// Calculator to reporting metrics as model size
    /// </summary>
    public sealed class MatsModelMetrics
    {
        /// <summary>
        /// A factor to windows and word printing delay per page
        /// </summary>
        private const int Factor = 5;

        /// <summary>
        /// Model of report
        /// </summary>
        private readonly MatsReportingModel _model;

        /// <summary>
        /// Options of report
        /// </summary>
        private readonly MatsDocumentContentOptions _options;

        /// <summary>
        /// Size of page
        /// </summary>
        private readonly int _pageSize;

        /// <summary>
        /// Way to insert long tables into page
        /// </summary>
        private readonly bool _splitLongTables;

        /// <summary>
        /// Node Limits
        /// </summary>
        private readonly IntRange _nodeLimits;

        /// <summary>
        /// Element Limits
        /// </summary>
        private readonly IntRange _elementLimits;

        /// <summary>
        /// The original model
        /// </summary>
        private readonly MainStorageModel _input;

        /// <summary>
        /// Number of pages
        /// </summary>
        private int _pages;

        /// <summary>
        /// Offset in page
        /// </summary>
        private int _pageOffset;

        /// <summary>
        /// Construct instance
        /// </summary>
        /// <param name="model">Model of report</param>
        /// <param name="options">Options of report</param>
        /// <param name="pageSize">Size of page</param>
        /// <param name="splitLongTables">Way to insert long tables into page</param>
        public MatsModelMetrics(MatsReportingModel model, MatsDocumentContentOptions options, int pageSize, bool splitLongTables)
        {
            // Estimates report size by simulating row placement. The counters _pages and
            // _pageOffset are instance state, so one instance must not be used by two estimates at
            // the same time.
            _model = model;
            _options = options;
            _pageSize = pageSize;
            _splitLongTables = splitLongTables;
            _input = model.Input;
            // Limits are copied once at construction, so later changes to ReporterLimits do not
            // affect this instance.
            _nodeLimits = new IntRange(model.ReporterLimits.NodesFrom, model.ReporterLimits.NodesTo);
            _elementLimits = new IntRange(model.ReporterLimits.ElementFrom, model.ReporterLimits.ElementTo);
        }

        /// <summary>
        /// Calculate the count of rows for windows printing
        /// </summary>
        /// <returns>Estimated count of rows</returns>
        public int CountRows()
        {
            // Reset pages
            Reset();

            // Without table data, the TOC lines are skipped and the returned offset is the
            // estimated row count.
            return InternalCalculateDocument(false);
        }

        /// <summary>
        /// Calculate the count of pages for after pdf/doc generated
        /// </summary>
        /// <param name="reportFormat">Format of the Word/Pdf</param>
        /// <returns>Estimated count of pages</returns>
        public int EstimatePageCount(ReportFileFormat reportFormat)
        {
            // Reset pages
            Reset();

            // Calculate pages
            InternalCalculateDocument(true);

            int count;

            // Calculate continue
            switch (reportFormat)
            {
                // The default case throws, so only the cases listed below can produce a count.
                default: throw new ArgumentOutOfRangeException(nameof(reportFormat), reportFormat, null);
                case ReportFileFormat.Pdf:
                case ReportFileFormat.Word:
                {
                    // A partly filled last page counts as a whole page.
                    if (_pageOffset > 0)
                    {
                        _pages++;
                    }
                    // As a rule a Word/Pdf generating takes approximately 1.2 pages pro each method
                    // It makes sense to increase in one page, because of optimization of base members of model
                    _pages++;
                    // For example, 10 pages plus 3 included screenshots gives Ceiling(12 + 3) =
                    // 15.
                    count = (int)Math.Ceiling(_pages * 1.2 + _options.Screenshoots.Children.Count(item => item.IsIncluded()));

                    // Cover page
                    if (_options.Cover.IsIncluded())
                    {
                        count++;
                    }
                    break;
                }
                case ReportFileFormat.Text:
                {
                    if (_pageOffset > 0)
                    {
                        _pages++;
                    }
                    // Text output has no 1.2 factor and no screenshot pages; one extra page is
                    // always added.
                    count = _pages + 1;

                    // Cover page
                    if (_options.Cover.IsIncluded())
                    {
                        count++;
                    }
                    break;
                }
                case ReportFileFormat.Excel:
                // Excel and CSV have no page concept, so estimating is refused.
                case ReportFileFormat.Csv: throw new NotSupportedException($"Format {reportFormat} not supported".Dot());
            }

            return count;
        }

        /// <summary>
        /// Reset probes
        /// </summary>
        private void Reset()
        {
            // Both counters must be zeroed before each estimate, because InsertWord accumulates
            // into them.
            _pages = 0;
            _pageOffset = 0;
        }

        /// <summary>
        /// Calculate the count of pages for custom title and data printing
        /// </summary>
        /// <param name="title">Title beside table</param>
        /// <param name="rows">Various rows (if splitted then count of rows would be increased )</param>
        /// <param name="columns">Columns</param>
        /// <returns>Estimated count of words</returns>
        private int InsertWord(int rows, int columns, int title = 0)
        {
            // Words of the table
            int count = rows + columns + title + 1;
            // A title adds its own lines plus one separator line. The loop below runs rows+1
            // times, because it includes zero.
            rows += title > 0 ? title + 1 : 0;

            // Title
            rows += 1;

            // Header
            rows += 1;

            // Overflows
            for (; rows >= 0; rows--)
            {
                // Update word per page
                _pageOffset = (_pageOffset + 1) % _pageSize;

                // Page overflow
                if (_pageOffset == 0)
                {
                    // Increase pages
                    _pages++;

                    // Splitted table
                    if (_splitLongTables)
                    {
                        // Repeat header
                        _pageOffset += columns;
                    }

                    // External factor
                    _pageOffset += Factor;
                }
            }

            // Return
            return count;
        }

        /// <summary>
        /// The internal calculation of page probes
        /// </summary>
        /// <param name="databaseProbe">Present table data</param>
        private int InternalCalculateDocument(bool databaseProbe)
        {
            // Word offset
            int wordOffset = 0;

            // Break line for TOC
            if (databaseProbe && _options.Contents.IsIncluded())
            {
                // Each included TOC entry adds one line to the offset.
                wordOffset += _options.GetTableOfContents().Count(item => item.IsIncluded());
            }

            // Calculate input data
            InputFileMetrics(ref wordOffset);

            // Calculate model dependents
            CalculateAnalyticalModel(ref wordOffset);

            // Calculate types of designs
            TypesOfDesign(ref wordOffset);

            // Design results
            CalculateAppliedResultsForSuperstructure(ref wordOffset);

            // Return word offset
            return wordOffset;
        }

        /// <summary>
        /// The internal calculation of each node results
        /// </summary>
        /// <param name="wordOffset">Present table data</param>
        private void CalculateAppliedResultsForSuperstructure(ref int wordOffset)
        {
            // Calculate Service levels
            CalculateBlock(_options.ResultsServiceForceVector.Children, ref wordOffset, _nodeLimits.Count, 3);
            // The last argument is the title size, which adds lines per table.
            CalculateBlock(_options.ResultsServiceDisplacementVector.Children, ref wordOffset, _nodeLimits.Count, 3, 2);
            CalculateBlock(_options.ResultsServiceReactions.Children, ref wordOffset, _nodeLimits.Count, 4);
            // Sums of reactions use a fixed 8 rows regardless of model size.
            CalculateBlock(_options.ResultsServiceSumOfReactions.Children, ref wordOffset, 8, 3, 3);
            // Soil results use two rows per element.
            CalculateBlock(_options.ResultsServiceSoilDispAndPressure.Children, ref wordOffset, _elementLimits.Count * 2, 3, 2);

            // Calculate Ultimate levels
            CalculateBlock(_options.ResultsUltimateForceVector.Children, ref wordOffset, _nodeLimits.Count, 3);
            CalculateBlock(_options.ResultsUltimateDisplacementVector.Children, ref wordOffset, _nodeLimits.Count, 3, 2);
            CalculateBlock(_options.ResultsUltimateReactions.Children, ref wordOffset, _nodeLimits.Count, 4);
            CalculateBlock(_options.ResultsUltimateSumOfReactions.Children, ref wordOffset, 8, 3, 3);
            // Nodal moments use four rows per element, one for each node.
            CalculateBlock(_options.ResultsUltimateElementNodalMoments.Children, ref wordOffset, _elementLimits.Count * 4, 4);
        }

        /// <summary>
        /// The internal count of 'Pile Extremes - Service Level Reactions - Restraints'
        /// </summary>
        private int GetTheCountOfRestraints()
        {
            // Get count of fixed nodes
            int piles = 0;

            // Counts restrained nodes whose original id lies within the node limits. Nodes with no
            // original id are skipped.
            foreach (Node node in _input.Nodes)
            {
                // Get count of restraints
                if (node.Restraints.Any())
                {
                    // Get integer node value
                    int? i = _model.AnalyticalModel.FindJointIdForNode(node);

                    // Get count of restrained nodes
                    if (i.HasValue && _nodeLimits.Contains(i.Value))
                    {
                        // Check count of restraints per node
                        piles++;
                    }
                }
            }

            // Return
            return piles;
        }

        /// <summary>
        /// The internal count of 'Pile Extremes - Service Level Reactions - Slaved Nodes'
        /// </summary>
        private int GetTheCountOfSlaveNodes()
        {
            // Get count of fixed nodes
            int joints = 0;

            // A node counts once if it has slaved nodes or a spring label, even when it has both.
            foreach (Node node in _input.Nodes)
            {
                // Check for spring or slave node
                if (node.SlavedNodes.Any() || !string.IsNullOrWhiteSpace(node.NodalSpringLabel))
                {
                    // Get integer node value
                    int? i = _model.AnalyticalModel.FindJointIdForNode(node);

                    // Get count of restrained nodes
                    if (i.HasValue && _nodeLimits.Contains(i.Value))
                    {
                        // Check spring or slave node
                        joints++;
                    }
                }
            }

            // Return
            return joints;
        }

        /// <summary>
        /// The internal calculation of 'Analysis Results' > 'Deg/Load Combo General'
        /// </summary>
        /// <param name="wordOffset">Present table data</param>
        private void TypesOfDesign(ref int wordOffset)
        {
            if (_options.ResultsEnvelopeNodalDisplacements.IsIncluded())
            {
                wordOffset += InsertWord(_nodeLimits.Count, 4);
            }

            if (_options.ResultsEnvelopeServiceReactionsSoilSpringPiles.IsIncluded())
            {
                wordOffset += InsertWord(_nodeLimits.Count * 2, 4);
            }

            // These counts are computed at most once and reused by the ultimate-level sections
            // below.
            int? restraints = null;
            int? joints = null;

            if (_options.ResultsEnvelopeServiceReactionsRestraints.IsIncluded())
            {
                restraints = GetTheCountOfRestraints();
                // Reaction tables use two rows per counted node.
                wordOffset += InsertWord(restraints.Value * 2, 4);
            }

            if (_options.ResultsEnvelopeServiceReactionsSlavedNodes.IsIncluded())
            {
                joints = GetTheCountOfSlaveNodes();
                wordOffset += InsertWord(joints.Value * 2, 4);
            }

            if (_options.ResultsEnvelopeUltimateReactionsSoilSpringPiles.IsIncluded())
            {
                wordOffset += InsertWord(_nodeLimits.Count * 2, 4);
            }

            if (_options.ResultsEnvelopeUltimateReactionsRestraints.IsIncluded())
            {
                wordOffset += InsertWord((restraints ?? GetTheCountOfRestraints()) * 2, 4);
            }

            if (_options.ResultsEnvelopeUltimateReactionsSlavedNodes.IsIncluded())
            {
                wordOffset += InsertWord((joints ?? GetTheCountOfSlaveNodes()) * 2, 4);
            }

            if (_options.ResultsEnvelopeSoilDispAndPressure.IsIncluded())
            {
                wordOffset += InsertWord(_elementLimits.Count, 4);
            }

            if (_options.ResultsEnvelopeElementTopMoment.IsIncluded())
            {
                // Moment tables use eight rows per element.
                wordOffset += InsertWord(_elementLimits.Count * 8, 3);
            }

            if (_options.ResultsEnvelopeElementBotMoment.IsIncluded())
            {
                wordOffset += InsertWord(_elementLimits.Count * 8, 3);
            }

            if (_options.ResultsEnvelopeElementTopDesignMomentAndReinf.IsIncluded())
            {
                // The extra 4 is added to the word count only and does not advance the page
                // counters.
                wordOffset += InsertWord(_elementLimits.Count, 3) + 4;
            }

            if (_options.ResultsEnvelopeElementBotDesignMomentAndReinf.IsIncluded())
            {
                wordOffset += InsertWord(_elementLimits.Count, 3) + 4;
            }
        }

        /// <summary>
        /// Loop through the table options and insert breaks
        /// </summary>
        /// <param name="design">The options</param>
        /// <param name="wordOffset">Present offset position</param>
        /// <param name="rows">The count of rows</param>
        /// <param name="columns">The count of columns</param>
        /// <param name="title">Title size beside reports</param>
        private void CalculateBlock(List<Option> design, ref int wordOffset, int rows, int columns, int title = 0)
        {
            foreach (Option option in design)
            {
                if (option.IsIncluded())
                {
                    // Each included child adds one table of the same size.
                    wordOffset += InsertWord(rows, columns, title);
                }
            }
        }

        /// <summary>
        /// The internal calculation of 'Analytical Model'
        /// </summary>
        /// <param name="wordOffset">Present table data</param>
        private void CalculateAnalyticalModel(ref int wordOffset)
        {
            if (_options.AnalyticalModelMesh.IsIncluded())
            {
                // The mesh image is a fixed 10 lines and does not touch the page counters.
                wordOffset += 10;
            }

            if (_options.AnalyticalModelElementGeometry.IsIncluded())
            {
                wordOffset += InsertWord(_elementLimits.Count, 3);
            }

            if (_options.AnalyticalModelElementAssignments.IsIncluded())
            {
                wordOffset += InsertWord(_elementLimits.Count, 3);
            }

            if (_options.AnalyticalModelLoadedElements.IsIncluded())
            {
                int loads = _model.AnalyticalModel.GetOrderedElements()
                                .Skip(_elementLimits.From)
                                .Take(_elementLimits.Count)
                                .Count(item => item.ModelShape.SurfaceLoads.Any());
                // Integer division makes the multiplier 0 when there are fewer than 9 load cases
                // and 1 otherwise. For example, 20 load cases and 5 loaded elements gives 1*5+9 =
                // 14.
                wordOffset += Math.Min(1, _input.LoadCaseDefinitions.Count / 9) * loads + 9;
            }
        }

        /// <summary>
        /// The internal calculation of 'Model Development'
        /// </summary>
        /// <param name="wordOffset">Present offset position</param>
        private void InputFileMetrics(ref int wordOffset)
        {
            if (_options.InputGridLinesXVertical.IsIncluded())
            {
                // This counts non-horizontal grid lines.
                wordOffset += InsertWord(_input.GridLines.Count(item => !item.IsHorizontal), 3);
            }

            if (_options.InputGridLinesYHorizontal.IsIncluded())
            {
                // This also counts non-horizontal grid lines, so it adds the same amount as the X
                // section.
                wordOffset += InsertWord(_input.GridLines.Count(item => !item.IsHorizontal), 3);
            }

            if (_options.ObjectsSlabs.IsIncluded())
            {
                wordOffset += InsertWord(_input.SlabDefinitions.Count, 3);
            }

            if (_options.ObjectsColumns.IsIncluded())
            {
                wordOffset += InsertWord(_input.ColumnDefinitions.Count, 3);
            }

            if (_options.ObjectsPileGeometry.IsIncluded())
            {
                wordOffset += InsertWord(_input.PileDefinitions.Count, 3);
            }

            if (_options.ObjectsPileProperties.IsIncluded())
            {
                wordOffset += InsertWord(_input.PileDefinitions.Count, 3);
            }

            if (_options.PropertiesSoil.IsIncluded())
            {
                wordOffset += InsertWord(_input.SoilDefinitions.Count, 3);
            }

            if (_options.PropertiesConcrete.IsIncluded())
            {
                wordOffset += InsertWord(_input.ConcreteDefinitions.Count, 3);
            }

            if (_options.PropertiesDesignParameters.IsIncluded())
            {
                wordOffset += InsertWord(_input.DesignParametersDefinitions.Count, 3);
            }

            if (_options.PropertiesReinforcement.IsIncluded())
            {
                wordOffset += InsertWord(_input.ReinforcementDefinitions.Count, 3);
            }

            if (_options.RestraintsNodalSprings.IsIncluded())
            {
                wordOffset += InsertWord(_input.RestraintDefinitions.Count, 3);
            }

            if (_options.RestraintsSlavedNodes.IsIncluded())
            {
                wordOffset += InsertWord(_input.SlavedNodeDefinitions.Count, 3);
            }

            if (_options.LoadCaseComboLoadCases.IsIncluded())
            {
                wordOffset += InsertWord(_input.LoadCaseDefinitions.Count, 2);
            }

            if (_options.LoadCaseComboServiceLoadCombinations.IsIncluded())
            {
                // The multiplier is 0 below 9 load cases, so the table then counts with zero data
                // rows.
                wordOffset += InsertWord(_input.ServiceLoadCombinationDefinitions.Count * Math.Min(1, _input.LoadCaseDefinitions.Count / 9), 3);
            }

            if (_options.LoadCaseComboUltimateLoadCombinations.IsIncluded())
            {
                wordOffset += InsertWord(_input.UltimateLoadCombinationDefinitions.Count * Math.Min(1, _input.LoadCaseDefinitions.Count / 9), 3);
            }

            if (_options.AssignedNodes.IsIncluded())
            {
                wordOffset += InsertWord(_input.Nodes.Count, 3);
            }

            if (_options.AssignedSlabs.IsIncluded())
            {
                wordOffset += InsertWord(_input.Shapes.Count, 3);
            }

            if (_options.AssignedColumns.IsIncluded())
            {
                wordOffset += InsertWord(_input.Nodes.Count(item => !string.IsNullOrWhiteSpace(item.ColumnLabel)), 3);
            }

            if (_options.AssignedPiles.IsIncluded())
            {
                wordOffset += InsertWord(_input.Nodes.Count(item => !string.IsNullOrWhiteSpace(item.PileLabel)), 3);
            }

            if (_options.PointLoadsAssignments.IsIncluded())
            {
                // Rows are the total number of point loads across all nodes.
                wordOffset += InsertWord(_input.Nodes.Sum(item => item.ConcentratedLoads.Count), 3);
            }

            if (_options.AreaLoadsAssignments.IsIncluded())
            {
                wordOffset += InsertWord(_input.Shapes.Sum(item => item.SurfaceLoads.Count), 3);
            }
        }
    }
}
