namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System.Runtime.CompilerServices;

  using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
  using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
  using MeldaZa.Products.Mats.Core.API;
  using MeldaZa.Products.Mats.Model.Validation.Definitions;

  /// <summary>
  /// One point load row of a template: its values are validated as they are typed and copied back
  /// to the template only when every row is valid.
  /// </summary>
  internal sealed class PointLoadItemViewModel : NotifyPropertyChangedObjectWithValidation
  {
    private readonly PointLoadSpecs item;
    private double forceZ;
    private double momentX;
    private double momentY;

    public PointLoadItemViewModel(PointLoadSpecs item, IProjectContext project)
    {
      this.Project = project;
      this.item = item;
      this.LoadCase = item.LoadCaseLabel;
      this.forceZ = item.Pz;
      this.momentX = item.Mx;
      this.momentY = item.My;
    }

    public IProjectContext Project { get; }

    public string LoadCase { get; }

    public double ForceZ
    {
      get => this.forceZ;
      set => this.Set(ref this.forceZ, value, true);
    }

    public double MomentX
    {
      get => this.momentX;
      set => this.Set(ref this.momentX, value, false);
    }

    public double MomentY
    {
      get => this.momentY;
      set => this.Set(ref this.momentY, value, false);
    }

    public void CopyFinalValues()
    {
      this.item.Pz = this.ForceZ;
      this.item.Mx = this.MomentX;
      this.item.My = this.MomentY;
    }

    public bool CheckIsValid()
    {
      // Re-validates the current values so a stale error state cannot report valid.
      return this.IsValid
        & this.Validate(this.ForceZ, true, nameof(this.ForceZ))
        & this.Validate(this.MomentX, false, nameof(this.MomentX))
        & this.Validate(this.MomentY, false, nameof(this.MomentY));
    }

    private void Set(ref double field, double value, bool isForce, [CallerMemberName] string propertyName = null)
    {
      // Rejected values never reach the field, as for the area load rows.
      if (this.Validate(value, isForce, propertyName) && field != value)
      {
        this.RaisePropertyChanging(propertyName);
        field = value;
        this.RaisePropertyChanged(propertyName);
      }
    }

    private bool Validate(double value, bool isForce, string propertyName)
    {
      var validator = new LoadCaseValidator(this.Project);
      string message;
      var valid = isForce ? validator.ValidatePointForce(value, out message) : validator.ValidateMoment(value, out message);
      if (valid)
      {
        this.RemoveError(propertyName);
        return true;
      }

      this.AddError(propertyName, message);
      return false;
    }
  }
}
