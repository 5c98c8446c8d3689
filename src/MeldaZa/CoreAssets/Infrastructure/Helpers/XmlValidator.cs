using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    /// <summary>
    /// Checks XML against a schema and collects every fault in <see cref="ErrorMessage"/>
    /// instead of throwing; an empty message means the document is valid.
    /// </summary>
    public sealed class XmlValidator
    {
        private readonly StringBuilder errors = new StringBuilder();

        public string ErrorMessage => errors.ToString();

        public void Validate(XmlSchema xmlSchema, XmlDocument xmlDocument)
        {
            Validate(xmlSchema, xmlDocument.OuterXml);
        }

        public void Validate(XmlSchema xmlSchema, string xml)
        {
            errors.Clear();
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            settings.Schemas.Add(xmlSchema);
            settings.ValidationEventHandler += (sender, e) => errors.AppendLine(e.Message);
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                }
            }
        }
    }
}
