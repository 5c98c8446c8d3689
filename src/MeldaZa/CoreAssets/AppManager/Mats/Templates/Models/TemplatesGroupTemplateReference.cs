/*
 * Points a templates group at one template by path and sort order, with Path and Order as XML
 * attributes and the localizable Name as a child element.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = TemplatesNamespace.NS_TEMPLATES)]
    public sealed class TemplatesGroupTemplateReference
    {
        [XmlAttribute(nameof(TemplatesGroupTemplateReference.Path))]
        public string Path { get; set; }

        [XmlAttribute(nameof(TemplatesGroupTemplateReference.Order))]
        public int Order { get; set; }

        [XmlElement(nameof(TemplatesGroupTemplateReference.Name))]
        public LocalizableProperty Name { get; set; } = new LocalizableProperty();
    }
}
