namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ISelectScopeDisplayOptionsView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
