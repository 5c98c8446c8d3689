namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public class SnapPointsMarker
    {
    }
}
