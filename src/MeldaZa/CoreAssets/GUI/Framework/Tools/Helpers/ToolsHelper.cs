/*
 * Holds two static helpers for tools that share no state. The first copies snap-point marker
 * colours and sizes from the basic settings onto a marker. The second expands a flags-style
 * ExtendedSelectionKey into WPF Key values, one per recognised single modifier key. Unrecognised
 * values are dropped without an error, so the resulting list may be empty.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers
{
    public static class ToolsHelper
    {
        /// <summary>
        /// Configures appearance of snap points marker specified in snapPointsMarker argument
        /// </summary>
        /// <param name="snapPointsMarker">Marker that will be configured</param>
        /// <param name="settingsProvider">Tools settings</param>
        public static void ConfigureSnapPointsMarker(ISnapPointsMarker snapPointsMarker, IBasicSettingsManager settingsProvider)
        {
            // Both arguments are checked before the marker is touched, so the marker is never left
            // partly configured because the settings provider was null.
            ValidationHelper.IsNotNull(snapPointsMarker, "snapPointsMarker", Component.Geometry, "{ABCDCA24-494F-485A-B561-46FF3BC50388}");
            ValidationHelper.IsNotNull(settingsProvider, "settingsProvider", Component.Geometry, "{242F99D2-CAA9-4039-BE4E-7A1D64EE329F}");

            // The default-vertex settings go to ordinary snap points and the key-point settings go
            // to key-point snap points; the four assignments do not depend on each other.
            snapPointsMarker.DefaultSnapPointsColor = settingsProvider.SnapPointsMarkerDefaultVertexColor;
            snapPointsMarker.DefaultSnapPointsSize = settingsProvider.SnapPointsMarkerDefaultVertexSize;
            snapPointsMarker.KeyPointSnapPointColor = settingsProvider.SnapPointsMarkerKeyPointsVertexColor;
            snapPointsMarker.KeyPointSnapPointSize = settingsProvider.SnapPointsMarkerKeyPointsVertexSize;
        }

        /// <summary>
        /// Converts selection key to collection of System.Windows.Input.Key.
        /// </summary>       
        /// <param name="extendedSelectionKey">Extended selection key</param>
        /// <returns>Collection of System.Windows.Input.Key</returns>
        public static IEnumerable<Key> ConvertSelectionKey(ExtendedSelectionKey extendedSelectionKey)
        {
            List<ExtendedSelectionKey> resultSelectionKey;
            // The out parameter receives the list of ExtendedSelectionKey entries that the loop
            // below maps to keys.
            GenericEnumHelper.EnumToEnumList(extendedSelectionKey, out resultSelectionKey);

            List<Key> selectionKey = new List<Key>();
            foreach (var key in resultSelectionKey)
            {
                // Each single-side modifier maps to exactly one Key value; note the Control
                // members map to Key.LeftCtrl and Key.RightCtrl.
                switch (key)
                {
                    case ExtendedSelectionKey.RightAlt:
                        selectionKey.Add(Key.RightAlt);
                        break;
                    case ExtendedSelectionKey.LeftAlt:
                        selectionKey.Add(Key.LeftAlt);
                        break;
                    case ExtendedSelectionKey.LeftShift:
                        selectionKey.Add(Key.LeftShift);
                        break;
                    case ExtendedSelectionKey.RightShift:
                        selectionKey.Add(Key.RightShift);
                        break;
                    case ExtendedSelectionKey.LeftControl:
                        selectionKey.Add(Key.LeftCtrl);
                        break;
                    case ExtendedSelectionKey.RightControl:
                        selectionKey.Add(Key.RightCtrl);
                        break;
                    // Disabled, the combined values listed below, and any value not named in this
                    // switch add nothing, because the switch has no default branch.
                    case ExtendedSelectionKey.Disabled:
                        break;
                    case ExtendedSelectionKey.LeftShift | ExtendedSelectionKey.RightShift:
                        break;
                    case ExtendedSelectionKey.LeftShift | ExtendedSelectionKey.LeftControl:
                        break;
                    case ExtendedSelectionKey.RightShift | ExtendedSelectionKey.LeftControl:
                        break;
                    case ExtendedSelectionKey.LeftShift | ExtendedSelectionKey.RightShift | ExtendedSelectionKey.LeftControl:
                        break;
                }
            }
            // The keys come back in list order; for example, entries LeftAlt and RightShift give
            // LeftAlt then RightShift, and a list holding only Disabled gives an empty collection.
            return selectionKey;
        }
    }
}
