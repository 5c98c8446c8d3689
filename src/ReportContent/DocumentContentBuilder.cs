/*
 * Assembles the report outline in a fixed order: project input, definitions, assignments,
 * analytical model and results, each guarded by an option from the content options. Every heading
 * and table section, checked or not, is also recorded as a TocEntry carrying its option in
 * AllHeaders, in call order. Tables are added only for checked options. Per-combination result
 * sections create one table per child option, matching children to the service or ultimate load
 * combination definitions by position and passing that position as the combination index.
 */
using System;
using System.Collections.Generic;
using App.ReportingTables;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular;
using CombinationTables;
using DisplacementTables;
using Elements;
using GridLineTables;
using Io;
using Materials;
using MeshReport;
using NodalMomentTables;
using NodeTables;
using ReportHelpers;
using MeldaZa.CoreAssets.AppManager.Mats;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using SummaryTables;
using TextUtilities;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Assignments;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.AnalyticalModel;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results.Envelope;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.Localizer;
using Option = MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option;

namespace ReportContent
{
    public sealed class DocumentContentBuilder : ContentDefinition
    {
        private readonly MatsDocumentContentOptions contentOptions;
        private readonly MatsReportingModel reportingModel;
        /// <summary>
        /// Creates the TocEntry objects that AddHeaderEntry stores in AllHeaders.
        /// </summary>
        private readonly SectionHeaderHandler headerHandler = new SectionHeaderHandler();
        /// <summary>
        /// Backing list for AllHeaders; it grows by one entry for each heading or section recorded.
        /// </summary>
        private readonly List<TocEntry> headers = new List<TocEntry>();

