/*
 * View contract that restores the elements value or the joints value to its last value, each
 * separately.
 */
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	public interface IElementsAndJointsRangeView : IView
	{
		void RevertElementsToLastValue();
		void RevertJointsToLastValue();
	}
}
