/*
 * Code-behind for the slab properties view; its constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Slabs
{
  /// <summary>
  /// Interaction logic for SlabPropertiesEditor.xaml
  /// </summary>
  public sealed partial class SlabPropertiesEditor : BaseView, ISlabPropertiesEditor
  {
    public SlabPropertiesEditor()
    {
      InitializeComponent();
    }
  }
}
