using Melnotro.Comments.Contracts.Model;
using System;

namespace Melnotro.Comments.Contracts.Events
{
    /// <summary>
    /// Represents event data whent current available document is activated.
    /// </summary>
    public class DocumentActivatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentActivatedEventArgs"/> class
        /// with the specified document id.
        /// </summary>
        /// <param name="documentId">Document id.</param>
        public DocumentActivatedEventArgs(string documentId)
        {
            DocumentId = documentId;
        }

        /// <summary>
        /// Gets the document id of the document.
        /// </summary>
        public string DocumentId { get; }
    }
}
