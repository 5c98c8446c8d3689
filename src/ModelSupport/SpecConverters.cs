/*
 * Converts between the template-side spec enums and the core design code and unit system enums, in
 * both directions, and adds a unit lookup that returns null instead of throwing. Each converter
 * maps one value per case and throws ArgumentOutOfRangeException for any other value.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace ModelSupport
{
	internal static class SpecConverters
	{
		/// <summary>
		/// Any exception from GetUnit, whatever its cause, is swallowed and turned into null, so
		/// callers must check the result.
		/// </summary>
		internal static IUnit TryGetUnit(this IUnitSet unitSet, string name)
		{
			try
			{
				return unitSet.GetUnit(name);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// A value that is not one named case, such as a combination of several flags, reaches
		/// default and throws.
		/// </summary>
		public static DesignCodeId ToDesignCodeId(DesignCodeSpecs code)
		{
			switch (code)
			{
			case DesignCodeSpecs.ACI31802:
				return DesignCodeId.ACI31802;
			case DesignCodeSpecs.ACI31805:
				return DesignCodeId.ACI31805;
			case DesignCodeSpecs.ACI31808:
				return DesignCodeId.ACI31808;
			case DesignCodeSpecs.ACI31811:
				return DesignCodeId.ACI31811;
			case DesignCodeSpecs.CSAA23394:
				return DesignCodeId.CSAA23394;
			case DesignCodeSpecs.CSAA23304:
				return DesignCodeId.CSAA23304;
			case DesignCodeSpecs.CSAA23314:
				return DesignCodeId.CSAA23314;
			case DesignCodeSpecs.ACI31814:
				return DesignCodeId.ACI31814;
			default:
				throw new ArgumentOutOfRangeException("code", code, null);
			}
		}

		/// <summary>
		/// Metric maps to SIMetric and USCustomary to USCustomary, and nothing else is accepted.
		/// </summary>
		public static UnitSystem ToUnitSystem(UnitSystemSpecs unit)
		{
			switch (unit)
			{
			case UnitSystemSpecs.Metric:
				return UnitSystem.SIMetric;
			case UnitSystemSpecs.USCustomary:
				return UnitSystem.USCustomary;
			default:
				throw new ArgumentOutOfRangeException("unit", unit, null);
			}
		}

		public static DesignCodeSpecs ToDesignCodeSpecs(DesignCodeId code)
		{
			switch (code)
			{
			case DesignCodeId.ACI31802:
				return DesignCodeSpecs.ACI31802;
			case DesignCodeId.ACI31805:
				return DesignCodeSpecs.ACI31805;
			case DesignCodeId.ACI31808:
				return DesignCodeSpecs.ACI31808;
			case DesignCodeId.ACI31811:
				return DesignCodeSpecs.ACI31811;
			case DesignCodeId.CSAA23394:
				return DesignCodeSpecs.CSAA23394;
			case DesignCodeId.CSAA23304:
				return DesignCodeSpecs.CSAA23304;
			case DesignCodeId.CSAA23314:
				return DesignCodeSpecs.CSAA23314;
			case DesignCodeId.ACI31814:
				return DesignCodeSpecs.ACI31814;
			default:
				throw new ArgumentOutOfRangeException("code", code, null);
			}
		}

		/// <summary>
		/// TemplateFilters calls this and ToDesignCodeSpecs before testing models, so an unmapped
		/// requested value throws there too.
		/// </summary>
		public static UnitSystemSpecs ToUnitSystemSpecs(UnitSystem system)
		{
			switch (system)
			{
			case UnitSystem.SIMetric:
				return UnitSystemSpecs.Metric;
			case UnitSystem.USCustomary:
				return UnitSystemSpecs.USCustomary;
			default:
				throw new ArgumentOutOfRangeException("unit", system, null);
			}
		}
	}
}
