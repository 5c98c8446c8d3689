namespace MeldaZa.Products.Mats.Editor.Slabs
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISlabPropertiesEditor : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
