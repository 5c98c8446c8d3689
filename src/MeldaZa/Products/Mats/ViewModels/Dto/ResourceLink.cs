using System.Windows.Input;
using System.Windows.Media;

namespace MeldaZa.Products.Mats.ViewModels.Dto
{
    /// <summary>
    /// A link of the start page: its text, optional image and the command that opens it (which
    /// gets the link itself as parameter).
    /// </summary>
    public sealed class ResourceLink
    {
        public ResourceLink(ICommand command, string title, string url = null, ImageSource image = null)
        {
            this.Command = command;
            this.Title = title;
            this.Url = url;
            this.Image = image;
        }

        public ICommand Command { get; }

        public string Title { get; }

        public string Url { get; }

        public ImageSource Image { get; }
    }
}
