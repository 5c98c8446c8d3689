namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System.Collections.ObjectModel;

  using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
  using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
  using MeldaZa.Products.Mats.ViewModels.Core.API;

  /// <summary>
  /// The pile section of a template: the pile definitions the template offers for the chosen
  /// unit system and design code, and the one the generated model uses.
  /// </summary>
  internal sealed class PileParametersEditorViewModel : TemplateSectionViewModelBase<IPileParametersEditorView>
  {
    public PileParametersEditorViewModel(IPileParametersEditorView view, IViewModelServices services)
      : base(view, services)
    {
    }

    public ObservableCollection<PileDefinition> Definitions { get; } = new ObservableCollection<PileDefinition>();

    public PileDefinition SelectedDefinition
    {
      get => this.Engine?.Model.SelectedPileDefinition;
      set
      {
        // The combo box writes null back while Load refills its list; a shown section keeps a definition.
        if (value == null || this.Engine == null || this.Engine.Model.SelectedPileDefinition == value)
        {
          return;
        }

        this.RaisePropertyChanging(nameof(this.SelectedDefinition));
        this.Engine.Model.SelectedPileDefinition = value;
        this.OnParameterChanged();
        this.RaisePropertyChanged(nameof(this.SelectedDefinition));
      }
    }

    // A shown section needs a chosen definition.
    public override bool CheckIsValid() => this.IsValid && (!this.IsVisible || this.SelectedDefinition != null);

    public override void Load(TemplateEngine engine)
    {
      base.Load(engine);
      this.Definitions.Clear();

      // A template with no pile section hides it, as the other sections do.
      var section = engine.Model.Definition.Piles;
      this.SetVisible(section != null && section.IsVisible);
      if (this.IsVisible)
      {
        foreach (var definition in engine.Model.PileDefinitions)
        {
          this.Definitions.Add(definition);
        }
      }

      this.RaisePropertyChanged(nameof(this.SelectedDefinition));
    }
  }
}
