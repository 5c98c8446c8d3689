using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// Creates what the product assigns to the framework's nodes and linear objects.
    /// </summary>
    public interface IAssignmentsFactory
    {
        INodeAssignments CreateNodeAssignments(IUndoManager undoManager, NodeModel node);

        ILinearObjectAssignments CreateLinearObjectAssignments(IUndoManager undoManager, LinearObject linearObject);

        IShapeAssignments CreateShapeAssignments(IUndoManager undoManager, ShapeDataModel shape);
    }
}
