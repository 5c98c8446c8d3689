using GeometryUtilities;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Checks a coordinate typed in the precise input; returns the error text, or null when it is valid.
    /// </summary>
    public interface ICoordinateValidator
    {
        string ValidateCoordinate(CoordinatePart coordinatePart, Point point);
    }
}
