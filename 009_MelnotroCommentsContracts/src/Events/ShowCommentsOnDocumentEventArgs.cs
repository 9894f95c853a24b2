using Melnotro.Comments.Contracts.Model;
using System;

namespace Melnotro.Comments.Contracts.Events
{
    /// <summary>
    /// Represents whether the comments markers should be shown on the documents.
    /// </summary>
    public class ShowCommentsOnDocumentEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance the <see cref="ShowCommentsOnDocumentEventArgs"/> class with the specified value
        /// to indicate whether to show the comments markers.
        /// </summary>
        /// <param name="isShow">A value to indicate whether to show the comment documents.</param>
        public ShowCommentsOnDocumentEventArgs(bool isShow)
        {
            IsShow = isShow;
        }

        /// <summary>
        /// Gets a value to indicate whether to show the comment documents.
        /// </summary>
        public bool IsShow { get;}
    }
}
