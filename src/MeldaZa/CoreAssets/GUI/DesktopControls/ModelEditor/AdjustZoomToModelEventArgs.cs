/*
 * Event payload carrying a single bounding box, which handlers can read or replace.
 */
using System;

// project
using MeldaZa.CoreAssets.Geometry.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    public sealed class AdjustZoomToModelEventArgs : EventArgs
    {
        public BoundingBoxData ModelBounds{ get; set; }
    }
}
