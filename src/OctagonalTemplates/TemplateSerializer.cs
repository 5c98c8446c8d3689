/*
 * Static helpers that turn template XML into TemplateDefinition objects and back, plus extension
 * methods that pick a message in a requested language. Loading runs from LoadTemplateFile through
 * ParseTemplate to DeserializeTemplate, and both public Serialize overloads share one generic
 * writer. Each call builds its own XmlSerializer, so no state is shared between calls.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;

using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace OctagonalTemplates
{
	internal static class TemplateSerializer
	{
		public static string FindMessage(this System.Collections.Generic.ICollection<MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableString> values, string languageCode)
		{
			LanguageFilter filter = new LanguageFilter();
			filter.LanguageCode = languageCode;
			// Matching is ordinal and therefore case-sensitive, so en-us does not match en-US. A
			// null collection makes FirstOrDefault throw ArgumentNullException.
			MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableString match = System.Linq.Enumerable.FirstOrDefault<MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableString>(values, new System.Func<MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableString, bool>(filter.MatchesLanguage));
			// With values fr-FR Nom and en-US Name, asking for de-DE finds no match and falls back
			// to the first entry, returning Nom. An empty collection returns null.
			if (match == null)
			{
				match = System.Linq.Enumerable.FirstOrDefault<MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableString>(values);
			}

			return match?.Message;
		}

		public static string FindMessage(this MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableProperty property, string languageCode)
		{
			// A null property throws NullReferenceException here, because the extension call still
			// runs with property set to null.
			return FindMessage(property.Values, languageCode);
		}

		public static TemplateDefinition LoadTemplateFile(string path)
		{
			// Reads the whole file as text through the Alphaleonis File class before parsing it.
			return ParseTemplate(Alphaleonis.Win32.Filesystem.File.ReadAllText(path));
		}

		public static TemplateDefinition ParseTemplate(string xml)
		{
			return DeserializeTemplate(xml);
		}

		public static string Serialize(TemplatesPackage package)
		{
			return Serialize<TemplatesPackage>(package);
		}

		public static string Serialize(TemplateDefinition template)
		{
			return Serialize<TemplateDefinition>(template);
		}

		public static TemplateDefinition DeserializeTemplate(string xml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(TemplateDefinition));
			using XmlReader reader = XmlReader.Create(new StringReader(xml));

			// Throws InvalidOperationException if the XML is malformed or its root is not a
			// Template element in the namespace set on TemplateDefinition.
			return (TemplateDefinition)serializer.Deserialize(reader);
		}

		public static TemplatesPackage DeserializeTemplatesPackage(string xml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(TemplatesPackage));
			using XmlReader reader = XmlReader.Create(new StringReader(xml));

			return (TemplatesPackage)serializer.Deserialize(reader);
		}

		private static string Serialize<T0>(T0 source)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T0));

			using MemoryStream stream = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings()
			{
				Indent = true,
				Encoding = System.Text.Encoding.UTF8,
			};

			// The writer is disposed before the stream is rewound so its buffered output is
			// flushed; reading earlier could return partial XML.
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				serializer.Serialize(writer, source);
			}

			// Encoding.UTF8 writes a byte order mark, which StreamReader detects and drops, so the
			// returned string starts at the XML declaration.
			stream.Seek(0, SeekOrigin.Begin);
			using StreamReader reader = new StreamReader(stream);

			return reader.ReadToEnd();
		}

		/// <summary>
		/// Holds the requested code in a field so that MatchesLanguage can be passed as a Func
		/// delegate to FirstOrDefault.
		/// </summary>
		private sealed class LanguageFilter
		{
			public string LanguageCode;

			internal bool MatchesLanguage(MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.LocalizableString value)
			{
				return string.Equals(value.LanguageCode, this.LanguageCode, StringComparison.Ordinal);
			}
		}
	}
}
