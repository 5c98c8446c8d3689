namespace MeldaZa.CoreAssets.GUI.Framework
{
    public class HelpID
    {
    }
}
