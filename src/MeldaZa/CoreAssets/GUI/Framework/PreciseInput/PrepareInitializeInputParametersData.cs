namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    public class PrepareInitializeInputParametersData
    {
    }
}
