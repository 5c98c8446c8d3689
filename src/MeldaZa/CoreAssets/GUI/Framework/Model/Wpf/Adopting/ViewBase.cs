namespace MeldaZa.CoreAssets.GUI.Framework.Model.Wpf.Adopting
{
    public class ViewBase
    {
    }
}
