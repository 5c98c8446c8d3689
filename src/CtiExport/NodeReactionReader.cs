/*
 * Reads a node's reaction from the solver through the interop objects supplied at construction and
 * packs it into a NodeReaction. Only the pile spring force is queried.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using Model;

namespace CtiExport
{
    internal sealed class NodeReactionReader
    {
        #region Constructor

        public NodeReactionReader(MainStorageModel storageModel, SolverInteropContext solverInteropContext, SolverInterop solverInterop)
        {
            _solverInterop = solverInterop;
            _solverInteropContext = solverInteropContext;
            _storageModel = storageModel;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// When the solver returns null, an untouched NodeReaction comes back with NodeId 0 and
        /// zero values. Otherwise Pz holds the spring force and both moments are set to 0. The node
        /// id is cast to ushort, so in the default unchecked context ids above 65535 wrap.
        /// </summary>
        public NodeReaction ReadNodeForce(short loadCase, int nodeId)
        {
            var reaction = new NodeReaction();

            var force = _solverInterop.GetSpringForce(_solverInteropContext, ReactionKind.Piles, loadCase, (ushort)nodeId);
            if (force != null)
            {
                reaction.NodeId = nodeId;
                reaction.ForcePz = (float)force;
                reaction.MomentMx = 0f;
                reaction.MomentMy = 0f;
            }

            return reaction;
        }
        #endregion

        #region Fields

        private readonly SolverInterop _solverInterop;
        private readonly SolverInteropContext _solverInteropContext;
        private readonly MainStorageModel _storageModel;

        #endregion
    }
}
