/*
 * Builds the fixed tree of report sections for the Mats report and answers the reporting base
 * class's questions about it. The constructor creates every section as an IdentifiedOption with a
 * parent, an optional id and a bookmark name. Parents are created before their children, and
 * non-blank ids are checked for uniqueness as they are created. GetBookmarkName later maps any of
 * these options to a bookmark string. It builds a name table once, by reflection over the public
 * Option properties, and then prefers the option's id, then the property name, then its stored
 * bookmark name. The override methods tell the base class which sections are the cover, the
 * contents and the front matter.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering;
using ReportHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting
{
    /// <summary>
    /// Holds one Option per report section, and one public getter per section that returns that
    /// same instance. It also holds the table-splitting flag and the lookup state used by
    /// GetBookmarkName and NewOption.
    /// </summary>
    public sealed class MatsDocumentContentOptions : DocumentContentOptionsCore
    {
        /// <summary>
        /// Each section field is assigned exactly once, in the constructor, and is never reassigned
        /// because it is readonly.
        /// </summary>
        private readonly Option coverContents;
        private readonly Option cover;
        private readonly Option contents;
        private readonly Option input;
        private readonly Option inputGeneralInformation;
        private readonly Option inputSolverOptions;
        private readonly Option definitions;
        private readonly Option inputGridLines;
        private readonly Option inputGridLinesXVertical;
        private readonly Option inputGridLinesYHorizontal;
        private readonly Option objects;
        private readonly Option objectsSlabs;
        private readonly Option objectsColumns;
        private readonly Option objectsPileProperties;
        private readonly Option objectsPileGeometry;
        private readonly Option properties;
        private readonly Option propertiesSoil;
        private readonly Option propertiesConcrete;
        private readonly Option propertiesReinforcement;
        private readonly Option propertiesDesignParameters;
        private readonly Option restraints;
        private readonly Option restraintsNodalSprings;
        private readonly Option restraintsSlavedNodes;
        private readonly Option loadCaseCombo;
        private readonly Option loadCaseComboLoadCases;
        private readonly Option loadCaseComboServiceLoadCombinations;
        private readonly Option loadCaseComboUltimateLoadCombinations;
        private readonly Option assignments;
        private readonly Option assignedNodes;
        private readonly Option assignedSlabs;
        private readonly Option assignedColumns;
        private readonly Option assignedPiles;
        private readonly Option pointLoadsAssignments;
        private readonly Option areaLoadsAssignments;
        private readonly Option analyticalModel;
        private readonly Option analyticalModelMesh;
        private readonly Option analyticalModelElementGeometry;
        private readonly Option analyticalModelElementAssignments;
        private readonly Option analyticalModelLoadedElements;
        private readonly Option results;
        private readonly Option resultsEnvelope;
        private readonly Option resultsEnvelopeNodalDisplacements;
        private readonly Option resultsEnvelopeServiceReactions;
        private readonly Option resultsEnvelopeServiceReactionsSoilSpringPiles;
        private readonly Option resultsEnvelopeServiceReactionsRestraints;
        private readonly Option resultsEnvelopeServiceReactionsSlavedNodes;
        private readonly Option resultsEnvelopeUltimateReactions;
        private readonly Option resultsEnvelopeUltimateReactionsSoilSpringPiles;
        private readonly Option resultsEnvelopeUltimateReactionsRestraints;
        private readonly Option resultsEnvelopeUltimateReactionsSlavedNodes;
        private readonly Option resultsEnvelopeSoilDispAndPressure;
        private readonly Option resultsEnvelopeElementTopMoment;
        private readonly Option resultsEnvelopeElementBotMoment;
        private readonly Option resultsEnvelopeElementTopDesignMomentAndReinf;
        private readonly Option resultsEnvelopeElementBotDesignMomentAndReinf;
        private readonly Option resultsService;
        private readonly Option resultsServiceForceVector;
        private readonly Option resultsServiceDisplacementVector;
        private readonly Option resultsServiceReactions;
        private readonly Option resultsServiceSumOfReactions;
        private readonly Option resultsServiceSoilDispAndPressure;
        private readonly Option resultsUltimate;
        private readonly Option resultsUltimateForceVector;
        private readonly Option resultsUltimateDisplacementVector;
        private readonly Option resultsUltimateReactions;
        private readonly Option resultsUltimateSumOfReactions;
        private readonly Option resultsUltimateElementNodalMoments;
        private readonly Option resultsSolverMessages;
        private readonly Option screenshoots;

        /// <summary>
        /// Set to true by the constructor. Nothing in this class reads it apart from its own
        /// property.
        /// </summary>
        private bool splitLongTables;
        /// <summary>
        /// Cache from option to public property name. It is empty until the first GetBookmarkName
        /// call fills it.
        /// </summary>
        private readonly Dictionary<Option, string> bookmarkNamesByOption = new Dictionary<Option, string>();
        /// <summary>
        /// Holds every non-blank id passed to NewOption, so a repeated id is rejected. Null or
        /// whitespace ids are never added, which lets the many section headers without ids coexist.
        /// </summary>
        private readonly HashSet<string> usedIds = new HashSet<string>();

        /// <summary>
        /// Order matters here. Each child reads its parent through a getter, and the getter returns
        /// the backing field. If a child were created before its parent's field was assigned, it
        /// would get a null parent and silently become a top-level section. usedIds is a field
        /// initializer, so it exists before the first NewOption call.
        /// </summary>
        public MatsDocumentContentOptions()
        {
            // Top-level group with no id. Cover and Contents below hang under it, and
            // IsFrontMatterOption treats all three as front matter.
            coverContents = NewOption(null, null, "SP_COVCON");
            cover = NewOption(CoverContents, null, "SP_COV");
            contents = NewOption(CoverContents, null, "SP_CON");
            // Options with a null id, like this one, get the property name ("Input") from
            // GetBookmarkName. Options with an id, like the two children below, get the id string
            // itself.
            input = NewOption(null, null, "SP_INP");
            inputGeneralInformation = NewOption(Input, "InputGeneralInformation", "SP_INP_GI");
            inputSolverOptions = NewOption(Input, "InputSolverOptions", "SP_INP_SO");
            definitions = NewOption(null, null, "SP_DEF");
            // Grid lines are attached to Definitions, which is assigned on the previous line, not
            // to Input, even though the field name starts with "input".
            inputGridLines = NewOption(Definitions, null, "SP_INP_GRID");
            inputGridLinesXVertical = NewOption(InputGridLines, "InputGridLinesXVertical", "SP_INP_GRID_X");
            inputGridLinesYHorizontal = NewOption(InputGridLines, "InputGridLinesYHorizontal", "SP_INP_GRID_Y");
            objects = NewOption(Definitions, null, "SP_OBJECTS");
            objectsSlabs = NewOption(Objects, "ObjectsSlabs", "SP_OBJ_SLB");
            // The id is used verbatim as the bookmark, so the returned name is
            // "A7.ObjectsColumns", not "ObjectsColumns". The uniqueness check compares the full
            // string.
            objectsColumns = NewOption(Objects, "A7.ObjectsColumns", "SP_OBJ_COL");
            objectsPileProperties = NewOption(Objects, "A10.ObjectsPileProperties", "SP_OBJ_PILES_PROP");
            objectsPileGeometry = NewOption(Objects, "A10_2.ObjectsPileGeometry", "SP_OBJ_PILES_GEOM");
            properties = NewOption(Definitions, null, "SP_PROPERTIES");
            propertiesSoil = NewOption(Properties, "A3.PropertiesSoil", "SP_PROP_SOIL");
            propertiesConcrete = NewOption(Properties, "A4.PropertiesConcrete", "SP_PROP_CONC");
            propertiesReinforcement = NewOption(Properties, "A5.PropertiesReinforcement", "SP_PROP_REINF");
            propertiesDesignParameters = NewOption(Properties, "A6.PropertiesDesignParameters", "SP_PROP_DES_PAR");
            restraints = NewOption(Definitions, null, "SP_RESTRAINTS");
            restraintsNodalSprings = NewOption(Restraints, "A8.RestraintsNodalSprings", "SP_RESTTR_NODAL_SPR");
            restraintsSlavedNodes = NewOption(Restraints, "A9.RestraintsSlavedNodes", "SP_RESTR_SLAV_NODES");
            loadCaseCombo = NewOption(Definitions, null, "SP_LOAD_CASE_COMBO");
            loadCaseComboLoadCases = NewOption(LoadCaseCombo, "LoadCaseComboLoadCases", "SP_LCC_LOAD_CASES");
            loadCaseComboServiceLoadCombinations = NewOption(LoadCaseCombo, "LoadCaseComboServiceLoadCombinations", "SP_LCC_SR_LD_COMB");
            loadCaseComboUltimateLoadCombinations = NewOption(LoadCaseCombo, "LoadCaseComboUltimateLoadCombinations", "SP_LCC_ULT_LD_COMB");
            // Assignments is a root like Input and Definitions. Its six children all carry ids, so
            // each child's bookmark is its id.
            assignments = NewOption(null, null, "SP_ASSIGNMENTS");
            assignedNodes = NewOption(Assignments, "AssignedNodes", "SP_ASSIGNMENTS_NODES");
            assignedSlabs = NewOption(Assignments, "AssignedSlabs", "SP_ASSIGNMENTS_SLABS");
            assignedColumns = NewOption(Assignments, "AssignedColumns", "SP_ASSIGNMENTS_COLUMNS");
            assignedPiles = NewOption(Assignments, "AssignedPiles", "SP_ASSIGNMENTS_PILES");
            pointLoadsAssignments = NewOption(Assignments, "PointLoadsAssignments", "SP_ASSIGNMENTS_POINT_LOAD");
            // GetBookmarkName returns this id string exactly as written here, because a non-blank
            // id takes precedence over the property name "AreaLoadsAssignments".
            areaLoadsAssignments = NewOption(Assignments, "AreaLoadAsssignments", "SP_ASSIGNMENTS_AREA_LOAD");
            analyticalModel = NewOption(null, null, "SP_AM");
            analyticalModelMesh = NewOption(AnalyticalModel, "AnalyticalModelMesh", "SP_AM_MESH");
            analyticalModelElementGeometry = NewOption(AnalyticalModel, "A19.AnalyticalModelElementGeometry", "SP_AM_EG");
            analyticalModelElementAssignments = NewOption(AnalyticalModel, "A20.AnalyticalModelElementAssignments", "SP_AM_EASS");
            analyticalModelLoadedElements = NewOption(AnalyticalModel, "A21.AnalyticalModelLoadedElements", "SP_AM_LE");
            // Results is the deepest branch. For example, Results > ResultsEnvelope >
            // ResultsEnvelopeServiceReactions > the soil-spring-pile leaf is four levels deep.
            results = NewOption(null, null, "SP_RES");
            resultsEnvelope = NewOption(Results, null, "SP_RES_ENV");
            resultsEnvelopeNodalDisplacements = NewOption(ResultsEnvelope, "C1.ResultsEnvelopeNodalDisplacements", "SP_RES_ENV_ND");
            // An intermediate header with no id, whose bookmark is therefore the property name. It
            // must exist before the three leaves below that name it as parent.
            resultsEnvelopeServiceReactions = NewOption(ResultsEnvelope, null, "SP_RES_ENV_SR");
            resultsEnvelopeServiceReactionsSoilSpringPiles = NewOption(ResultsEnvelopeServiceReactions, "C2_SERVICE_1.ResultsEnvelopeServiceReactionsSoilSpringPiles", "SP_RES_ENV_SR_SSP");
            resultsEnvelopeServiceReactionsRestraints = NewOption(ResultsEnvelopeServiceReactions, "C2_SERVICE_2.ResultsEnvelopeServiceReactionsRestraints", "SP_RES_ENV_SR_RS");
            resultsEnvelopeServiceReactionsSlavedNodes = NewOption(ResultsEnvelopeServiceReactions, "C2_SERVICE_3.ResultsEnvelopeServiceReactionsSlavedNodes", "SP_RES_ENV_SR_SN");
            resultsEnvelopeUltimateReactions = NewOption(ResultsEnvelope, null, "SP_RES_ENV_UR");
            resultsEnvelopeUltimateReactionsSoilSpringPiles = NewOption(ResultsEnvelopeUltimateReactions, "C2_ULTIMATE_1.ResultsEnvelopeUltimateReactionsSoilSpringPiles", "SP_RES_ENV_UR_SSP");
            resultsEnvelopeUltimateReactionsRestraints = NewOption(ResultsEnvelopeUltimateReactions, "C2_ULTIMATE_2.ResultsEnvelopeUltimateReactionsRestraints", "SP_RES_ENV_UR_RS");
            resultsEnvelopeUltimateReactionsSlavedNodes = NewOption(ResultsEnvelopeUltimateReactions, "C2_ULTIMATE_3.ResultsEnvelopeUltimateReactionsSlavedNodes", "SP_RES_ENV_UR_SN");
            resultsEnvelopeSoilDispAndPressure = NewOption(ResultsEnvelope, "C3.ResultsEnvelopeSoilDispAndPressure", "SP_RES_ENV_SDAP");
            resultsEnvelopeElementTopMoment = NewOption(ResultsEnvelope, "C4a.ResultsEnvelopeElementTopMoment", "SP_RES_ENV_ETM");
            resultsEnvelopeElementBotMoment = NewOption(ResultsEnvelope, "C4b.ResultsEnvelopeElementBotMoment", "SP_RES_ENV_EBM");
            resultsEnvelopeElementTopDesignMomentAndReinf = NewOption(ResultsEnvelope, "C5a.ResultsEnvelopeElementTopDesignMomentAndReinf", "SP_RES_ENV_ETDMAR");
            resultsEnvelopeElementBotDesignMomentAndReinf = NewOption(ResultsEnvelope, "C5b.ResultsEnvelopeElementBotDesignMomentAndReinf", "SP_RES_ENV_EBDMAR");
            resultsService = NewOption(Results, null, "SP_RES_RS");
            // Service and ultimate leaves use parallel ids such as "B1_SERVICE" and "B1_ULTIMATE".
            // They differ as strings, so the uniqueness check in NewOption passes.
            resultsServiceForceVector = NewOption(ResultsService, "B1_SERVICE", "SP_RES_RS_FV");
            resultsServiceDisplacementVector = NewOption(ResultsService, "B2_SERVICE", "SP_RES_RS_DV");
            resultsServiceReactions = NewOption(ResultsService, "B3_SERVICE_REACTIONS", "SP_RES_RS_R");
            resultsServiceSumOfReactions = NewOption(ResultsService, "B3_SERVICE_2_SUM", "SP_RES_RS_SOR");
            resultsServiceSoilDispAndPressure = NewOption(ResultsService, "B4_SERVICE", "SP_RES_RS_SDAP");
            resultsUltimate = NewOption(Results, null, "SP_RES_RU");
            resultsUltimateForceVector = NewOption(ResultsUltimate, "B1_ULTIMATE", "SP_RES_RU_FV");
            resultsUltimateDisplacementVector = NewOption(ResultsUltimate, "B2_ULTIMATE", "SP_RES_RU_DV");
            resultsUltimateReactions = NewOption(ResultsUltimate, "B3_ULTIMATE_REACTIONS", "SP_RES_RU_R");
            resultsUltimateSumOfReactions = NewOption(ResultsUltimate, "B3_ULTIMATE_2_SUM", "SP_RES_RU_SOR");
            resultsUltimateElementNodalMoments = NewOption(ResultsUltimate, "B5_ULTIMATE", "SP_RES_RU_ENM");
            // A direct child of Results with no id. RemoveSolverMessagesFromResults can later
            // detach it from Results' children.
            resultsSolverMessages = NewOption(Results, null, "SP_RES_MSG");
            // Last root section. It has no id, so its bookmark from GetBookmarkName is
            // "Screenshoots".
            screenshoots = NewOption(null, null, "SP_SCREENSOOTS");

            // Goes through the property setter, so the default of the flag is true.
            SplitLongTables = true;
        }

        /// <summary>
        /// These getters only return their fields. GetBookmarkName finds them by reflection, so
        /// renaming a property changes the bookmark of any option without an id, such as
        /// "CoverContents".
        /// </summary>
        public Option CoverContents
        {
            get { return coverContents; }
        }

        public Option Cover
        {
            get { return cover; }
        }

        public Option Contents
        {
            get { return contents; }
        }

        public Option Input
        {
            get { return input; }
        }

        public Option InputGeneralInformation
        {
            get { return inputGeneralInformation; }
        }

        public Option InputSolverOptions
        {
            get { return inputSolverOptions; }
        }

        public Option Definitions
        {
            get { return definitions; }
        }

        public Option InputGridLines
        {
            get { return inputGridLines; }
        }

        public Option InputGridLinesXVertical
        {
            get { return inputGridLinesXVertical; }
        }

        public Option InputGridLinesYHorizontal
        {
            get { return inputGridLinesYHorizontal; }
        }

        public Option Objects
        {
            get { return objects; }
        }

        public Option ObjectsSlabs
        {
            get { return objectsSlabs; }
        }

        public Option ObjectsColumns
        {
            get { return objectsColumns; }
        }

        public Option ObjectsPileProperties
        {
            get { return objectsPileProperties; }
        }

        public Option ObjectsPileGeometry
        {
            get { return objectsPileGeometry; }
        }

        public Option Properties
        {
            get { return properties; }
        }

        public Option PropertiesSoil
        {
            get { return propertiesSoil; }
        }

        public Option PropertiesConcrete
        {
            get { return propertiesConcrete; }
        }

        public Option PropertiesReinforcement
        {
            get { return propertiesReinforcement; }
        }

        public Option PropertiesDesignParameters
        {
            get { return propertiesDesignParameters; }
        }

        public Option Restraints
        {
            get { return restraints; }
        }

        public Option RestraintsNodalSprings
        {
            get { return restraintsNodalSprings; }
        }

        public Option RestraintsSlavedNodes
        {
            get { return restraintsSlavedNodes; }
        }

        public Option LoadCaseCombo
        {
            get { return loadCaseCombo; }
        }

        public Option LoadCaseComboLoadCases
        {
            get { return loadCaseComboLoadCases; }
        }

        public Option LoadCaseComboServiceLoadCombinations
        {
            get { return loadCaseComboServiceLoadCombinations; }
        }

        public Option LoadCaseComboUltimateLoadCombinations
        {
            get { return loadCaseComboUltimateLoadCombinations; }
        }

        public Option Assignments
        {
            get { return assignments; }
        }

        public Option AssignedNodes
        {
            get { return assignedNodes; }
        }

        public Option AssignedSlabs
        {
            get { return assignedSlabs; }
        }

        public Option AssignedColumns
        {
            get { return assignedColumns; }
        }

        public Option AssignedPiles
        {
            get { return assignedPiles; }
        }

        public Option PointLoadsAssignments
        {
            get { return pointLoadsAssignments; }
        }

        public Option AreaLoadsAssignments
        {
            get { return areaLoadsAssignments; }
        }

        public Option AnalyticalModel
        {
            get { return analyticalModel; }
        }

        public Option AnalyticalModelMesh
        {
            get { return analyticalModelMesh; }
        }

        public Option AnalyticalModelElementGeometry
        {
            get { return analyticalModelElementGeometry; }
        }

        public Option AnalyticalModelElementAssignments
        {
            get { return analyticalModelElementAssignments; }
        }

        public Option AnalyticalModelLoadedElements
        {
            get { return analyticalModelLoadedElements; }
        }

        public Option Results
        {
            get { return results; }
        }

        public Option ResultsEnvelope
        {
            get { return resultsEnvelope; }
        }

        public Option ResultsEnvelopeNodalDisplacements
        {
            get { return resultsEnvelopeNodalDisplacements; }
        }

        public Option ResultsEnvelopeServiceReactions
        {
            get { return resultsEnvelopeServiceReactions; }
        }

        public Option ResultsEnvelopeServiceReactionsSoilSpringPiles
        {
            get { return resultsEnvelopeServiceReactionsSoilSpringPiles; }
        }

        public Option ResultsEnvelopeServiceReactionsRestraints
        {
            get { return resultsEnvelopeServiceReactionsRestraints; }
        }

        public Option ResultsEnvelopeServiceReactionsSlavedNodes
        {
            get { return resultsEnvelopeServiceReactionsSlavedNodes; }
        }

        public Option ResultsEnvelopeUltimateReactions
        {
            get { return resultsEnvelopeUltimateReactions; }
        }

        public Option ResultsEnvelopeUltimateReactionsSoilSpringPiles
        {
            get { return resultsEnvelopeUltimateReactionsSoilSpringPiles; }
        }

        public Option ResultsEnvelopeUltimateReactionsRestraints
        {
            get { return resultsEnvelopeUltimateReactionsRestraints; }
        }

        public Option ResultsEnvelopeUltimateReactionsSlavedNodes
        {
            get { return resultsEnvelopeUltimateReactionsSlavedNodes; }
        }

        public Option ResultsEnvelopeSoilDispAndPressure
        {
            get { return resultsEnvelopeSoilDispAndPressure; }
        }

        public Option ResultsEnvelopeElementTopMoment
        {
            get { return resultsEnvelopeElementTopMoment; }
        }

        public Option ResultsEnvelopeElementBotMoment
        {
            get { return resultsEnvelopeElementBotMoment; }
        }

        public Option ResultsEnvelopeElementTopDesignMomentAndReinf
        {
            get { return resultsEnvelopeElementTopDesignMomentAndReinf; }
        }

        public Option ResultsEnvelopeElementBotDesignMomentAndReinf
        {
            get { return resultsEnvelopeElementBotDesignMomentAndReinf; }
        }

        public Option ResultsService
        {
            get { return resultsService; }
        }

        public Option ResultsServiceForceVector
        {
            get { return resultsServiceForceVector; }
        }

        public Option ResultsServiceDisplacementVector
        {
            get { return resultsServiceDisplacementVector; }
        }

        public Option ResultsServiceReactions
        {
            get { return resultsServiceReactions; }
        }

        public Option ResultsServiceSumOfReactions
        {
            get { return resultsServiceSumOfReactions; }
        }

        public Option ResultsServiceSoilDispAndPressure
        {
            get { return resultsServiceSoilDispAndPressure; }
        }

        public Option ResultsUltimate
        {
            get { return resultsUltimate; }
        }

        public Option ResultsUltimateForceVector
        {
            get { return resultsUltimateForceVector; }
        }

        public Option ResultsUltimateDisplacementVector
        {
            get { return resultsUltimateDisplacementVector; }
        }

        public Option ResultsUltimateReactions
        {
            get { return resultsUltimateReactions; }
        }

        public Option ResultsUltimateSumOfReactions
        {
            get { return resultsUltimateSumOfReactions; }
        }

        public Option ResultsUltimateElementNodalMoments
        {
            get { return resultsUltimateElementNodalMoments; }
        }

        public Option ResultsSolverMessages
        {
            get { return resultsSolverMessages; }
        }

        public Option Screenshoots
        {
            get { return screenshoots; }
        }

        /// <summary>
        /// This property is bool, not Option, so the reflection filter in GetBookmarkName skips it.
        /// </summary>
        public bool SplitLongTables
        {
            get { return splitLongTables; }
            set { splitLongTables = value; }
        }

        /// <summary>
        /// Only the link from Results to the option is removed. The field, its getter and its
        /// GetBookmarkName entry still return the same option afterwards.
        /// </summary>
        public void RemoveSolverMessagesFromResults()
        {
            Results.Children.Remove(ResultsSolverMessages);
        }

        /// <summary>
        /// Returns the option's id when it is non-blank. Otherwise it returns the name of the
        /// public property that exposes the option, falling back to the option's stored bookmark
        /// name. For example, ObjectsColumns yields "A7.ObjectsColumns" and Definitions yields
        /// "Definitions". Every option built here has a property, so its "SP_" bookmark name is
        /// returned only for options not exposed by a property.
        /// </summary>
        public string GetBookmarkName(Option option)
        {
            // The table is filled once, on the first call, and reused afterwards. Because it is
            // only ever filled completely, Count is either 0 or the number of Option properties.
            if (bookmarkNamesByOption.Count <= 0)
            {
                // Only public instance properties whose type is exactly Option are considered.
                // Each one returns its own separately created instance, so Add does not meet the
                // same key twice here.
                foreach (var property in typeof(MatsDocumentContentOptions).GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.PropertyType == typeof(Option)))
                {
                    // Reads the live field through the getter, so the key is the same object the
                    // caller receives from that property.
                    var value = (Option)property.GetValue(this, null);
                    bookmarkNamesByOption.Add(value, property.Name);
                }
            }

            // The explicit cast throws InvalidCastException for an Option that is not an
            // IdentifiedOption. A null option passes the cast and then fails on the next line when
            // BookmarkName is read.
            var identified = (IdentifiedOption)option;
            var bookmarkName = identified.BookmarkName;

            // A property name, when one is found, replaces the option's stored bookmark name.
            if (bookmarkNamesByOption.TryGetValue(option, out var name))
            {
                bookmarkName = name;
            }

            // The id is checked last but wins over both names, so a blank id is the only case
            // where the property name or the stored bookmark is returned.
            if (!string.IsNullOrWhiteSpace(identified.Id))
            {
                return identified.Id;
            }

            return bookmarkName;
        }

        /// <summary>
        /// Tells the base class which section is the table of contents.
        /// </summary>
        public override Option GetContentsOption()
        {
            return Contents;
        }

        /// <summary>
        /// Tells the base class which section is the cover page.
        /// </summary>
        public override Option GetCoverOption()
        {
            return Cover;
        }

        /// <summary>
        /// Returns true only for Contents, Cover and their parent CoverContents. Their children or
        /// any other section are never front matter.
        /// </summary>
        public override bool IsFrontMatterOption(Option option)
        {
            return option == Contents || option == Cover || option == CoverContents;
        }

        /// <summary>
        /// Creates one section node. bookmarkName defaults to null when omitted, although every
        /// call in this class passes one.
        /// </summary>
        private Option NewOption(Option parent, string id, string bookmarkName = null)
        {
            // Because of the short-circuit, a blank id is never added to usedIds. For a non-blank
            // id, HashSet.Add returns false if the id was seen before. For example, a second call
            // with "B1_SERVICE" would throw here, and no option would be created.
            if (!string.IsNullOrWhiteSpace(id) && !usedIds.Add(id))
            {
                // The exception is thrown during construction, so a duplicate id makes the whole
                // object impossible to create.
                throw new InvalidOperationException("Id '" + id + "' already used.");
            }

            return new IdentifiedOption(parent, id, bookmarkName);
        }
    }
}
