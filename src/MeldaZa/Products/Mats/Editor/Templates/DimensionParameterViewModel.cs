/*
 * Keeps a parameter's editable value in two typed fields, a double for numeric parameters and an
 * int for SelectInteger ones, both seeded from ValueSpecs.Value. Each setter first runs the
 * template engine's validation for the parameter's key. A rejected value records an error under
 * the property's name and is not stored. ValueObject picks which field counts, and CheckIsValid
 * validates that field again.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System.Collections.Generic;
  using System.Linq;

  using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
  using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
  using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
  using MeldaZa.Products.Mats.Core.API;

  /// <summary>
  /// One dimension parameter of a template (a number, or one of a list of options), checked by the
  /// template's own validation script as it is typed.
  /// </summary>
  internal sealed class DimensionParameterViewModel : NotifyPropertyChangedObjectWithValidation
  {
    private readonly TemplateEngine engine;
    private double doubleValue;
    private int integerValue;

    public DimensionParameterViewModel(IProjectContext project, TemplateEngine engine, ParameterRuntime parameter)
    {
      this.Project = project;
      this.engine = engine;
      this.Parameter = parameter;
      this.doubleValue = parameter.ValueSpecs.Value;
      // Both fields are seeded whatever the parameter type; the cast truncates toward zero, so 2.7
      // seeds 2.
      this.integerValue = (int)parameter.ValueSpecs.Value;
    }

    public IProjectContext Project { get; }

    public ParameterRuntime Parameter { get; }

    public string Name => this.Parameter.Name;

    public bool IsFirst { get; set; }

    public bool IsSelectInteger => this.Parameter.Definition.Type == ParameterType.SelectInteger;

    public IList<ParameterSelectOption> SelectOptions => this.Parameter.SelectOptions;

    public double DoubleValue
    {
      get => this.doubleValue;
      set
      {
        // Validation runs before the equality check, so entering the stored value again still
        // clears an earlier error, while a rejected value leaves the old value in place.
        if (this.Validate(value, nameof(this.DoubleValue)) && this.doubleValue != value)
        {
          this.RaisePropertyChanging(nameof(this.DoubleValue));
          this.doubleValue = value;
          this.RaisePropertyChanged(nameof(this.DoubleValue));
        }
      }
    }

    public int IntegerValue
    {
      get => this.integerValue;
      set
      {
        if (this.Validate(value, nameof(this.IntegerValue)) && this.integerValue != value)
        {
          this.RaisePropertyChanging(nameof(this.IntegerValue));
          this.integerValue = value;
          this.RaisePropertyChanged(nameof(this.IntegerValue));
        }
      }
    }

    /// <summary>
    /// The value handed to the template script.
    /// </summary>
    public object ValueObject => this.IsSelectInteger ? (object)this.IntegerValue : this.DoubleValue;

    /// <summary>
    /// Only the field that ValueObject uses is validated again, under that field's property name.
    /// </summary>
    public bool CheckIsValid() =>
      this.IsValid && this.Validate(this.ValueObject, this.IsSelectInteger ? nameof(this.IntegerValue) : nameof(this.DoubleValue));

    private bool Validate(object value, string propertyName)
    {
      // The engine checks the value against this parameter's definition key, and its message
      // becomes the error shown for the property.
      if (this.engine.Validate(this.Parameter.Definition.Key, value, out string message))
      {
        this.RemoveError(propertyName);
        return true;
      }

      this.AddError(propertyName, message);
      return false;
    }
  }
}
