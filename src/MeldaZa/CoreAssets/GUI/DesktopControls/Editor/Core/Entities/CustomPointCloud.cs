using devDept.Eyeshot.Entities;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A point cloud of the editor (e.g. the nodes) drawn in its visual order.
    /// </summary>
    public class CustomPointCloud : PointCloud, IVisuallyOrderedEntity
    {
        public CustomPointCloud(int vertexCount, float pointSize, natureType nature) : base(vertexCount, pointSize, nature)
        {
        }

        public double VisualOrder { get; set; }
    }
}
