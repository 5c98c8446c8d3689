namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    public class SaveFileDialogOptions
    {
    }
}
