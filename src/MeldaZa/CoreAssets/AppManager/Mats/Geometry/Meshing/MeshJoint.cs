/*
 * A mesh corner point with an integer id. Its location is kept in three forms: the plain point,
 * plus two 3D points built from its X and Y whenever the location changes.
 */
using System.Diagnostics;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    [DebuggerDisplay(@"ID: {JointId}, Location: {Location}")]
    public sealed class MeshJoint
    {
        private MeldaZa.CoreAssets.Infrastructure.Data.Point location;

        public MeshJoint(MeldaZa.CoreAssets.Infrastructure.Data.Point location, int jointId)
        {
            Location = location;
            JointId = jointId;
        }

        private int jointId;
        public int JointId { get => jointId; set => jointId = value; }

        public MeldaZa.CoreAssets.Infrastructure.Data.Point Location
        {
            get => location;
            set
            {
                // The derived points are rebuilt only when the new value differs from the field. A
                // value equal to the field's current content, including one passed to the
                // constructor, therefore leaves Location3D and LocationInternal at their initial
                // values.
                if (location != value)
                {
                    location = value;
                    Location3D = new devDept.Geometry.Point3D(value.X, value.Y);
                    LocationInternal = new MeldaZa.CoreAssets.Infrastructure.Data.Point3D(value.X, value.Y);
                }
            }
        }

        private devDept.Geometry.Point3D location3D = new devDept.Geometry.Point3D();
        public devDept.Geometry.Point3D Location3D { get => location3D; private set => location3D = value; }

        private MeldaZa.CoreAssets.Infrastructure.Data.Point3D locationInternal;
        internal MeldaZa.CoreAssets.Infrastructure.Data.Point3D LocationInternal { get => locationInternal; set => locationInternal = value; }
    }
}
