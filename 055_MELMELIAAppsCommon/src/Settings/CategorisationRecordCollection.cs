/*
 * A list of categorisation records that serializes itself to XML. Each record is written with a
 * serializer chosen by its concrete type, and reading rebuilds records from elements whose names
 * match the three record types. Serializers are built lazily, once per type, and shared by all
 * instances; if one cannot be built, the failure is logged and NullXmlSerializer.Instance is used
 * instead. Reading skips unknown elements and drops records that fail to deserialize, so a partly
 * bad history still yields the records that could be read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using MELMELIA.Common;
using MELMELIA.Serialization;

namespace MELMELIA.AppsCommon.Settings
{
    public class CategorisationRecordCollection : IXmlSerializable, IEnumerable<ICategorisationRecord>
    {
        /// <summary>
        /// Lazy defers building each XmlSerializer until the first read or write of that record
        /// type.
        /// </summary>
        private static readonly Lazy<XmlSerializer> m_fileSerializer = new Lazy<XmlSerializer>(MakeSerializer<FileCategorisationRecord>);
        private static readonly Lazy<XmlSerializer> m_logicSerializer = new Lazy<XmlSerializer>(MakeSerializer<LogicCategorisationRecord>);
        private static readonly Lazy<XmlSerializer> m_librarySerializer = new Lazy<XmlSerializer>(MakeSerializer<LibraryCategorisationRecord>);

        private readonly List<ICategorisationRecord> m_records = new List<ICategorisationRecord>();

        public CategorisationRecordCollection()
        {
        }

        public CategorisationRecordCollection(IEnumerable<ICategorisationRecord> records)
            : this()
        {
            // Copies the references from records into the list; a null argument makes AddRange
            // throw.
            m_records.AddRange(records);
        }

        public void Add(ICategorisationRecord record)
        {
            m_records.Add(record);
        }

        public IEnumerator<ICategorisationRecord> GetEnumerator()
        {
            return m_records.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Malformed XML ends reading at the point of the error, and records added before it
            // stay in the list.
            try
            {
                // A self-closing wrapper such as <Categorisations /> has no end tag, so a single
                // Read consumes it and nothing is added.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return;
                }
                // Moves past the wrapper's start tag to its first child.
                reader.Read();

                // MoveToContent skips whitespace and comments; the loop stops at the wrapper's end
                // tag.
                while (reader.MoveToContent() != XmlNodeType.EndElement)
                {
                    // Matched against the record classes' ElementName constants: File, Logic and
                    // LibraryFile.
                    switch (reader.Name)
                    {
                        case FileCategorisationRecord.ElementName:
                            if (TryDeserializeElement(m_fileSerializer.Value, reader, out FileCategorisationRecord fileIdentifier))
                            {
                                m_records.Add(fileIdentifier);
                            }
                            break;

                        case LogicCategorisationRecord.ElementName:
                            if (TryDeserializeElement(m_logicSerializer.Value, reader, out LogicCategorisationRecord logicIdentifier))
                            {
                                m_records.Add(logicIdentifier);
                            }
                            break;

                        case LibraryCategorisationRecord.ElementName:
                            if (TryDeserializeElement(m_librarySerializer.Value, reader, out LibraryCategorisationRecord libraryIdentifier))
                            {
                                m_records.Add(libraryIdentifier);
                            }
                            break;

                        default:
                            // Skip consumes the unknown element with all its children, so the loop
                            // moves on to the next sibling.
                            reader.Skip();
                            break;
                    }
                }
                // Consumes the wrapper's end tag so the enclosing reader continues after this
                // collection.
                reader.ReadEndElement();
            }
            catch (XmlException)
            {
                // no record of this type...
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Each record is written as its own element inside the wrapper the caller has opened,
            // for example a File element with Filename and Type attributes.
            foreach (var identifier in m_records)
            {
                if (identifier is FileCategorisationRecord)
                {
                    m_fileSerializer.Value.Serialize(writer, identifier);
                }
                else if (identifier is LogicCategorisationRecord)
                {
                    m_logicSerializer.Value.Serialize(writer, identifier);
                }
                else if (identifier is LibraryCategorisationRecord)
                {
                    m_librarySerializer.Value.Serialize(writer, identifier);
                }
                else
                {
                    // Any other ICategorisationRecord implementation cannot be written, and the
                    // exception ends the whole write part way through.
                    throw new NotSupportedException("Unhandled type found in CategorisationRecordCollection");
                }
            }
        }

        private static XmlSerializer MakeSerializer<T>() where T : ICategorisationRecord
        {
            try
            {
                return new XmlSerializer(typeof(T));
            }
            catch (Exception ex)
            {
                // The failure is logged with the exception dump, and NullXmlSerializer.Instance is
                // returned so the Lazy holds a serializer instead of rethrowing each time.
                OutputSource.Log.WriteLine($"Failed to create serializer for {typeof(T)}:\r\n{ex.Dump()}");
                return NullXmlSerializer.Instance;
            }
        }

        private static bool TryDeserializeElement<T>(XmlSerializer serializer, XmlReader reader, out T identifier) where T : ICategorisationRecord
        {
            try
            {
                // XmlSerializer reports content errors as InvalidOperationException, which becomes
                // a false result with identifier set to its default.
                identifier = (T)serializer.Deserialize(reader);
                return true;
            }
            catch (InvalidOperationException)
            {
                identifier = default;
                return false;
            }
        }
    }
}
