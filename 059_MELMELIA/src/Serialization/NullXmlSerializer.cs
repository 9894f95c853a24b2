/*
 * Provides a shared XmlSerializer that does nothing: deserializing yields null, serializing writes
 * nothing, and it claims it can read any input. Its reader and writer factories return shared
 * no-op XmlSerializationReader and XmlSerializationWriter singletons. Those singletons override
 * only the abstract setup methods, with empty bodies.
 */
using System.Xml;
using System.Xml.Serialization;

namespace MELMELIA.Serialization
{
    public sealed class NullXmlSerializer : XmlSerializer
    {
        /// <summary>
        /// This is the single shared instance; the private constructor keeps callers from creating
        /// others.
        /// </summary>
        public static XmlSerializer Instance { get; } = new NullXmlSerializer();

        private NullXmlSerializer()
        {
        }

        protected override object Deserialize(XmlSerializationReader reader) => null;

        protected override void Serialize(object o, XmlSerializationWriter writer)
        {
        }

        /// <summary>
        /// Because this reports true for every reader, a caller that checks CanDeserialize first
        /// will always go on to deserialize.
        /// </summary>
        public override bool CanDeserialize(XmlReader xmlReader) => true;

        protected override XmlSerializationReader CreateReader()
            => NullXmlSerializationReader.Instance;

        protected override XmlSerializationWriter CreateWriter()
            => NullXmlSerializationWriter.Instance;

        private class NullXmlSerializationReader : XmlSerializationReader
        {
            public static XmlSerializationReader Instance { get; } = new NullXmlSerializationReader();

            private NullXmlSerializationReader()
            {
            }

            /// <summary>
            /// These overrides are abstract in the base reader; they register nothing because this
            /// reader never interprets any XML.
            /// </summary>
            protected override void InitCallbacks()
            {
                // Method intentionally left empty.
            }

            protected override void InitIDs()
            {
                // Method intentionally left empty.
            }
        }

        private class NullXmlSerializationWriter : XmlSerializationWriter
        {
            public static XmlSerializationWriter Instance { get; } = new NullXmlSerializationWriter();

            private NullXmlSerializationWriter()
            {
            }

            protected override void InitCallbacks()
            {
                // Method intentionally left empty.
            }
        }
    }
}
