/*
 * Holds one scope of each editor kind and tracks which is active, with activation checks, expander
 * resets across all scopes and event unsubscription.
 */
namespace MeldaZa.Products.Mats.Editor.API
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IEditorScopesManager : System.ComponentModel.INotifyPropertyChanged
    {
        IGridEditorScope Grid { get; }
        ISlabsEditorScope Slabs { get; }
        IColumnsEditorScope Columns { get; }
        ILoadsEditorScope Loads { get; }
        IModelDisplayEditorScope ModelDisplay { get; }
        IPilesEditorScope Piles { get; }
        IContoursEditorScope Contours { get; }
        IExecuteEditorScope Execute { get; }
        INodesEditorScope Nodes { get; }
        IRestraintsEditorScope Restraints { get; }
        IProjectEditorScope ProjectScope { get; }
        Select.ISelectEditorScope SelectScope { get; }
        Templates.ITemplatesEditorScope Templates { get; }
        /// <summary>
        /// Also settable directly, besides going through ActivateScope and DeactivateScope.
        /// </summary>
        IEditorScope ActiveScope { get; set; }
        /// <summary>
        /// Settable, separate from ActiveScope.
        /// </summary>
        bool IsAnyScopeActive { get; set; }
        /// <summary>
        /// Takes any scope, so callers can check before calling ActivateScope.
        /// </summary>
        bool CanActivateScope(IEditorScope scope);
        void ActivateScope(IEditorScope scope);
        void DeactivateScope(IEditorScope scope);
        void ResetExpandersInAllScopes();
        void UnsubscribeAllEvents();
    }
}
