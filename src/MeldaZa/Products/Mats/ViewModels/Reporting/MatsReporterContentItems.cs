/*
 * Builds a fixed tree of report-content visibility rows from a MatsDocumentContentOptions
 * instance, one ReportContentVisibilityOption per section or sub-section of the report. The
 * constructor pairs each option taken from the input with a localized label and a parent row, so
 * the whole hierarchy is wired up once, at construction, and then exposed through properties.
 * Seven rows have no parent and form the top level: CoverContents, Input, Definitions,
 * Assignments, AnalyticalModel, Results and Screenshoots. Every row is created through NewOption,
 * and a parent row must be assigned before any child that names it.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    /// <summary>
    /// Holds no state beyond the rows it creates; the get-only properties keep the instance
    /// assigned in the constructor for the life of the object.
    /// </summary>
    internal sealed class MatsReporterContentItems
    {
        /// <summary>
        /// Each child reads its parent from a property assigned a few lines earlier, so the order
        /// of statements below matters: moving a child above its parent would read a still-null
        /// property and pass null, which NewOption treats the same as no parent, leaving the child
        /// detached at the top level without any error.
        /// </summary>
        public MatsReporterContentItems(MatsDocumentContentOptions options)
        {
            // A null options object is rejected before any row is created, so the constructor
            // either builds every row or none.
            if (options == null) throw new ArgumentNullException(nameof(options));

            // The combined cover-and-contents row is a top-level header; Cover and Contents below
            // attach to it as non-header children.
            CoverContents = NewOption(options.CoverContents, CoreAssets.Localizer.Strings.StringCoverAndContents, null, true);

            Cover = NewOption(options.Cover, CoreAssets.GUI.Reporter.Core.Resources.Localization.StringCover, CoverContents);
            Contents = NewOption(options.Contents, CoreAssets.GUI.Reporter.Core.Resources.Localization.StringContents, CoverContents);
            // Input and Definitions are separate top-level headers; Input gets only two children,
            // general information and solver options.
            Input = NewOption(options.Input, CoreAssets.Localizer.Strings.StringProject, null, true);
            Definitions = NewOption(options.Definitions, CoreAssets.Localizer.Strings.StringDefinitions, null, true);

            InputGeneralInformation = NewOption(options.InputGeneralInformation, CoreAssets.Localizer.Strings.StringGeneral_Information, Input);
            InputSolverOptions = NewOption(options.InputSolverOptions, CoreAssets.Localizer.Strings.StringSolverOptions, Input);

            // Despite the Input prefix, the grid-line group hangs under Definitions, not Input,
            // and is itself a header whose two children carry the vertical and horizontal labels.
            InputGridLines = NewOption(options.InputGridLines, CoreAssets.Localizer.Strings.StringGridLines_CAMEL, Definitions, true);
            InputGridLinesXVertical = NewOption(options.InputGridLinesXVertical, CoreAssets.Localizer.Strings.StringVertical, InputGridLines);
            InputGridLinesYHorizontal = NewOption(options.InputGridLinesYHorizontal, CoreAssets.Localizer.Strings.StringHorizontal, InputGridLines);

            // Objects, Properties, Restraints and LoadCaseCombo follow the same pattern: a header
            // under Definitions with plain, non-header leaves beneath it.
            Objects = NewOption(options.Objects, CoreAssets.Localizer.Strings.StringObjects, Definitions, true);
            // StringSlabs and StringColumns are used again under Assignments, so rows with equal
            // labels are told apart only by their parent.
            ObjectsSlabs = NewOption(options.ObjectsSlabs, CoreAssets.Localizer.Strings.StringSlabs, Objects);
            ObjectsColumns = NewOption(options.ObjectsColumns, CoreAssets.Localizer.Strings.StringColumns, Objects);
            ObjectsPileProperties = NewOption(options.ObjectsPileProperties, CoreAssets.Localizer.Strings.StringPileTProperties, Objects);
            ObjectsPileGeometry = NewOption(options.ObjectsPileGeometry, CoreAssets.Localizer.Strings.StringPileTGeometry, Objects);

            Properties = NewOption(options.Properties, CoreAssets.Localizer.Strings.StringProperties, Definitions, true);
            PropertiesSoil = NewOption(options.PropertiesSoil, CoreAssets.Localizer.Strings.StringSoil, Properties);
            PropertiesConcrete = NewOption(options.PropertiesConcrete, CoreAssets.Localizer.Strings.StringConcrete, Properties);
            PropertiesReinforcement = NewOption(options.PropertiesReinforcement, CoreAssets.Localizer.Strings.StringReinforcement, Properties);
            PropertiesDesignParameters = NewOption(options.PropertiesDesignParameters, CoreAssets.Localizer.Strings.StringDesignParameters_CAMEL, Properties);

            Restraints = NewOption(options.Restraints, CoreAssets.Localizer.Strings.StringRestraints, Definitions, true);
            RestraintsNodalSprings = NewOption(options.RestraintsNodalSprings, CoreAssets.Localizer.Strings.StringNodalSprings_CAMEL, Restraints);
            RestraintsSlavedNodes = NewOption(options.RestraintsSlavedNodes, CoreAssets.Localizer.Strings.StringSlavedNodes_CAMEL, Restraints);

            LoadCaseCombo = NewOption(options.LoadCaseCombo, CoreAssets.Localizer.Strings.StringLoadCaseCombo, Definitions, true);
            LoadCaseComboLoadCases = NewOption(options.LoadCaseComboLoadCases, CoreAssets.Localizer.Strings.StringLoadCases_CAMEL, LoadCaseCombo);
            LoadCaseComboServiceLoadCombinations = NewOption(options.LoadCaseComboServiceLoadCombinations, CoreAssets.Localizer.Strings.StringServiceLoadCombinations_CAMEL, LoadCaseCombo);
            LoadCaseComboUltimateLoadCombinations = NewOption(options.LoadCaseComboUltimateLoadCombinations, CoreAssets.Localizer.Strings.StringUltimateLoadCombinations_CAMEL, LoadCaseCombo);

            // Assignments is a top-level header whose six leaves include the point-load and
            // area-load assignments, none of them nested further.
            Assignments = NewOption(options.Assignments, CoreAssets.Localizer.Strings.StringAssignments, null, true);
            AssignedNodes = NewOption(options.AssignedNodes, CoreAssets.Localizer.Strings.StringNodes, Assignments);
            AssignedSlabs = NewOption(options.AssignedSlabs, CoreAssets.Localizer.Strings.StringSlabs, Assignments);
            AssignedColumns = NewOption(options.AssignedColumns, CoreAssets.Localizer.Strings.StringColumns, Assignments);
            AssignedPiles = NewOption(options.AssignedPiles, CoreAssets.Localizer.Strings.StringPiles, Assignments);
            PointLoadsAssignments = NewOption(options.PointLoadsAssignments, CoreAssets.Localizer.Strings.StringPointLoads_CAMEL, Assignments);
            AreaLoadsAssignments = NewOption(options.AreaLoadsAssignments, CoreAssets.Localizer.Strings.StringAreaLoads_CAMEL, Assignments);

            // AnalyticalModel is a top-level header with four plain leaves;
            // AnalyticalModelElementAssignments is paired with the StringElementProperties label.
            AnalyticalModel = NewOption(options.AnalyticalModel, CoreAssets.Localizer.Strings.StringAnalyticalModel_CAMEL, null, true);
            AnalyticalModelMesh = NewOption(options.AnalyticalModelMesh, CoreAssets.Localizer.Strings.StringMesh, AnalyticalModel);
            AnalyticalModelElementGeometry = NewOption(options.AnalyticalModelElementGeometry, CoreAssets.Localizer.Strings.StringElementGeometry_CAMEL, AnalyticalModel);
            AnalyticalModelElementAssignments = NewOption(options.AnalyticalModelElementAssignments, CoreAssets.Localizer.Strings.StringElementProperties, AnalyticalModel);
            AnalyticalModelLoadedElements = NewOption(options.AnalyticalModelLoadedElements, CoreAssets.Localizer.Strings.StringLoadedElements, AnalyticalModel);

            // Results is the deepest branch, reaching four levels, for example Results, then
            // ResultsEnvelope, then ResultsEnvelopeServiceReactions, then
            // ResultsEnvelopeServiceReactionsSoilSpringPiles.
            Results = NewOption(options.Results, CoreAssets.Localizer.Strings.StringResults, null, true);

            // The envelope group mixes plain leaves with two nested header groups, service
            // reactions and ultimate reactions, each given the same three children: soil-spring
            // piles, restraints and slaved nodes.
            ResultsEnvelope = NewOption(options.ResultsEnvelope, CoreAssets.Localizer.Strings.StringEnvelope, Results, true);
            ResultsEnvelopeNodalDisplacements = NewOption(options.ResultsEnvelopeNodalDisplacements, CoreAssets.Localizer.Strings.StringNodalDisplacements, ResultsEnvelope);
            // Must stay above the three lines that pass it as parent, or those rows lose their
            // link to it.
            ResultsEnvelopeServiceReactions = NewOption(options.ResultsEnvelopeServiceReactions, CoreAssets.Localizer.Strings.StringServiceReactions, ResultsEnvelope, true);
            ResultsEnvelopeServiceReactionsSoilSpringPiles = NewOption(options.ResultsEnvelopeServiceReactionsSoilSpringPiles, CoreAssets.Localizer.Strings.StringSoilSpringPiles, ResultsEnvelopeServiceReactions);
            ResultsEnvelopeServiceReactionsRestraints = NewOption(options.ResultsEnvelopeServiceReactionsRestraints, CoreAssets.Localizer.Strings.StringRestraints, ResultsEnvelopeServiceReactions);
            ResultsEnvelopeServiceReactionsSlavedNodes = NewOption(options.ResultsEnvelopeServiceReactionsSlavedNodes, CoreAssets.Localizer.Strings.StringSlavedNodes_CAMEL, ResultsEnvelopeServiceReactions);
            // Reuses the same three child labels as the service reactions group; only the parent
            // distinguishes the two sets.
            ResultsEnvelopeUltimateReactions = NewOption(options.ResultsEnvelopeUltimateReactions, CoreAssets.Localizer.Strings.StringUltimateReactions, ResultsEnvelope, true);
            ResultsEnvelopeUltimateReactionsSoilSpringPiles = NewOption(options.ResultsEnvelopeUltimateReactionsSoilSpringPiles, CoreAssets.Localizer.Strings.StringSoilSpringPiles, ResultsEnvelopeUltimateReactions);
            ResultsEnvelopeUltimateReactionsRestraints = NewOption(options.ResultsEnvelopeUltimateReactionsRestraints, CoreAssets.Localizer.Strings.StringRestraints, ResultsEnvelopeUltimateReactions);
            ResultsEnvelopeUltimateReactionsSlavedNodes = NewOption(options.ResultsEnvelopeUltimateReactionsSlavedNodes, CoreAssets.Localizer.Strings.StringSlavedNodes_CAMEL, ResultsEnvelopeUltimateReactions);
            ResultsEnvelopeSoilDispAndPressure = NewOption(options.ResultsEnvelopeSoilDispAndPressure, CoreAssets.Localizer.Strings.StringSoilDispPressure, ResultsEnvelope);
            ResultsEnvelopeElementTopMoment = NewOption(options.ResultsEnvelopeElementTopMoment, CoreAssets.Localizer.Strings.StringElementTopMoment, ResultsEnvelope);
            ResultsEnvelopeElementBotMoment = NewOption(options.ResultsEnvelopeElementBotMoment, CoreAssets.Localizer.Strings.StringElementBotMoment, ResultsEnvelope);
            // Only this label and the next go through the Dot extension before being passed on;
            // every other label is used unchanged.
            ResultsEnvelopeElementTopDesignMomentAndReinf = NewOption(options.ResultsEnvelopeElementTopDesignMomentAndReinf, CoreAssets.Localizer.Strings.StringElementTopDesignMomentReinf.Dot(), ResultsEnvelope);
            ResultsEnvelopeElementBotDesignMomentAndReinf = NewOption(options.ResultsEnvelopeElementBotDesignMomentAndReinf, CoreAssets.Localizer.Strings.StringElementBotDesignMomentReinf.Dot(), ResultsEnvelope);

            // Unlike the envelope branch, every child of the service group, and of the ultimate
            // group further down, is created with isHeader set to true, and none of them is used
            // as a parent in this constructor.
            ResultsService = NewOption(options.ResultsService, CoreAssets.Localizer.Strings.StringService, Results, true);
            ResultsServiceForceVector = NewOption(options.ResultsServiceForceVector, CoreAssets.Localizer.Strings.StringForceVector, ResultsService, true);
            ResultsServiceDisplacementVector = NewOption(options.ResultsServiceDisplacementVector, CoreAssets.Localizer.Strings.StringDisplacementVector, ResultsService, true);
            ResultsServiceReactions = NewOption(options.ResultsServiceReactions, CoreAssets.Localizer.Strings.StringReactions, ResultsService, true);
            ResultsServiceSumOfReactions = NewOption(options.ResultsServiceSumOfReactions, CoreAssets.Localizer.Strings.StringSumOfReactions, ResultsService, true);
            ResultsServiceSoilDispAndPressure = NewOption(options.ResultsServiceSoilDispAndPressure, CoreAssets.Localizer.Strings.StringSoilDispPressure, ResultsService, true);

            // The ultimate group mirrors the service group except that its last row is element
            // nodal moments instead of soil displacement and pressure.
            ResultsUltimate = NewOption(options.ResultsUltimate, CoreAssets.Localizer.Strings.StringUltimate, Results, true);
            ResultsUltimateForceVector = NewOption(options.ResultsUltimateForceVector, CoreAssets.Localizer.Strings.StringForceVector, ResultsUltimate, true);
            ResultsUltimateDisplacementVector = NewOption(options.ResultsUltimateDisplacementVector, CoreAssets.Localizer.Strings.StringDisplacementVector, ResultsUltimate, true);
            ResultsUltimateReactions = NewOption(options.ResultsUltimateReactions, CoreAssets.Localizer.Strings.StringReactions, ResultsUltimate, true);
            ResultsUltimateSumOfReactions = NewOption(options.ResultsUltimateSumOfReactions, CoreAssets.Localizer.Strings.StringSumOfReactions, ResultsUltimate, true);
            ResultsUltimateElementNodalMoments = NewOption(options.ResultsUltimateElementNodalMoments, CoreAssets.Localizer.Strings.StringElementNodalMoments, ResultsUltimate, true);

            // A top-level header with no children; nothing names it as parent, so its position in
            // the sequence does not affect any other row.
            Screenshoots = NewOption(options.Screenshoots, CoreAssets.Localizer.Strings.StringScreenshots, null, true);
        }

        /// <summary>
        /// CoverContents, Cover and Contents are the only rows with public setters. Replacing
        /// CoverContents after construction does not update Cover or Contents, which were already
        /// given the earlier instance as their parent.
        /// </summary>
        public ReportContentVisibilityOption CoverContents { get; set; }

        /// <summary>
        /// Assigning a new row here changes only what this object exposes; nothing in this class
        /// links the new row to CoverContents.
        /// </summary>
        public ReportContentVisibilityOption Cover { get; set; }
        public ReportContentVisibilityOption Contents { get; set; }
        /// <summary>
        /// This and all remaining rows are get-only, so they can only be assigned in the
        /// constructor above.
        /// </summary>
        public ReportContentVisibilityOption Input { get; }
        public ReportContentVisibilityOption Definitions { get; }

        public ReportContentVisibilityOption InputGeneralInformation { get; }
        public ReportContentVisibilityOption InputSolverOptions { get; }
        public ReportContentVisibilityOption InputGridLines { get; }
        public ReportContentVisibilityOption InputGridLinesXVertical { get; }
        public ReportContentVisibilityOption InputGridLinesYHorizontal { get; }

        public ReportContentVisibilityOption Objects { get; }
        public ReportContentVisibilityOption ObjectsSlabs { get; }
        public ReportContentVisibilityOption ObjectsColumns { get; }
        public ReportContentVisibilityOption ObjectsPileProperties { get; }
        public ReportContentVisibilityOption ObjectsPileGeometry { get; }

        public ReportContentVisibilityOption Properties { get; }
        public ReportContentVisibilityOption PropertiesSoil { get; }
        public ReportContentVisibilityOption PropertiesConcrete { get; }
        public ReportContentVisibilityOption PropertiesReinforcement { get; }
        public ReportContentVisibilityOption PropertiesDesignParameters { get; }

        public ReportContentVisibilityOption Restraints { get; }
        public ReportContentVisibilityOption RestraintsNodalSprings { get; }
        public ReportContentVisibilityOption RestraintsSlavedNodes { get; }

        public ReportContentVisibilityOption LoadCaseCombo { get; }
        public ReportContentVisibilityOption LoadCaseComboLoadCases { get; }
        public ReportContentVisibilityOption LoadCaseComboServiceLoadCombinations { get; }
        public ReportContentVisibilityOption LoadCaseComboUltimateLoadCombinations { get; }

        public ReportContentVisibilityOption Assignments { get; }
        public ReportContentVisibilityOption AssignedNodes { get; }
        public ReportContentVisibilityOption AssignedSlabs { get; }
        public ReportContentVisibilityOption AssignedColumns { get; }
        public ReportContentVisibilityOption AssignedPiles { get; }
        public ReportContentVisibilityOption PointLoadsAssignments { get; }
        public ReportContentVisibilityOption AreaLoadsAssignments { get; }

        public ReportContentVisibilityOption AnalyticalModel { get; }
        public ReportContentVisibilityOption AnalyticalModelMesh { get; }
        public ReportContentVisibilityOption AnalyticalModelElementGeometry { get; }
        public ReportContentVisibilityOption AnalyticalModelElementAssignments { get; }
        public ReportContentVisibilityOption AnalyticalModelLoadedElements { get; }

        /// <summary>
        /// Has exactly three children in this tree: ResultsEnvelope, ResultsService and
        /// ResultsUltimate.
        /// </summary>
        public ReportContentVisibilityOption Results { get; }

        public ReportContentVisibilityOption ResultsEnvelope { get; }
        public ReportContentVisibilityOption ResultsEnvelopeNodalDisplacements { get; }
        public ReportContentVisibilityOption ResultsEnvelopeServiceReactions { get; }
        public ReportContentVisibilityOption ResultsEnvelopeServiceReactionsSoilSpringPiles { get; }
        public ReportContentVisibilityOption ResultsEnvelopeServiceReactionsRestraints { get; }
        public ReportContentVisibilityOption ResultsEnvelopeServiceReactionsSlavedNodes { get; }
        public ReportContentVisibilityOption ResultsEnvelopeUltimateReactions { get; }
        public ReportContentVisibilityOption ResultsEnvelopeUltimateReactionsSoilSpringPiles { get; }
        public ReportContentVisibilityOption ResultsEnvelopeUltimateReactionsRestraints { get; }
        public ReportContentVisibilityOption ResultsEnvelopeUltimateReactionsSlavedNodes { get; }
        public ReportContentVisibilityOption ResultsEnvelopeSoilDispAndPressure { get; }
        public ReportContentVisibilityOption ResultsEnvelopeElementTopMoment { get; }
        public ReportContentVisibilityOption ResultsEnvelopeElementBotMoment { get; }
        public ReportContentVisibilityOption ResultsEnvelopeElementTopDesignMomentAndReinf { get; }
        public ReportContentVisibilityOption ResultsEnvelopeElementBotDesignMomentAndReinf { get; }


        public ReportContentVisibilityOption ResultsService { get; }
        public ReportContentVisibilityOption ResultsServiceForceVector { get; }
        public ReportContentVisibilityOption ResultsServiceDisplacementVector { get; }
        public ReportContentVisibilityOption ResultsServiceReactions { get; }
        public ReportContentVisibilityOption ResultsServiceSumOfReactions { get; }
        public ReportContentVisibilityOption ResultsServiceSoilDispAndPressure { get; }

        public ReportContentVisibilityOption ResultsUltimate { get; }
        public ReportContentVisibilityOption ResultsUltimateForceVector { get; }
        public ReportContentVisibilityOption ResultsUltimateDisplacementVector { get; }
        public ReportContentVisibilityOption ResultsUltimateReactions { get; }
        public ReportContentVisibilityOption ResultsUltimateSumOfReactions { get; }
        public ReportContentVisibilityOption ResultsUltimateElementNodalMoments { get; }

        public ReportContentVisibilityOption Screenshoots { get; }

        /// <summary>
        /// Thin factory used for every row in the constructor; parent defaults to null for a
        /// top-level row and isHeader to false, so a plain leaf needs only the option, label and
        /// parent. It reads no instance state.
        /// </summary>
        private ReportContentVisibilityOption NewOption(CoreAssets.GUI.Reporter.Core.Data.Option option, string label, ReportContentVisibilityOption parent = null, bool isHeader = false)
        {
            // Arguments are forwarded in the same order with no checks, so a null option or label
            // reaches the row constructor as given.
            return new ReportContentVisibilityOption(option, label, parent, isHeader);
        }
    }
}
