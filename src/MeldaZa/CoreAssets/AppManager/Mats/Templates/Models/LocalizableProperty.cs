/*
 * Models text that exists in several languages. LocalizableProperty keeps a list of
 * LocalizableString values and reads and writes them as Value children of whatever element stores
 * it. Each LocalizableString writes its language code as an attribute and its message as CDATA.
 * Both classes implement IXmlSerializable, so XmlSerializer writes the outer element and passes
 * only the inner content to these methods.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class LocalizableProperty : IXmlSerializable
	{
		#region Properties

		[XmlIgnore]
		public List<LocalizableString> Values { get; set; } = new List<LocalizableString>();

		#endregion
		#region Constructors

		/// <summary>
		///   For serialization only
		/// </summary>
		public LocalizableProperty()
		{
		}

		public LocalizableProperty(params LocalizableString[] values)
		{
			// AddRange throws ArgumentNullException if an explicit null array is passed, while a
			// call with no arguments leaves the list empty.
			Values.AddRange(values);
		}

		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			bool positioned = false;
			// Reading starts on the outer element. Read steps into its content, MoveToContent
			// skips whitespace, and the loop stops at the outer end tag. After a Value,
			// ReadElementContentAsString has already moved past the Value end tag, so positioned
			// skips the next Read; without that, a following Value would be missed.
			while (reader.NodeType != XmlNodeType.EndElement && (positioned || reader.Read()) && reader.NodeType != XmlNodeType.EndElement && reader.MoveToContent() != XmlNodeType.EndElement)
			{
				positioned = false;
				switch (reader.Name)
				{
					case "Value":
					{
						var value = new LocalizableString();
						value.ReadXml(reader);
						Values.Add(value);
						positioned = true;
						break;
					}
					default:
						return;
				}
			}

			// Consumes the outer end tag so the caller's reader carries on with the next sibling.
			reader.Read();
		}

		public void WriteXml(XmlWriter writer)
		{
			foreach (LocalizableString value in Values)
			{
				writer.WriteStartElement("Value");
				value.WriteXml(writer);
				writer.WriteEndElement();
			}
		}

		#endregion
	}
	[XmlRoot(Namespace = "http://vendor.example/Mats/Templates")]
	public sealed class LocalizableString : IXmlSerializable
	{
		private const String LanguageCodeProperty = nameof(LocalizableString.LanguageCode);

		public String LanguageCode { get; set; } = "en-US";

		public LocalizableString(String message)
		{
			Message = message;
		}

		public LocalizableString(String message, String languageCode)
			:this(message)
		{
			LanguageCode = languageCode;
		}

		/// <summary>
		///   For serialization only
		/// </summary>
		public LocalizableString()
		{
		}

		#region Properties

		public String Message { get; set; }

		#endregion
		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// A missing attribute sets LanguageCode to null rather than keeping the en-US default.
			LanguageCode = reader.GetAttribute(LanguageCodeProperty);
			Message = reader.ReadElementContentAsString();
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(LanguageCodeProperty, null, LanguageCode);
			writer.WriteCData(Message);
		}

		#endregion
	}
}
