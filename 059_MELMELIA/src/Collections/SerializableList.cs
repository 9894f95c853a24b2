/*
 * List<T> that serializes to XML by writing each item with one XmlSerializer for T. That
 * serializer sits in a static field, so it is shared by every list with the same T. ReadXml reads
 * items until it reaches the wrapper's closing tag.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MELMELIA.Collections
{
	[Serializable]
	public class SerializableList<T> : List<T>, IXmlSerializable
    {
        [NonSerialized]
        private static XmlSerializer s_xmlSerializer;

        protected XmlSerializer Serializer
		{
			get
			{
				if (s_xmlSerializer == null)
				{
					s_xmlSerializer = new XmlSerializer(typeof(T));
				}
				return s_xmlSerializer;
			}
		}

		#region Constructors
		public SerializableList() : base()
		{
		}

		public SerializableList(int capacity) : this()
		{
			// Capacity is set after the base constructor runs, so the list starts empty.
			this.Capacity = capacity;
		}

		public SerializableList(IEnumerable<T> collection) : this()
		{
			base.AddRange(collection);
		}
		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			bool isEmptyMetadata = reader.IsEmptyElement;
			reader.Read();

			if (isEmptyMetadata)
				return;

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				var newItem = (T)Serializer.Deserialize(reader);
				// A null item ends reading early, without consuming the rest of the items.
				if (newItem == null)
					break;

				base.Add(newItem);
				reader.MoveToContent();
			}
			// Consumes the closing wrapper tag so the reader ends after this element.
			reader.Read();
		}

		public void WriteXml(XmlWriter writer)
		{
			foreach (T item in this)
			{
				Serializer.Serialize(writer, item);
			}
		}
		#endregion
	}
}
