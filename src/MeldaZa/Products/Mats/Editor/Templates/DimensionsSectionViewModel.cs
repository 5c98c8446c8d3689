/*
 * View model for the template editor's dimensions section. It builds one
 * DimensionParameterViewModel per template parameter and writes edited values back into the
 * template engine. Load rebuilds the list only when the section is visible and the active viewport
 * is a template editor. Edited values reach the engine as a complete set, and only when no
 * parameter has errors. Binding errors raised in the view are routed to the parameter that owns
 * the bound element.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports.API;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Templates
{
    internal sealed class DimensionsSectionViewModel : TemplateSectionViewModelBase<IDimensionParametersEditorView>
    {
        public Telerik.Windows.Data.ObservableItemCollection<DimensionParameterViewModel> Parameters { get; } = new Telerik.Windows.Data.ObservableItemCollection<DimensionParameterViewModel>();

        public DimensionsSectionViewModel(IDimensionParametersEditorView view, IViewModelServices services) : base(view, services, false)
        {
            view.BindingValidationOccurred += View_BindingValidationOccurred;
            Parameters.ItemChanged += Parameters_ItemChanged;
        }

        public override bool CheckIsValid()
        {
            // At least one parameter must report IsValid, so an empty list is invalid. The
            // section's own IsValid and each parameter's CheckIsValid must also pass, and All
            // stops at the first failure.
            return Parameters.Any(item => item.IsValid)
                && IsValid
                && Parameters.Select(item => item.CheckIsValid()).All(item => item);
        }

        public override void Load(TemplateEngine engine)
        {
            base.Load(engine);

            // Without a dimensions definition the section is hidden and loading stops.
            if (Engine.Model.Definition.Dimensions == null)
            {
                SetVisible(false);
                return;
            }

            SetVisible(engine.Model.Definition.Dimensions.IsVisible);

            Parameters.Clear();
            if (IsVisible)
            {
                IViewport activeViewport = Services.Viewports.ActiveViewport;
                if (activeViewport is ITemplateEditorViewport viewport)
                {
                    Parameters.AddRange(engine.Model.Parameters.Select(item => new DimensionParameterViewModel(viewport.Project, engine, item)));

                    if (Parameters.Any())
                    {
                        // Only the first parameter gets IsFirst.
                        Parameters[0].IsFirst = true;
                    }
                }
            }
        }

        private void Parameters_ItemChanged(object sender, Telerik.Windows.Data.ItemChangedEventArgs<DimensionParameterViewModel> e)
        {
            // Only DoubleValue or IntegerValue changes are pushed, and any parameter with errors
            // holds back the whole set.
            if (e.PropertyName != nameof(DimensionParameterViewModel.DoubleValue) && e.PropertyName != nameof(DimensionParameterViewModel.IntegerValue))
            {
                return;
            }

            if (Parameters.Any(item => item.HasErrors))
            {
                return;
            }

            foreach (var item in Parameters)
            {
                Engine.SetVariable(item.Parameter.Definition.Key, item.ValueObject);
            }

            OnParameterChanged();
        }

        private void View_BindingValidationOccurred(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            if (e.OriginalSource is System.Windows.FrameworkElement source)
            {
                // The error goes to the parameter bound to the element that raised it.
                if (source.DataContext is DimensionParameterViewModel item)
                {
                    item.HandleBindingValidationError(e);
                }
            }
        }
    }
}
