/*
 * Implements IFormatter by delegating to a reader or writer that a subclass creates for the
 * stream. Serialize passes the writer and the object to WriteRecords, and Deserialize returns
 * whatever ReadRecords builds. In both cases the reader or writer is disposed when the call ends,
 * even on an exception.
 */
using System.IO;
using System.Runtime.Serialization;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Document
{
    internal abstract class ParametricDocumentFormatter : IFormatter
    {
        protected abstract ParametricDocumentReader GetReader(Stream stream);

        protected abstract ParametricDocumentWriter GetWriter(Stream stream);

        protected abstract object ReadRecords(ParametricDocumentReader reader);

        protected abstract void WriteRecords(ParametricDocumentWriter writer, object obj);

        public SerializationBinder Binder { get; set; }
        public StreamingContext Context { get; set; }
        public ISurrogateSelector SurrogateSelector { get; set; }

        public void Serialize(Stream stream, object obj)
        {
            using (var writer = GetWriter(stream)) {
                WriteRecords(writer, obj);
            }
        }

        public object Deserialize(Stream stream)
        {
            using (var reader = GetReader(stream)) {
                return ReadRecords(reader);
            }
        }

        protected abstract class ParametricDocumentReader : Disposable
        {
            /// <summary>
            /// Returns true when a record was read and false when the stream holds no more records,
            /// as the text reader does.
            /// </summary>
            public abstract bool ReadRecord(out string recordName, out IParameterList parameters);
        }

        protected abstract class ParametricDocumentWriter : Disposable
        {
            public abstract void WriteRecord(string recordName, IParameterList parameters);
        }
    }
}
