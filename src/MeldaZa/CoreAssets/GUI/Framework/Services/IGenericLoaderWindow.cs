/*
 * A window that shows loading text and can be shown and closed.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IGenericLoaderWindow
    {
        string LoadingContent { get; set; }

        void Show();

        void Close();
    }
}
