/*
 * Lists graphical reporter result actions, such as saving to file, adding to report or clipboard,
 * and unit systems.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API {
    public enum GraphicalReporterResultActionType {
        SaveToFileEmf,

        SaveToFileBpm,

        AddToReport,

        SendToClipboard,

        None
    }

    public enum ReporterUnitsSystem {
        English,
        Si
    }
}
