/*
 * Selects models that support a requested unit system and design code by converting both to spec
 * flags and testing each model's flags. FindBestMatch prefers a model made for exactly that system
 * and code over one that merely includes them, while Filter keeps every model that includes both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Units;

namespace ModelSupport
{
	internal static class TemplateFilters
	{
		public static T FindBestMatch<T>(this ICollection<T> items, UnitSystem system, DesignCodeId code) where T : ModelBase
		{
			// Null gives the default value, but for an empty collection the conversions below
			// still run and can throw.
			if (items == null)
			{
				return default(T);
			}
			UnitSystemSpecs unitSystemSpecs = SpecConverters.ToUnitSystemSpecs(system);
			DesignCodeSpecs designCodeSpecs = SpecConverters.ToDesignCodeSpecs(code);
			T result;
			if ((result = items.FirstOrDefault((T model) => IsSingleFlag(model.UnitSystems, unitSystemSpecs) && IsSingleFlag(model.DesignCodes, designCodeSpecs))) != null)
			{
				return result;
			}
			// Second tier: the unit system must match as a single flag, while the design code set
			// only has to include the requested code. For Metric and ACI31814, a model with Metric
			// and ACI31811|ACI31814 matches here, while Metric|USCustomary fails this tier and
			// waits for the last one.
			if ((result = items.FirstOrDefault((T model) => IsSingleFlag(model.UnitSystems, unitSystemSpecs) && model.DesignCodes.HasFlag(designCodeSpecs))) != null)
			{
				return result;
			}
			return items.FirstOrDefault((T model) => model.UnitSystems.HasFlag(unitSystemSpecs) && model.DesignCodes.HasFlag(designCodeSpecs));
		}

		public static IList<T> Filter<T>(this ICollection<T> items, UnitSystem system, DesignCodeId code) where T : ModelBase
		{
			UnitSystem unitSystem = system;
			DesignCodeId code2 = code;
			return items.Where((T model) => SupportsUnitAndCode(model, unitSystem, code2)).ToList();
		}

		public static bool SupportsUnitAndCode(this ModelBase model, UnitSystem unitSystem, DesignCodeId code)
		{
			UnitSystemSpecs unitSystemSpecs = SpecConverters.ToUnitSystemSpecs(unitSystem);
			DesignCodeSpecs designCodeSpecs = SpecConverters.ToDesignCodeSpecs(code);
			return model.DesignCodes.HasFlag(designCodeSpecs) && model.UnitSystems.HasFlag(unitSystemSpecs);
		}

		private static bool IsSingleFlag(DesignCodeSpecs code, DesignCodeSpecs otherCode)
		{
			List<DesignCodeSpecs> list = EnumerateFlags(code).OfType<DesignCodeSpecs>().ToList();
			return list.Count == 1 && list[0] == otherCode;
		}

		private static bool IsSingleFlag(UnitSystemSpecs unit, UnitSystemSpecs otherUnit)
		{
			List<UnitSystemSpecs> list = EnumerateFlags(unit).OfType<UnitSystemSpecs>().ToList();
			return list.Count == 1 && list[0] == otherUnit;
		}

		/// <summary>
		/// Any member valued zero passes HasFlag for every input and would be counted by
		/// IsSingleFlag.
		/// </summary>
		public static IEnumerable<Enum> EnumerateFlags(Enum item)
		{
			foreach (Enum other in Enum.GetValues(item.GetType()))
			{
				if (!item.HasFlag(other))
				{
					continue;
				}
				yield return other;
			}
		}
	}
}
