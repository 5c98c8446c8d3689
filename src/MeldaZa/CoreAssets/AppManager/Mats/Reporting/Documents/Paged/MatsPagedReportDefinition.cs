/*
 * Builds the ordered section list of a paged structural report from one page context: a cover,
 * then input, definitions, assignments, analytical model and results groups, and a screenshots
 * page last. Each entry pairs one Option from the context's options with a heading style and a
 * default localized title. Heading-only entries pass no table factory. Table entries pass a
 * factory that receives the report model only when the section calls the delegate it was given.
 * Per-combination service and ultimate results go through OptionTableSection with a
 * CombinationType, and a few tables get a callback that renumbers pages from 1.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Paged
{
  using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Pages;
  using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Assignments;
  using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.AnalyticalModel;
  using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results;
  using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results.Envelope;
  using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
  using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
  using MeldaZa.CoreAssets.Localizer;
  using System;
  using ReportSections;
  using ReportFormatting;
  using SummaryTables;
  using GridLineTables;
  using Elements;
  using Materials;
  using NodeTables;
  using CombinationTables;
  using MeshReport;
  using App.ReportingTables;
  using DisplacementTables;
  using NodalMomentTables;
  using Io;

  /// <summary>
  /// Sealed definition whose whole section list is added in the constructor, through the base Add
  /// and the local helper below.
  /// </summary>
  public sealed class MatsPagedReportDefinition : ReportDefinitionBase
  {
    /// <summary>
    /// Kept so the property and the deferred lambdas can reach Model and Renderer after
    /// construction; readonly, so every lambda sees the same context.
    /// </summary>
    private readonly ReportPageContext _pageContext;

    /// <summary>
    /// The order of the Add calls below is the order sections are handed to the base, so moving a
    /// call moves its section relative to the others.
    /// </summary>
    public MatsPagedReportDefinition(ReportPageContext pageContext)
    {
      // Rejects null before anything else, so no section or lambda built below can hold a null
      // context.
      _pageContext = pageContext ?? throw new ArgumentNullException(nameof(pageContext));

      // Read once; each Add below passes one distinct Option from this object, which the section
      // classes receive alongside their table.
      MatsDocumentContentOptions options = pageContext.Options;

      // The cover is added ahead of every other section.
      Add(new CoverSection(pageContext));

      //Input
      Add(options.Input, Aspose.Words.StyleIdentifier.Heading1,
         Strings.StringProject, null);

      // Local function reaching the renderer through the PageContext property. It is handed as a
      // callback to both load combination tables and the loaded elements table; when it runs is up
      // to those tables.
      void PageRendererRenumberPage() { PageContext.Renderer.RenumberPage(1); }

      // Heading levels nest by style: Heading1 marks a group with a null factory, and Heading2 to
      // Heading4 sit beneath it.
      Add(options.InputGeneralInformation, Aspose.Words.StyleIdentifier.Heading2, Strings.StringGeneral_Information, a => new ProjectHeaderTable(a));
      Add(options.InputSolverOptions, Aspose.Words.StyleIdentifier.Heading2, Strings.StringSolverOptions, a => new SolverParametersTable(a));
      // Passing null as the factory makes the wrapped delegate return null, so this entry
      // contributes only its heading.
      Add(options.Definitions, Aspose.Words.StyleIdentifier.Heading1, Strings.StringDefinitions, null);
      Add(options.InputGridLines, Aspose.Words.StyleIdentifier.Heading2, Strings.StringGridLines_CAMEL, null);
      // The same table type serves both grid line directions; only the boolean differs, with false
      // here and true for the horizontal entry that follows.
      Add(options.InputGridLinesXVertical, Aspose.Words.StyleIdentifier.Heading3, Strings.StringVertical, a => new GridLinesTable(a, false));
      Add(options.InputGridLinesYHorizontal, Aspose.Words.StyleIdentifier.Heading3, Strings.StringHorizontal, a => new GridLinesTable(a, true));
      Add(options.Objects, Aspose.Words.StyleIdentifier.Heading2, Strings.StringObjects, null);
      Add(options.ObjectsSlabs, Aspose.Words.StyleIdentifier.Heading3, Strings.StringSlabs, a => new SlabTable(a));
      Add(options.ObjectsColumns, Aspose.Words.StyleIdentifier.Heading3, Strings.StringColumns, a => new ColumnTable(a));
      Add(options.ObjectsPileProperties, Aspose.Words.StyleIdentifier.Heading3, Strings.StringPileTProperties, a => new PileSpringTable(a));
      Add(options.ObjectsPileGeometry, Aspose.Words.StyleIdentifier.Heading3, Strings.StringPileTGeometry, a => new PileTable(a));
      Add(options.Properties, Aspose.Words.StyleIdentifier.Heading2, Strings.StringProperties, null);
      Add(options.PropertiesSoil, Aspose.Words.StyleIdentifier.Heading3, Strings.StringSoil, a => new SoilTable(a, 2));
      Add(options.PropertiesConcrete, Aspose.Words.StyleIdentifier.Heading3, Strings.StringConcrete, a => new ConcreteTable(a));
      Add(options.PropertiesReinforcement, Aspose.Words.StyleIdentifier.Heading3, Strings.StringReinforcement, a => new ReinforcementTable(a, 2));
      Add(options.PropertiesDesignParameters, Aspose.Words.StyleIdentifier.Heading3, Strings.StringDesignParameters_CAMEL, a => new DesignParametersTable(a));
      Add(options.Restraints, Aspose.Words.StyleIdentifier.Heading2, Strings.StringRestraints, null);
      Add(options.RestraintsNodalSprings, Aspose.Words.StyleIdentifier.Heading3, Strings.StringNodalSprings_CAMEL, a => new NodalSpringsTable(a, 2));
      Add(options.RestraintsSlavedNodes, Aspose.Words.StyleIdentifier.Heading3, Strings.StringSlavedNodes_CAMEL, a => new SlavedNodesTable(a, 2));
      Add(options.LoadCaseCombo, Aspose.Words.StyleIdentifier.Heading2, Strings.StringLoadCaseCombo, null);
      Add(options.LoadCaseComboLoadCases, Aspose.Words.StyleIdentifier.Heading3, Strings.StringLoadCases_CAMEL, a => new LoadCaseTable(a));
      // The service and ultimate combination tables differ only in the second boolean, true here
      // and false on the next line; both receive the renumbering callback.
      Add(options.LoadCaseComboServiceLoadCombinations, Aspose.Words.StyleIdentifier.Heading3, Strings.StringServiceLoadCombinations_CAMEL, a => new LoadCombinationsTable(a, true, true, PageRendererRenumberPage));
      Add(options.LoadCaseComboUltimateLoadCombinations, Aspose.Words.StyleIdentifier.Heading3, Strings.StringUltimateLoadCombinations_CAMEL, a => new LoadCombinationsTable(a, true, false, PageRendererRenumberPage));
      Add(options.Assignments, Aspose.Words.StyleIdentifier.Heading1,
         Strings.StringAssignments, null);
      Add(options.AssignedNodes, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringNodes, a => new NodesTable(a));
      Add(options.AssignedSlabs, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringSlabs, a => new AssignedSlabsTable(a));
      Add(options.AssignedColumns, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringColumns, a => new AssignedColumnsTable(a));
      Add(options.AssignedPiles, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringPiles, a => new AssignedPilesTable(a));
      Add(options.PointLoadsAssignments, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringPointLoads_CAMEL, a => new PointLoadAssignementsTable(a));
      Add(options.AreaLoadsAssignments, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringAreaLoads_CAMEL, a => new AreaLoadAssignmentsTable(a));

      //Analytical Model
      Add(options.AnalyticalModel, Aspose.Words.StyleIdentifier.Heading1,
         Strings.StringAnalyticalModel_CAMEL, null);
      Add(options.AnalyticalModelMesh, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringMesh, a => new MeshSettingsTable(a));
      Add(options.AnalyticalModelElementGeometry, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringElementGeometry_CAMEL, a => new ElementGeometryTable(a));
      Add(options.AnalyticalModelElementAssignments, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringElementProperties, a => new ElementSlabsTable(a));
      // Also gets the renumbering callback, like the two load combination tables above.
      Add(options.AnalyticalModelLoadedElements, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringLoadedElements, a => new LoadedElementsTable(a, true, PageRendererRenumberPage));

      //Results
      Add(options.Results, Aspose.Words.StyleIdentifier.Heading1,
         Strings.StringResults, null);
      // This factory ignores its argument and reads PageContext.Model itself; the helper passes
      // that same model in, so the result is unchanged.
      Add(options.ResultsSolverMessages, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringSolverMessages, a => new SolverMessagesTable(PageContext.Model));

      Add(options.ResultsEnvelope, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringEnvelope, null);
      Add(options.ResultsEnvelopeNodalDisplacements, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringNodalDisplacementEnvelopes, a => new NodalDisplacementTable(a));

      Add(options.ResultsEnvelopeServiceReactions, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringServiceReactions, null);
      // The service and ultimate reaction envelopes reuse the same three table types, and only the
      // CombinationType argument tells them apart.
      Add(options.ResultsEnvelopeServiceReactionsSoilSpringPiles, Aspose.Words.StyleIdentifier.Heading4,
         Strings.StringSoilSpringPiles, a => new SoilSpringsPilesReactionEnvelopeTable(a, CombinationType.Service));
      Add(options.ResultsEnvelopeServiceReactionsRestraints, Aspose.Words.StyleIdentifier.Heading4,
         Strings.StringRestraints, a => new RestraintsReactionEnvelopeTable(a, CombinationType.Service));
      Add(options.ResultsEnvelopeServiceReactionsSlavedNodes, Aspose.Words.StyleIdentifier.Heading4,
         Strings.StringSlavedNodes_CAMEL, a => new SlavedNodesReactionEnvelopeTable(a, CombinationType.Service));

      Add(options.ResultsEnvelopeUltimateReactions, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringUltimateReactions, null);
      Add(options.ResultsEnvelopeUltimateReactionsSoilSpringPiles, Aspose.Words.StyleIdentifier.Heading4,
         Strings.StringSoilSpringPiles, a => new SoilSpringsPilesReactionEnvelopeTable(a, CombinationType.Ultimate));
      Add(options.ResultsEnvelopeUltimateReactionsRestraints, Aspose.Words.StyleIdentifier.Heading4,
         Strings.StringRestraints, a => new RestraintsReactionEnvelopeTable(a, CombinationType.Ultimate));
      Add(options.ResultsEnvelopeUltimateReactionsSlavedNodes, Aspose.Words.StyleIdentifier.Heading4,
         Strings.StringSlavedNodes_CAMEL, a => new SlavedNodesReactionEnvelopeTable(a, CombinationType.Ultimate));

      Add(options.ResultsEnvelopeSoilDispAndPressure, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringSoilDispPressure, a => new SoilDisplacementTable(a));
      // One envelope table type serves both faces; true selects the top entry and false the bottom
      // one below, the same pairing the design moment tables use.
      Add(options.ResultsEnvelopeElementTopMoment, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringElementTopMomentEnvelopes, a => new ElementMomentEnvelopeTable(a, true));
      Add(options.ResultsEnvelopeElementBotMoment, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringElementBottomMomentEnvelopes, a => new ElementMomentEnvelopeTable(a, false));

      Add(options.ResultsEnvelopeElementTopDesignMomentAndReinf, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringElementTopDesignMomentAndReinforcement, a => new ElementDesignMomentsTable(a, true));
      Add(options.ResultsEnvelopeElementBotDesignMomentAndReinf, Aspose.Words.StyleIdentifier.Heading3,
         Strings.StringElementBottomDesignMomentAndReinforcement, a => new ElementDesignMomentsTable(a, false));

      Add(options.ResultsService, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringService, null);
      // These sections take a two-argument factory whose arguments come from OptionTableSection;
      // each table is built from the model plus those two values and the CombinationType given
      // here.
      Add(new OptionTableSection(pageContext, options.ResultsServiceForceVector, Strings.StringForceVector, CombinationType.Service, (a, b) => new NodeForcesTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsServiceDisplacementVector, Strings.StringDisplacementVector, CombinationType.Service, (a, b) => new CombinationDisplacementTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsServiceReactions, Strings.StringReactions, CombinationType.Service, (a, b) => new NodeReactionsTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsServiceSumOfReactions, Strings.StringSumOfReactions, CombinationType.Service, (a, b) => new SumOfReactionsTable(PageContext.Model, a, b)));
      // Qualified by namespace because this soil displacement table differs from the envelope one
      // used earlier, and it takes the model and two extra arguments instead of a single model.
      Add(new OptionTableSection(pageContext, options.ResultsServiceSoilDispAndPressure, Strings.StringSoilDispPressure, CombinationType.Service, (a, b) => new SoilPressureTables.SoilDisplacementTable(PageContext.Model, a, b)));

      Add(options.ResultsUltimate, Aspose.Words.StyleIdentifier.Heading2,
         Strings.StringUltimate, null);
      // The ultimate group repeats the first four service tables with CombinationType.Ultimate,
      // but replaces soil displacement with element nodal moments.
      Add(new OptionTableSection(pageContext, options.ResultsUltimateForceVector, Strings.StringForceVector, CombinationType.Ultimate, (a, b) => new NodeForcesTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsUltimateDisplacementVector, Strings.StringDisplacementVector, CombinationType.Ultimate, (a, b) => new CombinationDisplacementTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsUltimateReactions, Strings.StringReactions, CombinationType.Ultimate, (a, b) => new NodeReactionsTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsUltimateSumOfReactions, Strings.StringSumOfReactions, CombinationType.Ultimate, (a, b) => new SumOfReactionsTable(PageContext.Model, a, b)));
      Add(new OptionTableSection(pageContext, options.ResultsUltimateElementNodalMoments, Strings.StringElementNodalMoments, CombinationType.Ultimate, (a, b) => new ElementNodalMomentsTable(PageContext.Model, a, b)));

      // Added after every results section, so it ends the list.
      Add(new ScreenshootsPage(pageContext));
    }

    /// <summary>
    /// Returns the context checked in the constructor; the deferred lambdas read it when they run,
    /// not at construction.
    /// </summary>
    public ReportPageContext PageContext { get { return _pageContext; } }

    /// <summary>
    /// Wraps one Option, style and title in a SingleTableSection; the factory defaults to null for
    /// heading-only entries.
    /// </summary>
    private void Add(Option option, Aspose.Words.StyleIdentifier style, string defaultTitle, Func<MatsReportingModel, MatsTableBase> factory = null)
    {
      // The factory is not called here; the delegate calls it with the current model only when the
      // section invokes it, and yields null when no factory was given.
      Add(new SingleTableSection(PageContext, option, style, defaultTitle, () => factory?.Invoke(PageContext.Model)));
    }
  }
}
