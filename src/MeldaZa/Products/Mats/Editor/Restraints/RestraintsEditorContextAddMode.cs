using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Editor.Restraints
{
    /// <summary>
    /// The restraints context the restraint tool edits before the values are applied to nodes,
    /// registered beside the context of the selected nodes (as the load contexts are).
    /// </summary>
    internal sealed class RestraintsEditorContextAddMode : RestraintsEditorContext, IRestraintsEditorContextAddMode
    {
        public RestraintsEditorContextAddMode(IUndoManager undoManager, IProjectContext project)
            : base(undoManager, project)
        {
        }
    }
}
