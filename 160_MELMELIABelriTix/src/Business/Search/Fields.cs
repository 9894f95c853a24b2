namespace MELMELIA.BelriTix.Business.Search
{
    /// <summary>
    /// Defines the names for the fields in the Lucene index.
    /// </summary>
    internal static class Fields
    {
        /// <summary>
        /// The name for the field containing the document URL.
        /// </summary>
        public const string Url = "url";

        /// <summary>
        /// The name for the field containing the document title.
        /// </summary>
        public const string Title = "title";

        /// <summary>
        /// The name for the field containing the document's index terms.
        /// </summary>
        public const string Index = "index";

        /// <summary>
        /// The name for the field containing the document's literal index terms.
        /// </summary>
        public const string LiteralIndex = "index_literal";

        /// <summary>
        /// The name for the field containing the document contents.
        /// </summary>
        public const string Contents = "contents";
    }
}
