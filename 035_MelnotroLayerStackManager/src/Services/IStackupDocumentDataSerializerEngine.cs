/*
 * Declares a serializer for one StackupDocumentFormat. It reports which directions it supports and
 * can probe a stream. It writes a document with optional stack-up data, which is null by default,
 * and reads a StackupDocumentData back.
 */
using System.IO;

namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupDocumentDataSerializerEngine
    {
        StackupDocumentFormat Format { get; }
        bool CanSerialize { get; }
        bool CanDeserialize { get; }

        bool CanDeserializeFrom(Stream stream);

        void Serialize(Stream stream, IStackupDocumentData document, IStackupData stackupData = null);

        StackupDocumentData Deserialize(Stream stream);
    }
}
