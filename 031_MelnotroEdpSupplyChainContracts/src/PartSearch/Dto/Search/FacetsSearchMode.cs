namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    public enum FacetsSearchMode
    {
        /// <summary>
        /// Zero is Default, so an unset mode falls back to Default.
        /// </summary>
        Default = 0,

        RelevantFacetsOnly,

        FullFacetsOnly,

        NoFacets,

        RelevantOnly = RelevantFacetsOnly,

        FullOnly = FullFacetsOnly
    }
}
