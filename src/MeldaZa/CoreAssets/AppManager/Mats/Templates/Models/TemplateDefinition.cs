/*
 * Defines the object tree of a template document. TemplateDefinition is the Template root, holding
 * a header and one property per section. The other classes describe the header, its images, the
 * dimension parameters with their values and select options, and the groups that list templates.
 * Most of them derive from DependentModelBase, so headers, images, parameters, values and option
 * sets each carry their own ForCodes and ForUnitSystems attributes. Every section, list and
 * localizable text starts out created, so a new instance can be filled in code and serialized
 * without null checks.
 */
using System;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Template", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class TemplateDefinition
	{
		/// <summary>
		///   Required by <see cref="XmlSerializer"/>.
		/// </summary>
		public TemplateDefinition()
		{
			// Header is created here and the sections are created inline. XmlSerializer does not
			// touch a property whose element is missing, so a missing element leaves an empty
			// object rather than null.
			Header = new TemplateHeader();
		}

		#region Properties

		[XmlElement("Header")]
		public TemplateHeader Header { get; set; }

		[XmlElement("Dimensions")]
		public DimensionsSection Dimensions { get; set; } = new DimensionsSection();

		[XmlElement("Geometry")]
		public GeometrySection Geometry { get; set; } = new GeometrySection();

		[XmlElement("Columns")]
		public ColumnsSection Columns { get; set; } = new ColumnsSection();

		[XmlElement("Piles")]
		public PilesSection Piles { get; set; } = new PilesSection();

		[XmlElement("AreaLoads")]
		public AreaLoadsSection AreaLoads { get; set; } = new AreaLoadsSection();

		[XmlElement("PointLoads")]
		public PointLoadsSection PointLoads { get; set; } = new PointLoadsSection();

		/// <summary>
		/// Soil and SoilAtBaseOfPiles share the SoilSection type and differ only by their element
		/// name.
		/// </summary>
		[XmlElement("Soil")]
		public SoilSection Soil { get; set; } = new SoilSection();

		[XmlElement("SoilAtBaseOfPiles")]
		public SoilSection SoilAtBaseOfPiles { get; set; } = new SoilSection();

		#endregion
	}
	[XmlRoot]
	public sealed class TemplateHeader : DependentModelBase
	{
		#region Properties

		[XmlElement("Name")]
		public LocalizableProperty Name { get; set; } = new LocalizableProperty();

		[XmlElement("Description")]
		public LocalizableProperty Description { get; set; } = new LocalizableProperty();

		/// <summary>
		/// Holds the raw text of the version, which the Version property parses and formats.
		/// </summary>
		[XmlAttribute("TemplateVersion")]
		public String VersionXml { get; set; }

		[XmlIgnore]
		public Version Version
		{
			// Version.Parse throws if VersionXml is null, for example when the attribute is
			// absent, or if the text is not a valid version string.
			get { return Version.Parse(VersionXml); }
			// Build is -1 when a version has only two parts. So new Version(2, 1) is stored as
			// 2.1, while new Version(2, 1, 3, 7) is stored as 2.1.3 and its revision is dropped.
			set { VersionXml = value.ToString(value.Build < 0 ? 2 : 3); }
		}

		[XmlAttribute("EngineVersion")]
		public String EngineVersionXml { get; set; }

		[XmlIgnore]
		public Version EngineVersion
		{
			get { return Version.Parse(EngineVersionXml); }
			// Uses the same two-or-three-part formatting as Version.
			set { EngineVersionXml = value.ToString(value.Build < 0 ? 2 : 3); }
		}

		[XmlArray("Images")]
		[XmlArrayItem("Image")]
		public System.Collections.Generic.List<TemplateImage> Images { get; set; } = new System.Collections.Generic.List<TemplateImage>();

		[XmlArray("Units")]
		[XmlArrayItem("UnitSet")]
		public System.Collections.Generic.List<TemplateUnits> Units { get; set; } = new System.Collections.Generic.List<TemplateUnits>();

		[XmlAttribute]
		public int DisplayOrder { get; set; }
		#endregion

		#region Constructors

		public TemplateHeader()
		{
		}

		#endregion
	}
	[XmlRoot]
	public sealed class TemplateImage : DependentModelBase
	{
		#region Constructors

		/// <summary>
		/// Leaves DesignCodes and UnitSystems at their All defaults.
		/// </summary>
		public TemplateImage(TemplateImageType type, TemplateImageFormat format, String data)
		{
			Type = type;
			Format = format;
			Data = data;
		}

		public TemplateImage()
		{
		}

		#endregion

		#region Properties

		[XmlAttribute("Type")]
		public TemplateImageType Type { get; set; }

		[XmlAttribute("Format")]
		public TemplateImageFormat Format { get; set; }

		/// <summary>
		/// Data is written as the text of a Data element rather than as an attribute.
		/// </summary>
		[XmlElement("Data")]
		public String Data { get; set; }

		#endregion
	}
	/// <summary>
	/// One dimension parameter identified by Key, with a localized name, option sets and values.
	/// Several values can sit side by side, each carrying its own unit-system filter.
	/// </summary>
	[XmlRoot("Parameter")]
	public sealed class TemplateParameter : DependentModelBase
	{
		#region Properties

		[XmlAttribute("Key")]
		public String Key { get; set; }

		/// <summary>
		/// The enum is written by member name, and XmlSerializer throws when reading a name it does
		/// not know.
		/// </summary>
		[XmlAttribute]
		public ParameterType Type { get; set; }

		[XmlElement("Name")]
		public LocalizableProperty Name { get; set; } = new LocalizableProperty();

		[XmlArray("SelectOptions")]
		[XmlArrayItem("OptionsSet")]
		public System.Collections.Generic.List<TemplateSelectOptionsSet> SelectOptions { get; set; } = new System.Collections.Generic.List<TemplateSelectOptionsSet>();

		/// <summary>
		/// The item type is given explicitly, so each Value element deserializes as
		/// TemplateParameterValueSpecs.
		/// </summary>
		[XmlArray("Values")]
		[XmlArrayItem("Value", typeof(TemplateParameterValueSpecs))]
		public System.Collections.Generic.List<TemplateParameterValueSpecs> Values { get; set; } = new System.Collections.Generic.List<TemplateParameterValueSpecs>();
		#endregion

		#region Constructors

		/// <summary>
		/// Type defaults to ParameterType.Double when the argument is left out.
		/// </summary>
		public TemplateParameter(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems, String key, ParameterType type = ParameterType.Double)
			: base(designCodes, unitSystems)
		{
			Key = key;
			Type = type;
		}

		public TemplateParameter()
		{
		}

		#endregion

		#region Methods
		public void Add(TemplateParameterValueSpecs value)
		{
			Values.Add(value);
		}

		#endregion
	}
	[XmlRoot("Value", Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class TemplateParameterValueSpecs : DependentModelBase
	{
		#region Constructors

		/// <summary>
		/// Sets only the unit systems, so DesignCodes stays All. It always adds exactly one
		/// Validator built from the validation text and messages, whereas the parameterless
		/// constructor starts with no validators.
		/// </summary>
		public TemplateParameterValueSpecs(UnitSystemSpecs unitSystem, double value, TemplateValueUnitType unit, string validation, params LocalizableString[] validationMessages)
			: base(unitSystem)
		{
			Value = value;
			UnitType = unit;
			Validators.Add(new Validator(validation, validationMessages));
		}

		public TemplateParameterValueSpecs()
		{
		}

		#endregion

		#region Properties

		[XmlAttribute("Value")]
		public double Value { get; set; }

		[XmlAttribute("Unit")]
		public TemplateValueUnitType UnitType { get; set; }

		[XmlArray("Validators")]
		[XmlArrayItem("Validator")]
		public System.Collections.Generic.List<Validator> Validators { get; set; } = new System.Collections.Generic.List<Validator>();
		#endregion
	}
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class TemplateSelectOption
	{
		#region Properties

		[XmlAttribute(nameof(Value))]
		public String Value { get; set; }

		[XmlAttribute(nameof(DisplayValue))]
		public String DisplayValue { get; set; }

		#endregion
		#region Constructors

		public TemplateSelectOption(String value, String displayValue)
		{
			Value = value;
			DisplayValue = displayValue;
		}

		public TemplateSelectOption()
		{
		}

		#endregion
	}
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class TemplateSelectOptionsSet : DependentModelBase
	{
		#region Constructors

		public TemplateSelectOptionsSet()
		{
		}

		public TemplateSelectOptionsSet(UnitSystemSpecs unitSystems)
			: base(unitSystems)
		{
		}

		public TemplateSelectOptionsSet(DesignCodeSpecs designCodes, UnitSystemSpecs unitSystems)
			: base(designCodes, unitSystems)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// This property has no setter. XmlSerializer fills a get-only list by adding each Option
		/// to the instance created here.
		/// </summary>
		[XmlElement("Option")]
		public System.Collections.Generic.List<TemplateSelectOption> Options { get; } = new System.Collections.Generic.List<TemplateSelectOption>();

		#endregion
	}
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class TemplatesGroup
	{
		#region Properties

		[XmlAttribute(nameof(IsVisible))]
		public Boolean IsVisible { get; set; }

		[XmlAttribute(nameof(Key))]
		public String Key { get; set; }

		[XmlAttribute(nameof(Order))]
		public Int32 Order { get; set; }

		/// <summary>
		/// The XML name is the fixed string DisplayColumnsCount, unlike the nameof-based names
		/// above, so renaming this property leaves the XML unchanged.
		/// </summary>
		[XmlAttribute("DisplayColumnsCount")]
		public Int32 DiplayColumnsCount { get; set; }

		[XmlElement(nameof(Name), typeof(LocalizableProperty))]
		public LocalizableProperty Name { get; set; } = new LocalizableProperty();

		[XmlArray(nameof(Templates))]
		[XmlArrayItem("Template")]
		public System.Collections.Generic.List<TemplatesGroupTemplateReference> Templates { get; set; } = new System.Collections.Generic.List<TemplatesGroupTemplateReference>();

		#endregion
	}
}
