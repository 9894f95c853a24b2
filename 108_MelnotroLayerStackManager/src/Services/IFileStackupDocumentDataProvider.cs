using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Defines a stackup (layer stack) document provider specific to local files.
    /// </summary>
    public interface IFileStackupDocumentDataProvider : IStackupDocumentDataProvider
    {
        /// <summary>
        /// Save the current document with a new filename.
        /// </summary>
        /// <param name="documentData">The new document.</param>
        /// <returns>The new filename.</returns>
        string SaveAs(IStackupDocumentData documentData);

        /// <summary>
        /// Save the current document with a new filename and format.
        /// </summary>
        /// <param name="documentData">The new document.</param>
        /// <param name="filePath">The new filename.</param>
        /// <param name="formatHint">The new file format.</param>
        void SaveAs(IStackupDocumentData documentData, string filePath, StackupDocumentFormat formatHint = null);

        /// <summary>
        /// Save a copy of the current document with a new filename.
        /// </summary>
        /// <param name="documentData">The new document.</param>
        /// <returns>The new filename.</returns>
        string SaveCopy(IStackupDocumentData documentData);

        /// <summary>
        /// Save a copy of the current document with a new filename and format.
        /// </summary>
        /// <param name="documentData">The new document.</param>
        /// <param name="filePath">The new filename.</param>
        /// <param name="formatHint">The new file format.</param>
        void SaveCopy(IStackupDocumentData documentData, string filePath, StackupDocumentFormat formatHint = null);

        /// <summary>
        /// Load a document from a file.
        /// </summary>
        /// <param name="filePath">The filename.</param>
        IStackupDocumentData Load(string filePath);


        /// <summary>
        /// Sets the document file name.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        void SetDocumentFileName(string filePath);
    }
}
