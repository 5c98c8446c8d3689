/*
 * Code-behind for a loading window whose text block shows a message that callers can change, and
 * which exposes Show and Close through an interface.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;

    using MeldaZa.CoreAssets.Localizer;

    public sealed partial class GenericLoaderWindow : Window, IGenericLoaderWindow
    {
        public GenericLoaderWindow()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because the property writes to ContentTextBlock,
            // which is created there.
            this.LoadingContent = Strings.StringLoading;
        }

        public string LoadingContent
        {
            get
            {
                return this.ContentTextBlock.Text;
            }

            set
            {
                this.ContentTextBlock.Text = value;
            }
        }

        /// <summary>
        /// The explicit interface members pass the calls to the Window's own Show and Close.
        /// </summary>
        void IGenericLoaderWindow.Show()
        {
            this.Show();
        }

        void IGenericLoaderWindow.Close()
        {
            this.Close();
        }
    }
}
