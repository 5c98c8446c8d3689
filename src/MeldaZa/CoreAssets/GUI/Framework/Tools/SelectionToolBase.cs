namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Base of the tools that work on the entities picked by the selectors.
    /// </summary>
    public abstract class SelectionToolBase : EditionToolBase
    {
        protected SelectionToolBase(IToolContext toolContext) : base(toolContext)
        {
        }
    }
}
