namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// A view bound to its view model through the data context.
    /// </summary>
    public interface IView
    {
        object DataContext { get; set; }
    }
}
