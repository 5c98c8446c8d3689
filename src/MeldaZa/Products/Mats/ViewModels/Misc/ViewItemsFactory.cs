/*
 * Creates range view models that share this factory's services. Each gets its own view wrapped in
 * a Lazy, so the view control is built only when first needed.
 */
using System;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    internal sealed class ViewItemsFactory : IViewItemsFactory
    {
        private readonly IViewModelServices services;

        public ViewItemsFactory(IViewModelServices services)
        {
            this.services = services;
        }

        public IElementsAndJointsRangeViewModel CreateElementsAndJointsRangeViewModel()
        {
            return new ElementsAndJointsRangeViewModel(new Lazy<Views.API.IElementsAndJointsRangeView>(
                () => new Views.Misc.ElementsAndJointsRangeView()), services);
        }
    }
}
