/*
 * Base for selectors that pick entities: it stores the project, editor view model, snapping
 * provider and settings given to its constructor, and leaves selecting, hit testing and listing
 * entities to subclasses. Subclasses can turn a dragged area into a polygon with
 * CreateSelectionRectangle.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
    /// <summary>
    /// Base of the selectors: the model, the editor and the snapping they pick entities from.
    /// </summary>
    public abstract class EntitiesSelectorBase : IEntitiesSelector
    {
        protected EntitiesSelectorBase(IProjectContext projectContext, IModelEditorViewModel modelEditorViewModel, ISnappingProvider snappingProvider, IEntitiesSelectorSettings entitiesSelectorSettings)
        {
            ProjectContext = projectContext;
            ModelEditorViewModel = modelEditorViewModel;
            SnappingProvider = snappingProvider;
            Settings = entitiesSelectorSettings;
        }

        /// <summary>
        /// SelectionToolBase sets it to true on the selector it activates and to false on the one
        /// that selector replaces.
        /// </summary>
        public bool IsActive { get; set; }

        public bool SupportsSnapping { get; set; }

        protected IProjectContext ProjectContext { get; }

        protected IModelEditorViewModel ModelEditorViewModel { get; }

        protected ISnappingProvider SnappingProvider { get; }

        protected IEntitiesSelectorSettings Settings { get; }

        public abstract void Select(IEnumerable<object> items);

        public abstract void SelectItem(object item);

        public abstract void Deselect(IEnumerable<object> items);

        public abstract void Deselect(object item);

        public abstract bool IsSupported(object item);

        /// <summary>
        /// SelectionToolBase passes false and no start point for a click, and true with the press
        /// point for a dragged rectangle.
        /// </summary>
        public abstract IReadOnlyList<object> PerformHitTest(bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint);

        public abstract IReadOnlyList<object> GetAllItems();

        /// <summary>
        /// The rectangle spanned by the two points, or null for a single click (no rectangle or no start point).
        /// </summary>
        protected static PolygonData CreateSelectionRectangle(bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint)
        {
            if (!useSelectionRectangle || startPoint == null)
            {
                return null;
            }

            var start = startPoint.Value;
            // The corners run from start, across at start's Y, to end and back at end's Y, all at
            // Z 0, so any drag direction gives an axis-aligned rectangle; start (1,5) and end
            // (4,2) give (1,5), (4,5), (4,2), (1,2).
            return new PolygonData(new[]
            {
                new Point3D(start.X, start.Y, 0),
                new Point3D(endPoint.X, start.Y, 0),
                new Point3D(endPoint.X, endPoint.Y, 0),
                new Point3D(start.X, endPoint.Y, 0)
            });
        }
    }
}
