#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Localizer;

#endregion

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
	#region Class SerializationHelper

	/// <summary>
	/// Provides added serialization and deserialization features.
	/// </summary>
	public static class SerializationHelper
	{
		/// <summary>
		/// Serializes the object into string
		/// </summary>
		/// <typeparam name="T">A type to serialize.</typeparam>
		/// <param name="objectToSerialize">Object to serialize.</param>
		/// <param name="knownTypes">types inherited from the object which should be used during serialization</param>
		/// <returns>The serialized XML string.</returns>
		public static string Serialize<T>(T objectToSerialize, IEnumerable<Type> knownTypes)
		{
			ValidationHelper.IsNotNull(objectToSerialize, "objectToSerialize", Component.Infrastructure, "{CAD91469-CDBC-48A2-A8B5-1C1B0129BDCC}");

			// Known types are passed only when given, so a null list falls back to the plain
			// constructor.
			var serializer = knownTypes == null
				? new DataContractSerializer(typeof(T))
				: new DataContractSerializer(typeof(T), knownTypes);

			StringBuilder serializedString = new StringBuilder();
			// XmlWriter over a StringBuilder always writes UTF-16, so the declaration reports
			// utf-16 no matter what Encoding is set here.
			XmlWriterSettings settings = new XmlWriterSettings { Encoding = Encoding.UTF8 };

			using (XmlWriter writer = XmlWriter.Create(serializedString, settings))
			{
				serializer.WriteObject(writer, objectToSerialize);
				writer.Flush();

				// The string is read after Flush inside the using block, so buffered output is
				// already included.
				return serializedString.ToString();
			}
		}

		/// <summary>
		/// Serializes the specified <paramref name="data"/> into the specified <paramref name="sinkStream"/>.
		/// </summary>
		/// <typeparam name="T">A type to serialize.</typeparam>
		/// <param name="data">The object data.</param>
		/// <param name="sinkStream">The <see cref="Stream"/> the serialization sink.</param>
		/// <exception cref="InvalidOperationException">The <paramref name="data"/> is <see langword="null"/> or the
		/// <paramref name="sinkStream"/> is <see langword="null"/>.</exception>
		public static void Serialize<T>(T data, Stream sinkStream)
			where T : class
		{
			ValidationHelper.IsNotNull(data, "data", Component.Infrastructure, "{5A67E89E-305B-4362-89EF-E7151DC0FEA5}");
			ValidationHelper.IsNotNull(sinkStream, "sinkStream", Component.Infrastructure, "{580E94FD-D5B2-4141-9934-E8C1FA93C269}");

			DataContractSerializer serializer = new DataContractSerializer(typeof(T));

			// CloseOutput is false so that the caller keeps ownership of sinkStream and it stays
			// open after the writer is disposed.
			XmlWriterSettings settings = new XmlWriterSettings {Encoding = Encoding.UTF8, CloseOutput = false};

			using (XmlWriter writer = XmlWriter.Create(sinkStream, settings))
			{
				serializer.WriteObject(writer, data);
				writer.Flush();
			}
		}

		/// <summary>
		/// Deserializes the specified <paramref name="sourceStream"/> into an instance of the specified type.
		/// </summary>
		/// <typeparam name="T">A data type to deserialize.</typeparam>
		/// <param name="sourceStream">The source stream for the deserialization.</param>
		/// <returns>Returns the deserialized data.</returns>
		/// <exception cref="InvalidOperationException">The <paramref name="sourceStream"/> is null or cannot be deserialized
		/// into the specified type.</exception>
		public static T Deserialize<T>(Stream sourceStream)
			where T : class
		{
			ValidationHelper.IsNotNull(sourceStream, "sourceStream", Component.Infrastructure, "{FA17978B-4FF9-46A0-BBE3-2E4836016BEB}");

			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			// No known types are given here, so derived types in the data must be declared on the
			// contract itself or deserialization fails.
			XmlReaderSettings settings = new XmlReaderSettings {IgnoreComments = true};

			// Disposing this reader closes sourceStream by default, since CloseInput is not set.
			using (XmlReader reader = XmlReader.Create(sourceStream, settings))
			{
				return (T) serializer.ReadObject(reader);
			}
		}

		/// <summary>
		/// Deserializes the specified <paramref name="xmlString"/> into an instance of the specified type.
		/// </summary>
		/// <typeparam name="T">A data type to deserialize.</typeparam>
		/// <param name="xmlString">The data XML source.</param>
		/// <param name="knownTypes">The types which can be used to deserialize nested types.</param>
		/// <returns>Returns the deserialized data.</returns>
		/// <exception cref="InvalidOperationException">The <paramref name="xmlString"/> is null or cannot be deserialized
		/// into the specified type.</exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "XML Reader simply closes the text reader.")]
		public static T Deserialize<T>(string xmlString, IEnumerable<Type> knownTypes)
		{
			ValidationHelper.IsNotNull(xmlString, "xmlString", Component.Infrastructure, "{AC60BA99-C16B-46C8-AA43-8AB22A238518}");

			var serializer = knownTypes == null
				? new DataContractSerializer(typeof(T))
				: new DataContractSerializer(typeof(T), knownTypes);

			// The StringReader is also closed by the XmlReader's disposal; the suppression above
			// covers this double dispose.
			using (StringReader sourceStream = new StringReader(xmlString))
			{
				XmlReaderSettings settings = new XmlReaderSettings {IgnoreComments = true};
				using (XmlReader reader = XmlReader.Create(sourceStream, settings))
				{
					return (T) serializer.ReadObject(reader);
				}
			}
		}
	}

	#endregion
}
