/*
 * Adapts Stream-based serializer calls to KvlReader and KvlWriter, leaving format-specific
 * probing, reading and writing to subclasses. Each call wraps the stream in a UTF-8 reader or
 * writer with leaveOpen set, so the caller keeps ownership of the stream.
 */
using System.IO;
using System.Text;

using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.Serialization
{
    internal abstract partial class StackupDocumentKvlSerializerBase : IStackupDocumentDataSerializerEngine
    {
        public StackupDocumentKvlSerializerBase(ITypeMetadataProvider layerSchema)
        {
            this.LayerSchema = layerSchema;
        }

        public abstract StackupDocumentFormat Format { get; }

        public abstract bool CanSerialize { get; }

        public abstract bool CanDeserialize { get; }

        protected abstract bool CanDeserializeImpl(KvlReader reader);

        protected abstract StackupDocumentData DeserializeImpl(KvlReader reader);

        protected abstract void SerializeImpl(KvlWriter writer, IStackupDocumentData document);

        public bool CanDeserializeFrom(Stream stream)
        {
            // Any exception while parsing or probing is reported as false instead of being
            // propagated.
            try
            {
                // A byte order mark is detected if present, and KvlReader consumes the whole text,
                // so the stream is not left at its starting position.
                using (StreamReader textReader = new StreamReader(stream,
                    Encoding.UTF8, true, 16384, true))
                using (KvlReader kvlReader = new KvlReader(textReader))
                {
                    return this.CanDeserializeImpl(kvlReader);
                }
            }
            catch
            {
                return false;
            }
        }

        public void Serialize(Stream stream, IStackupDocumentData document)
        {
            // Output reaches the stream only as the usings unwind: kvlWriter is disposed first and
            // writes its pairs, then textWriter is disposed and flushes them.
            using (StreamWriter textWriter = new StreamWriter(stream, Encoding.UTF8, 16384, true))
            using (KvlWriter kvlWriter = new KvlWriter(textWriter))
            {
                this.SerializeImpl(kvlWriter, document);
            }
        }

        public StackupDocumentData Deserialize(Stream stream)
        {
            using (StreamReader textReader = new StreamReader(stream,
                Encoding.UTF8, true, 16384, true))
            using (KvlReader kvlReader = new KvlReader(textReader))
            {
                return this.DeserializeImpl(kvlReader);
            }
        }

        protected ITypeMetadataProvider LayerSchema { get; }
    }
}
