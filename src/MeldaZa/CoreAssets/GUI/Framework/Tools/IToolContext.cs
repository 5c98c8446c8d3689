/*
 * Gathers the services an editing tool uses: the project, undo, the editor view model and control,
 * settings, snapping with its marker and updater, precise input, helpers, drawing results, errors,
 * input devices, assignments, resources, configuration, notifications and dependency resolution.
 * EditionToolBase takes one in its constructor and reads these properties each time they are used.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.SharedResources;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Everything an editing tool works with: the project, the editor, snapping, undo and the services.
    /// </summary>
    public interface IToolContext
    {
        IProjectContext ProjectContext { get; }

        IUndoManager UndoManager { get; }

        IModelEditorViewModel ModelEditorViewModel { get; }

        IModelEditorControl ModelEditorControl { get; }

        IBasicSettingsManager SettingsProvider { get; }

        ISnappingProvider SnappingProvider { get; }

        ISnapPointsMarker SnapPointsMarker { get; }

        /// <summary>
        /// EditionToolBase uses it to rebuild the model snapping points after each completed edit.
        /// </summary>
        ISnappingPointsUpdater SnappingPointsUpdater { get; }

        IPreciseInputProvider PreciseInputProvider { get; }

        IToolOperationsHelper ToolOperationsHelper { get; }

        IDrawingResultsFactory DrawingResultsFactory { get; }

        IErrorsHandlingService ErrorsHandlingService { get; }

        /// <summary>
        /// SelectionToolBase reads Ctrl and Shift from it for extended selection, and it allows
        /// this property to be null.
        /// </summary>
        IMouseAndKeyboardService MouseAndKeyboardService { get; }

        IPostOperationsAssignmentsHandler PostOperationsAssignmentsHandler { get; }

        IResourcesHelper ResourcesHelper { get; }

        IToolsConfiguration ToolsConfiguration { get; }

        IAssignmentsFactory AssignmentsFactory { get; }

        INotificationService NotificationService { get; }

        /// <summary>
        /// SelectionToolBase resolves the active entity selector through it.
        /// </summary>
        IDependencyResolver DependencyResolver { get; }
    }
}
