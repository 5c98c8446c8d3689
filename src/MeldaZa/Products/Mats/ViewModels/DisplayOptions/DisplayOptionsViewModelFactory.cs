/*
 * Creates display-options view models for a given scope, passing each one the services,
 * select-state invalidator and point-load context that the factory holds.
 */
using System;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.DisplayOptions;

namespace MeldaZa.Products.Mats.ViewModels.DisplayOptions
{
    internal sealed class DisplayOptionsViewModelFactory : IDisplayOptionsViewModelFactory
    {
        private readonly IViewModelServices services;
        private readonly Editor.Select.Tools.Select.IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private readonly Editor.API.IPointLoadEditorContext pointLoadContext;

        public DisplayOptionsViewModelFactory(
            IViewModelServices services,
            Editor.Select.Tools.Select.IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            Editor.API.IPointLoadEditorContext pointLoadContext)
        {
            // Only services is null-checked; the other two dependencies are passed on as given.
            this.services = services ?? throw new ArgumentNullException(nameof(services));
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.pointLoadContext = pointLoadContext;
        }

        public IDisplayOptionsViewModel Create(ScopeType scopeType)
        {
            // Every call builds a new view model with its own lazily created view.
            return new DisplayOptionsViewModel(CreateView(), services, contextsSelectStateInvalidator, pointLoadContext, scopeType);
        }

        private static Lazy<IDisplayOptionsView> CreateView()
        {
            // The view is constructed only on the first access to Value, and each Lazy yields a
            // single view instance.
            return new Lazy<IDisplayOptionsView>(() => new DisplayOptionsView());
        }
    }
}
