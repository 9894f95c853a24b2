/*
 * Dictionary that reads and writes itself as XML: each entry becomes an item element with key and
 * value children, and each part is handled by an XmlSerializer for its type. The key and value
 * serializers are built on first use and then reused. ReadXml expects exactly the shape WriteXml
 * produces. Clone copies the entries into a new dictionary that uses the default key comparer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MELMELIA.Collections
{
	/// <summary>
	/// XmlSerializable generic dictionary
	/// </summary>
	/// <typeparam name="TKey"></typeparam>
	/// <typeparam name="TValue"></typeparam>
	[XmlRoot("dictionary")]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable, ICloneable
	{
		// FxCop says: Implementing ICloneable is discouraged. Instead implement a strongly typed Clone method.

		#region Constructors
		public SerializableDictionary()
		{
		}
		#endregion

		private XmlSerializer m_keySerializer;

		protected XmlSerializer KeySerializer
		{
			get
			{
				// If building the serializer throws, the error is traced and the field stays null,
				// so the next access tries again.
				if (m_keySerializer == null)
				{
					try
					{
						m_keySerializer = new XmlSerializer(typeof(TKey));
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex);
					}
				}
				return m_keySerializer;
			}
		}

		private XmlSerializer m_valueSerializer;

		protected XmlSerializer ValueSerializer
		{
			get
			{
				if (m_valueSerializer == null)
				{
					try
					{
						m_valueSerializer = new XmlSerializer(typeof(TValue));
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex);
					}
				}
				return m_valueSerializer;
			}
		}

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// The empty flag must be read before Read, because Read moves past the element; an
			// empty dictionary element is consumed and nothing is added.
			bool isEmptyMetadata = reader.IsEmptyElement;
			reader.Read();

			if (isEmptyMetadata)
				return;

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement("item");

				reader.ReadStartElement("key");
				TKey key = (TKey)KeySerializer.Deserialize(reader);
				reader.ReadEndElement();

				reader.ReadStartElement("value");
				TValue value = (TValue)ValueSerializer.Deserialize(reader);
				reader.ReadEndElement();

				// Add throws if the XML repeats a key.
				Add(key, value);
				reader.ReadEndElement();

				// Skips whitespace between items so the loop test sees the next element or the
				// closing tag.
				reader.MoveToContent();
			}
			// Consumes the dictionary's closing tag so the reader ends after this element.
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			// Writes no wrapper element, because the calling serializer writes the root.
			foreach (TKey key in Keys)
			{
				writer.WriteStartElement("item");

				writer.WriteStartElement("key");
				KeySerializer.Serialize(writer, key);
				writer.WriteEndElement();

				writer.WriteStartElement("value");
				TValue value = this[key];
				ValueSerializer.Serialize(writer, value);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			SerializableDictionary<TKey, TValue> ret = new SerializableDictionary<TKey, TValue>();
			foreach (KeyValuePair<TKey, TValue> i in this)
			{
				ret.Add(i.Key, i.Value);
			}
			return ret;
		}
		#endregion
	}
}
