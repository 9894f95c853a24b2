/*
 * Serializable container for saved control properties and per-category expanded flags. StoredData
 * is the list of FormProperty entries that FormLayoutSettings adds, looks up with Find and prunes
 * with RemoveInvalidData. ScreenCategoryExpandedStates writes its own XML, one ExpandedState
 * element per category with Category and State attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Serialization;

namespace MELMELIA.Controls.Settings
{
	[Serializable, XmlRoot("FormProperties")]
    public class FormProperties: ICanSerialize
    {
        public FormProperties()
        {
            StoredData = new SerializableList<FormProperty>();
            ScreenCategoryExpandedStates = new ScreenCategoryStates();
        }

        public void RemoveInvalidData()
        {
            // Invalid entries are copied to a list first, because removing while enumerating
            // StoredData would break the enumeration.
            var invalidProperties = StoredData.Where(p => p.Invalid).ToList();
            foreach (var invalidProperty in invalidProperties)
            {
                StoredData.Remove(invalidProperty);
            }
        }

        [XmlElement("StoredData")]
        public SerializableList<FormProperty> StoredData { get; set; }

        [XmlElement("ScreenCategoryExpandedStates")]
        public ScreenCategoryStates ScreenCategoryExpandedStates { get; set; }

        public FormProperty? Find(string control, string property)
        {
            // Returns the first entry matching both control id and property name, or null when
            // there is none.
            return StoredData?.FirstOrDefault(n => n.ControlId == control && n.PropertyName == property);
        }

        public class ScreenCategoryStates: IXmlSerializable
        {
            private readonly Dictionary<ScreenCategory, bool> m_states = new Dictionary<ScreenCategory, bool>();

            public bool this[ScreenCategory category]
            {
	            // A category never set reads as collapsed (false).
	            get => m_states.TryGetValue(category, out bool state) ? state : false;
	            set => m_states[category] = value;
            }

            public XmlSchema? GetSchema()
			{
				return null;
			}

			public void ReadXml(XmlReader reader)
            {
                // Reads each ExpandedState child; entries with an unknown category name or an
                // unparsable state are skipped rather than failing the load.
                if (reader.ReadToDescendant("ExpandedState"))
                {
                    do
                    {
                        var categoryValue = reader.GetAttribute("Category");
                        if (categoryValue != null && (System.Enum.TryParse(categoryValue, out ScreenCategory category)) &&
					        bool.TryParse(reader.GetAttribute("State"), out bool state))
                        {
                            m_states[category] = state;
                        }
                    }
                    while (reader.ReadToNextSibling("ExpandedState"));

                    // Runs only when at least one entry exists; an element without entries is
                    // consumed below.
                    reader.ReadEndElement();
                }
                else
                {
                    // With no ExpandedState children, the whole element is skipped so the reader
                    // ends past it.
                    reader.Skip();
                }
            }

            public void WriteXml(XmlWriter writer)
            {
                // Only the entries are written, since the serializer supplies the surrounding
                // element; a category set to true becomes ExpandedState with State="True", which
                // bool.TryParse reads back.
                foreach (var category in m_states.Keys)
                {
                    writer.WriteStartElement("ExpandedState");
                    writer.WriteAttributeString("Category", category.ToString());
                    writer.WriteAttributeString("State", m_states[category].ToString());
                    writer.WriteEndElement();
                }
            }
        }
    }
}
