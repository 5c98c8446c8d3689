/*
 * Carries a piece of code and its language, and reads and writes its own XML: the language goes
 * into a Lang attribute and the code text into a CDATA block.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class CodeItem : IXmlSerializable
	{
		#region Constructors

		public CodeItem(String code)
		{
			Code = code;
		}

		/// <summary>
		///   For serialization only
		/// </summary>
		public CodeItem()
		{
		}

		#endregion
		#region Properties

		[XmlAttribute("Lang")]
		public CodeLanguage Language { get; set; }

		[XmlIgnore]
		public String Code { get; set; }

		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// A missing Lang attribute falls back to JS, and a name that is not a CodeLanguage
			// member makes Enum.Parse throw. ReadElementContentAsString then reads the text and
			// moves past the end tag.
			this.Language = (CodeLanguage)Enum.Parse(typeof(CodeLanguage), reader.GetAttribute("Lang") ?? nameof(CodeLanguage.JS));
			this.Code = reader.ReadElementContentAsString();
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Lang", null, Language.ToString());
			writer.WriteCData(Code);
		}

		#endregion
	}
}
