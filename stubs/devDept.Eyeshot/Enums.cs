// Stand-in for devDept.Eyeshot: the option enums the code sets on the viewport and its entities.
namespace devDept.Eyeshot
{
    public enum actionType { None, SelectByPick, SelectByBox, SelectVisibleByPick, SelectVisibleByBox, Zoom, Pan, Rotate, ZoomWindow }

    public enum linearUnitsType { Unitless, Inches, Feet, Miles, Millimeters, Centimeters, Meters, Kilometers }

    public enum viewType { Top, Bottom, Front, Rear, Left, Right, Isometric, Trimetric, Dimetric, IsoNE, IsoNW, IsoSE, IsoSW, Other }

    public enum zoomStyleType { AtCursorLocation, AtScreenCenter }

    public enum projectionType { Perspective, Orthographic }

    public enum elementPositionType { Automatic, Manual, Inside, Outside }
}

namespace devDept.Eyeshot
{
    /// <summary>Error raised by the viewport or its entities.</summary>
    public class EyeshotException : System.Exception
    {
        public EyeshotException(string message) : base(message) { }
    }
}
