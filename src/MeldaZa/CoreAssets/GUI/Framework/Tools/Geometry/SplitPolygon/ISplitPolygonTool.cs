/*
 * Split polygon tool: it checks typed coordinate parts and returns error text, and callers dispose
 * of it when done.
 */
using GeometryUtilities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.SplitPolygon
{
    public interface ISplitPolygonTool : IDisposable
    {
        string ValidateCoordinate(CoordinatePart coordinatePart, Point point);
    }
}
