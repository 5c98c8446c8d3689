/*
 * Lists project-data and settings panels. Undefined is 0, so default(ProjectDataType) is
 * Undefined.
 */
namespace MeldaZa.Products.Mats.ViewModels.API
{
    public enum ProjectDataType
    {
        Undefined = 0,

        /// <summary>
        /// Numbers count up from 1 in order, so DefineUltimateLoadCombinations is 12 and
        /// DraftingSettingsSnap is 25. Inserting a member shifts every number after it.
        /// </summary>
        DefineSoil,
        DefineConcrete,
        DefineReinforcement,
        DefineDesignParameters,
        DefineColumns,
        DefineNodalSprings,
        DefineSlavedNodes,
        DefinePiles,
        DefineSlabs,
        DefineLoadCases,
        DefineServiceLoadCombinations,
        DefineUltimateLoadCombinations,        

        ApplicationSettingsGeneral,
        ApplicationSettingsReports,

        ApplicationSettingsGeneralGrids,
        ApplicationSettingsObjects,
        ApplicationSettingsGrids,
        ApplicationSettingsUnits,
        ApplicationSettingsImport,
        ApplicationSettingsStartupDefaults,
        DraftingSettingsCoordinates,
        DraftingSettingsDrawingGrid,
        DraftingSettingsDynamicInput,
        DraftingSettingsObjectSnap,
        DraftingSettingsSnap,
    }
}
