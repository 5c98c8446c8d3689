/*
 * Base class for template editor sections. The constructor keeps the view and services and can
 * route the view's binding validation errors into this object. Engine and Project are set only by
 * Load. Project is taken from the active viewport and is null when that viewport is not a template
 * editor viewport. SetVisible keeps Visibility and IsVisible in step. The validation helpers store
 * at most one message per property.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
  using System;
  using System.Linq;
  using System.Windows;
  using System.Collections;
  using System.Collections.Generic;
  using System.Windows.Controls;

  using MeldaZa.Products.Mats.Core.API;
  using MeldaZa.Products.Mats.Viewports.API;
  using MeldaZa.Products.Mats.Views.API.Core;
  using MeldaZa.CoreAssets.Infrastructure.Extensions;
  using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
  using MeldaZa.Products.Mats.ViewModels.Core.API;
  using MeldaZa.Products.Mats.Model.Validation.API;
  using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;

  internal abstract class TemplateSectionViewModelBase<TView> : NotifyPropertyChangedObjectWithValidation, ITemplateSection
    where TView : class, IView
  {
    private Visibility visibility;
    private IProjectContext project;
    private bool isVisible;

    protected TemplateSectionViewModelBase(TView view, IViewModelServices services, bool handleBindingErrors = true)
    {
      if (view == null) throw new ArgumentNullException(nameof(view));
      this.View = view;

      if (handleBindingErrors)
      {
        // Unless a subclass passes false, each binding validation failure raised by the view goes
        // to HandleBindingValidationError.
        view.BindingValidationOccurred += (s, e) => this.HandleBindingValidationError(e);
      }

      this.Services = services;
    }

    public event EventHandler ParameterChanged;

    public TView View { get; }

    protected ITemplateEditorViewport Viewport
    {
      get
      {
        // Load leaves Project null when the active viewport is not a template editor viewport, but
        // this getter throws in that case.
        if (!(this.Services.Viewports.ActiveViewport is ITemplateEditorViewport viewport)) throw new InvalidOperationException("Viewport is null");
        return viewport;
      }
    }

    public IProjectContext Project
    {
      get
      {
        return this.project;
      }
      private set
      {
        if (this.project != value)
        {
          this.RaisePropertyChanging();
          this.project = value;
          this.RaisePropertyChanged();
        }
      }
    }

    public IViewModelServices Services { get; }

    public bool IsVisible
    {
      get
      {
        return this.isVisible;
      }

      private set
      {
        if (this.isVisible != value)
        {
          this.RaisePropertyChanging();
          this.isVisible = value;
          this.RaisePropertyChanged();
        }
      }
    }

    public Visibility Visibility
    {
      get
      {
        return this.visibility;
      }

      protected set
      {
        if (this.visibility != value)
        {
          this.RaisePropertyChanging();
          this.visibility = value;
          this.RaisePropertyChanged();
        }
      }
    }

    public TemplateEngine Engine { get; private set; }

    public virtual bool CheckIsValid()
    {
      return true;
    }

    public virtual void Load(TemplateEngine engine)
    {
      this.Engine = engine;
      // The as-cast and ?. make Project null, rather than throwing, when the active viewport is
      // missing or of another kind.
      this.Project = (this.Services.Viewports.ActiveViewport as ITemplateEditorViewport)?.Project;
    }

    protected void SetVisible(bool visible)
    {
      // Collapsed, not Hidden, so a hidden section takes no layout space in WPF.
      this.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
      this.IsVisible = visible;
    }

    protected virtual void OnParameterChanged()
    {
      this.ParameterChanged?.Invoke(this, EventArgs.Empty);
    }

    protected bool ValidateProperties<T>(IValidator<T> validator, T value, params string[] propertyNames)
    {
      List<bool> list = new List<bool>();

      foreach (string propertyName in propertyNames)
      {
        // Every name is validated before the results are combined, so each property's error state
        // is updated even after an earlier one fails.
        list.Add(this.ValidateProperty(validator, value, propertyName));
      }

      return list.All(item => item);
    }

    protected bool ValidateProperty<T>(IValidator<T> validator, T value, string propertyName)
    {
      IDictionary<string, IList<string>> results = validator.Validate(value, propertyName);
      IList<string> errors = results.GetValueOrDefault(propertyName);

      bool hadErrors = this.CheckIfPropertyHasErrors(propertyName);
      bool hasErrors = errors != null && errors.Any();

      if (hasErrors)
      {
        // Only the validator's first message is stored. If it equals the first error already
        // stored, nothing is added, so a repeated check does not record a duplicate; the result is
        // false either way.
        if (this.GetErrors(propertyName)?.OfType<string>().FirstOrDefault() == errors.FirstOrDefault()) return false;
        this.AddError(propertyName, errors[0]);
        return false;
      }

      // Clearing and notifying happen only when an error was present, so a property that was
      // already valid raises no notification.
      if (hadErrors)
      {
        this.RemoveError(propertyName);
        this.RaisePropertyChanged(propertyName);
      }

      return true;
    }
  }
}
