/*
 * Pairs a code with localized messages for XML, with the code in a Code element and the messages
 * inside Message.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
    using System.Xml.Serialization;

    [XmlRoot("Validator", Namespace = TemplatesNamespace.NS_TEMPLATES)]
    public sealed class Validator
    {
        public Validator()
        {
        }

        /// <summary>
        /// Code and Message are already created by their initializers before this body runs.
        /// </summary>
        public Validator(string code, params LocalizableString[] validationMessages)
        {
            Code.Code = code;
            Message.Values.AddRange(validationMessages);
        }

        [XmlElement(nameof(Code))]
        public CodeItem Code { get; set; } = new CodeItem();


        [XmlElement(nameof(Message))]
        public LocalizableProperty Message { get; set; } = new LocalizableProperty();
    }
}
