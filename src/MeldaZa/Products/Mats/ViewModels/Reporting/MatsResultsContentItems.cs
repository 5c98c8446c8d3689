/*
 * Builds a fixed tree of ResultsContentOption entries, one per section of the tables report, from
 * the flags in a MatsDocumentContentOptions. The constructor goes from the top of the tree
 * downward. Each entry is made by NewOption from its source option, a localized caption and an
 * already-built parent entry. The five entries with a null parent are all flagged as headers and
 * form the roots. Every entry shares one deformatter and carries its own freshly configured
 * options object, so the tree is complete and unchangeable once the constructor returns.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Paged;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Utils;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using System;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    /// <summary>
    /// Each report section is a getter-only property, so callers reach a given node directly
    /// instead of searching the tree. There are sixty-five entries, and both the set of entries and
    /// how they nest are fixed when the object is built.
    /// </summary>
    internal sealed class MatsResultsContentItems
    {
        /// <summary>
        /// A single instance is created per content-items object and passed into every
        /// ResultsContentOption built by NewOption, so all sixty-five entries use the same
        /// deformatter.
        /// </summary>
        private readonly MatsTextDeformatter deformatter = new MatsTextDeformatter();

        public MatsResultsContentItems(MatsDocumentContentOptions options)
        {
            // Rejecting a null options object here stops the constructor before any entry is
            // created, so a half-built tree can never be observed.
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // Input is a root: it has a null parent and is flagged as a header. Its two children
            // take the default isHeader of false, so they are plain leaves.
            this.Input = this.NewOption(options.Input, Strings.StringProject, null, true);
            this.InputGeneralInformation = this.NewOption(options.InputGeneralInformation, Strings.StringGeneral_Information, this.Input);
            this.InputSolverOptions = this.NewOption(options.InputSolverOptions, Strings.StringSolverOptions, this.Input);
            // Definitions is a second root. Its children (grid lines, objects, properties,
            // restraints and load cases/combinations) are themselves headers with leaf children,
            // so this branch is three levels deep.
            this.Definitions = this.NewOption(options.Definitions, Strings.StringDefinitions, null, true);
            // Each parent argument reads a property that was assigned earlier in this constructor.
            // A child line must therefore stay below its parent's line. If it were moved above,
            // the getter-only property would still be null at that point and the child would
            // silently be built as an extra root. InputGridLines hangs under Definitions, not
            // under Input.
            this.InputGridLines = this.NewOption(options.InputGridLines, Strings.StringGridLines_CAMEL, this.Definitions, true);
            this.InputGridLinesXVertical = this.NewOption(options.InputGridLinesXVertical, Strings.StringVertical, this.InputGridLines);
            this.InputGridLinesYHorizontal = this.NewOption(options.InputGridLinesYHorizontal, Strings.StringHorizontal, this.InputGridLines);
            this.Objects = this.NewOption(options.Objects, Strings.StringObjects, this.Definitions, true);
            // ObjectsSlabs and AssignedSlabs use the same caption, and so do ObjectsColumns and
            // AssignedColumns. Captions are not unique across the tree, so two entries are told
            // apart by their parent or by the property that holds them, not by name.
            this.ObjectsSlabs = this.NewOption(options.ObjectsSlabs, Strings.StringSlabs, this.Objects);
            this.ObjectsColumns = this.NewOption(options.ObjectsColumns, Strings.StringColumns, this.Objects);
            this.ObjectsPileProperties = this.NewOption(options.ObjectsPileProperties, Strings.StringPileTProperties, this.Objects);
            this.ObjectsPileGeometry = this.NewOption(options.ObjectsPileGeometry, Strings.StringPileTGeometry, this.Objects);
            this.Properties = this.NewOption(options.Properties, Strings.StringProperties, this.Definitions, true);
            this.PropertiesSoil = this.NewOption(options.PropertiesSoil, Strings.StringSoil, this.Properties);
            this.PropertiesConcrete = this.NewOption(options.PropertiesConcrete, Strings.StringConcrete, this.Properties);
            this.PropertiesReinforcement = this.NewOption(options.PropertiesReinforcement, Strings.StringReinforcement, this.Properties);
            this.PropertiesDesignParameters = this.NewOption(options.PropertiesDesignParameters, Strings.StringDesignParameters_CAMEL, this.Properties);
            this.Restraints = this.NewOption(options.Restraints, Strings.StringRestraints, this.Definitions, true);
            this.RestraintsNodalSprings = this.NewOption(options.RestraintsNodalSprings, Strings.StringNodalSprings_CAMEL, this.Restraints);
            this.RestraintsSlavedNodes = this.NewOption(options.RestraintsSlavedNodes, Strings.StringSlavedNodes_CAMEL, this.Restraints);
            this.LoadCaseCombo = this.NewOption(options.LoadCaseCombo, Strings.StringLoadCaseCombo, this.Definitions, true);
            this.LoadCaseComboLoadCases = this.NewOption(options.LoadCaseComboLoadCases, Strings.StringLoadCases_CAMEL, this.LoadCaseCombo);
            this.LoadCaseComboServiceLoadCombinations = this.NewOption(options.LoadCaseComboServiceLoadCombinations, Strings.StringServiceLoadCombinations_CAMEL, this.LoadCaseCombo);
            this.LoadCaseComboUltimateLoadCombinations = this.NewOption(options.LoadCaseComboUltimateLoadCombinations, Strings.StringUltimateLoadCombinations_CAMEL, this.LoadCaseCombo);
            // Assignments is a root header whose six children (nodes, slabs, columns, piles, point
            // loads and area loads) are all leaves.
            this.Assignments = this.NewOption(options.Assignments, Strings.StringAssignments, null, true);
            this.AssignedNodes = this.NewOption(options.AssignedNodes, Strings.StringNodes, this.Assignments);
            this.AssignedSlabs = this.NewOption(options.AssignedSlabs, Strings.StringSlabs, this.Assignments);
            this.AssignedColumns = this.NewOption(options.AssignedColumns, Strings.StringColumns, this.Assignments);
            this.AssignedPiles = this.NewOption(options.AssignedPiles, Strings.StringPiles, this.Assignments);
            this.PointLoadsAssignments = this.NewOption(options.PointLoadsAssignments, Strings.StringPointLoads_CAMEL, this.Assignments);
            this.AreaLoadsAssignments = this.NewOption(options.AreaLoadsAssignments, Strings.StringAreaLoads_CAMEL, this.Assignments);
            // AnalyticalModel is a root header with four leaf children: mesh, element geometry,
            // element properties and loaded elements.
            this.AnalyticalModel = this.NewOption(options.AnalyticalModel, Strings.StringAnalyticalModel_CAMEL, null, true);
            this.AnalyticalModelMesh = this.NewOption(options.AnalyticalModelMesh, Strings.StringMesh, this.AnalyticalModel);
            this.AnalyticalModelElementGeometry = this.NewOption(options.AnalyticalModelElementGeometry, Strings.StringElementGeometry_CAMEL, this.AnalyticalModel);
            this.AnalyticalModelElementAssignments = this.NewOption(options.AnalyticalModelElementAssignments, Strings.StringElementProperties, this.AnalyticalModel);
            this.AnalyticalModelLoadedElements = this.NewOption(options.AnalyticalModelLoadedElements, Strings.StringLoadedElements, this.AnalyticalModel);
            // Results is the last root and the deepest branch. Under it sit the solver-messages
            // leaf and three headers: envelope, service and ultimate.
            this.Results = this.NewOption(options.Results, Strings.StringResults, null, true);
            // ResultsSolverMessages is built here, straight after its Results parent, even though
            // its property is declared last in the class. Property declaration order has no
            // bearing on how the tree is built.
            this.ResultsSolverMessages = this.NewOption(options.ResultsSolverMessages, Strings.StringSolverMessages, this.Results);
            // The envelope branch goes down to a fourth level. For example, Results > Envelope >
            // Service Reactions > Soil Spring Piles, where the service and ultimate reaction
            // headers each have three leaves: soil spring piles, restraints and slaved nodes.
            this.ResultsEnvelope = this.NewOption(options.ResultsEnvelope, Strings.StringEnvelope, this.Results, isHeader: true);
            this.ResultsEnvelopeNodalDisplacements = this.NewOption(options.ResultsEnvelopeNodalDisplacements, Strings.StringNodalDisplacements, this.ResultsEnvelope);
            this.ResultsEnvelopeServiceReactions = this.NewOption(options.ResultsEnvelopeServiceReactions, Strings.StringServiceReactions, this.ResultsEnvelope, isHeader: true);
            this.ResultsEnvelopeServiceReactionsSoilSpringPiles = this.NewOption(options.ResultsEnvelopeServiceReactionsSoilSpringPiles, Strings.StringSoilSpringPiles, this.ResultsEnvelopeServiceReactions);
            // Restraints and SlavedNodes captions appear again here, as they did under
            // Definitions. This is another case where only the parent tells the entries apart.
            this.ResultsEnvelopeServiceReactionsRestraints = this.NewOption(options.ResultsEnvelopeServiceReactionsRestraints, Strings.StringRestraints, this.ResultsEnvelopeServiceReactions);
            this.ResultsEnvelopeServiceReactionsSlavedNodes = this.NewOption(options.ResultsEnvelopeServiceReactionsSlavedNodes, Strings.StringSlavedNodes_CAMEL, this.ResultsEnvelopeServiceReactions);
            this.ResultsEnvelopeUltimateReactions = this.NewOption(options.ResultsEnvelopeUltimateReactions, Strings.StringUltimateReactions, this.ResultsEnvelope, isHeader: true);
            this.ResultsEnvelopeUltimateReactionsSoilSpringPiles = this.NewOption(options.ResultsEnvelopeUltimateReactionsSoilSpringPiles, Strings.StringSoilSpringPiles, this.ResultsEnvelopeUltimateReactions);
            this.ResultsEnvelopeUltimateReactionsRestraints = this.NewOption(options.ResultsEnvelopeUltimateReactionsRestraints, Strings.StringRestraints, this.ResultsEnvelopeUltimateReactions);
            this.ResultsEnvelopeUltimateReactionsSlavedNodes = this.NewOption(options.ResultsEnvelopeUltimateReactionsSlavedNodes, Strings.StringSlavedNodes_CAMEL, this.ResultsEnvelopeUltimateReactions);
            this.ResultsEnvelopeSoilDispAndPressure = this.NewOption(options.ResultsEnvelopeSoilDispAndPressure, Strings.StringSoilDispPressure, this.ResultsEnvelope);
            this.ResultsEnvelopeElementTopMoment = this.NewOption(options.ResultsEnvelopeElementTopMoment, Strings.StringElementTopMoment, this.ResultsEnvelope);
            this.ResultsEnvelopeElementBotMoment = this.NewOption(options.ResultsEnvelopeElementBotMoment, Strings.StringElementBotMoment, this.ResultsEnvelope);
            // Only the two design-moment-and-reinforcement captions are passed through the Dot
            // extension. Every other caption in this constructor is used exactly as the localized
            // string provides it.
            this.ResultsEnvelopeElementTopDesignMomentAndReinf = this.NewOption(options.ResultsEnvelopeElementTopDesignMomentAndReinf, Strings.StringElementTopDesignMomentReinf.Dot(), this.ResultsEnvelope);
            this.ResultsEnvelopeElementBotDesignMomentAndReinf = this.NewOption(options.ResultsEnvelopeElementBotDesignMomentAndReinf, Strings.StringElementBotDesignMomentReinf.Dot(), this.ResultsEnvelope);
            // Every child of ResultsService is flagged as a header, yet none of them is given
            // children in this class. The header flag here therefore does not mean the entry has
            // children within this tree.
            this.ResultsService = this.NewOption(options.ResultsService, Strings.StringService, this.Results, isHeader: true);
            this.ResultsServiceForceVector = this.NewOption(options.ResultsServiceForceVector, Strings.StringForceVector, this.ResultsService, isHeader: true);
            this.ResultsServiceDisplacementVector = this.NewOption(options.ResultsServiceDisplacementVector, Strings.StringDisplacementVector, this.ResultsService, isHeader: true);
            this.ResultsServiceReactions = this.NewOption(options.ResultsServiceReactions, Strings.StringReactions, this.ResultsService, isHeader: true);
            this.ResultsServiceSumOfReactions = this.NewOption(options.ResultsServiceSumOfReactions, Strings.StringSumOfReactions, this.ResultsService, isHeader: true);
            this.ResultsServiceSoilDispAndPressure = this.NewOption(options.ResultsServiceSoilDispAndPressure, Strings.StringSoilDispPressure, this.ResultsService, isHeader: true);
            // The ultimate branch follows the same pattern as the service branch: all five
            // children are header-flagged and have no child entries. It adds element nodal moments
            // and leaves out soil displacement and pressure.
            this.ResultsUltimate = this.NewOption(options.ResultsUltimate, Strings.StringUltimate, this.Results, isHeader: true);
            this.ResultsUltimateForceVector = this.NewOption(options.ResultsUltimateForceVector, Strings.StringForceVector, this.ResultsUltimate, isHeader: true);
            this.ResultsUltimateDisplacementVector = this.NewOption(options.ResultsUltimateDisplacementVector, Strings.StringDisplacementVector, this.ResultsUltimate, isHeader: true);
            this.ResultsUltimateReactions = this.NewOption(options.ResultsUltimateReactions, Strings.StringReactions, this.ResultsUltimate, isHeader: true);
            this.ResultsUltimateSumOfReactions = this.NewOption(options.ResultsUltimateSumOfReactions, Strings.StringSumOfReactions, this.ResultsUltimate, isHeader: true);
            this.ResultsUltimateElementNodalMoments = this.NewOption(options.ResultsUltimateElementNodalMoments, Strings.StringElementNodalMoments, this.ResultsUltimate, isHeader: true);
        }

        /// <summary>
        /// All properties are get-only and are assigned exactly once, in the constructor. The tree
        /// cannot be re-parented or replaced after construction.
        /// </summary>
        public ResultsContentOption Input { get; }

        public ResultsContentOption InputGeneralInformation { get; }

        public ResultsContentOption InputSolverOptions { get; }

        public ResultsContentOption Definitions { get; }

        public ResultsContentOption InputGridLines { get; }

        public ResultsContentOption InputGridLinesXVertical { get; }

        public ResultsContentOption InputGridLinesYHorizontal { get; }

        public ResultsContentOption Objects { get; }

        public ResultsContentOption ObjectsSlabs { get; }

        public ResultsContentOption ObjectsColumns { get; }

        public ResultsContentOption ObjectsPileProperties { get; }

        public ResultsContentOption ObjectsPileGeometry { get; }

        public ResultsContentOption Properties { get; }

        public ResultsContentOption PropertiesSoil { get; }

        public ResultsContentOption PropertiesConcrete { get; }

        public ResultsContentOption PropertiesReinforcement { get; }

        public ResultsContentOption PropertiesDesignParameters { get; }

        public ResultsContentOption Restraints { get; }

        public ResultsContentOption RestraintsNodalSprings { get; }

        public ResultsContentOption RestraintsSlavedNodes { get; }

        public ResultsContentOption LoadCaseCombo { get; }

        public ResultsContentOption LoadCaseComboLoadCases { get; }

        public ResultsContentOption LoadCaseComboServiceLoadCombinations { get; }

        public ResultsContentOption LoadCaseComboUltimateLoadCombinations { get; }

        public ResultsContentOption Assignments { get; }

        public ResultsContentOption AssignedNodes { get; }

        public ResultsContentOption AssignedSlabs { get; }

        public ResultsContentOption AssignedColumns { get; }

        public ResultsContentOption AssignedPiles { get; }

        public ResultsContentOption PointLoadsAssignments { get; }

        public ResultsContentOption AreaLoadsAssignments { get; }

        public ResultsContentOption AnalyticalModel { get; }

        public ResultsContentOption AnalyticalModelMesh { get; }

        public ResultsContentOption AnalyticalModelElementGeometry { get; }

        public ResultsContentOption AnalyticalModelElementAssignments { get; }

        public ResultsContentOption AnalyticalModelLoadedElements { get; }

        public ResultsContentOption Results { get; }

        public ResultsContentOption ResultsEnvelope { get; }

        public ResultsContentOption ResultsEnvelopeNodalDisplacements { get; }

        public ResultsContentOption ResultsEnvelopeServiceReactions { get; }

        public ResultsContentOption ResultsEnvelopeServiceReactionsSoilSpringPiles { get; }

        public ResultsContentOption ResultsEnvelopeServiceReactionsRestraints { get; }

        public ResultsContentOption ResultsEnvelopeServiceReactionsSlavedNodes { get; }

        public ResultsContentOption ResultsEnvelopeUltimateReactions { get; }

        public ResultsContentOption ResultsEnvelopeUltimateReactionsSoilSpringPiles { get; }

        public ResultsContentOption ResultsEnvelopeUltimateReactionsRestraints { get; }

        public ResultsContentOption ResultsEnvelopeUltimateReactionsSlavedNodes { get; }

        public ResultsContentOption ResultsEnvelopeSoilDispAndPressure { get; }

        public ResultsContentOption ResultsEnvelopeElementTopMoment { get; }

        public ResultsContentOption ResultsEnvelopeElementBotMoment { get; }

        public ResultsContentOption ResultsEnvelopeElementTopDesignMomentAndReinf { get; }

        public ResultsContentOption ResultsEnvelopeElementBotDesignMomentAndReinf { get; }

        public ResultsContentOption ResultsService { get; }

        public ResultsContentOption ResultsServiceForceVector { get; }

        public ResultsContentOption ResultsServiceDisplacementVector { get; }

        public ResultsContentOption ResultsServiceReactions { get; }

        public ResultsContentOption ResultsServiceSumOfReactions { get; }

        public ResultsContentOption ResultsServiceSoilDispAndPressure { get; }

        public ResultsContentOption ResultsUltimate { get; }

        public ResultsContentOption ResultsUltimateForceVector { get; }

        public ResultsContentOption ResultsUltimateDisplacementVector { get; }

        public ResultsContentOption ResultsUltimateReactions { get; }

        public ResultsContentOption ResultsUltimateSumOfReactions { get; }

        public ResultsContentOption ResultsUltimateElementNodalMoments { get; }

        public ResultsContentOption ResultsSolverMessages { get; }

        /// <summary>
        /// NewOption wraps one source option in a ResultsContentOption, together with the shared
        /// deformatter, the caption, the parent and the header flag. It then attaches a separate
        /// options object configured from that one option. With the defaults (null parent, isHeader
        /// false) the result is an ordinary root-level leaf, so every call in the constructor
        /// passes either a parent or true.
        /// </summary>
        private ResultsContentOption NewOption(Option option, string name, ResultsContentOption parent = null, bool isHeader = false)
        {
            var newOption = new ResultsContentOption(option, this.deformatter, name, parent, isHeader);

            // A new MatsDocumentContentOptions is made on every call, so the sixty-five entries
            // hold sixty-five distinct objects. ReportOptionsHelper fills this object from the
            // single option passed in, not from the constructor's options argument.
            var configuredOptions = new MatsDocumentContentOptions();
            ReportOptionsHelper.SetConfiguredOptions(configuredOptions, option);
            // Options is assigned after the ResultsContentOption constructor runs, so that
            // constructor cannot depend on it.
            newOption.Options = configuredOptions;

            return newOption;
        }
    }
}
