/*
 * Maps each ObjectTextCategory to its localized display string from Strings.
 */
using System;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.Products.Mats.Rendering
{
	public static class ObjectTextCategoryHelper
	{
		public static string GetDescription(ObjectTextCategory category)
		{
			switch (category)
			{
				case ObjectTextCategory.Label:
					return Strings.StringLabel;
				case ObjectTextCategory.ID:
					return Strings.StringId;
				case ObjectTextCategory.Material:
					return Strings.StringMaterial;
				case ObjectTextCategory.Soil:
					return Strings.StringSoil;
				case ObjectTextCategory.Thickness:
					return Strings.StringThickness;
				case ObjectTextCategory.Concrete:
					return Strings.StringConcrete;
				case ObjectTextCategory.Reinforcement:
					return Strings.StringReinforcement;
				case ObjectTextCategory.DesignParam:
					return Strings.StringDesignParam;
				// Any category without a case throws ArgumentOutOfRangeException, so a new enum
				// member needs its own case here.
				default:
					throw new ArgumentOutOfRangeException(nameof(category), category, null);
			}
		}
	}
}
