namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Represents information about the document.
    /// </summary>
    public struct DocumentNameInfo
    {
        /// <summary>
        /// Gets or sets the document id of the document.
        /// </summary>
        public string DocumentID { get; set; }

        /// <summary>
        /// Gets or sets the name of the document.
        /// </summary>
        public string DocumentName { get; set; }
    }
}
