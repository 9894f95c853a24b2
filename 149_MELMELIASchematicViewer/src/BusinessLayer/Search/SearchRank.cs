namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    /// <summary>
    /// Contains a SearchResult (coordinates and PDF page number), and a measure of exactness of the match.
    /// A lower value is better; e.g. a SearchRank of 0 is an exact match.
    /// </summary>
    internal class SearchRank
    {
        /// <param name="matchType">Whether this is an exact match or a partial match</param>
        public SearchRank(SearchResult result, double rank, DeviceMatchType matchType)
        {
            Result = result;
            Rank = rank;
            MatchType = matchType;
        }

        public SearchResult Result { get; private set; }
        public double Rank { get; private set; }
        public DeviceMatchType MatchType { get; private set; }

        public enum DeviceMatchType
        {
            Exact,
            Partial,
            None
        }
    }
}
