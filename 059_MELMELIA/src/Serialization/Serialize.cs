using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.IO;
using MELMELIA.Common;

namespace MELMELIA.Serialization
{
    /// <summary>
    /// Utilities to help with serializing objects that implement ICanSerialize
    /// </summary>
    public static class Serialize
    {
        /// <summary>
        /// Write the given object to an XML file - just a wrapper
        /// around the standard serializers.
        /// </summary>
        /// <param name="filename">name of xml file</param>
        public static void WriteXml<T>(this T obj, string filename, bool retainCarriageReturns = false) where T : ICanSerialize
        {
            // FileMode.Create truncates any existing file. FileShare.Read lets others read the
            // file while it is being written.
            IoHelpers.WrapIoExceptions(() =>
            {
                using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
                    using (var sw = new StreamWriter(fs))
                        WriteXml(obj, sw, retainCarriageReturns);
            });
        }

        
        /// <summary>
        /// Write the given object to a TextWriter via a XmlSerializer
        /// </summary>
        public static void WriteXml<T>(this T obj, TextWriter writer, bool retainCarriageReturns = false) where T : ICanSerialize
        {
            IoHelpers.WrapIoExceptions(() =>
            {
                var serializer = new XmlSerializer(typeof(T));
                // Entitize writes carriage returns, and newlines inside attributes, as character
                // references so that readers do not normalize them; None writes them raw.
                // CheckCharacters false writes characters that are invalid in XML without
                // throwing.
                var settings = new XmlWriterSettings
                               {
                                   Indent = true,
                                   NewLineHandling = retainCarriageReturns ? NewLineHandling.None : NewLineHandling.Entitize,
                                   CheckCharacters = false,
                               };
                using (var namedWriter = new SortedNamespaceXmlWriter(XmlWriter.Create(writer, settings)))
                {
                    try
                    {
                        serializer.Serialize(namedWriter, obj);
                    }
                    catch (InvalidOperationException e)
                    {
                        // Serializer failures surface as IOException. The message of the
                        // InvalidOperationException is kept, and its inner exception becomes the
                        // cause.
                        throw new IOException("Failed to write file: " + e.Message, e.InnerException);
                    }
                    catch (XmlException e)
                    {
                        throw new IOException(e.Message, e);
                    }
                }
            });
        }

        /// <summary>
        /// Read an object from a path and deserialize it via .NET XML serializer
        /// </summary>
        public static T LoadXml<T>(string path) where T : class, ICanSerialize
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                // FileShare.Read allows other readers but blocks writers while the file loads.
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return LoadXml<T>(stream);
            });
        }
        
        /// <summary>
        /// Read an object from a stream and deserialize it via .NET XML serializer
        /// </summary>
        public static T LoadXml<T>(Stream stream) where T : class, ICanSerialize
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                // Disposing the StreamReader also closes the caller's stream.
                using (var reader = new StreamReader(stream))
                    return ReadXml<T>(reader);
            });
        }

        /// <summary>
        /// Read an object from an XmlTextReader and deserialize it via .NET XML serializer
        /// </summary>
        public static T ReadXml<T>(TextReader reader) where T : class, ICanSerialize
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                // With a null XmlResolver, Load does not fetch external DTDs or entities.
                var doc = new XmlDocument { XmlResolver = null };

                // Load all into a document
                doc.Load(reader);

                // Check encoding is valid
                using (var nodeReader = new XmlNodeReader(doc))
                {
                    var xmlReaderSettings = new XmlReaderSettings
                    {
                        ValidationType = ValidationType.None,
                    };
                    
                    // Reads the whole loaded document once, so any XmlException stops the load
                    // before deserialization.
                    using (var registrepReader = XmlReader.Create(nodeReader, xmlReaderSettings))
                    {
                        while (registrepReader.Read()) {}
                    }
                }

                // A new node reader is needed because the previous one has been read to the end.
                using (var nodeReader = new XmlNodeReader(doc))
                {
                    var serializer = new XmlSerializer(typeof(T));
                    T data = default(T);
                    try
                    {
                        data = (T) serializer.Deserialize(nodeReader);
                    }
                    catch (InvalidOperationException e)
                    {
                        // Deserializer failures are rethrown as XmlException, with the inner
                        // exception as the cause.
                        throw new XmlException(e.Message, e.InnerException);
                    }

                    // Trace.Assert also runs in release builds.
                    System.Diagnostics.Trace.Assert(data != null, "Data is not null");
                    return data;
                }
            });
        }

        public static T ReadXml<T>(string xml) where T: class, ICanSerialize
        {
            using (var reader = new StringReader(xml))
                return ReadXml<T>(reader);
        }
        
        /// <summary>
        /// Serialize an object to an XElement.
        /// </summary>
        /// <param name="obj">Object to serialize</param>
        /// <returns>XElement representing object</returns>
        /// <remarks> Utility function to get an object into an XML tree (<see cref="MELMELIA.Xml.ConfigurationReader.Deserialize"/>).
        /// <para> Call this if you are going to search the serialized object (it removes the XML namespace).</para>
        /// </remarks>
        public static System.Xml.Linq.XElement ToXElement(object obj)
        {
            var serializer = new XmlSerializer(obj.GetType());
            var xdoc = new System.Xml.Linq.XDocument();
            using (var writer = xdoc.CreateWriter())
            {
                // The single empty prefix-to-namespace pair stops the default xsi and xsd
                // declarations from being written on the root.
                serializer.Serialize(writer, obj, new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName("", "") }));
            }

            return xdoc.Root;
        }

        /// <summary>
        /// Serialize object to XML and read back into a new object - useful for testing
        /// </summary>
        public static T XmlRoundTrip<T>(T obj) where T : class, ICanSerialize
        {
            string xml;
            using (StringWriter sw = new StringWriter())
            {
                // Uses the default retainCarriageReturns of false, so carriage returns round-trip
                // as character references.
                WriteXml(obj, sw);
                xml = sw.ToString();
            }
            return ReadXml<T>(xml);
        }

        /// <summary>
        /// Serialize object to binary and read back into a new object - also useful for testing.
        /// </summary>
        public static T BinaryRoundTrip<T>(T obj)
        {
            // Every type in the object graph must be marked Serializable. The result is a deep
            // copy.
            BinaryFormatter formatter = new BinaryFormatter();

            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                stream.Seek(0, SeekOrigin.Begin);
                return (T) formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Check whether or not we can binary serialize an object.
        /// </summary>
        public static bool CanSerialise(object obj)
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();

                using (var stream = new MemoryStream())
                {
                    // Serializes the whole graph, so this check costs as much as a full write.
                    formatter.Serialize(stream, obj);
                }

                return true;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return false;
            }
        }
    }
}
