/*
 * Switches that turn on extra diagnostic logging for particular areas, such as undo, camera, mouse
 * and keyboard, or help events. The static constructor sets every switch to false, and because
 * they are static readonly, turning one on means editing that constructor and rebuilding.
 */
#define CODE_ANALYSIS

using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.Logger
{
    public static class DebugLogging
    {
        public static readonly bool LogBulkCollectionChanges;
        public static readonly bool LogTransparencySorterEvents;
        public static readonly bool LogModelDrawing;
        public static readonly bool LogUndoManager;
        public static readonly bool LogCameraEvents;
        public static readonly bool LogMouseAndKeyboardEvents;
        public static readonly bool LogHelpSystemEvents;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static DebugLogging()
        {
            LogBulkCollectionChanges = false;
            LogTransparencySorterEvents = false;
            LogModelDrawing = false;
            LogUndoManager = false;
            LogCameraEvents = false;
            LogMouseAndKeyboardEvents = false;
            LogHelpSystemEvents = false;
        }
    }
}
