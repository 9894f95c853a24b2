using Melnotro.Comments.Contracts.Model;
using System;

namespace Melnotro.Comments.Contracts.Events
{
    /// <summary>
    /// Represents event data when document name is changed.
    /// </summary>
    public class DocumentNameChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentNameChangedEventArgs"/> class.
        /// </summary>
        /// <param name="documentId">The document id after the change.</param>
        /// <param name="newName">The document's new name.</param>
        public DocumentNameChangedEventArgs(string documentId, string newName)
        {
            DocumentId = documentId;
            NewName = newName;
        }

        /// <summary>
        /// Gets the document id of the document.
        /// </summary>
        public string DocumentId { get; }

        /// <summary>
        /// Gets the document's new name.
        /// </summary>
        public string NewName { get; }
    }
}
