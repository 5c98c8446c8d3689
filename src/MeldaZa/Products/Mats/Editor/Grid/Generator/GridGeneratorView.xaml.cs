/*
 * Code-behind for a grid generator window that can push all pending text edits into their bindings
 * on demand. ValidateControls walks the window's enabled text boxes and fakes a Return key-up on
 * each one. The Return key-up handler writes the sender's binding back to its source.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Grid.Generator
{
    /// <summary>
    /// Interaction logic for GridGeneratorView.xaml
    /// </summary>
    public sealed partial class GridGeneratorView : BaseWindow, IGridGeneratorView
    {
        public GridGeneratorView()
        {
            this.InitializeComponent();
        }

        public void ValidateControls()
        {
            // Disabled boxes are skipped, so their text is not pushed. RadWatermarkTextBox is
            // gathered in its own pass and handed to a method that takes a TextBox.
            this.ChildrenOfType<TextBox>().Where(item => item.IsEnabled)
                .ForEachItem(this.SimulateEnterPreviewKeyUpOnCustomTextBox);

            this.ChildrenOfType<RadWatermarkTextBox>().Where(item => item.IsEnabled)
                .ForEachItem(this.SimulateEnterPreviewKeyUpOnCustomTextBox);
        }

        private void SimulateEnterPreviewKeyUpOnCustomTextBox(TextBox textBox)
        {
            // The synthetic event carries Key.Return and is routed as PreviewKeyUp from the box
            // itself. Any Return key-up handling on that box then runs as if Enter had been
            // pressed.
            textBox.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice,
                                                PresentationSource.FromVisual(textBox),
                                                0,
                                                Key.Return) { RoutedEvent = Keyboard.PreviewKeyUpEvent });
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return triggers the binding update here.
            if (e.Key == Key.Return)
            {
                BindingHelper.UpdateBindingSource((sender as DependencyObject));
            }
        }
    }
}
