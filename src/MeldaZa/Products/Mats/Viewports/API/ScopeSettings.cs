/*
 * Holds the active editor scope and whether the point-load tab is active (true by default);
 * CopyFrom copies both values and ignores null.
 */
using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Viewports.API
{
    internal sealed class ScopeSettings
    {
        public IEditorScope ActiveScope { get; set; }

        public bool IsPointLoadTabActive { get; set; } = true;

        public void CopyFrom(ScopeSettings settings)
        {
            if (settings == null)
                return;

            ActiveScope = settings.ActiveScope;
            IsPointLoadTabActive = settings.IsPointLoadTabActive;
        }
    }
}
