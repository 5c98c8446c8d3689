/*
 * A mutable record of one node's reaction (node id, force Pz and moments Mx and My), with each
 * property backed by its own field and no checks.
 */
namespace CtiExport
{
    internal sealed class NodeReaction
    {
        #region Properties

        public int NodeId { get => _nodeId; set => _nodeId = value; }

        public float ForcePz { get => _forcePz; set => _forcePz = value; }

        public float MomentMx { get => _momentMx; set => _momentMx = value; }

        public float MomentMy { get => _momentMy; set => _momentMy = value; }

        #endregion

        #region Data members

        private int _nodeId;
        private float _forcePz;
        private float _momentMx;
        private float _momentMy;

        #endregion
    }
}
