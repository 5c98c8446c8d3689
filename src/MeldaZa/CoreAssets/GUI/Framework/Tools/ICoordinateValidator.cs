namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    public interface ICoordinateValidator
    {
    }
}
