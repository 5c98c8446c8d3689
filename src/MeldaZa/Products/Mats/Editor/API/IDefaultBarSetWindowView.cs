namespace MeldaZa.Products.Mats.Editor.API
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IDefaultBarSetWindowView : MeldaZa.Products.Mats.Views.API.Core.IApplicationWindow
    {

    }
}
