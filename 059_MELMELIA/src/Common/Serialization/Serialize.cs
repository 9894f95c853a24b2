/*
 * Provides XML save and load for ICanSerialize types, plus helpers for XML elements and binary
 * copies. The file-based calls open a stream and hand it to the writer or reader overloads, which
 * use XmlSerializer, and each step runs inside Utils.WrapIoExceptions. Loading first parses the
 * text into an XmlDocument and then deserializes from that in-memory tree, turning serializer
 * failures into XmlException. The binary helpers use BinaryFormatter to clone an object or to test
 * whether it can be serialized.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace MELMELIA.Common.Serialization
{
	public static class Serialize
	{
		public static void WriteXml<T>(this T obj, string filename, bool retainCarriageReturns = false) where T : ICanSerialize, new()
		{
			Utils.WrapIoExceptions(() =>
			{
				// FileMode.Create truncates an existing file; FileShare.Read lets other readers
				// open it while it is being written.
				using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					using (StreamWriter sw = new StreamWriter(fs))
					{
						WriteXml<T>(obj, sw, retainCarriageReturns);
					}
				}
			});
		}

		public static void WriteXml<T>(this T obj, TextWriter writer, bool retainCarriageReturns = false) where T : ICanSerialize, new()
		{
			Utils.WrapIoExceptions(() =>
			{
				XmlSerializer xs = new XmlSerializer(typeof(T));
				XmlWriterSettings settings = new XmlWriterSettings {
					Indent = true,
					NewLineHandling = retainCarriageReturns ? NewLineHandling.Entitize : NewLineHandling.Replace
				};
				using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
				{
					try
					{
						xs.Serialize(xmlWriter, obj);
					}
					catch (InvalidOperationException e)
					{
						// Serializer failures become IOException carrying the serializer's inner
						// exception, not its wrapper.
						throw new IOException("Failed to write file: " + e.Message, e.InnerException);
					}
					catch (XmlException e)
					{
						throw new IOException(e.Message, e);
					}
				}
			});
		}

		public static T LoadXml<T>(string path) where T : ICanSerialize, new()
		{
			return Utils.WrapIoExceptions(() =>
			{
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					return LoadXml<T>(fs);
				}
			});
		}

		public static T LoadXml<T>(Stream stream) where T : ICanSerialize, new()
		{
			return Utils.WrapIoExceptions(() =>
			{
				// Disposing the StreamReader also closes the stream that the caller passed in.
				using (StreamReader sr = new StreamReader(stream))
				{
					return ReadXml<T>(sr);
				}
			});
		}

		public static T ReadXml<T>(TextReader reader) where T : ICanSerialize, new()
		{
			return Utils.WrapIoExceptions(() =>
			{
				XmlDocument doc = new XmlDocument();
				// The whole text is parsed up front, so malformed XML fails with XmlException
				// before any deserializing starts.
				doc.Load(reader);
				using (XmlNodeReader nreader = new XmlNodeReader(doc))
				{
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.ValidationType = ValidationType.None;
					using (XmlReader xmlreader = XmlReader.Create(nreader, settings))
					{
						while (xmlreader.Read()) { }
					}
				}
				using (XmlNodeReader nreader = new XmlNodeReader(doc))
				{
					XmlSerializer s = new XmlSerializer(typeof(T));
					T r = default(T);
					try
					{
						r = (T)s.Deserialize(nreader);
					}
					catch (InvalidOperationException e)
					{
						// Deserialization errors are re-thrown as XmlException, so they share one
						// exception type with parse errors from the load above.
						throw new XmlException(e.Message, e.InnerException);
					}
					Trace.Assert(r != null, "Data is not null");
					return r;
				}
			});
		}

		/// <summary>
		/// Serialises the given object to Xml
		/// </summary>
		/// <param name="obj">The object that is to be serialized</param>
		/// <returns>XElement with the serialized data</returns>
		public static XElement ToXElement(object obj)
		{
			XmlSerializer x = new XmlSerializer(obj.GetType());
			XDocument doc = new XDocument();

			using (var writer = doc.CreateWriter())
				x.Serialize(writer, obj, new XmlSerializerNamespaces(new[] { new System.Xml.XmlQualifiedName("", "") }));

			// The root is the single element that the serializer wrote.
			return doc.Root;
		}

		/// <summary>
		/// Serialises an object to binary, then deserialises that binary and returns a clone of the original
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static T BinaryRoundTrip<T>(T obj)
		{
			BinaryFormatter binSerializer = new BinaryFormatter();
			using (MemoryStream ms = new MemoryStream())
			{
				binSerializer.Serialize(ms, obj);
				// Rewinds the stream so deserializing starts at the first written byte; the result
				// is a separate object graph.
				ms.Seek(0, SeekOrigin.Begin);
				return (T)binSerializer.Deserialize(ms);
			}
		}

		public static bool CanSerialise(object obj)
		{
			try
			{
				BinaryFormatter binSerializer = new BinaryFormatter();
				using (MemoryStream ms = new MemoryStream())
				{
					binSerializer.Serialize(ms, obj);
				}
				return true;
			}
			catch (SerializationException)
			{
				return false;
			}
		}

	}
}
