namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    public interface IMainModel
    {
    }
}
