/*
 * Re-serializes an XML string without indentation. It parses the text with XDocument, which drops
 * whitespace-only nodes, and writes it back with formatting disabled, which omits the XML
 * declaration. Malformed XML makes Parse throw.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    using System.Xml.Linq;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;

    using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;

    public static class XmlHelper
    {
        public static string CompactXml(string xmlContent)
        {
            ValidationHelper.IsNotNull(xmlContent, nameof(xmlContent), Component.Infrastructure, "{B03FF27E-F387-49B7-B77E-9831280B5B00}");
            return XDocument.Parse(xmlContent).ToString(SaveOptions.DisableFormatting);
        }
    }
}
