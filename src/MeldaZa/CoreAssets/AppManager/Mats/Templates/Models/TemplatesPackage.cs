/*
 * Root XML element of a templates package, carrying its order attribute and its groups.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("TemplatesPackage", Namespace = TemplatesNamespace.NS_TEMPLATES)]
    public sealed class TemplatesPackage
    {
        [XmlAttribute(nameof(TemplatesPackage.Order))]
        public int Order { get; set; }

        /// <summary>
        /// Groups are written inside one Groups element, with each item as a Group element.
        /// </summary>
        [XmlArray(nameof(Groups))]
        [XmlArrayItem("Group")]
        public List<TemplatesGroup> Groups { get; set; } = new List<TemplatesGroup>();
    }
}
