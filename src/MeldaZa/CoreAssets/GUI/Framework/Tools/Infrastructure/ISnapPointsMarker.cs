namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure
{
    public interface ISnapPointsMarker
    {
    }
}
