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

        FullOnly = FullFacetsOnly,

        // The names the part search view uses: facets of the category searched (the short list)
        // or of the category with its filters changed (the full list), or none.
        None = NoFacets,

        CategorySearch = RelevantFacetsOnly,

        ModifiedCategorySearch = FullFacetsOnly
    }
}
