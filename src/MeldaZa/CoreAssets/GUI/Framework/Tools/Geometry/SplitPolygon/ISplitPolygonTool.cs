using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.SplitPolygon
{
    public interface ISplitPolygonTool : IDisposable
    {
        string ValidateCoordinate(CoordinatePart coordinatePart, Point point);
    }
}
