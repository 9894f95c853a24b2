using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses.Common_Classes
{
	/// <summary>
	/// Used to grab the XML stream and return it to the XmlSerializer 
	/// Holds the XML as a string and does not interpret it in any way
	/// </summary>
	public class XmlConserver : IXmlSerializable
	{
		public string Contents { get; private set; }

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// The inner XML is stored as text without being parsed. Malformed XML is ignored and
		/// leaves Contents unchanged.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			try
			{
				if (reader.IsEmptyElement)
				{
					Contents = String.Empty;
				}
				else
				{
					Contents = reader.ReadInnerXml();
				}
			}
			catch (XmlException)
			{
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			// Written back word for word, so the contents must already be well-formed XML.
			writer.WriteRaw(Contents);
		}

		#endregion
	}
}
