using System.IO;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Defines a stackup (layer stack) document data serializer.
    /// </summary>
    public interface IStackupDocumentDataSerializer
    {
        /// <summary>
        /// Serializes the specified document to a stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="document">The document.</param>
        /// <param name="formatHint">The optional file format hint.</param>
        /// <param name="masterStackupData">The optional stackup definition to use for master-linked document serialization.</param>
        void Serialize(Stream stream, IStackupDocumentData document, StackupDocumentFormat formatHint = null, IStackupData masterStackupData = null);

        /// <summary>
        /// Serializes the specified document to a file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="document">The document.</param>
        /// <param name="formatHint">The optional file format hint.</param>
        /// <param name="masterStackupData">The optional stackup definition to use for master-linked document serialization.</param>
        void Serialize(string filePath, IStackupDocumentData document, StackupDocumentFormat formatHint = null, IStackupData masterStackupData = null);

        /// <summary>
        /// Deserializes the specified document from a stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="format">The file format is returned into this value.</param>
        /// <param name="formatHint">The optional file format hint.</param>
        /// <returns>An instance of StackupDocument.</returns>
        StackupDocumentData Deserialize(Stream stream, out StackupDocumentFormat format, StackupDocumentFormat formatHint = null);

        /// <summary>
        /// Deserializes the specified document from a file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="format">The file format is returned into this value.</param>
        /// <param name="formatHint">The optional file format hint.</param>
        /// <returns>An instance of StackupDocument</returns>
        StackupDocumentData Deserialize(string filePath, out StackupDocumentFormat format, StackupDocumentFormat formatHint = null);
    }
}
