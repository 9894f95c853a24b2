using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// A collection of <see cref="IIdentifier"/> objects.
    /// </summary>
    /// <remarks>
    /// This is a data structure designed for serialization, so supports IXmlSerializable.
    /// </remarks>
    public class IdentifierCollection : IXmlSerializable, ICollection<IIdentifier>
	{
        //Serializing
        private XmlSerializer m_fileIdentifierSerializer;
        /// <summary>
        /// Each serializer is created lazily on first use and then reused. If construction throws,
        /// the error is only traced, the field stays null and the next access tries again.
        /// </summary>
        private XmlSerializer m_logicIdentifierSerializer;
        private XmlSerializer m_libraryIdentifierSerializer;

        //Properties
        //  Serialization
        private XmlSerializer FileIdentifierSerializer
        {
            get
            {
                // A null result here makes the later Deserialize or Serialize call throw a
                // NullReferenceException.
                if (null == m_fileIdentifierSerializer)
                {
                    try
                    {
                        m_fileIdentifierSerializer = new XmlSerializer(typeof(FileIdentifier));
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e);
                    }
                }
                return m_fileIdentifierSerializer;
            }
        }
        private XmlSerializer LogicIdentifierSerializer
        {
            get
            {
                if (null == m_logicIdentifierSerializer)
                {
                    try
                    {
                        m_logicIdentifierSerializer = new XmlSerializer(typeof(LogicIdentifier));
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e);
                    }
                }
                return m_logicIdentifierSerializer;
            }
        }
        private XmlSerializer LibraryIdentifierSerializer
        {
            get
            {
                if (null == m_libraryIdentifierSerializer)
                {
                    try
                    {
                        m_libraryIdentifierSerializer = new XmlSerializer(typeof(XJEaseLibraryIdentifier));
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e);
                    }
                }
                return m_libraryIdentifierSerializer;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IdentifierCollection()
		{
			
		}

        #region IXmlSerializable Members

        /// <summary>
        /// Reserved and should return null.
        /// </summary>
        /// <remarks>
        /// For more information, see <see cref="T:System.Xml.Serialization.IXmlSerializable"/>.
        /// </remarks>
        public XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        /// <remarks>
        /// For more information, see <see cref="T:System.Xml.Serialization.IXmlSerializable"/>.
        /// </remarks>
        public void ReadXml(XmlReader reader)
		{
		    // Suppress top-level exceptions from XmlReader.  The worst that can happen is we don't fetch any
		    // identifiers.
		    try
		    {
		        //skip the current element & any empty
		        bool wasEmpty = reader.IsEmptyElement;
		        // Consumes the wrapper element. For an empty element there is no end tag to read,
		        // so the method returns straight away.
		        reader.Read();
		        if (wasEmpty)
		        {
		            return;
		        }

		        // Each child must be an <item> element that wraps exactly one identifier element.
		        while (reader.NodeType != XmlNodeType.EndElement)
		        {
		            // Throws XmlException if the child is not an <item>, which ends the whole read
		            // and keeps whatever was added so far.
		            reader.ReadStartElement("item");

		            //Now determine what type it really is
		            reader.MoveToContent();

		            // Elements are chosen by their XmlRoot names. These must match the root
		            // attributes on each identifier class.
		            if (reader.Name == "FileIdentifier")
		            {
		                try
		                {
		                    // A malformed identifier raises InvalidOperationException and is
		                    // skipped, so the item may stay unconsumed and ReadEndElement below
		                    // may fail.
		                    FileIdentifier identifier = (FileIdentifier) FileIdentifierSerializer.Deserialize(reader);
		                    m_identifiers.Add(identifier);
		                }
		                catch (InvalidOperationException)
		                {
		                    //Ignorance is bliss!
		                }
		            }
		            else if (reader.Name == "LogicIdentifier")
		            {
		                try
		                {
		                    LogicIdentifier identifier = (LogicIdentifier) LogicIdentifierSerializer.Deserialize(reader);
		                    m_identifiers.Add(identifier);
		                }
		                catch (InvalidOperationException)
		                {
		                    //Ignorance is bliss!
		                }
		            }
		            else if (reader.Name == "LibraryFileIdentifier")
		            {
		                try
		                {
		                    XJEaseLibraryIdentifier identifier =
		                        (XJEaseLibraryIdentifier) LibraryIdentifierSerializer.Deserialize(reader);
		                    m_identifiers.Add(identifier);
		                }
		                catch (InvalidOperationException)
		                {
		                    //Ignorance is bliss!
		                }
		            }
		            else
		            {
		                //This item needs handling.
		                Debug.Assert(false);
		            }

		            // Closes the <item> wrapper after its single identifier.
		            reader.ReadEndElement();

		            //Skip end element
		            reader.MoveToContent();
		        }

		        // Consumes the collection's own end tag so the caller's reader is positioned after
		        // it.
		        reader.ReadEndElement();
		    }
		    catch (XmlException)
		    {
		    }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        /// <remarks>
        /// For more information, see <see cref="T:System.Xml.Serialization.IXmlSerializable"/>.
        /// </remarks>
        public void WriteXml(XmlWriter writer)
        {
            // Writes one <item> per identifier, in list order, which is the shape ReadXml expects.
            foreach (IIdentifier ident in m_identifiers)
            {
                writer.WriteStartElement("item");

                // Order of the type tests matters if a subclass is ever added: a subclass of
                // FileIdentifier would be written as a FileIdentifier.
                if (ident is FileIdentifier)
                {
                    FileIdentifierSerializer.Serialize(writer, ident);
                }
                else if (ident is LogicIdentifier)
                {
                    LogicIdentifierSerializer.Serialize(writer, ident);
                }
                else if (ident is XJEaseLibraryIdentifier)
                {
                    LibraryIdentifierSerializer.Serialize(writer, ident);
                }
                else
                {
                    //NOTREACHED! Remember to support any new identifiers in Read/WriteXml
                    throw new NotSupportedException("Unhandled type found in IdentifierCollection");
                }

                writer.WriteEndElement();
            }
        }

        #endregion

        #region The List

        /// <summary>
        /// The backing store
        /// </summary>
        private List<IIdentifier> m_identifiers = new List<IIdentifier>();

        #region IEnumerable<IIdentifier> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<IIdentifier> GetEnumerator()
		{
			return m_identifiers.GetEnumerator();
		}

		#endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

		#endregion

        #region IList<IIdentifier> Members

        /// <summary>
        /// Determines the index of a specific item in the IList`1.
        /// </summary>
        /// <param name="item">The object to locate in the IList`1.</param>
        /// <returns>
        /// The index of item if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(IIdentifier item)
        {
            return m_identifiers.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item to the IList`1 at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert into the IList`1.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the IList`1.</exception>
        public void Insert(int index, IIdentifier item)
        {
            m_identifiers.Insert(index, item);
        }

        /// <summary>
        /// Removes the IList`1 item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the IList`1.</exception>
        public void RemoveAt(int index)
        {
            m_identifiers.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public IIdentifier this[int index]
        {
            get
            {
                return m_identifiers[index];
            }
            set
            {
                m_identifiers[index] = value;
            }
        }

		#endregion

		#region ICollection<IIdentifier> Members

		public void Add(IIdentifier item)
		{
			m_identifiers.Add(item);
		}

		public void Clear()
		{
			m_identifiers.Clear();
		}

		public bool Contains(IIdentifier item)
		{
			return m_identifiers.Contains(item);
		}

		public void CopyTo(IIdentifier[] array, int arrayIndex)
		{
			m_identifiers.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return m_identifiers.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(IIdentifier item)
		{
			return m_identifiers.Remove(item);
		}

		#endregion

		#endregion

        /// <summary>
        /// Call after ReadXml so that every deserialized identifier gets its File rebuilt. Items
        /// that do not derive from IdentifierBase are skipped.
        /// </summary>
        internal void CreateMelmeliaFiles(BaseIoContext ioc)
        {
            foreach (IdentifierBase id in m_identifiers.OfType<IdentifierBase>())
            {
                id.CreateMelmeliaFile(ioc);
            }
        }
	}
}
