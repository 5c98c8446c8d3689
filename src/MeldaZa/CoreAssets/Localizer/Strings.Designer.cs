namespace MeldaZa.CoreAssets.Localizer {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaZa.CoreAssets.Localizer.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} load combinations service and ultimate already defined.
        /// </summary>
        public static string String0LoadCombinationsServiceAndUltimateAlreadyDefined {
            get {
                return ResourceManager.GetString("String0LoadCombinationsServiceAndUltimateAlreadyDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access to the file {0} is denied.
        /// </summary>
        public static string StringAccessToTheFileXIsDenied {
            get {
                return ResourceManager.GetString("StringAccessToTheFileXIsDenied", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All existing load cases and corresponding point and area loads in the program will be discarded.
        /// </summary>
        public static string StringAllExistingLoadCasesAndCorrespondingPointAndAreaLoadsInTheProgramWillBeDiscarded {
            get {
                return ResourceManager.GetString("StringAllExistingLoadCasesAndCorrespondingPointAndAreaLoadsInTheProgramWillBeDiscarded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All existing load combinations will be removed.
        /// </summary>
        public static string StringAllExistingLoadCombinationsWillBeRemoved {
            get {
                return ResourceManager.GetString("StringAllExistingLoadCombinationsWillBeRemoved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An attempt was made to create A new entry in the read only storage model.
        /// </summary>
        public static string StringAnAttemptWasMadeToCreateANewEntryInTheReadOnlyStorageModel {
            get {
                return ResourceManager.GetString("StringAnAttemptWasMadeToCreateANewEntryInTheReadOnlyStorageModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occured while exporting cti files.
        /// </summary>
        public static string StringAnErrorOccuredWhileExportingCtiFiles {
            get {
                return ResourceManager.GetString("StringAnErrorOccuredWhileExportingCtiFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while executing redo.
        /// </summary>
        public static string StringAnErrorOccurredWhileExecutingRedo {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileExecutingRedo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while executing undo.
        /// </summary>
        public static string StringAnErrorOccurredWhileExecutingUndo {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileExecutingUndo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while opening the file.
        /// </summary>
        public static string StringAnErrorOccurredWhileOpeningTheFile {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileOpeningTheFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while reading the manifest xsd schema.
        /// </summary>
        public static string StringAnErrorOccurredWhileReadingTheManifestXsdSchema {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileReadingTheManifestXsdSchema", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while reading the settings xsd schema.
        /// </summary>
        public static string StringAnErrorOccurredWhileReadingTheSettingsXsdSchema {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileReadingTheSettingsXsdSchema", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while validating the manifest.
        /// </summary>
        public static string StringAnErrorOccurredWhileValidatingTheManifest {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileValidatingTheManifest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while validating the settings.
        /// </summary>
        public static string StringAnErrorOccurredWhileValidatingTheSettings {
            get {
                return ResourceManager.GetString("StringAnErrorOccurredWhileValidatingTheSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred while emptying the storage.
        /// </summary>
        public static string StringAnUnexpectedErrorOccurredWhileEmptyingTheStorage {
            get {
                return ResourceManager.GetString("StringAnUnexpectedErrorOccurredWhileEmptyingTheStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred while reading the input data.
        /// </summary>
        public static string StringAnUnexpectedErrorOccurredWhileReadingTheInputData {
            get {
                return ResourceManager.GetString("StringAnUnexpectedErrorOccurredWhileReadingTheInputData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred while reading the settings file.
        /// </summary>
        public static string StringAnUnexpectedErrorOccurredWhileReadingTheSettingsFile {
            get {
                return ResourceManager.GetString("StringAnUnexpectedErrorOccurredWhileReadingTheSettingsFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred while saving the data to storage.
        /// </summary>
        public static string StringAnUnexpectedErrorOccurredWhileSavingTheDataToStorage {
            get {
                return ResourceManager.GetString("StringAnUnexpectedErrorOccurredWhileSavingTheDataToStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unknown error occrued.
        /// </summary>
        public static string StringAnUnknownErrorOccrued {
            get {
                return ResourceManager.GetString("StringAnUnknownErrorOccrued", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analytical Model.
        /// </summary>
        public static string StringAnalyticalModel_CAMEL {
            get {
                return ResourceManager.GetString("StringAnalyticalModel_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Angle.
        /// </summary>
        public static string StringAngle {
            get {
                return ResourceManager.GetString("StringAngle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Area Loads.
        /// </summary>
        public static string StringAreaLoads_CAMEL {
            get {
                return ResourceManager.GetString("StringAreaLoads_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assigned.
        /// </summary>
        public static string StringAssigned {
            get {
                return ResourceManager.GetString("StringAssigned", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assignments.
        /// </summary>
        public static string StringAssignments {
            get {
                return ResourceManager.GetString("StringAssignments", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assumption failed.
        /// </summary>
        public static string StringAssumptionFailed {
            get {
                return ResourceManager.GetString("StringAssumptionFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Asx.
        /// </summary>
        public static string StringAsx {
            get {
                return ResourceManager.GetString("StringAsx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Asy.
        /// </summary>
        public static string StringAsy {
            get {
                return ResourceManager.GetString("StringAsy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attempting to use existing solver results.
        /// </summary>
        public static string StringAttemptingToUseExistingSolverResults {
            get {
                return ResourceManager.GetString("StringAttemptingToUseExistingSolverResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Average moment within an element.
        /// </summary>
        public static string StringAverageMomentWithinAnElement {
            get {
                return ResourceManager.GetString("StringAverageMomentWithinAnElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BMP files.
        /// </summary>
        public static string StringBMPFiles {
            get {
                return ResourceManager.GetString("StringBMPFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to B must be greater or equal to tw.
        /// </summary>
        public static string StringBMustBeGreaterOrEqualToTw {
            get {
                return ResourceManager.GetString("StringBMustBeGreaterOrEqualToTw", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bot layer X.
        /// </summary>
        public static string StringBotLayerX {
            get {
                return ResourceManager.GetString("StringBotLayerX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bot layer Y.
        /// </summary>
        public static string StringBotLayerY {
            get {
                return ResourceManager.GetString("StringBotLayerY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bottom.
        /// </summary>
        public static string StringBottom {
            get {
                return ResourceManager.GetString("StringBottom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot add more than {0} nodes.
        /// </summary>
        public static string StringCannotAddMoreThanXNodes {
            get {
                return ResourceManager.GetString("StringCannotAddMoreThanXNodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot add more viewports.
        /// </summary>
        public static string StringCannotAddMoreViewports {
            get {
                return ResourceManager.GetString("StringCannotAddMoreViewports", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot import more than {0} grid lines in single direction.
        /// </summary>
        public static string StringCannotImportMoreThanXGridLinesInSingleDirection {
            get {
                return ResourceManager.GetString("StringCannotImportMoreThanXGridLinesInSingleDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot insert any more load combinations.
        /// </summary>
        public static string StringCannotInsertAnyMoreLoadCombinations {
            get {
                return ResourceManager.GetString("StringCannotInsertAnyMoreLoadCombinations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot modify empty size.
        /// </summary>
        public static string StringCannotModifyEmptySize {
            get {
                return ResourceManager.GetString("StringCannotModifyEmptySize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot read the setting {0}.
        /// </summary>
        public static string StringCannotReadTheSettingX {
            get {
                return ResourceManager.GetString("StringCannotReadTheSettingX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot set the value for setting {0}.
        /// </summary>
        public static string StringCannotSetTheValueForSettingY {
            get {
                return ResourceManager.GetString("StringCannotSetTheValueForSettingY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot update load combinations when load case type dead is not present.
        /// </summary>
        public static string StringCannotUpdateLoadCombinationsWhenLoadCaseTypeDeadIsNotPresent {
            get {
                return ResourceManager.GetString("StringCannotUpdateLoadCombinationsWhenLoadCaseTypeDeadIsNotPresent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot update load combinations when type of all load cases is others.
        /// </summary>
        public static string StringCannotUpdateLoadCombinationsWhenTypeOfAllLoadCasesIsOthers {
            get {
                return ResourceManager.GetString("StringCannotUpdateLoadCombinationsWhenTypeOfAllLoadCasesIsOthers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot update load combinations:.
        /// </summary>
        public static string StringCannotUpdateLoadCombinations_COLON {
            get {
                return ResourceManager.GetString("StringCannotUpdateLoadCombinations_COLON", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cant covert layer with holes without layer with shapes.
        /// </summary>
        public static string StringCantCovertLayerWithHolesWithoutLayerWithShapes {
            get {
                return ResourceManager.GetString("StringCantCovertLayerWithHolesWithoutLayerWithShapes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Case.
        /// </summary>
        public static string StringCase {
            get {
                return ResourceManager.GetString("StringCase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Case label.
        /// </summary>
        public static string StringCaseLabel {
            get {
                return ResourceManager.GetString("StringCaseLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose larger value for max allowed mesh size.
        /// </summary>
        public static string StringChooseLargerValueForMaxAllowedMeshSize {
            get {
                return ResourceManager.GetString("StringChooseLargerValueForMaxAllowedMeshSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Circle segments.
        /// </summary>
        public static string StringCircleSegments {
            get {
                return ResourceManager.GetString("StringCircleSegments", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Circular.
        /// </summary>
        public static string StringCircular {
            get {
                return ResourceManager.GetString("StringCircular", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        public static string StringCode {
            get {
                return ResourceManager.GetString("StringCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Colors.
        /// </summary>
        public static string StringColors {
            get {
                return ResourceManager.GetString("StringColors", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Column.
        /// </summary>
        public static string StringColumn {
            get {
                return ResourceManager.GetString("StringColumn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Columns.
        /// </summary>
        public static string StringColumns {
            get {
                return ResourceManager.GetString("StringColumns", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combination factor value out of range {0} to {1}.
        /// </summary>
        public static string StringCombinationFactorValueOutOfRange0to1 {
            get {
                return ResourceManager.GetString("StringCombinationFactorValueOutOfRange0to1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combinations.
        /// </summary>
        public static string StringCombinations {
            get {
                return ResourceManager.GetString("StringCombinations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combo case.
        /// </summary>
        public static string StringComboCase {
            get {
                return ResourceManager.GetString("StringComboCase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Commandline is not supported please use telve vo CLI exe.
        /// </summary>
        public static string StringCommandlineIsNotSupportedPleaseUseTelveVoCLIExe {
            get {
                return ResourceManager.GetString("StringCommandlineIsNotSupportedPleaseUseTelveVoCLIExe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Compute required reinforcement based on.
        /// </summary>
        public static string StringComputeRequiredReinforcementBasedOn {
            get {
                return ResourceManager.GetString("StringComputeRequiredReinforcementBasedOn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Concrete.
        /// </summary>
        public static string StringConcrete {
            get {
                return ResourceManager.GetString("StringConcrete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Constructing grid of cells.
        /// </summary>
        public static string StringConstructingGridOfCells {
            get {
                return ResourceManager.GetString("StringConstructingGridOfCells", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contour.
        /// </summary>
        public static string StringContour {
            get {
                return ResourceManager.GetString("StringContour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contours.
        /// </summary>
        public static string StringContours {
            get {
                return ResourceManager.GetString("StringContours", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Conversion between the specified units is not possible.
        /// </summary>
        public static string StringConversionBetweenTheSpecifiedUnitsIsNotPossible {
            get {
                return ResourceManager.GetString("StringConversionBetweenTheSpecifiedUnitsIsNotPossible", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Converting legacy model.
        /// </summary>
        public static string StringConvertingLegacyModel {
            get {
                return ResourceManager.GetString("StringConvertingLegacyModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Coordinate X.
        /// </summary>
        public static string StringCoordinate_X {
            get {
                return ResourceManager.GetString("StringCoordinate_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Coordinate Y.
        /// </summary>
        public static string StringCoordinate_Y {
            get {
                return ResourceManager.GetString("StringCoordinate_Y", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Coordinates.
        /// </summary>
        public static string StringCoordinates {
            get {
                return ResourceManager.GetString("StringCoordinates", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not add to reporter.
        /// </summary>
        public static string StringCouldNotAddToReporter {
            get {
                return ResourceManager.GetString("StringCouldNotAddToReporter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not apply template {0} parameters.
        /// </summary>
        public static string StringCouldNotApplyTemplate0Parameters {
            get {
                return ResourceManager.GetString("StringCouldNotApplyTemplate0Parameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not copy the report.
        /// </summary>
        public static string StringCouldNotCopyTheReport {
            get {
                return ResourceManager.GetString("StringCouldNotCopyTheReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not create linear object from the given parameters.
        /// </summary>
        public static string StringCouldNotCreateLinearObjectFromTheGivenParameters {
            get {
                return ResourceManager.GetString("StringCouldNotCreateLinearObjectFromTheGivenParameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not create polygon from given point.
        /// </summary>
        public static string StringCouldNotCreatePolygonFromGivenPoint {
            get {
                return ResourceManager.GetString("StringCouldNotCreatePolygonFromGivenPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not export the file {0}.
        /// </summary>
        public static string StringCouldNotExportTheFileX {
            get {
                return ResourceManager.GetString("StringCouldNotExportTheFileX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find area loads for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotFindAreaLoadsForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotFindAreaLoadsForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find columns for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotFindColumnsForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotFindColumnsForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find default template parameter value for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotFindDefaultTemplateParameterValueForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotFindDefaultTemplateParameterValueForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find piles for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotFindPilesForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotFindPilesForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find point load for load case 0.
        /// </summary>
        public static string StringCouldNotFindPointLoadForLoadCase0 {
            get {
                return ResourceManager.GetString("StringCouldNotFindPointLoadForLoadCase0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find point loads for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotFindPointLoadsForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotFindPointLoadsForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find soil for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotFindSoilForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotFindSoilForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find surface load for load case 0.
        /// </summary>
        public static string StringCouldNotFindSurfaceLoadForLoadCase0 {
            get {
                return ResourceManager.GetString("StringCouldNotFindSurfaceLoadForLoadCase0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find the default project template for unit system X and design code Y.
        /// </summary>
        public static string StringCouldNotFindTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY {
            get {
                return ResourceManager.GetString("StringCouldNotFindTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not generate combinations.
        /// </summary>
        public static string StringCouldNotGenerateCombinations {
            get {
                return ResourceManager.GetString("StringCouldNotGenerateCombinations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not generate the report.
        /// </summary>
        public static string StringCouldNotGenerateTheReport {
            get {
                return ResourceManager.GetString("StringCouldNotGenerateTheReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not load manual file.
        /// </summary>
        public static string StringCouldNotLoadManualFile {
            get {
                return ResourceManager.GetString("StringCouldNotLoadManualFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not load template {0}.
        /// </summary>
        public static string StringCouldNotLoadTemplate0 {
            get {
                return ResourceManager.GetString("StringCouldNotLoadTemplate0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not load templates.
        /// </summary>
        public static string StringCouldNotLoadTemplates {
            get {
                return ResourceManager.GetString("StringCouldNotLoadTemplates", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not load the default project template for unit system X and design code Y.
        /// </summary>
        public static string StringCouldNotLoadTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY {
            get {
                return ResourceManager.GetString("StringCouldNotLoadTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not load the mat 8 file.
        /// </summary>
        public static string StringCouldNotLoadTheMat8File {
            get {
                return ResourceManager.GetString("StringCouldNotLoadTheMat8File", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not move objects.
        /// </summary>
        public static string StringCouldNotMoveObjects {
            get {
                return ResourceManager.GetString("StringCouldNotMoveObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not move point to the specified location.
        /// </summary>
        public static string StringCouldNotMovePointToTheSpecifiedLocation {
            get {
                return ResourceManager.GetString("StringCouldNotMovePointToTheSpecifiedLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not navigate to the resource.
        /// </summary>
        public static string StringCouldNotNavigateToTheResource {
            get {
                return ResourceManager.GetString("StringCouldNotNavigateToTheResource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not open A project written by an older version of sp mats.
        /// </summary>
        public static string StringCouldNotOpenAProjectWrittenByAnOlderVersionOfSpMats {
            get {
                return ResourceManager.GetString("StringCouldNotOpenAProjectWrittenByAnOlderVersionOfSpMats", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not open sp reporter.
        /// </summary>
        public static string StringCouldNotOpenSpReporter {
            get {
                return ResourceManager.GetString("StringCouldNotOpenSpReporter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not open sp results.
        /// </summary>
        public static string StringCouldNotOpenSpResults {
            get {
                return ResourceManager.GetString("StringCouldNotOpenSpResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not open the default project template for unit system X and design code Y.
        /// </summary>
        public static string StringCouldNotOpenTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY {
            get {
                return ResourceManager.GetString("StringCouldNotOpenTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not open the file.
        /// </summary>
        public static string StringCouldNotOpenTheFile {
            get {
                return ResourceManager.GetString("StringCouldNotOpenTheFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not parse spacing.
        /// </summary>
        public static string StringCouldNotParseSpacing {
            get {
                return ResourceManager.GetString("StringCouldNotParseSpacing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not paste the objects.
        /// </summary>
        public static string StringCouldNotPasteTheObjects {
            get {
                return ResourceManager.GetString("StringCouldNotPasteTheObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not perform split operation.
        /// </summary>
        public static string StringCouldNotPerformSplitOperation {
            get {
                return ResourceManager.GetString("StringCouldNotPerformSplitOperation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not print.
        /// </summary>
        public static string StringCouldNotPrint {
            get {
                return ResourceManager.GetString("StringCouldNotPrint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not print the report.
        /// </summary>
        public static string StringCouldNotPrintTheReport {
            get {
                return ResourceManager.GetString("StringCouldNotPrintTheReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not read the manifest.
        /// </summary>
        public static string StringCouldNotReadTheManifest {
            get {
                return ResourceManager.GetString("StringCouldNotReadTheManifest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not read the XML data.
        /// </summary>
        public static string StringCouldNotReadTheXMLData {
            get {
                return ResourceManager.GetString("StringCouldNotReadTheXMLData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not save the file.
        /// </summary>
        public static string StringCouldNotSaveTheFile {
            get {
                return ResourceManager.GetString("StringCouldNotSaveTheFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not units for unit system {0} and desing code {1}.
        /// </summary>
        public static string StringCouldNotUnitsForUnitSystem0AndDesingCode1 {
            get {
                return ResourceManager.GetString("StringCouldNotUnitsForUnitSystem0AndDesingCode1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cover and contents.
        /// </summary>
        public static string StringCoverAndContents {
            get {
                return ResourceManager.GetString("StringCoverAndContents", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cti exporter.
        /// </summary>
        public static string StringCtiExporter {
            get {
                return ResourceManager.GetString("StringCtiExporter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cti file has been exported.
        /// </summary>
        public static string StringCtiFileHasBeenExported {
            get {
                return ResourceManager.GetString("StringCtiFileHasBeenExported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cti files.
        /// </summary>
        public static string StringCtiFiles {
            get {
                return ResourceManager.GetString("StringCtiFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cti files has been exported.
        /// </summary>
        public static string StringCtiFilesHasBeenExported {
            get {
                return ResourceManager.GetString("StringCtiFilesHasBeenExported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to D must be greater or equal to tf 2.
        /// </summary>
        public static string StringDMustBeGreaterOrEqualToTf2 {
            get {
                return ResourceManager.GetString("StringDMustBeGreaterOrEqualToTf2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DOF.
        /// </summary>
        public static string StringDOF {
            get {
                return ResourceManager.GetString("StringDOF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dashed.
        /// </summary>
        public static string StringDashed {
            get {
                return ResourceManager.GetString("StringDashed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data importing error.
        /// </summary>
        public static string StringDataImportingError {
            get {
                return ResourceManager.GetString("StringDataImportingError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string StringDate {
            get {
                return ResourceManager.GetString("StringDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dead.
        /// </summary>
        public static string StringDead {
            get {
                return ResourceManager.GetString("StringDead", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dead.
        /// </summary>
        public static string StringDead_PASCAL {
            get {
                return ResourceManager.GetString("StringDead_PASCAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Definition used in the model or other definition S cannot be deleted.
        /// </summary>
        public static string StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted {
            get {
                return ResourceManager.GetString("StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Definitions.
        /// </summary>
        public static string StringDefinitions {
            get {
                return ResourceManager.GetString("StringDefinitions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deleting these nodes would create invalid shapes which will be removed.
        /// </summary>
        public static string StringDeletingTheseNodesWouldCreateInvalidShapesWhichWillBeRemoved {
            get {
                return ResourceManager.GetString("StringDeletingTheseNodesWouldCreateInvalidShapesWhichWillBeRemoved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Design failed.
        /// </summary>
        public static string StringDesignFailed {
            get {
                return ResourceManager.GetString("StringDesignFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Design param.
        /// </summary>
        public static string StringDesignParam {
            get {
                return ResourceManager.GetString("StringDesignParam", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Design parameters.
        /// </summary>
        public static string StringDesignParameters {
            get {
                return ResourceManager.GetString("StringDesignParameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Design Parameters.
        /// </summary>
        public static string StringDesignParameters_CAMEL {
            get {
                return ResourceManager.GetString("StringDesignParameters_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Diagram added to report.
        /// </summary>
        public static string StringDiagramAddedToReport {
            get {
                return ResourceManager.GetString("StringDiagramAddedToReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Diagram exported succesfully.
        /// </summary>
        public static string StringDiagramExportedSuccesfully {
            get {
                return ResourceManager.GetString("StringDiagramExportedSuccesfully", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Diagram has been copied to clipboard.
        /// </summary>
        public static string StringDiagramHasBeenCopiedToClipboard {
            get {
                return ResourceManager.GetString("StringDiagramHasBeenCopiedToClipboard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dimension cannot be negative.
        /// </summary>
        public static string StringDimensionCannotBeNegative {
            get {
                return ResourceManager.GetString("StringDimensionCannotBeNegative", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dimension is too small.
        /// </summary>
        public static string StringDimensionIsTooSmall {
            get {
                return ResourceManager.GetString("StringDimensionIsTooSmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dir.
        /// </summary>
        public static string StringDir {
            get {
                return ResourceManager.GetString("StringDir", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Disp dz.
        /// </summary>
        public static string StringDispDz {
            get {
                return ResourceManager.GetString("StringDispDz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displacement.
        /// </summary>
        public static string StringDisplacement {
            get {
                return ResourceManager.GetString("StringDisplacement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displacement down.
        /// </summary>
        public static string StringDisplacementDown {
            get {
                return ResourceManager.GetString("StringDisplacementDown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displacement limit of uplift.
        /// </summary>
        public static string StringDisplacementLimitOfUplift {
            get {
                return ResourceManager.GetString("StringDisplacementLimitOfUplift", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displacement up.
        /// </summary>
        public static string StringDisplacementUp {
            get {
                return ResourceManager.GetString("StringDisplacementUp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displacement vector.
        /// </summary>
        public static string StringDisplacementVector {
            get {
                return ResourceManager.GetString("StringDisplacementVector", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display.
        /// </summary>
        public static string StringDisplay {
            get {
                return ResourceManager.GetString("StringDisplay", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display options.
        /// </summary>
        public static string StringDisplayOptions {
            get {
                return ResourceManager.GetString("StringDisplayOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue.
        /// </summary>
        public static string StringDoYouWantToContinue {
            get {
                return ResourceManager.GetString("StringDoYouWantToContinue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string StringDone {
            get {
                return ResourceManager.GetString("StringDone", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Draw polygon.
        /// </summary>
        public static string StringDrawPolygon {
            get {
                return ResourceManager.GetString("StringDrawPolygon", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duplicated point number.
        /// </summary>
        public static string StringDuplicatedPointNumber {
            get {
                return ResourceManager.GetString("StringDuplicatedPointNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duplicated setting keys found id {0} occurred {1} times.
        /// </summary>
        public static string StringDuplicatedSettingKeysFoundId0Occurred1Times {
            get {
                return ResourceManager.GetString("StringDuplicatedSettingKeysFoundId0Occurred1Times", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dz.
        /// </summary>
        public static string StringDz {
            get {
                return ResourceManager.GetString("StringDz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EMF files.
        /// </summary>
        public static string StringEMFFiles {
            get {
                return ResourceManager.GetString("StringEMFFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Elem.
        /// </summary>
        public static string StringElem {
            get {
                return ResourceManager.GetString("StringElem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element.
        /// </summary>
        public static string StringElement {
            get {
                return ResourceManager.GetString("StringElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element bot design moment reinf.
        /// </summary>
        public static string StringElementBotDesignMomentReinf {
            get {
                return ResourceManager.GetString("StringElementBotDesignMomentReinf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element bot moment.
        /// </summary>
        public static string StringElementBotMoment {
            get {
                return ResourceManager.GetString("StringElementBotMoment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element bottom design moment and reinforcement.
        /// </summary>
        public static string StringElementBottomDesignMomentAndReinforcement {
            get {
                return ResourceManager.GetString("StringElementBottomDesignMomentAndReinforcement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element bottom moment envelopes.
        /// </summary>
        public static string StringElementBottomMomentEnvelopes {
            get {
                return ResourceManager.GetString("StringElementBottomMomentEnvelopes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element Geometry.
        /// </summary>
        public static string StringElementGeometry_CAMEL {
            get {
                return ResourceManager.GetString("StringElementGeometry_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element nodal moments.
        /// </summary>
        public static string StringElementNodalMoments {
            get {
                return ResourceManager.GetString("StringElementNodalMoments", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element properties.
        /// </summary>
        public static string StringElementProperties {
            get {
                return ResourceManager.GetString("StringElementProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element top design moment and reinforcement.
        /// </summary>
        public static string StringElementTopDesignMomentAndReinforcement {
            get {
                return ResourceManager.GetString("StringElementTopDesignMomentAndReinforcement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element top design moment reinf.
        /// </summary>
        public static string StringElementTopDesignMomentReinf {
            get {
                return ResourceManager.GetString("StringElementTopDesignMomentReinf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element top moment.
        /// </summary>
        public static string StringElementTopMoment {
            get {
                return ResourceManager.GetString("StringElementTopMoment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element top moment envelopes.
        /// </summary>
        public static string StringElementTopMomentEnvelopes {
            get {
                return ResourceManager.GetString("StringElementTopMomentEnvelopes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Elements where allowable soil pressure is exceeded are marked with diagonal pattern.
        /// </summary>
        public static string StringElementsWhereAllowableSoilPressureIsExceeded_AreMarkedWithDiagonalPattern {
            get {
                return ResourceManager.GetString("StringElementsWhereAllowableSoilPressureIsExceeded_AreMarkedWithDiagonalPattern", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Embedded resource {0} could not have been found.
        /// </summary>
        public static string StringEmbeddedResourceXCouldNotHaveBeenFound {
            get {
                return ResourceManager.GetString("StringEmbeddedResourceXCouldNotHaveBeenFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Embedment.
        /// </summary>
        public static string StringEmbedment {
            get {
                return ResourceManager.GetString("StringEmbedment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Empty list of coefficients.
        /// </summary>
        public static string StringEmptyListOfCoefficients {
            get {
                return ResourceManager.GetString("StringEmptyListOfCoefficients", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Engineering.
        /// </summary>
        public static string StringEngineering {
            get {
                return ResourceManager.GetString("StringEngineering", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to English.
        /// </summary>
        public static string StringEnglish {
            get {
                return ResourceManager.GetString("StringEnglish", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Envelope.
        /// </summary>
        public static string StringEnvelope {
            get {
                return ResourceManager.GetString("StringEnvelope", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Eq.
        /// </summary>
        public static string StringEq {
            get {
                return ResourceManager.GetString("StringEq", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string StringError {
            get {
                return ResourceManager.GetString("StringError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error occured during processing.
        /// </summary>
        public static string StringErrorOccuredDuringProcessing {
            get {
                return ResourceManager.GetString("StringErrorOccuredDuringProcessing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Execute.
        /// </summary>
        public static string StringExecute {
            get {
                return ResourceManager.GetString("StringExecute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Executing solver.
        /// </summary>
        public static string StringExecutingSolver {
            get {
                return ResourceManager.GetString("StringExecutingSolver", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Existing grids if any will be discarded.
        /// </summary>
        public static string StringExistingGridsIfAnyWillBeDiscarded {
            get {
                return ResourceManager.GetString("StringExistingGridsIfAnyWillBeDiscarded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Existing load combinations if any will be discarded.
        /// </summary>
        public static string StringExistingLoadCombinationsIfAnyWillBeDiscarded {
            get {
                return ResourceManager.GetString("StringExistingLoadCombinationsIfAnyWillBeDiscarded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Existing point loads if any will be discarded.
        /// </summary>
        public static string StringExistingPointLoadsIfAnyWillBeDiscarded {
            get {
                return ResourceManager.GetString("StringExistingPointLoadsIfAnyWillBeDiscarded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expected end of line.
        /// </summary>
        public static string StringExpectedEndOfLine {
            get {
                return ResourceManager.GetString("StringExpectedEndOfLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string StringExport {
            get {
                return ResourceManager.GetString("StringExport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export operation was successful.
        /// </summary>
        public static string StringExportOperationWasSuccessful {
            get {
                return ResourceManager.GetString("StringExportOperationWasSuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to sp column.
        /// </summary>
        public static string StringExportToSpColumn {
            get {
                return ResourceManager.GetString("StringExportToSpColumn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Extrude 3 D view.
        /// </summary>
        public static string StringExtrude3DView {
            get {
                return ResourceManager.GetString("StringExtrude3DView", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Factors listed only for cases with defined loads.
        /// </summary>
        public static string StringFactorsListedOnlyForCasesWithDefinedLoads {
            get {
                return ResourceManager.GetString("StringFactorsListedOnlyForCasesWithDefinedLoads", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to execute project.
        /// </summary>
        public static string StringFailedToExecuteProject {
            get {
                return ResourceManager.GetString("StringFailedToExecuteProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to initialize template.
        /// </summary>
        public static string StringFailedToInitializeTemplate {
            get {
                return ResourceManager.GetString("StringFailedToInitializeTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to read input file.
        /// </summary>
        public static string StringFailedToReadInputFile {
            get {
                return ResourceManager.GetString("StringFailedToReadInputFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to save the settings F ile.
        /// </summary>
        public static string StringFailedToSaveTheSettingsFIle {
            get {
                return ResourceManager.GetString("StringFailedToSaveTheSettingsFIle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File could not be opened.
        /// </summary>
        public static string StringFileCouldNotBeOpened {
            get {
                return ResourceManager.GetString("StringFileCouldNotBeOpened", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File name.
        /// </summary>
        public static string StringFileName {
            get {
                return ResourceManager.GetString("StringFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File with the specified path was not found.
        /// </summary>
        public static string StringFileWithTheSpecifiedPathWasNotFound {
            get {
                return ResourceManager.GetString("StringFileWithTheSpecifiedPathWasNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filtering openings.
        /// </summary>
        public static string StringFilteringOpenings {
            get {
                return ResourceManager.GetString("StringFilteringOpenings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fixed.
        /// </summary>
        public static string StringFixed {
            get {
                return ResourceManager.GetString("StringFixed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force fz.
        /// </summary>
        public static string StringForceFz {
            get {
                return ResourceManager.GetString("StringForceFz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force pz.
        /// </summary>
        public static string StringForcePz {
            get {
                return ResourceManager.GetString("StringForcePz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force vector.
        /// </summary>
        public static string StringForceVector {
            get {
                return ResourceManager.GetString("StringForceVector", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Found some errors in the {0} panel please fix them.
        /// </summary>
        public static string StringFoundSomeErrorsInTheXPanelPleaseFixThem {
            get {
                return ResourceManager.GetString("StringFoundSomeErrorsInTheXPanelPleaseFixThem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fz.
        /// </summary>
        public static string StringFz {
            get {
                return ResourceManager.GetString("StringFz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string StringGeneral {
            get {
                return ResourceManager.GetString("StringGeneral", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General information.
        /// </summary>
        public static string StringGeneral_Information {
            get {
                return ResourceManager.GetString("StringGeneral_Information", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating analysis model.
        /// </summary>
        public static string StringGeneratingAnalysisModel {
            get {
                return ResourceManager.GetString("StringGeneratingAnalysisModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating CSV report.
        /// </summary>
        public static string StringGeneratingCSVReport {
            get {
                return ResourceManager.GetString("StringGeneratingCSVReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating diagram.
        /// </summary>
        public static string StringGeneratingDiagram {
            get {
                return ResourceManager.GetString("StringGeneratingDiagram", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating excel report.
        /// </summary>
        public static string StringGeneratingExcelReport {
            get {
                return ResourceManager.GetString("StringGeneratingExcelReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating PDF report.
        /// </summary>
        public static string StringGeneratingPDFReport {
            get {
                return ResourceManager.GetString("StringGeneratingPDFReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating reports.
        /// </summary>
        public static string StringGeneratingReports {
            get {
                return ResourceManager.GetString("StringGeneratingReports", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating TXT report.
        /// </summary>
        public static string StringGeneratingTXTReport {
            get {
                return ResourceManager.GetString("StringGeneratingTXTReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating word report.
        /// </summary>
        public static string StringGeneratingWordReport {
            get {
                return ResourceManager.GetString("StringGeneratingWordReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Given load cases do not match existing load cases in the program.
        /// </summary>
        public static string StringGivenLoadCasesDoNotMatchExistingLoadCasesInTheProgram {
            get {
                return ResourceManager.GetString("StringGivenLoadCasesDoNotMatchExistingLoadCasesInTheProgram", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grid.
        /// </summary>
        public static string StringGrid {
            get {
                return ResourceManager.GetString("StringGrid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grid generator.
        /// </summary>
        public static string StringGridGenerator {
            get {
                return ResourceManager.GetString("StringGridGenerator", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grid Lines.
        /// </summary>
        public static string StringGridLines_CAMEL {
            get {
                return ResourceManager.GetString("StringGridLines_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grid with this label already exists.
        /// </summary>
        public static string StringGridWithThisLabelAlreadyExists {
            get {
                return ResourceManager.GetString("StringGridWithThisLabelAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grids.
        /// </summary>
        public static string StringGrids {
            get {
                return ResourceManager.GetString("StringGrids", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to H type 1.
        /// </summary>
        public static string StringHType1 {
            get {
                return ResourceManager.GetString("StringHType1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to H type 2.
        /// </summary>
        public static string StringHType2 {
            get {
                return ResourceManager.GetString("StringHType2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height H dia D.
        /// </summary>
        public static string StringHeightHDiaD {
            get {
                return ResourceManager.GetString("StringHeightHDiaD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Horizontal.
        /// </summary>
        public static string StringHorizontal {
            get {
                return ResourceManager.GetString("StringHorizontal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hyphen.
        /// </summary>
        public static string StringHyphen {
            get {
                return ResourceManager.GetString("StringHyphen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hyphen none hyphen.
        /// </summary>
        public static string StringHyphenNoneHyphen {
            get {
                return ResourceManager.GetString("StringHyphenNoneHyphen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hyphen var hyphen.
        /// </summary>
        public static string StringHyphenVarHyphen {
            get {
                return ResourceManager.GetString("StringHyphenVarHyphen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        public static string StringId {
            get {
                return ResourceManager.GetString("StringId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string StringImport {
            get {
                return ResourceManager.GetString("StringImport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import operation aborted.
        /// </summary>
        public static string StringImportOperationAborted {
            get {
                return ResourceManager.GetString("StringImportOperationAborted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Imported point loads at distance less than or equal to tolerance will be merged.
        /// </summary>
        public static string StringImportedPointLoadsAtDistanceLessThanOrEqualToToleranceWillBeMerged {
            get {
                return ResourceManager.GetString("StringImportedPointLoadsAtDistanceLessThanOrEqualToToleranceWillBeMerged", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Importing cancelled.
        /// </summary>
        public static string StringImportingCancelled {
            get {
                return ResourceManager.GetString("StringImportingCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Importing completed.
        /// </summary>
        public static string StringImportingCompleted {
            get {
                return ResourceManager.GetString("StringImportingCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Importing error.
        /// </summary>
        public static string StringImportingError {
            get {
                return ResourceManager.GetString("StringImportingError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Importing ma 8 file has terminated.
        /// </summary>
        public static string StringImportingMa8FileHasTerminated {
            get {
                return ResourceManager.GetString("StringImportingMa8FileHasTerminated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inconsistent amount of load case coefficients.
        /// </summary>
        public static string StringInconsistentAmountOfLoadCaseCoefficients {
            get {
                return ResourceManager.GetString("StringInconsistentAmountOfLoadCaseCoefficients", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        public static string StringInfo {
            get {
                return ResourceManager.GetString("StringInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string StringInformation {
            get {
                return ResourceManager.GetString("StringInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert diagonal grid line.
        /// </summary>
        public static string StringInsertDiagonalGridLine {
            get {
                return ResourceManager.GetString("StringInsertDiagonalGridLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert horizontal grid line.
        /// </summary>
        public static string StringInsertHorizontalGridLine {
            get {
                return ResourceManager.GetString("StringInsertHorizontalGridLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert line.
        /// </summary>
        public static string StringInsertLine {
            get {
                return ResourceManager.GetString("StringInsertLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert node.
        /// </summary>
        public static string StringInsertNode {
            get {
                return ResourceManager.GetString("StringInsertNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert vertical grid line.
        /// </summary>
        public static string StringInsertVerticalGridLine {
            get {
                return ResourceManager.GetString("StringInsertVerticalGridLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid arc radius radius can not be zero.
        /// </summary>
        public static string StringInvalidArcRadiusRadiusCanNotBeZero {
            get {
                return ResourceManager.GetString("StringInvalidArcRadiusRadiusCanNotBeZero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid circle radius radius can not be zero.
        /// </summary>
        public static string StringInvalidCircleRadiusRadiusCanNotBeZero {
            get {
                return ResourceManager.GetString("StringInvalidCircleRadiusRadiusCanNotBeZero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid geometry.
        /// </summary>
        public static string StringInvalidGeometry {
            get {
                return ResourceManager.GetString("StringInvalidGeometry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid load case letter.
        /// </summary>
        public static string StringInvalidLoadCaseLetter {
            get {
                return ResourceManager.GetString("StringInvalidLoadCaseLetter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid parameter.
        /// </summary>
        public static string StringInvalidParameter {
            get {
                return ResourceManager.GetString("StringInvalidParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid spacing value format.
        /// </summary>
        public static string StringInvalidSpacingValueFormat {
            get {
                return ResourceManager.GetString("StringInvalidSpacingValueFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to It is possible it was moved renamed or deleted.
        /// </summary>
        public static string StringItIsPossibleItWasMovedRenamedOrDeleted {
            get {
                return ResourceManager.GetString("StringItIsPossibleItWasMovedRenamedOrDeleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Label.
        /// </summary>
        public static string StringLabel {
            get {
                return ResourceManager.GetString("StringLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Label is not unique.
        /// </summary>
        public static string StringLabelIsNotUnique {
            get {
                return ResourceManager.GetString("StringLabelIsNotUnique", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ld comb.
        /// </summary>
        public static string StringLdComb {
            get {
                return ResourceManager.GetString("StringLdComb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        public static string StringLeft {
            get {
                return ResourceManager.GetString("StringLeft", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string StringLength {
            get {
                return ResourceManager.GetString("StringLength", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line {0} {1}.
        /// </summary>
        public static string StringLine01 {
            get {
                return ResourceManager.GetString("StringLine01", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line {0} duplicate load case label detected.
        /// </summary>
        public static string StringLine0DuplicateLoadCaseLabelDetected {
            get {
                return ResourceManager.GetString("StringLine0DuplicateLoadCaseLabelDetected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line {0} empty load combination label.
        /// </summary>
        public static string StringLine0EmptyLoadCombinationLabel {
            get {
                return ResourceManager.GetString("StringLine0EmptyLoadCombinationLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line {0} invalid load case type {1}.
        /// </summary>
        public static string StringLine0InvalidLoadCaseType1 {
            get {
                return ResourceManager.GetString("StringLine0InvalidLoadCaseType1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Live.
        /// </summary>
        public static string StringLive {
            get {
                return ResourceManager.GetString("StringLive", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Live.
        /// </summary>
        public static string StringLive_PASCAL {
            get {
                return ResourceManager.GetString("StringLive_PASCAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load assigned to point number that does not exist.
        /// </summary>
        public static string StringLoadAssignedToPointNumberThatDoesNotExist {
            get {
                return ResourceManager.GetString("StringLoadAssignedToPointNumberThatDoesNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load case.
        /// </summary>
        public static string StringLoadCase {
            get {
                return ResourceManager.GetString("StringLoadCase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load case combo.
        /// </summary>
        public static string StringLoadCaseCombo {
            get {
                return ResourceManager.GetString("StringLoadCaseCombo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load case label not recognized.
        /// </summary>
        public static string StringLoadCaseLabelNotRecognized {
            get {
                return ResourceManager.GetString("StringLoadCaseLabelNotRecognized", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Case.
        /// </summary>
        public static string StringLoadCase_CAMEL {
            get {
                return ResourceManager.GetString("StringLoadCase_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load cases has changed verify load combinations.
        /// </summary>
        public static string StringLoadCasesHasChangedVerifyLoadCombinations {
            get {
                return ResourceManager.GetString("StringLoadCasesHasChangedVerifyLoadCombinations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Cases.
        /// </summary>
        public static string StringLoadCases_CAMEL {
            get {
                return ResourceManager.GetString("StringLoadCases_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load comb.
        /// </summary>
        public static string StringLoadComb {
            get {
                return ResourceManager.GetString("StringLoadComb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load defined.
        /// </summary>
        public static string StringLoadDefined {
            get {
                return ResourceManager.GetString("StringLoadDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load with specified label is already defined.
        /// </summary>
        public static string StringLoadWithSpecifiedLabelIsAlreadyDefined {
            get {
                return ResourceManager.GetString("StringLoadWithSpecifiedLabelIsAlreadyDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loaded elements.
        /// </summary>
        public static string StringLoadedElements {
            get {
                return ResourceManager.GetString("StringLoadedElements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading.
        /// </summary>
        public static string StringLoading {
            get {
                return ResourceManager.GetString("StringLoading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loads.
        /// </summary>
        public static string StringLoads {
            get {
                return ResourceManager.GetString("StringLoads", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loads hyphen case.
        /// </summary>
        public static string StringLoadsHyphenCase {
            get {
                return ResourceManager.GetString("StringLoadsHyphenCase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Material.
        /// </summary>
        public static string StringMaterial {
            get {
                return ResourceManager.GetString("StringMaterial", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max allowed mesh size.
        /// </summary>
        public static string StringMaxAllowedMeshSize {
            get {
                return ResourceManager.GetString("StringMaxAllowedMeshSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max aspect ratio.
        /// </summary>
        public static string StringMaxAspectRatio {
            get {
                return ResourceManager.GetString("StringMaxAspectRatio", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max aspect ratio exceeded allowed value proceed.
        /// </summary>
        public static string StringMaxAspectRatioExceededAllowedValueProceed {
            get {
                return ResourceManager.GetString("StringMaxAspectRatioExceededAllowedValueProceed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum allowed mesh elements {0} exceeded.
        /// </summary>
        public static string StringMaximumAllowedMeshElements0Exceeded {
            get {
                return ResourceManager.GetString("StringMaximumAllowedMeshElements0Exceeded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum allowed service displacement.
        /// </summary>
        public static string StringMaximumAllowedServiceDisplacement {
            get {
                return ResourceManager.GetString("StringMaximumAllowedServiceDisplacement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum element size.
        /// </summary>
        public static string StringMaximumElementSize {
            get {
                return ResourceManager.GetString("StringMaximumElementSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum moment within an element.
        /// </summary>
        public static string StringMaximumMomentWithinAnElement {
            get {
                return ResourceManager.GetString("StringMaximumMomentWithinAnElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum number of iterations.
        /// </summary>
        public static string StringMaximumNumberOfIterations {
            get {
                return ResourceManager.GetString("StringMaximumNumberOfIterations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum number of load cases exceeded.
        /// </summary>
        public static string StringMaximumNumberOfLoadCasesExceeded {
            get {
                return ResourceManager.GetString("StringMaximumNumberOfLoadCasesExceeded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum number of load combinations exceeded.
        /// </summary>
        public static string StringMaximumNumberOfLoadCombinationsExceeded {
            get {
                return ResourceManager.GetString("StringMaximumNumberOfLoadCombinationsExceeded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MELDA ZA.
        /// </summary>
        public static string StringMeldaZa_UPPER {
            get {
                return ResourceManager.GetString("StringMeldaZa_UPPER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merging completed.
        /// </summary>
        public static string StringMergingCompleted {
            get {
                return ResourceManager.GetString("StringMergingCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merging openings.
        /// </summary>
        public static string StringMergingOpenings {
            get {
                return ResourceManager.GetString("StringMergingOpenings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merging shapes.
        /// </summary>
        public static string StringMergingShapes {
            get {
                return ResourceManager.GetString("StringMergingShapes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merging similar slabs.
        /// </summary>
        public static string StringMergingSimilarSlabs {
            get {
                return ResourceManager.GetString("StringMergingSimilarSlabs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merging tolerance.
        /// </summary>
        public static string StringMergingTolerance {
            get {
                return ResourceManager.GetString("StringMergingTolerance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mesh.
        /// </summary>
        public static string StringMesh {
            get {
                return ResourceManager.GetString("StringMesh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mesh status.
        /// </summary>
        public static string StringMeshStatus {
            get {
                return ResourceManager.GetString("StringMeshStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Metric.
        /// </summary>
        public static string StringMetric {
            get {
                return ResourceManager.GetString("StringMetric", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Min reinf ratio.
        /// </summary>
        public static string StringMinReinfRatio {
            get {
                return ResourceManager.GetString("StringMinReinfRatio", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minimum element size.
        /// </summary>
        public static string StringMinimumElementSize {
            get {
                return ResourceManager.GetString("StringMinimumElementSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minimum ratio of active springs and piles total number of springs and piles.
        /// </summary>
        public static string StringMinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles {
            get {
                return ResourceManager.GetString("StringMinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minimum ratio of soil contact area initial soil supported area.
        /// </summary>
        public static string StringMinimumRatioOfSoilContactAreaInitialSoilSupportedArea {
            get {
                return ResourceManager.GetString("StringMinimumRatioOfSoilContactAreaInitialSoilSupportedArea", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model.
        /// </summary>
        public static string StringModel {
            get {
                return ResourceManager.GetString("StringModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model capacity exceeded.
        /// </summary>
        public static string StringModelCapacityExceeded {
            get {
                return ResourceManager.GetString("StringModelCapacityExceeded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model validation failed.
        /// </summary>
        public static string StringModelValidationFailed {
            get {
                return ResourceManager.GetString("StringModelValidationFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model view.
        /// </summary>
        public static string StringModelView {
            get {
                return ResourceManager.GetString("StringModelView", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        public static string StringModified {
            get {
                return ResourceManager.GetString("StringModified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify grid line.
        /// </summary>
        public static string StringModifyGridLine {
            get {
                return ResourceManager.GetString("StringModifyGridLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify node.
        /// </summary>
        public static string StringModifyNode {
            get {
                return ResourceManager.GetString("StringModifyNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify shape.
        /// </summary>
        public static string StringModifyShape {
            get {
                return ResourceManager.GetString("StringModifyShape", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Moment mx.
        /// </summary>
        public static string StringMomentMx {
            get {
                return ResourceManager.GetString("StringMomentMx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Moment my.
        /// </summary>
        public static string StringMomentMy {
            get {
                return ResourceManager.GetString("StringMomentMy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move tool specify end point.
        /// </summary>
        public static string StringMoveToolSpecifyEndPoint {
            get {
                return ResourceManager.GetString("StringMoveToolSpecifyEndPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move tool specify start point.
        /// </summary>
        public static string StringMoveToolSpecifyStartPoint {
            get {
                return ResourceManager.GetString("StringMoveToolSpecifyStartPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mr 1.
        /// </summary>
        public static string StringMr1 {
            get {
                return ResourceManager.GetString("StringMr1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mr1.
        /// </summary>
        public static string StringMr1_Clean {
            get {
                return ResourceManager.GetString("StringMr1_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mr 2.
        /// </summary>
        public static string StringMr2 {
            get {
                return ResourceManager.GetString("StringMr2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mr2.
        /// </summary>
        public static string StringMr2_Clean {
            get {
                return ResourceManager.GetString("StringMr2_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multiple file drop unsupported.
        /// </summary>
        public static string StringMultipleFileDropUnsupported {
            get {
                return ResourceManager.GetString("StringMultipleFileDropUnsupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mux.
        /// </summary>
        public static string StringMux {
            get {
                return ResourceManager.GetString("StringMux", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mux.
        /// </summary>
        public static string StringMux_Clean {
            get {
                return ResourceManager.GetString("StringMux_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Muxuy.
        /// </summary>
        public static string StringMuxuy {
            get {
                return ResourceManager.GetString("StringMuxuy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Muy.
        /// </summary>
        public static string StringMuy {
            get {
                return ResourceManager.GetString("StringMuy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Muy.
        /// </summary>
        public static string StringMuy_Clean {
            get {
                return ResourceManager.GetString("StringMuy_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mx.
        /// </summary>
        public static string StringMx {
            get {
                return ResourceManager.GetString("StringMx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mxx.
        /// </summary>
        public static string StringMxx {
            get {
                return ResourceManager.GetString("StringMxx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mxx.
        /// </summary>
        public static string StringMxx_Clean {
            get {
                return ResourceManager.GetString("StringMxx_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mxy.
        /// </summary>
        public static string StringMxy {
            get {
                return ResourceManager.GetString("StringMxy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mxy.
        /// </summary>
        public static string StringMxy_Clean {
            get {
                return ResourceManager.GetString("StringMxy_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to My.
        /// </summary>
        public static string StringMy {
            get {
                return ResourceManager.GetString("StringMy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Myy.
        /// </summary>
        public static string StringMyy {
            get {
                return ResourceManager.GetString("StringMyy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Myy.
        /// </summary>
        public static string StringMyy_Clean {
            get {
                return ResourceManager.GetString("StringMyy_Clean", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string StringNo {
            get {
                return ResourceManager.GetString("StringNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No column definition with label {0}.
        /// </summary>
        public static string StringNoColumnDefinitionWithLabel0 {
            get {
                return ResourceManager.GetString("StringNoColumnDefinitionWithLabel0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No files to export.
        /// </summary>
        public static string StringNoFilesToExport {
            get {
                return ResourceManager.GetString("StringNoFilesToExport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No license found.
        /// </summary>
        public static string StringNoLicenseFound {
            get {
                return ResourceManager.GetString("StringNoLicenseFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of bars should be multiple of 4.
        /// </summary>
        public static string StringNoOfBarsShouldBeMultipleOf4 {
            get {
                return ResourceManager.GetString("StringNoOfBarsShouldBeMultipleOf4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of column definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfColumnDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfColumnDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of concrete definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfConcreteDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfConcreteDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of design parameter definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfDesignParameterDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfDesignParameterDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of elements exceeds program limitation of {0}.
        /// </summary>
        public static string StringNoOfElementsExceedsProgramLimitationOf0 {
            get {
                return ResourceManager.GetString("StringNoOfElementsExceedsProgramLimitationOf0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of horizontal grid lines should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfHorizontalGridLinesShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfHorizontalGridLinesShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of load case definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfLoadCaseDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfLoadCaseDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of nodal spring definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfNodalSpringDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfNodalSpringDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of nodes exceeds program limitation of {0}.
        /// </summary>
        public static string StringNoOfNodesExceedsProgramLimitationOf0 {
            get {
                return ResourceManager.GetString("StringNoOfNodesExceedsProgramLimitationOf0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of pile definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfPileDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfPileDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of reinforcement definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfReinforcementDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfReinforcementDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of slab definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfSlabDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfSlabDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of slaved node definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfSlavedNodeDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfSlavedNodeDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of soil definitions should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfSoilDefinitionsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfSoilDefinitionsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No of vertical grid lines should be less or equal to {0}.
        /// </summary>
        public static string StringNoOfVerticalGridLinesShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringNoOfVerticalGridLinesShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No pile definition with label {0}.
        /// </summary>
        public static string StringNoPileDefinitionWithLabel0 {
            get {
                return ResourceManager.GetString("StringNoPileDefinitionWithLabel0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No slab definition with label {0}.
        /// </summary>
        public static string StringNoSlabDefinitionWithLabel0 {
            get {
                return ResourceManager.GetString("StringNoSlabDefinitionWithLabel0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No soil definition with label 0.
        /// </summary>
        public static string StringNoSoilDefinitionWithLabel0 {
            get {
                return ResourceManager.GetString("StringNoSoilDefinitionWithLabel0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No structural members selected.
        /// </summary>
        public static string StringNoStructuralMembersSelected {
            get {
                return ResourceManager.GetString("StringNoStructuralMembersSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No valid input data found.
        /// </summary>
        public static string StringNoValidInputDataFound {
            get {
                return ResourceManager.GetString("StringNoValidInputDataFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nodal displacement envelopes.
        /// </summary>
        public static string StringNodalDisplacementEnvelopes {
            get {
                return ResourceManager.GetString("StringNodalDisplacementEnvelopes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nodal displacements.
        /// </summary>
        public static string StringNodalDisplacements {
            get {
                return ResourceManager.GetString("StringNodalDisplacements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nodal Springs.
        /// </summary>
        public static string StringNodalSprings_CAMEL {
            get {
                return ResourceManager.GetString("StringNodalSprings_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node.
        /// </summary>
        public static string StringNode {
            get {
                return ResourceManager.GetString("StringNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node S with assigned properties exist outside the slab.
        /// </summary>
        public static string StringNodeSWithAssignedPropertiesExistOutsideTheSlab {
            get {
                return ResourceManager.GetString("StringNodeSWithAssignedPropertiesExistOutsideTheSlab", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nodes.
        /// </summary>
        public static string StringNodes {
            get {
                return ResourceManager.GetString("StringNodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nodes ID.
        /// </summary>
        public static string StringNodesID {
            get {
                return ResourceManager.GetString("StringNodesID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string StringNormal {
            get {
                return ResourceManager.GetString("StringNormal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not all files defined in the manifest have been found.
        /// </summary>
        public static string StringNotAllFilesDefinedInTheManifestHaveBeenFound {
            get {
                return ResourceManager.GetString("StringNotAllFilesDefinedInTheManifestHaveBeenFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing to export.
        /// </summary>
        public static string StringNothingToExport {
            get {
                return ResourceManager.GetString("StringNothingToExport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nothing to import.
        /// </summary>
        public static string StringNothingToImport {
            get {
                return ResourceManager.GetString("StringNothingToImport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number OF elements.
        /// </summary>
        public static string StringNumberOFElements {
            get {
                return ResourceManager.GetString("StringNumberOFElements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number of grid lines should be greater than or equal to zero.
        /// </summary>
        public static string StringNumberOfGridLinesShouldBeGreaterThanOrEqualToZero {
            get {
                return ResourceManager.GetString("StringNumberOfGridLinesShouldBeGreaterThanOrEqualToZero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number of load combinations should be greater than or equal to zero.
        /// </summary>
        public static string StringNumberOfLoadCombinationsShouldBeGreaterThanOrEqualToZero {
            get {
                return ResourceManager.GetString("StringNumberOfLoadCombinationsShouldBeGreaterThanOrEqualToZero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Objects.
        /// </summary>
        public static string StringObjects {
            get {
                return ResourceManager.GetString("StringObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opening.
        /// </summary>
        public static string StringOpening {
            get {
                return ResourceManager.GetString("StringOpening", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to opening.
        /// </summary>
        public static string StringOpening_LOWER {
            get {
                return ResourceManager.GetString("StringOpening_LOWER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation cancelled.
        /// </summary>
        public static string StringOperationCancelled {
            get {
                return ResourceManager.GetString("StringOperationCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation has been canceled.
        /// </summary>
        public static string StringOperationHasBeenCanceled {
            get {
                return ResourceManager.GetString("StringOperationHasBeenCanceled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string StringOptions {
            get {
                return ResourceManager.GetString("StringOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ordering shapes.
        /// </summary>
        public static string StringOrderingShapes {
            get {
                return ResourceManager.GetString("StringOrderingShapes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other gridline already exists at the specified location.
        /// </summary>
        public static string StringOtherGridlineAlreadyExistsAtTheSpecifiedLocation {
            get {
                return ResourceManager.GetString("StringOtherGridlineAlreadyExistsAtTheSpecifiedLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Others.
        /// </summary>
        public static string StringOthers {
            get {
                return ResourceManager.GetString("StringOthers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string StringPath {
            get {
                return ResourceManager.GetString("StringPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pile.
        /// </summary>
        public static string StringPile {
            get {
                return ResourceManager.GetString("StringPile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pile T geometry.
        /// </summary>
        public static string StringPileTGeometry {
            get {
                return ResourceManager.GetString("StringPileTGeometry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pile T properties.
        /// </summary>
        public static string StringPileTProperties {
            get {
                return ResourceManager.GetString("StringPileTProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Piles.
        /// </summary>
        public static string StringPiles {
            get {
                return ResourceManager.GetString("StringPiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please correct errors in template parameters.
        /// </summary>
        public static string StringPleaseCorrectErrorsInTemplateParameters {
            get {
                return ResourceManager.GetString("StringPleaseCorrectErrorsInTemplateParameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please modify the model.
        /// </summary>
        public static string StringPleaseModifyTheModel {
            get {
                return ResourceManager.GetString("StringPleaseModifyTheModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please verify load combinations.
        /// </summary>
        public static string StringPleaseVerifyLoadCombinations {
            get {
                return ResourceManager.GetString("StringPleaseVerifyLoadCombinations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please wait until it finishes.
        /// </summary>
        public static string StringPleaseWaitUntilItFinishes {
            get {
                return ResourceManager.GetString("StringPleaseWaitUntilItFinishes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please wait with dots.
        /// </summary>
        public static string StringPleaseWaitWithDots {
            get {
                return ResourceManager.GetString("StringPleaseWaitWithDots", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point {0} does not have defined loads for all load cases.
        /// </summary>
        public static string StringPoint0DoesNotHaveDefinedLoadsForAllLoadCases {
            get {
                return ResourceManager.GetString("StringPoint0DoesNotHaveDefinedLoadsForAllLoadCases", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point Loads.
        /// </summary>
        public static string StringPointLoads_CAMEL {
            get {
                return ResourceManager.GetString("StringPointLoads_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Polygonal.
        /// </summary>
        public static string StringPolygonal {
            get {
                return ResourceManager.GetString("StringPolygonal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Precast.
        /// </summary>
        public static string StringPrecast {
            get {
                return ResourceManager.GetString("StringPrecast", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing analytical model.
        /// </summary>
        public static string StringPreparingAnalyticalModel {
            get {
                return ResourceManager.GetString("StringPreparingAnalyticalModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing contour.
        /// </summary>
        public static string StringPreparingContour {
            get {
                return ResourceManager.GetString("StringPreparingContour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing data for reporting.
        /// </summary>
        public static string StringPreparingDataForReporting {
            get {
                return ResourceManager.GetString("StringPreparingDataForReporting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing solver input.
        /// </summary>
        public static string StringPreparingSolverInput {
            get {
                return ResourceManager.GetString("StringPreparingSolverInput", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing solver input file.
        /// </summary>
        public static string StringPreparingSolverInputFile {
            get {
                return ResourceManager.GetString("StringPreparingSolverInputFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing solver model.
        /// </summary>
        public static string StringPreparingSolverModel {
            get {
                return ResourceManager.GetString("StringPreparingSolverModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pressure.
        /// </summary>
        public static string StringPressure {
            get {
                return ResourceManager.GetString("StringPressure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pressure down.
        /// </summary>
        public static string StringPressureDown {
            get {
                return ResourceManager.GetString("StringPressureDown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pressure qz.
        /// </summary>
        public static string StringPressureQz {
            get {
                return ResourceManager.GetString("StringPressureQz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Printing.
        /// </summary>
        public static string StringPrinting {
            get {
                return ResourceManager.GetString("StringPrinting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Processing arguments.
        /// </summary>
        public static string StringProcessingArguments {
            get {
                return ResourceManager.GetString("StringProcessingArguments", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Processing cancelled.
        /// </summary>
        public static string StringProcessingCancelled {
            get {
                return ResourceManager.GetString("StringProcessingCancelled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Processing complete.
        /// </summary>
        public static string StringProcessingComplete {
            get {
                return ResourceManager.GetString("StringProcessingComplete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Processing completed.
        /// </summary>
        public static string StringProcessingCompleted {
            get {
                return ResourceManager.GetString("StringProcessingCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Processing results.
        /// </summary>
        public static string StringProcessingResults {
            get {
                return ResourceManager.GetString("StringProcessingResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string StringProject {
            get {
                return ResourceManager.GetString("StringProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project template.
        /// </summary>
        public static string StringProjectTemplate {
            get {
                return ResourceManager.GetString("StringProjectTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string StringProperties {
            get {
                return ResourceManager.GetString("StringProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Question.
        /// </summary>
        public static string StringQuestion {
            get {
                return ResourceManager.GetString("StringQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reactions.
        /// </summary>
        public static string StringReactions {
            get {
                return ResourceManager.GetString("StringReactions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading input file.
        /// </summary>
        public static string StringReadingInputFile {
            get {
                return ResourceManager.GetString("StringReadingInputFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading input file {0}.
        /// </summary>
        public static string StringReadingInputFile0 {
            get {
                return ResourceManager.GetString("StringReadingInputFile0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rectangle.
        /// </summary>
        public static string StringRectangle {
            get {
                return ResourceManager.GetString("StringRectangle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rectangular.
        /// </summary>
        public static string StringRectangular {
            get {
                return ResourceManager.GetString("StringRectangular", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        public static string StringRefresh {
            get {
                return ResourceManager.GetString("StringRefresh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regenerate the tables.
        /// </summary>
        public static string StringRegenerateTheTables {
            get {
                return ResourceManager.GetString("StringRegenerateTheTables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reinforcement.
        /// </summary>
        public static string StringReinforcement {
            get {
                return ResourceManager.GetString("StringReinforcement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string StringReports {
            get {
                return ResourceManager.GetString("StringReports", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restraint.
        /// </summary>
        public static string StringRestraint {
            get {
                return ResourceManager.GetString("StringRestraint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restraint in {0} dir.
        /// </summary>
        public static string StringRestraintInXDir {
            get {
                return ResourceManager.GetString("StringRestraintInXDir", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restraints.
        /// </summary>
        public static string StringRestraints {
            get {
                return ResourceManager.GetString("StringRestraints", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Results.
        /// </summary>
        public static string StringResults {
            get {
                return ResourceManager.GetString("StringResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Review the model.
        /// </summary>
        public static string StringReviewTheModel {
            get {
                return ResourceManager.GetString("StringReviewTheModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        public static string StringRight {
            get {
                return ResourceManager.GetString("StringRight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Round.
        /// </summary>
        public static string StringRound {
            get {
                return ResourceManager.GetString("StringRound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rx.
        /// </summary>
        public static string StringRx {
            get {
                return ResourceManager.GetString("StringRx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ry.
        /// </summary>
        public static string StringRy {
            get {
                return ResourceManager.GetString("StringRy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Screenshots.
        /// </summary>
        public static string StringScreenshots {
            get {
                return ResourceManager.GetString("StringScreenshots", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching for empty cells.
        /// </summary>
        public static string StringSearchingForEmptyCells {
            get {
                return ResourceManager.GetString("StringSearchingForEmptyCells", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching for solid cells.
        /// </summary>
        public static string StringSearchingForSolidCells {
            get {
                return ResourceManager.GetString("StringSearchingForSolidCells", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section.
        /// </summary>
        public static string StringSection {
            get {
                return ResourceManager.GetString("StringSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string StringSelect {
            get {
                return ResourceManager.GetString("StringSelect", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select end point.
        /// </summary>
        public static string StringSelectEndPoint {
            get {
                return ResourceManager.GetString("StringSelectEndPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select new location.
        /// </summary>
        public static string StringSelectNewLocation {
            get {
                return ResourceManager.GetString("StringSelectNewLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select next point.
        /// </summary>
        public static string StringSelectNextPoint {
            get {
                return ResourceManager.GetString("StringSelectNextPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select point.
        /// </summary>
        public static string StringSelectPoint {
            get {
                return ResourceManager.GetString("StringSelectPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select reference object.
        /// </summary>
        public static string StringSelectReferenceObject {
            get {
                return ResourceManager.GetString("StringSelectReferenceObject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select start point.
        /// </summary>
        public static string StringSelectStartPoint {
            get {
                return ResourceManager.GetString("StringSelectStartPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select X coordinate.
        /// </summary>
        public static string StringSelectXCoordinate {
            get {
                return ResourceManager.GetString("StringSelectXCoordinate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Y coordinate.
        /// </summary>
        public static string StringSelectYCoordinate {
            get {
                return ResourceManager.GetString("StringSelectYCoordinate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Self weight can only be applied to load cases dead and others.
        /// </summary>
        public static string StringSelfWeightCanOnlyBeAppliedToLoadCasesDeadAndOthers {
            get {
                return ResourceManager.GetString("StringSelfWeightCanOnlyBeAppliedToLoadCasesDeadAndOthers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Self weight is included under case A.
        /// </summary>
        public static string StringSelfWeightIsIncludedUnderCaseA {
            get {
                return ResourceManager.GetString("StringSelfWeightIsIncludedUnderCaseA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Self weight is not included under case A.
        /// </summary>
        public static string StringSelfWeightIsNotIncludedUnderCaseA {
            get {
                return ResourceManager.GetString("StringSelfWeightIsNotIncludedUnderCaseA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service.
        /// </summary>
        public static string StringService {
            get {
                return ResourceManager.GetString("StringService", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service load comb.
        /// </summary>
        public static string StringServiceLoadComb {
            get {
                return ResourceManager.GetString("StringServiceLoadComb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service Load Combinations.
        /// </summary>
        public static string StringServiceLoadCombinations_CAMEL {
            get {
                return ResourceManager.GetString("StringServiceLoadCombinations_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service reactions.
        /// </summary>
        public static string StringServiceReactions {
            get {
                return ResourceManager.GetString("StringServiceReactions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting {0} has an invalid value.
        /// </summary>
        public static string StringSetting0HasAnInvalidValue {
            get {
                return ResourceManager.GetString("StringSetting0HasAnInvalidValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string StringSettings {
            get {
                return ResourceManager.GetString("StringSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shape.
        /// </summary>
        public static string StringShape {
            get {
                return ResourceManager.GetString("StringShape", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Similar elements will be automatically merged.
        /// </summary>
        public static string StringSimilarElementsWillBeAutomaticallyMerged {
            get {
                return ResourceManager.GetString("StringSimilarElementsWillBeAutomaticallyMerged", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slabs.
        /// </summary>
        public static string StringSlabs {
            get {
                return ResourceManager.GetString("StringSlabs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slabs and columns ID.
        /// </summary>
        public static string StringSlabsAndColumnsID {
            get {
                return ResourceManager.GetString("StringSlabsAndColumnsID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slabs and piles ID.
        /// </summary>
        public static string StringSlabsAndPilesID {
            get {
                return ResourceManager.GetString("StringSlabsAndPilesID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slabs ID.
        /// </summary>
        public static string StringSlabsID {
            get {
                return ResourceManager.GetString("StringSlabsID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slaved nodes.
        /// </summary>
        public static string StringSlavedNodes {
            get {
                return ResourceManager.GetString("StringSlavedNodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slaved Nodes.
        /// </summary>
        public static string StringSlavedNodes_CAMEL {
            get {
                return ResourceManager.GetString("StringSlavedNodes_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow.
        /// </summary>
        public static string StringSnow {
            get {
                return ResourceManager.GetString("StringSnow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snow.
        /// </summary>
        public static string StringSnow_PASCAL {
            get {
                return ResourceManager.GetString("StringSnow_PASCAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Soil.
        /// </summary>
        public static string StringSoil {
            get {
                return ResourceManager.GetString("StringSoil", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Soil disp pressure.
        /// </summary>
        public static string StringSoilDispPressure {
            get {
                return ResourceManager.GetString("StringSoilDispPressure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Soil Pressure Exceeded.
        /// </summary>
        public static string StringSoilPressureExceeded_CAMEL {
            get {
                return ResourceManager.GetString("StringSoilPressureExceeded_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Soil spring piles.
        /// </summary>
        public static string StringSoilSpringPiles {
            get {
                return ResourceManager.GetString("StringSoilSpringPiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Soil uppercase.
        /// </summary>
        public static string StringSoilUppercase {
            get {
                return ResourceManager.GetString("StringSoilUppercase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solid.
        /// </summary>
        public static string StringSolid {
            get {
                return ResourceManager.GetString("StringSolid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solve mesh.
        /// </summary>
        public static string StringSolveMesh {
            get {
                return ResourceManager.GetString("StringSolveMesh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver execution finished processing results.
        /// </summary>
        public static string StringSolverExecutionFinishedProcessingResults {
            get {
                return ResourceManager.GetString("StringSolverExecutionFinishedProcessingResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver messages.
        /// </summary>
        public static string StringSolverMessages {
            get {
                return ResourceManager.GetString("StringSolverMessages", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver not executed.
        /// </summary>
        public static string StringSolverNotExecuted {
            get {
                return ResourceManager.GetString("StringSolverNotExecuted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver options.
        /// </summary>
        public static string StringSolverOptions {
            get {
                return ResourceManager.GetString("StringSolverOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver processing.
        /// </summary>
        public static string StringSolverProcessing {
            get {
                return ResourceManager.GetString("StringSolverProcessing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver results found.
        /// </summary>
        public static string StringSolverResultsFound {
            get {
                return ResourceManager.GetString("StringSolverResultsFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver results not calculated.
        /// </summary>
        public static string StringSolverResultsNotCalculated {
            get {
                return ResourceManager.GetString("StringSolverResultsNotCalculated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver results not found.
        /// </summary>
        public static string StringSolverResultsNotFound {
            get {
                return ResourceManager.GetString("StringSolverResultsNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver results not processed.
        /// </summary>
        public static string StringSolverResultsNotProcessed {
            get {
                return ResourceManager.GetString("StringSolverResultsNotProcessed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solver results processed successfully.
        /// </summary>
        public static string StringSolverResultsProcessedSuccessfully {
            get {
                return ResourceManager.GetString("StringSolverResultsProcessedSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sorry we couldnt find your file.
        /// </summary>
        public static string StringSorryWeCouldntFindYourFile {
            get {
                return ResourceManager.GetString("StringSorryWeCouldntFindYourFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sp mats input files.
        /// </summary>
        public static string StringSpMatsInputFiles {
            get {
                return ResourceManager.GetString("StringSpMatsInputFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spacing.
        /// </summary>
        public static string StringSpacing {
            get {
                return ResourceManager.GetString("StringSpacing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specified unit type is not supported.
        /// </summary>
        public static string StringSpecifiedUnitTypeIsNotSupported {
            get {
                return ResourceManager.GetString("StringSpecifiedUnitTypeIsNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify base point.
        /// </summary>
        public static string StringSpecifyBasePoint {
            get {
                return ResourceManager.GetString("StringSpecifyBasePoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify dimensions.
        /// </summary>
        public static string StringSpecifyDimensions {
            get {
                return ResourceManager.GetString("StringSpecifyDimensions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify end point.
        /// </summary>
        public static string StringSpecifyEndPoint {
            get {
                return ResourceManager.GetString("StringSpecifyEndPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify insertion point.
        /// </summary>
        public static string StringSpecifyInsertionPoint {
            get {
                return ResourceManager.GetString("StringSpecifyInsertionPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify last point.
        /// </summary>
        public static string StringSpecifyLastPoint {
            get {
                return ResourceManager.GetString("StringSpecifyLastPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify next point.
        /// </summary>
        public static string StringSpecifyNextPoint {
            get {
                return ResourceManager.GetString("StringSpecifyNextPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify reference X.
        /// </summary>
        public static string StringSpecifyReferenceX {
            get {
                return ResourceManager.GetString("StringSpecifyReferenceX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify reference Y.
        /// </summary>
        public static string StringSpecifyReferenceY {
            get {
                return ResourceManager.GetString("StringSpecifyReferenceY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify second point.
        /// </summary>
        public static string StringSpecifySecondPoint {
            get {
                return ResourceManager.GetString("StringSpecifySecondPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify slab.
        /// </summary>
        public static string StringSpecifySlab {
            get {
                return ResourceManager.GetString("StringSpecifySlab", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify start point.
        /// </summary>
        public static string StringSpecifyStartPoint {
            get {
                return ResourceManager.GetString("StringSpecifyStartPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specify translation.
        /// </summary>
        public static string StringSpecifyTranslation {
            get {
                return ResourceManager.GetString("StringSpecifyTranslation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Split shape.
        /// </summary>
        public static string StringSplitShape {
            get {
                return ResourceManager.GetString("StringSplitShape", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spring.
        /// </summary>
        public static string StringSpring {
            get {
                return ResourceManager.GetString("StringSpring", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Springs.
        /// </summary>
        public static string StringSprings {
            get {
                return ResourceManager.GetString("StringSprings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Square.
        /// </summary>
        public static string StringSquare {
            get {
                return ResourceManager.GetString("StringSquare", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Startup Defaults.
        /// </summary>
        public static string StringStartupDefaults_CAMEL {
            get {
                return ResourceManager.GetString("StringStartupDefaults_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Steel.
        /// </summary>
        public static string StringSteel {
            get {
                return ResourceManager.GetString("StringSteel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Steel design results are incomplete failed locations are marked with diagonal pattern.
        /// </summary>
        public static string StringSteelDesignResultsAreIncomplete_FailedLocationsAreMarkedWithDiagonalPattern {
            get {
                return ResourceManager.GetString("StringSteelDesignResultsAreIncomplete_FailedLocationsAreMarkedWithDiagonalPattern", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Storage.
        /// </summary>
        public static string StringStorage {
            get {
                return ResourceManager.GetString("StringStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sum of reactions.
        /// </summary>
        public static string StringSumOfReactions {
            get {
                return ResourceManager.GetString("StringSumOfReactions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tables.
        /// </summary>
        public static string StringTables {
            get {
                return ResourceManager.GetString("StringTables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tables are unavailable or outdated.
        /// </summary>
        public static string StringTablesAreUnavailableOrOutdated {
            get {
                return ResourceManager.GetString("StringTablesAreUnavailableOrOutdated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telve vo.
        /// </summary>
        public static string StringTelveVo {
            get {
                return ResourceManager.GetString("StringTelveVo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telve vo hyphen grid import procedure.
        /// </summary>
        public static string StringTelveVoHyphenGridImportProcedure {
            get {
                return ResourceManager.GetString("StringTelveVoHyphenGridImportProcedure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telve vo hyphen load combination import procedure.
        /// </summary>
        public static string StringTelveVoHyphenLoadCombinationImportProcedure {
            get {
                return ResourceManager.GetString("StringTelveVoHyphenLoadCombinationImportProcedure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telve vo hyphen point loads import procedure.
        /// </summary>
        public static string StringTelveVoHyphenPointLoadsImportProcedure {
            get {
                return ResourceManager.GetString("StringTelveVoHyphenPointLoadsImportProcedure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The actual number of mesh elements exceeded the maximum allowed number {0}.
        /// </summary>
        public static string StringTheActualNumberOfMeshElementsExceededTheMaximumAllowedNumber0 {
            get {
                return ResourceManager.GetString("StringTheActualNumberOfMeshElementsExceededTheMaximumAllowedNumber0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application needs to be restarted to apply the changes.
        /// </summary>
        public static string StringTheApplicationNeedsToBeRestartedToApplyTheChanges {
            get {
                return ResourceManager.GetString("StringTheApplicationNeedsToBeRestartedToApplyTheChanges", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The code has changed.
        /// </summary>
        public static string StringTheCodeHasChanged {
            get {
                return ResourceManager.GetString("StringTheCodeHasChanged", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data is invalid.
        /// </summary>
        public static string StringTheDataIsInvalid {
            get {
                return ResourceManager.GetString("StringTheDataIsInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data is outdated.
        /// </summary>
        public static string StringTheDataIsOutdated {
            get {
                return ResourceManager.GetString("StringTheDataIsOutdated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file version {0} is not supported.
        /// </summary>
        public static string StringTheFileVersionXIsNotSupported {
            get {
                return ResourceManager.GetString("StringTheFileVersionXIsNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The generated mesh exceeds the capacity of the program.
        /// </summary>
        public static string StringTheGeneratedMeshExceedsTheCapacityOfTheProgram {
            get {
                return ResourceManager.GetString("StringTheGeneratedMeshExceedsTheCapacityOfTheProgram", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The geometry operation result is not valid.
        /// </summary>
        public static string StringTheGeometryOperationResultIsNotValid {
            get {
                return ResourceManager.GetString("StringTheGeometryOperationResultIsNotValid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The input project has been created with A newer version of sp mats and may contain features not available in this version of sp mats.
        /// </summary>
        public static string StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsAndMayContainFeaturesNotAvailableInThisVersionOfSpMats {
            get {
                return ResourceManager.GetString("StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsAndMayContainFeaturesNotAvailableInThisVersionOfSpMats", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The input project has been created with A newer version of sp mats with disabled backward and forward compatibility mode.
        /// </summary>
        public static string StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsWithDisabledBackwardAndForwardCompatibilityMode {
            get {
                return ResourceManager.GetString("StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsWithDisabledBackwardAndForwardCompatibilityMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The input project is not supported.
        /// </summary>
        public static string StringTheInputProjectIsNotSupported {
            get {
                return ResourceManager.GetString("StringTheInputProjectIsNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The input string was not in correct format.
        /// </summary>
        public static string StringTheInputStringWasNotInCorrectFormat {
            get {
                return ResourceManager.GetString("StringTheInputStringWasNotInCorrectFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The maximal number of viewports is {0}.
        /// </summary>
        public static string StringTheMaximalNumberOfViewportsIsX {
            get {
                return ResourceManager.GetString("StringTheMaximalNumberOfViewportsIsX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The model contains A large number of elements over {0}.
        /// </summary>
        public static string StringTheModelContainsALargeNumberOfElementsOver0 {
            get {
                return ResourceManager.GetString("StringTheModelContainsALargeNumberOfElementsOver0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The model has changed the mesh is outdated.
        /// </summary>
        public static string StringTheModelHasChangedTheMeshIsOutdated {
            get {
                return ResourceManager.GetString("StringTheModelHasChangedTheMeshIsOutdated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The model has changed the results are outdated.
        /// </summary>
        public static string StringTheModelHasChangedTheResultsAreOutdated {
            get {
                return ResourceManager.GetString("StringTheModelHasChangedTheResultsAreOutdated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The node restraint has an unknown type.
        /// </summary>
        public static string StringTheNodeRestraintHasAnUnknownType {
            get {
                return ResourceManager.GetString("StringTheNodeRestraintHasAnUnknownType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The points cannot be equal.
        /// </summary>
        public static string StringThePointsCannotBeEqual {
            get {
                return ResourceManager.GetString("StringThePointsCannotBeEqual", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project has been modified and not saved.
        /// </summary>
        public static string StringTheProjectHasBeenModifiedAndNotSaved {
            get {
                return ResourceManager.GetString("StringTheProjectHasBeenModifiedAndNotSaved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project manifest has not been found.
        /// </summary>
        public static string StringTheProjectManifestHasNotBeenFound {
            get {
                return ResourceManager.GetString("StringTheProjectManifestHasNotBeenFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The provided settings does not contain valid settings data.
        /// </summary>
        public static string StringTheProvidedSettingsDoesNotContainValidSettingsData {
            get {
                return ResourceManager.GetString("StringTheProvidedSettingsDoesNotContainValidSettingsData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The provided settings file is not A valid XML file.
        /// </summary>
        public static string StringTheProvidedSettingsFileIsNotAValidXMLFile {
            get {
                return ResourceManager.GetString("StringTheProvidedSettingsFileIsNotAValidXMLFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The resulting polygon is not valid.
        /// </summary>
        public static string StringTheResultingPolygonIsNotValid {
            get {
                return ResourceManager.GetString("StringTheResultingPolygonIsNotValid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The selected input project has been created with A newer version of sp mats.
        /// </summary>
        public static string StringTheSelectedInputProjectHasBeenCreatedWithANewerVersionOfSpMats {
            get {
                return ResourceManager.GetString("StringTheSelectedInputProjectHasBeenCreatedWithANewerVersionOfSpMats", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The settings raised an exception.
        /// </summary>
        public static string StringTheSettingsRaisedAnException {
            get {
                return ResourceManager.GetString("StringTheSettingsRaisedAnException", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The specified unit in not supported.
        /// </summary>
        public static string StringTheSpecifiedUnitInNotSupported {
            get {
                return ResourceManager.GetString("StringTheSpecifiedUnitInNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must be greater or equal to the from value.
        /// </summary>
        public static string StringTheValueMustBeGreaterOrEqualToTheFromValue {
            get {
                return ResourceManager.GetString("StringTheValueMustBeGreaterOrEqualToTheFromValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must be smaller or equal to the to value.
        /// </summary>
        public static string StringTheValueMustBeSmallerOrEqualToTheToValue {
            get {
                return ResourceManager.GetString("StringTheValueMustBeSmallerOrEqualToTheToValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall be greater or equal to the minimum value.
        /// </summary>
        public static string StringTheValueShallBeGreaterOrEqualToTheMinimumValue {
            get {
                return ResourceManager.GetString("StringTheValueShallBeGreaterOrEqualToTheMinimumValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall be greater or equal to {0}.
        /// </summary>
        public static string StringTheValueShallBeGreaterOrEqualToX {
            get {
                return ResourceManager.GetString("StringTheValueShallBeGreaterOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall be greater or equal to {0} and smaller or equal to {1}.
        /// </summary>
        public static string StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY {
            get {
                return ResourceManager.GetString("StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall be greater than {0}.
        /// </summary>
        public static string StringTheValueShallBeGreaterThanX {
            get {
                return ResourceManager.GetString("StringTheValueShallBeGreaterThanX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall be smaller or equal to the maximum value.
        /// </summary>
        public static string StringTheValueShallBeSmallerOrEqualToTheMaximumValue {
            get {
                return ResourceManager.GetString("StringTheValueShallBeSmallerOrEqualToTheMaximumValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall be smaller or equal to {0}.
        /// </summary>
        public static string StringTheValueShallBeSmallerOrEqualToX {
            get {
                return ResourceManager.GetString("StringTheValueShallBeSmallerOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value shall not be longer than {0} characters.
        /// </summary>
        public static string StringTheValueShallNotBeLongerThan0Characters {
            get {
                return ResourceManager.GetString("StringTheValueShallNotBeLongerThan0Characters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value {0} cannot be null.
        /// </summary>
        public static string StringTheValueXCannotBeNull {
            get {
                return ResourceManager.GetString("StringTheValueXCannotBeNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value {0} cannot be null or empty.
        /// </summary>
        public static string StringTheValueXCannotBeNullOrEmpty {
            get {
                return ResourceManager.GetString("StringTheValueXCannotBeNullOrEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are piles assigned to the selected nodes do you want to overwrite them with springs.
        /// </summary>
        public static string StringThereArePilesAssignedToTheSelectedNodesDoYouWantToOverwriteThemWithSprings {
            get {
                return ResourceManager.GetString("StringThereArePilesAssignedToTheSelectedNodesDoYouWantToOverwriteThemWithSprings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are piles or springs assigned to the destination nodes do you want to overwrite them with springs or piles.
        /// </summary>
        public static string StringThereArePilesOrSpringsAssignedToTheDestinationNodesDoYouWantToOverwriteThemWithSpringsOrPiles {
            get {
                return ResourceManager.GetString("StringThereArePilesOrSpringsAssignedToTheDestinationNodesDoYouWantToOverwriteThemWithSpringsOrPiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are springs assigned to the selected nodes do you want to overwrite them with piles.
        /// </summary>
        public static string StringThereAreSpringsAssignedToTheSelectedNodesDoYouWantToOverwriteThemWithPiles {
            get {
                return ResourceManager.GetString("StringThereAreSpringsAssignedToTheSelectedNodesDoYouWantToOverwriteThemWithPiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thick.
        /// </summary>
        public static string StringThick {
            get {
                return ResourceManager.GetString("StringThick", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thickness.
        /// </summary>
        public static string StringThickness {
            get {
                return ResourceManager.GetString("StringThickness", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thin.
        /// </summary>
        public static string StringThin {
            get {
                return ResourceManager.GetString("StringThin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string StringTime {
            get {
                return ResourceManager.GetString("StringTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        public static string StringTop {
            get {
                return ResourceManager.GetString("StringTop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top layer X.
        /// </summary>
        public static string StringTopLayerX {
            get {
                return ResourceManager.GetString("StringTopLayerX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top layer Y.
        /// </summary>
        public static string StringTopLayerY {
            get {
                return ResourceManager.GetString("StringTopLayerY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top left center X.
        /// </summary>
        public static string StringTopLeftCenterX {
            get {
                return ResourceManager.GetString("StringTopLeftCenterX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top left center Y.
        /// </summary>
        public static string StringTopLeftCenterY {
            get {
                return ResourceManager.GetString("StringTopLeftCenterY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total loads.
        /// </summary>
        public static string StringTotalLoads {
            get {
                return ResourceManager.GetString("StringTotalLoads", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total no of load combinations should be less or equal to {0}.
        /// </summary>
        public static string StringTotalNoOfLoadCombinationsShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringTotalNoOfLoadCombinationsShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total no of nodes should be less or equal to {0}.
        /// </summary>
        public static string StringTotalNoOfNodesShouldBeLessOrEqualToX {
            get {
                return ResourceManager.GetString("StringTotalNoOfNodesShouldBeLessOrEqualToX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total reactions.
        /// </summary>
        public static string StringTotalReactions {
            get {
                return ResourceManager.GetString("StringTotalReactions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string StringType {
            get {
                return ResourceManager.GetString("StringType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ultimate.
        /// </summary>
        public static string StringUltimate {
            get {
                return ResourceManager.GetString("StringUltimate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ultimate load comb.
        /// </summary>
        public static string StringUltimateLoadComb {
            get {
                return ResourceManager.GetString("StringUltimateLoadComb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ultimate Load Combinations.
        /// </summary>
        public static string StringUltimateLoadCombinations_CAMEL {
            get {
                return ResourceManager.GetString("StringUltimateLoadCombinations_CAMEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ultimate reactions.
        /// </summary>
        public static string StringUltimateReactions {
            get {
                return ResourceManager.GetString("StringUltimateReactions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo manager.
        /// </summary>
        public static string StringUndoManager {
            get {
                return ResourceManager.GetString("StringUndoManager", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        public static string StringUnits {
            get {
                return ResourceManager.GetString("StringUnits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Units precisions.
        /// </summary>
        public static string StringUnitsPrecisions {
            get {
                return ResourceManager.GetString("StringUnitsPrecisions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Units settings.
        /// </summary>
        public static string StringUnitsSettings {
            get {
                return ResourceManager.GetString("StringUnitsSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown column type.
        /// </summary>
        public static string StringUnknownColumnType {
            get {
                return ResourceManager.GetString("StringUnknownColumnType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown degree of freedom value.
        /// </summary>
        public static string StringUnknownDegreeOfFreedomValue {
            get {
                return ResourceManager.GetString("StringUnknownDegreeOfFreedomValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown design code.
        /// </summary>
        public static string StringUnknownDesignCode {
            get {
                return ResourceManager.GetString("StringUnknownDesignCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown load combination level.
        /// </summary>
        public static string StringUnknownLoadCombinationLevel {
            get {
                return ResourceManager.GetString("StringUnknownLoadCombinationLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown pile material.
        /// </summary>
        public static string StringUnknownPileMaterial {
            get {
                return ResourceManager.GetString("StringUnknownPileMaterial", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown pile type.
        /// </summary>
        public static string StringUnknownPileType {
            get {
                return ResourceManager.GetString("StringUnknownPileType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown unit system.
        /// </summary>
        public static string StringUnknownUnitSystem {
            get {
                return ResourceManager.GetString("StringUnknownUnitSystem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unsupported file format.
        /// </summary>
        public static string StringUnsupportedFileFormat {
            get {
                return ResourceManager.GetString("StringUnsupportedFileFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Untitled.
        /// </summary>
        public static string StringUntitled {
            get {
                return ResourceManager.GetString("StringUntitled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used.
        /// </summary>
        public static string StringUsed {
            get {
                return ResourceManager.GetString("StringUsed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used the default value.
        /// </summary>
        public static string StringUsedTheDefaultValue {
            get {
                return ResourceManager.GetString("StringUsedTheDefaultValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid range is from {0} to {1}.
        /// </summary>
        public static string StringValidRangeIsFromXToY {
            get {
                return ResourceManager.GetString("StringValidRangeIsFromXToY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Validating converted model.
        /// </summary>
        public static string StringValidatingConvertedModel {
            get {
                return ResourceManager.GetString("StringValidatingConvertedModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value cannot be null or empty.
        /// </summary>
        public static string StringValueCannotBeNullOrEmpty {
            get {
                return ResourceManager.GetString("StringValueCannotBeNullOrEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value is out of range.
        /// </summary>
        public static string StringValueIsOutOfRange {
            get {
                return ResourceManager.GetString("StringValueIsOutOfRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value shall be between A and B.
        /// </summary>
        public static string StringValueShallBeBetweenAAndB {
            get {
                return ResourceManager.GetString("StringValueShallBeBetweenAAndB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value should not be empty.
        /// </summary>
        public static string StringValueShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("StringValueShouldNotBeEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value should not be negative.
        /// </summary>
        public static string StringValueShouldNotBeNegative {
            get {
                return ResourceManager.GetString("StringValueShouldNotBeNegative", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value should not be null.
        /// </summary>
        public static string StringValueShouldNotBeNull {
            get {
                return ResourceManager.GetString("StringValueShouldNotBeNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vertical.
        /// </summary>
        public static string StringVertical {
            get {
                return ResourceManager.GetString("StringVertical", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Viewports.
        /// </summary>
        public static string StringViewports {
            get {
                return ResourceManager.GetString("StringViewports", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string StringWarning {
            get {
                return ResourceManager.GetString("StringWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Width B parenthesis.
        /// </summary>
        public static string StringWidthB_Parenthesis {
            get {
                return ResourceManager.GetString("StringWidthB_Parenthesis", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind.
        /// </summary>
        public static string StringWind {
            get {
                return ResourceManager.GetString("StringWind", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wind.
        /// </summary>
        public static string StringWind_PASCAL {
            get {
                return ResourceManager.GetString("StringWind_PASCAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Would you like to overwrite the existing file.
        /// </summary>
        public static string StringWouldYouLikeToOverwriteTheExistingFile {
            get {
                return ResourceManager.GetString("StringWouldYouLikeToOverwriteTheExistingFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Would you like to restart the application now.
        /// </summary>
        public static string StringWouldYouLikeToRestartTheApplicationNow {
            get {
                return ResourceManager.GetString("StringWouldYouLikeToRestartTheApplicationNow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Would you like to save the project first.
        /// </summary>
        public static string StringWouldYouLikeToSaveTheProjectFirst {
            get {
                return ResourceManager.GetString("StringWouldYouLikeToSaveTheProjectFirst", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X.
        /// </summary>
        public static string StringX {
            get {
                return ResourceManager.GetString("StringX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X coord.
        /// </summary>
        public static string StringXCoord {
            get {
                return ResourceManager.GetString("StringXCoord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} is not an enumeration.
        /// </summary>
        public static string StringXIsNotAnEnumeration {
            get {
                return ResourceManager.GetString("StringXIsNotAnEnumeration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X lowercase.
        /// </summary>
        public static string StringXLowercase {
            get {
                return ResourceManager.GetString("StringXLowercase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X rot rx.
        /// </summary>
        public static string StringXRotRx {
            get {
                return ResourceManager.GetString("StringXRotRx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y.
        /// </summary>
        public static string StringY {
            get {
                return ResourceManager.GetString("StringY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y coord.
        /// </summary>
        public static string StringYCoord {
            get {
                return ResourceManager.GetString("StringYCoord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y lowercase.
        /// </summary>
        public static string StringYLowercase {
            get {
                return ResourceManager.GetString("StringYLowercase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y rot ry.
        /// </summary>
        public static string StringYRotRy {
            get {
                return ResourceManager.GetString("StringYRotRy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string StringYes {
            get {
                return ResourceManager.GetString("StringYes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Z.
        /// </summary>
        public static string StringZ {
            get {
                return ResourceManager.GetString("StringZ", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tf must be smaller or equal to D 2.
        /// </summary>
        public static string StringtfMustBeSmallerOrEqualToD2 {
            get {
                return ResourceManager.GetString("StringtfMustBeSmallerOrEqualToD2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tw must be smaller or equal to B.
        /// </summary>
        public static string StringtwMustBeSmallerOrEqualToB {
            get {
                return ResourceManager.GetString("StringtwMustBeSmallerOrEqualToB", resourceCulture);
            }
        }
    }
}
