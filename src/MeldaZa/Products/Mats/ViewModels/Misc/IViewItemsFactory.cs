/*
 * Internal factory that creates the elements-and-joints range view model.
 */
using MeldaZa.Products.Mats.ViewModels.API;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    internal interface IViewItemsFactory
    {        
        IElementsAndJointsRangeViewModel CreateElementsAndJointsRangeViewModel();
    }
}
