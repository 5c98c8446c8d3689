using System.Collections.ObjectModel;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    /// <summary>
    /// Drawing results shown or hidden together.
    /// </summary>
    public sealed class VisibilityLayer : Collection<IDrawingResult>
    {
        public bool IsVisible { get; set; } = true;
    }
}
