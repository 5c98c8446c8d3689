/*
 * Wraps FluentValidation's AbstractValidator so its failures land in one per-property message
 * store that every public method shares. Each validation goes through Run, which honours Enabled
 * and records the original instance for the rules, then drops the stored messages it replaces and
 * adds each failure, raising ErrorsChanged per property removed and per new message. Full
 * validation replaces the whole store; the params overloads touch only the named properties.
 * Binding conversion errors enter the same store through HandleBindingValidationError.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Core
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows.Controls;
  using System.Windows.Data;
  using FluentValidation;
  using FluentValidation.Internal;
  using FluentValidation.Results;
  using IValidator = MeldaZa.Products.Mats.Model.Validation.API.IValidator;

  /// <summary>
  /// Runs FluentValidation rules and keeps their messages per property, so the checked object can
  /// report them through INotifyDataErrorInfo. Disabled validators report no errors.
  /// </summary>
  public abstract class FluentValidator<T> : AbstractValidator<T>, API.IValidator<T>
  {
    /// <summary>
    /// Keyed by property name, with the empty string for failures without one; a key exists only
    /// while its list holds a message, which HasErrors relies on.
    /// </summary>
    private readonly Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

    public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

    public bool Enabled { get; set; } = true;

    public bool HasErrors => this.errors.Count > 0;

    /// <summary>
    /// The stored object the checked one replaces; rules skip it when comparing with the model.
    /// Without one, the checked object itself is the original.
    /// </summary>
    protected object OriginalInstance { get; private set; }

    public abstract IValidator CreateInstance();

    /// <summary>
    /// The (object)null cast picks the full-validation overload; a bare null would bind to the
    /// params string[] overload as a null array.
    /// </summary>
    public IDictionary<string, List<string>> Validate(object instance) => this.Validate(instance, (object)null);

    public new IDictionary<string, List<string>> Validate(T instance) => this.Validate(instance, (object)null);

    public IDictionary<string, List<string>> Validate(object instance, object originalInstance)
    {
      var result = this.Run(instance, originalInstance, null);
      // Removes every stored key, binding conversion errors included, before the fresh failures go
      // in; ToList avoids changing the dictionary while enumerating its keys.
      foreach (var propertyName in this.errors.Keys.ToList())
      {
        this.RemoveErrors(propertyName);
      }

      foreach (var failure in result)
      {
        this.AddError(failure.PropertyName, failure.ErrorMessage);
      }

      return this.errors.ToDictionary(item => item.Key, item => item.Value.ToList());
    }

    public IDictionary<string, IList<string>> Validate(object instance, params string[] propertiesNames) => this.Validate(instance, null, propertiesNames);

    public IDictionary<string, IList<string>> Validate(T instance, params string[] propertiesNames) => this.Validate(instance, null, propertiesNames);

    public IDictionary<string, IList<string>> Validate(object instance, object originalInstance, params string[] propertiesNames)
    {
      var result = this.Run(instance, originalInstance, propertiesNames);
      foreach (var propertyName in propertiesNames)
      {
        this.RemoveErrors(propertyName);
      }

      foreach (var failure in result)
      {
        this.AddError(failure.PropertyName, failure.ErrorMessage);
      }

      // Keyed by each requested name, with an empty list for names without errors; a name given
      // twice makes ToDictionary throw ArgumentException.
      return propertiesNames.ToDictionary(name => name, name => this.GetPropertyErrors(name));
    }

    public void ClearErrors()
    {
      foreach (var propertyName in this.errors.Keys.ToList())
      {
        this.RemoveErrors(propertyName);
      }
    }

    public IList<string> GetPropertyErrors(string propertyName)
    {
      return propertyName != null && this.errors.TryGetValue(propertyName, out var list) ? list.ToList() : new List<string>();
    }

    public void ClearPropertyErrors(string propertyName) => this.RemoveErrors(propertyName);

    public ICollection<string> GetPropertiesInError() => this.errors.Keys.ToList();

    public IList<string> GetAllErrors() => this.errors.Values.SelectMany(item => item).ToList();

    public IEnumerable GetErrors(string propertyName)
    {
      // A null or empty name returns the messages of all properties, not only those stored under
      // the empty key.
      return string.IsNullOrEmpty(propertyName) ? this.GetAllErrors() : this.GetPropertyErrors(propertyName);
    }

    public void AddError(string propertyName, string error)
    {
      propertyName = propertyName ?? string.Empty;
      if (!this.errors.TryGetValue(propertyName, out var list))
      {
        list = new List<string>();
        this.errors.Add(propertyName, list);
      }

      // A message already stored for the property is skipped and raises no event.
      if (!list.Contains(error))
      {
        list.Add(error);
        this.ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Keeps conversion errors of the view's bindings beside the rules' own messages.
    /// </summary>
    public void HandleBindingValidationError(ValidationErrorEventArgs e)
    {
      // A binding that is not a BindingExpression, or has no path, files its message under the
      // empty key.
      var propertyName = (e.Error.BindingInError as BindingExpression)?.ParentBinding?.Path?.Path ?? string.Empty;
      var message = e.Error.ErrorContent?.ToString();
      if (e.Action == ValidationErrorEventAction.Added)
      {
        this.AddError(propertyName, message);
      }
      else if (this.errors.TryGetValue(propertyName, out var list) && list.Remove(message))
      {
        // Dropping the emptied key keeps HasErrors false once the last conversion error is
        // cleared.
        if (list.Count == 0)
        {
          this.errors.Remove(propertyName);
        }

        this.ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
      }
    }

    private IList<ValidationFailure> Run(object instance, object originalInstance, string[] propertiesNames)
    {
      if (!this.Enabled)
      {
        // Disabled: no failures, so full validation empties the store and partial validation
        // clears the named properties.
        return new List<ValidationFailure>();
      }

      // Set before the rules run so they can read it during this run; it stays set afterwards.
      this.OriginalInstance = originalInstance ?? instance;
      // The cast throws InvalidCastException for an instance that is not a T; with names,
      // MemberNameValidatorSelector limits the run to rules for those members.
      var context = propertiesNames == null
        ? new ValidationContext<T>((T)instance)
        : new ValidationContext<T>((T)instance, new PropertyChain(), new MemberNameValidatorSelector(propertiesNames));
      return base.Validate(context).Errors;
    }

    private void RemoveErrors(string propertyName)
    {
      if (propertyName != null && this.errors.Remove(propertyName))
      {
        this.ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
      }
    }
  }
}