        public DocumentContentBuilder(MatsDocumentContentOptions options, MatsReportingModel model)
        {
            // Both the options and the model are required, and a null for either throws.
            contentOptions = options ?? throw new ArgumentNullException(nameof(options));
            reportingModel = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatsDocumentContentOptions Options => contentOptions;

        public MatsReportingModel Model => reportingModel;

        /// <summary>
        /// Holds entries for unchecked options as well, each carrying its Option, so a reader can
        /// tell which sections were turned off.
        /// </summary>
        public List<TocEntry> AllHeaders => headers;
        protected override void BuildContent()
        {
            // This local is captured by the table factory lambdas further down.
            MatsReportingModel model = Model;
            // Heading levels nest: Heading1 opens a main part, Heading2 and Heading3 divide it,
            // and Heading4 is used for reaction groups and per-combination entries.
            AddHeading(Options.Input, StyleIdentifier.Heading1, Strings.StringProject);
            AddTableSection(Options.InputGeneralInformation, StyleIdentifier.Heading3, Strings.StringGeneral_Information, new ProjectHeaderTable(model));
            AddTableSection(Options.InputSolverOptions, StyleIdentifier.Heading3, Strings.StringSolverOptions, new SolverParametersTable(model));
            AddHeading(Options.Definitions, StyleIdentifier.Heading1, Strings.StringDefinitions);
            AddHeading(Options.InputGridLines, StyleIdentifier.Heading2, Strings.StringGridLines_CAMEL);
            // The boolean argument is false for the vertical grid lines section and true for the
            // horizontal one.
            AddTableSection(Options.InputGridLinesXVertical, StyleIdentifier.Heading3, Strings.StringVertical, new GridLinesTable(model, false));
            AddTableSection(Options.InputGridLinesYHorizontal, StyleIdentifier.Heading3, Strings.StringHorizontal, new GridLinesTable(model, true));
            AddHeading(Options.Objects, StyleIdentifier.Heading2, Strings.StringObjects);
            AddTableSection(Options.ObjectsSlabs, StyleIdentifier.Heading3, Strings.StringSlabs, new SlabTable(model));
            AddTableSection(Options.ObjectsColumns, StyleIdentifier.Heading3, Strings.StringColumns, new ColumnTable(model));
            AddTableSection(Options.ObjectsPileProperties, StyleIdentifier.Heading3, Strings.StringPileTProperties, new PileSpringTable(model));
            AddTableSection(Options.ObjectsPileGeometry, StyleIdentifier.Heading3, Strings.StringPileTGeometry, new PileTable(model));
            AddHeading(Options.Properties, StyleIdentifier.Heading2, Strings.StringProperties);
            AddTableSection(Options.PropertiesSoil, StyleIdentifier.Heading3, Strings.StringSoil, new SoilTable(model, 1));
            AddTableSection(Options.PropertiesConcrete, StyleIdentifier.Heading3, Strings.StringConcrete, new ConcreteTable(model));
            AddTableSection(Options.PropertiesReinforcement, StyleIdentifier.Heading3, Strings.StringReinforcement, new ReinforcementTable(model, 1));
            AddTableSection(Options.PropertiesDesignParameters, StyleIdentifier.Heading3, Strings.StringDesignParameters_CAMEL, new DesignParametersTable(model));
            AddHeading(Options.Restraints, StyleIdentifier.Heading2, Strings.StringRestraints);
            AddTableSection(Options.RestraintsNodalSprings, StyleIdentifier.Heading3, Strings.StringNodalSprings_CAMEL, new NodalSpringsTable(model, 1));
            AddTableSection(Options.RestraintsSlavedNodes, StyleIdentifier.Heading3, Strings.StringSlavedNodes_CAMEL, new SlavedNodesTable(model, 1));
            AddHeading(Options.LoadCaseCombo, StyleIdentifier.Heading2, Strings.StringLoadCaseCombo);
            AddTableSection(Options.LoadCaseComboLoadCases, StyleIdentifier.Heading3, Strings.StringLoadCases_CAMEL, new LoadCaseTable(model));
            // The service and ultimate combination tables differ only in the third argument, true
            // for service and false for ultimate.
            AddTableSection(Options.LoadCaseComboServiceLoadCombinations, StyleIdentifier.Heading3, Strings.StringServiceLoadCombinations_CAMEL, new LoadCombinationsTable(model, false, true, null));
            AddTableSection(Options.LoadCaseComboUltimateLoadCombinations, StyleIdentifier.Heading3, Strings.StringUltimateLoadCombinations_CAMEL, new LoadCombinationsTable(model, false, false, null));
            AddHeading(Options.Assignments, StyleIdentifier.Heading1, Strings.StringAssignments);
            AddTableSection(Options.AssignedNodes, StyleIdentifier.Heading2, Strings.StringNodes, new NodesTable(model));
            AddTableSection(Options.AssignedSlabs, StyleIdentifier.Heading2, Strings.StringSlabs, new AssignedSlabsTable(model));
            AddTableSection(Options.AssignedColumns, StyleIdentifier.Heading2, Strings.StringColumns, new AssignedColumnsTable(model));
            AddTableSection(Options.AssignedPiles, StyleIdentifier.Heading2, Strings.StringPiles, new AssignedPilesTable(model));
            AddTableSection(Options.PointLoadsAssignments, StyleIdentifier.Heading2, Strings.StringPointLoads_CAMEL, new PointLoadAssignementsTable(model));
            AddTableSection(Options.AreaLoadsAssignments, StyleIdentifier.Heading2, Strings.StringAreaLoads_CAMEL, new AreaLoadAssignmentsTable(model));
            AddHeading(Options.AnalyticalModel, StyleIdentifier.Heading1, Strings.StringAnalyticalModel_CAMEL);
            AddTableSection(Options.AnalyticalModelMesh, StyleIdentifier.Heading2, Strings.StringMesh, new MeshSettingsTable(model));
            AddTableSection(Options.AnalyticalModelElementGeometry, StyleIdentifier.Heading2, Strings.StringElementGeometry_CAMEL, new ElementGeometryTable(model));
            AddTableSection(Options.AnalyticalModelElementAssignments, StyleIdentifier.Heading2, Strings.StringElementProperties, new ElementSlabsTable(model));
            AddTableSection(Options.AnalyticalModelLoadedElements, StyleIdentifier.Heading2, Strings.StringLoadedElements, new LoadedElementsTable(model, false, null));

            // The results part runs in this order: solver messages, envelopes, then
            // per-combination service results, then per-combination ultimate results.
            AddHeading(Options.Results, StyleIdentifier.Heading1, Strings.StringResults);
            AddTableSection(Options.ResultsSolverMessages, StyleIdentifier.Heading2, Strings.StringSolverMessages, new SolverMessagesTable(model));
            AddHeading(Options.ResultsEnvelope, StyleIdentifier.Heading2, Strings.StringEnvelope);
            // Nodal displacement envelopes are a single table per report, unlike the displacement
            // vectors written per combination further down.
            AddTableSection(Options.ResultsEnvelopeNodalDisplacements, StyleIdentifier.Heading3, Strings.StringNodalDisplacementEnvelopes, new NodalDisplacementTable(model));
            AddHeading(Options.ResultsEnvelopeServiceReactions, StyleIdentifier.Heading3, Strings.StringServiceReactions);
            // The service and ultimate reaction groups build the same three table types and differ
            // only in the CombinationType they pass.
            AddTableSection(Options.ResultsEnvelopeServiceReactionsSoilSpringPiles, StyleIdentifier.Heading4, Strings.StringSoilSpringPiles, new SoilSpringsPilesReactionEnvelopeTable(model, CombinationType.Service));
            AddTableSection(Options.ResultsEnvelopeServiceReactionsRestraints, StyleIdentifier.Heading4, Strings.StringRestraints, new RestraintsReactionEnvelopeTable(model, CombinationType.Service));
            AddTableSection(Options.ResultsEnvelopeServiceReactionsSlavedNodes, StyleIdentifier.Heading4, Strings.StringSlavedNodes_CAMEL, new SlavedNodesReactionEnvelopeTable(model, CombinationType.Service));
            AddHeading(Options.ResultsEnvelopeUltimateReactions, StyleIdentifier.Heading3, Strings.StringUltimateReactions);
            AddTableSection(Options.ResultsEnvelopeUltimateReactionsSoilSpringPiles, StyleIdentifier.Heading4, Strings.StringSoilSpringPiles, new SoilSpringsPilesReactionEnvelopeTable(model, CombinationType.Ultimate));
            AddTableSection(Options.ResultsEnvelopeUltimateReactionsRestraints, StyleIdentifier.Heading4, Strings.StringRestraints, new RestraintsReactionEnvelopeTable(model, CombinationType.Ultimate));
            AddTableSection(Options.ResultsEnvelopeUltimateReactionsSlavedNodes, StyleIdentifier.Heading4, Strings.StringSlavedNodes_CAMEL, new SlavedNodesReactionEnvelopeTable(model, CombinationType.Ultimate));
            // This envelope table is the SoilDisplacementTable from the imported namespaces; the
            // per-combination one below is the class qualified with SoilPressureTables.
            AddTableSection(Options.ResultsEnvelopeSoilDispAndPressure, StyleIdentifier.Heading3, Strings.StringSoilDispPressure, new SoilDisplacementTable(model));
            // True builds the top-moment envelope and false the bottom one; the design-moment
            // tables after it follow the same pattern.
            AddTableSection(Options.ResultsEnvelopeElementTopMoment, StyleIdentifier.Heading3, Strings.StringElementTopMomentEnvelopes, new ElementMomentEnvelopeTable(model, true));
            AddTableSection(Options.ResultsEnvelopeElementBotMoment, StyleIdentifier.Heading3, Strings.StringElementBottomMomentEnvelopes, new ElementMomentEnvelopeTable(model, false));
            AddTableSection(Options.ResultsEnvelopeElementTopDesignMomentAndReinf, StyleIdentifier.Heading3, Strings.StringElementTopDesignMomentAndReinforcement, new ElementDesignMomentsTable(model, true));
            AddTableSection(Options.ResultsEnvelopeElementBotDesignMomentAndReinf, StyleIdentifier.Heading3, Strings.StringElementBottomDesignMomentAndReinforcement, new ElementDesignMomentsTable(model, false));
            AddHeading(Options.ResultsService, StyleIdentifier.Heading2, Strings.StringService);
            AddHeading(Options.ResultsServiceForceVector, StyleIdentifier.Heading3, Strings.StringForceVector);
            // The same option governs the heading above and these per-combination sections, and
            // each checked child gets a NodeForcesTable for its combination.
            AddCombinationSections(Options.ResultsServiceForceVector, StyleIdentifier.Heading4, CombinationType.Service, (q, seq) => new NodeForcesTable(model, q, seq));
            
            AddHeading(Options.ResultsServiceDisplacementVector, StyleIdentifier.Heading3, Strings.StringDisplacementVector);
            // The lambda receives CombinationType.Service and the child's position, which become
            // the combo type and combination index of the displacement table.
            AddCombinationSections(Options.ResultsServiceDisplacementVector, StyleIdentifier.Heading4, CombinationType.Service, (q, seq) => new CombinationDisplacementTable(model, q, seq));

            AddHeading(Options.ResultsServiceReactions, StyleIdentifier.Heading3, Strings.StringReactions);
            AddCombinationSections(Options.ResultsServiceReactions, StyleIdentifier.Heading4, CombinationType.Service, (q, seq) => new NodeReactionsTable(model, q, seq));

            AddHeading(Options.ResultsServiceSumOfReactions, StyleIdentifier.Heading3, Strings.StringSumOfReactions);
            AddCombinationSections(Options.ResultsServiceSumOfReactions, StyleIdentifier.Heading4, CombinationType.Service, (q, seq) => new SumOfReactionsTable(model, q, seq));
            
            AddHeading(Options.ResultsServiceSoilDispAndPressure, StyleIdentifier.Heading3, Strings.StringSoilDispPressure);
            AddCombinationSections(Options.ResultsServiceSoilDispAndPressure, StyleIdentifier.Heading4, CombinationType.Service, (q, seq) => new SoilPressureTables.SoilDisplacementTable(model, q, seq));

            // The ultimate block repeats the service one, except that it has no soil displacement
            // section and adds element nodal moments.
            AddHeading(Options.ResultsUltimate, StyleIdentifier.Heading2, Strings.StringUltimate);
            AddHeading(Options.ResultsUltimateForceVector, StyleIdentifier.Heading3, Strings.StringForceVector);
            AddCombinationSections(Options.ResultsUltimateForceVector, StyleIdentifier.Heading4, CombinationType.Ultimate, (q, seq) => new NodeForcesTable(model, q, seq));
            
            AddHeading(Options.ResultsUltimateDisplacementVector, StyleIdentifier.Heading3, Strings.StringDisplacementVector);
            AddCombinationSections(Options.ResultsUltimateDisplacementVector, StyleIdentifier.Heading4, CombinationType.Ultimate, (q, seq) => new CombinationDisplacementTable(model, q, seq));

            AddHeading(Options.ResultsUltimateReactions, StyleIdentifier.Heading3, Strings.StringReactions);
            AddCombinationSections(Options.ResultsUltimateReactions, StyleIdentifier.Heading4, CombinationType.Ultimate, (q, seq) => new NodeReactionsTable(model, q, seq));

            AddHeading(Options.ResultsUltimateSumOfReactions, StyleIdentifier.Heading3, Strings.StringSumOfReactions);
            AddCombinationSections(Options.ResultsUltimateSumOfReactions, StyleIdentifier.Heading4, CombinationType.Ultimate, (q, seq) => new SumOfReactionsTable(model, q, seq));

            AddHeading(Options.ResultsUltimateElementNodalMoments, StyleIdentifier.Heading3, Strings.StringElementNodalMoments);
            // Element nodal moments per combination appear only under the ultimate results.
            AddCombinationSections(Options.ResultsUltimateElementNodalMoments, StyleIdentifier.Heading4, CombinationType.Ultimate, (q, seq) => new ElementNodalMomentsTable(model, q, seq));
        }


        /// <summary>
        /// The entry is recorded before delegating to the base, so AllHeaders follows the order in
        /// which headings are added.
        /// </summary>
        protected override TocEntry AddHeading(Option option, StyleIdentifier style, string title)
        {
            AddHeaderEntry(style, title, option);
            return base.AddHeading(option, style, title);
        }
        /// <summary>
        /// Records the title and style through the header handler and attaches the option, whatever
        /// its checked state.
        /// </summary>
        private void AddHeaderEntry(StyleIdentifier style, string title, Option option)
        {
            TocEntry entry = headerHandler.CreateHeader(style, title);
            entry.Option = option;
            AllHeaders.Add(entry);
        }

        /// <summary>
        /// Both branches record one header entry; only a checked option also gets a section heading
        /// and the table, which is passed along with its GetAllFields member.
        /// </summary>
        private void AddTableSection(Option option, StyleIdentifier style, string title, MatsTableBase table)
        {
            if (!option.IsChecked())
            {
                AddHeaderEntry(style, title, option);
            }
            else
            {
                AddHeaderEntry(style, title, option);
                // The section heading is added before the table and is the entry the table is
                // attached to.
                TocEntry entry = AddSectionHeading(style, title, option);
                AddTable(entry, table, table.GetAllFields);
            }
        }

        /// <summary>
        /// Each child option stands for one load combination of the given kind, in the same order
        /// as that kind's definitions list.
        /// </summary>
        private void AddCombinationSections(Option option, StyleIdentifier style, CombinationType combinationType, Func<CombinationType, int, MatsTableBase> createTable)
        {
            // Only children of type IdentifiedOption take part, in their original order; the
            // position i is used both as the definition index and as the combination index.
            System.Collections.Generic.List<IdentifiedOption> children = System.Linq.Enumerable.ToList<IdentifiedOption>(System.Linq.Enumerable.OfType<IdentifiedOption>(option.Children));
            // Precondition: the chosen definitions list needs at least as many entries as there
            // are children, or definitions[i] throws ArgumentOutOfRangeException.
            System.Collections.Generic.List<LoadCombinationDefinition> definitions = combinationType == CombinationType.Service ? Model.Input.ServiceLoadCombinationDefinitions : Model.Input.UltimateLoadCombinationDefinitions;
            // With the parent unchecked, each child still gets a header entry labelled from its
            // definition, but no table is created and the method returns early.
            if (!option.IsChecked())
            {
                for (int i = 0; i < children.Count; i++)
                {
                    IdentifiedOption child = children[i];
                    string label = definitions[i].Label;
                    AddHeaderEntry(style, label, child);
                }

                return;
            }
            for (int i = 0; i < children.Count; i++)
            {
                IdentifiedOption child = children[i];
                // When the parent is checked, a child that is unchecked still gets a header entry,
                // as in AddTableSection, but no table is created for it.
                if (child.IsChecked())
                {
                    string label = definitions[i].Label;
                    // The table gets the kind and the child's position; for example, the third
                    // child gives index 2, so a displacement table reads that kind's vectors at
                    // index 2.
                    MatsTableBase table = createTable(combinationType, i);
                    // AddTableSection records the header entry itself, so a checked child gets
                    // exactly one entry plus its section heading and table.
                    AddTableSection(child, style, label, table);
                }
                else
                {
                    AddHeaderEntry(style, definitions[i].Label, child);
                }
            }
        }
    }
}
