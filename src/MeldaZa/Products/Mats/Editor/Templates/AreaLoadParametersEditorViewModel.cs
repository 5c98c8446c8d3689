/*
 * Shows a template's area loads as editable rows. Load rebuilds the rows from the engine's model
 * on each call, and hides the section when the definition has no area loads or marks them
 * invisible. When any row's Wz changes, every row's value is written back to its spec and
 * ParameterChanged is raised, but only if the section and all rows are free of errors.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System.Linq;

  using MeldaZa.Products.Mats.ViewModels.Core.API;

  using Telerik.Windows.Data;

  internal sealed class AreaLoadParametersEditorViewModel : TemplateSectionViewModelBase<IAreaLoadParametersEditorView>
  {
    public ObservableItemCollection<AreaLoadItemViewModel> Items { get; } = new ObservableItemCollection<AreaLoadItemViewModel>();

    public AreaLoadParametersEditorViewModel(IAreaLoadParametersEditorView view, IViewModelServices services)
      : base(view, services)
    {
      this.Items.ItemChanged += this.Items_ItemChanged;
    }

    public override bool CheckIsValid()
    {
      if (this.IsValid)
      {
        // Rows are checked again only when every row already reports valid; All stops at the first
        // row whose CheckIsValid returns false.
        if (this.Items.All(item => item.IsValid))
        {
          return this.Items.Select(item => item.CheckIsValid()).All(item => item);
        }
      }

      return false;
    }

    public override void Load(CoreAssets.AppManager.Mats.Templates.Engine.TemplateEngine engine)
    {
      base.Load(engine);
      // The rows are cleared before the visibility checks, so a hidden section never keeps rows
      // from an earlier load.
      this.Items.Clear();

      if (this.Engine.Model.Definition.AreaLoads == null)
      {
        this.SetVisible(false);
        return;
      }

      this.SetVisible(this.Engine.Model.Definition.AreaLoads.IsVisible);
      if (this.IsVisible)
      {
        this.Items.AddRange(this.Engine.Model.AreaLoads.Select(item => new AreaLoadItemViewModel(item, this.Project)));
        if (this.Items.Any())
        {
          this.Items[0].IsFirst = true;
        }
      }
    }

    private void Items_ItemChanged(object sender, ItemChangedEventArgs<AreaLoadItemViewModel> e)
    {
      // Only Wz changes lead to a write-back. Any error on the section or on any row blocks the
      // write for all rows, so the specs get every value or none.
      if (e.PropertyName != "Wz") return;
      if (this.HasErrors || this.Items.Any(item => item.HasErrors)) return;

      foreach (AreaLoadItemViewModel item in this.Items)
      {
        item.CopyFinalValues();
      }

      this.OnParameterChanged();
    }
  }
}
