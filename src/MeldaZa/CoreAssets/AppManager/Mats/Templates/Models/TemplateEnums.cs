using System;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	// The enums template files store as attribute values, by member name.

	/// <summary>
	/// Design codes a template entry applies to; one flag per code.
	/// </summary>
	[Flags]
	public enum DesignCodeSpecs
	{
		ACI31802 = 1,
		ACI31805 = 2,
		ACI31808 = 4,
		ACI31811 = 8,
		ACI31814 = 16,
		CSAA23394 = 32,
		CSAA23304 = 64,
		CSAA23314 = 128,
		All = ACI31802 | ACI31805 | ACI31808 | ACI31811 | ACI31814 | CSAA23394 | CSAA23304 | CSAA23314
	}

	/// <summary>
	/// Unit systems a template entry applies to.
	/// </summary>
	[Flags]
	public enum UnitSystemSpecs
	{
		Metric = 1,
		USCustomary = 2,
		All = Metric | USCustomary
	}

	/// <summary>
	/// Unit a template parameter value is given in.
	/// </summary>
	public enum TemplateValueUnitType
	{
		NoUnit,
		StructureDimension,
		SectionDimension
	}

	public enum ParameterType
	{
		Double,
		SelectInteger
	}

	/// <summary>
	/// Language of a template's code; scripts run on the JavaScript engine.
	/// </summary>
	public enum CodeLanguage
	{
		JS
	}

	public enum TemplateColumnType
	{
		Round,
		Rectangle
	}

	public enum TemplatePileType
	{
		Round,
		Square,
		Rectangular,
		HType1,
		HType2
	}

	public enum TemplatePileMaterialType
	{
		Concrete,
		Steel,
		Precast
	}

	/// <summary>
	/// Where a template image is shown.
	/// </summary>
	public enum TemplateImageType
	{
		TemplateSelector,
		LeftPanel
	}

	/// <summary>
	/// Encoding of a template image's data.
	/// </summary>
	public enum TemplateImageFormat
	{
		Png,
		Svg
	}
}
