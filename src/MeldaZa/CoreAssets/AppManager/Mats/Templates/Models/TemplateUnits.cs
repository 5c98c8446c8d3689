/*
 * Holds the unit names a template uses, written by XmlSerializer as string attributes of a Units
 * element in the templates namespace. The constructor with unit systems passes them to the base
 * model, and the empty one lets XmlSerializer create instances.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
    using System.Xml.Serialization;

    [XmlRoot("Units", Namespace = TemplatesNamespace.NS_TEMPLATES)]
    public sealed class TemplateUnits : DependentModelBase
    {
        public TemplateUnits(UnitSystemSpecs unitSystems) : base(unitSystems)
        {
        }

        public TemplateUnits()
        {
        }

        [XmlAttribute]
        public string StructureDimension { get; set; }

        [XmlAttribute]
        public string SectionDimension { get; set; }

        [XmlAttribute]
        public string Force { get; set; }

        [XmlAttribute]
        public string SoilStress { get; set; }

        [XmlAttribute]
        public string SoilSubgradeModulus { get; set; }

        [XmlAttribute]
        public string Moment { get; set; }

        [XmlAttribute]
        public string ForceArea { get; set; }

        [XmlAttribute]
        public string YoungModulus { get; set; }

        [XmlAttribute]
        public string LinearStifness { get; set; }
    }
}
