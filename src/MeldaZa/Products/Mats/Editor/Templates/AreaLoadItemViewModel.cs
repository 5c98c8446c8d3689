/*
 * Holds one area-load spec for editing. The load case label and Wz are copied out of the spec at
 * construction. A Wz edit must pass the project's area-force check before it is stored.
 * CopyFinalValues writes only Wz back to the spec, so a LoadCase edit stays in this object.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System.Runtime.CompilerServices;

  using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
  using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
  using MeldaZa.Products.Mats.Core.API;
  using MeldaZa.Products.Mats.Model.Validation.Definitions;

  internal sealed class AreaLoadItemViewModel : NotifyPropertyChangedObjectWithValidation
  {
    private readonly AreaLoadSpecs item;
    private string loadCase;
    private double wz;

    public AreaLoadItemViewModel(AreaLoadSpecs item, IProjectContext project)
    {
      this.Project = project;
      this.item = item;
      this.loadCase = item.LoadCaseLabel;
      this.wz = item.Wz;
    }

    public IProjectContext Project { get; }

    public bool IsFirst { get; set; }

    public string LoadCase
    {
      get
      {
        return this.loadCase;
      }

      set
      {
        if (this.loadCase != value)
        {
          this.RaisePropertyChanging();
          this.loadCase = value;
          this.RaisePropertyChanged();
        }
      }
    }

    public double Wz
    {
      get
      {
        return this.wz;
      }

      set
      {
        // A rejected value is not stored, so Wz keeps its last valid number while an error under
        // Wz tells the view why the edit failed.
        bool validate = this.Validate(value);
        if (validate)
        {
          if (this.wz != value)
          {
            this.RaisePropertyChanging();
            this.wz = value;
            this.RaisePropertyChanged();
          }
        }
      }
    }

    public void CopyFinalValues()
    {
      this.item.Wz = this.Wz;
    }

    public bool CheckIsValid()
    {
      // The current error flags are checked first, then the stored Wz is checked again with a new
      // validator; if that check fails, an error is also filed under Wz.
      return this.IsValid && this.Validate(this.Wz, nameof(this.Wz));
    }

    /// <summary>
    /// CallerMemberName makes the error key the calling member unless one is passed, so errors from
    /// the Wz setter and CheckIsValid are both filed under Wz.
    /// </summary>
    private bool Validate(double value, [CallerMemberName] string propertyName = null)
    {
      // A validator is built on each call from the current Project, so the check always uses the
      // project's present settings.
      LoadCaseValidator validator = new LoadCaseValidator(this.Project);
      string message;

      if (validator.ValidateAreaForce(value, out message))
      {
        this.RemoveError(propertyName);
        return true;
      }

      this.AddError(propertyName, message);
      return false;
    }
  }
}
