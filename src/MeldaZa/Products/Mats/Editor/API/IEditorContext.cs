/*
 * One viewport's editor context, which its owner disposes; besides read-only access to the shared
 * services it exposes a settable screenshot flag and a way to replace the grid renderer.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Editor.API
{
    /// <summary>
    /// Everything one model editor viewport works with: its editor control, selection, snapping,
    /// display options and the shared project, settings and undo services.
    /// </summary>
    internal interface IEditorContext : IDisposable
    {
        EyeshotEditor Editor { get; }

        IProjectContext ProjectContext { get; }

        ISettingsManager Settings { get; }

        IUndoManager UndoManager { get; }

        SelectionManager Selection { get; }

        MatsRenderOptions RenderOptions { get; }

        ViewportOptions ViewportOptions { get; }

        /// <summary>
        /// Snapping and its cache are separate members, so callers reach each one directly.
        /// </summary>
        SnappingProvider Snapping { get; }

        ISnappingProviderCache SnappingCache { get; }

        IModelRenderingContext ModelContext { get; }

        IContoursContext Contours { get; }

        /// <summary>
        /// A mutable dictionary keyed by grid line, so callers can add or replace segments in
        /// place.
        /// </summary>
        Dictionary<GridLineModel, GridLineSegment> GridSegments { get; }

        /// <summary>
        /// Settable by callers, unlike the other members.
        /// </summary>
        bool IsGeneratingScreenshot { get; set; }

        /// <summary>
        /// The only method here that changes what the context works with.
        /// </summary>
        void SetGridRenderer(IGridRenderer gridRenderer);
    }
}
