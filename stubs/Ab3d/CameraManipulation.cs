// Stand-in for Ab3d.CameraManipulation: names the axes a camera layout is built on.
using Ab3d.Cameras;

namespace Ab3d.CameraManipulation
{
    public static class CameraAxis
    {
        public const Axis X = Axis.x;
        public const Axis Y = Axis.y;
        public const Axis Z = Axis.z;
    }
}
