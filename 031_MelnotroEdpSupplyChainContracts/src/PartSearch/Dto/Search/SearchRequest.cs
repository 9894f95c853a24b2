using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search
{
    public class SearchRequest : RequestBase, ICloneable
    {
        /// <summary>
        /// Search info string (manufacturer name, part number or comment)
        /// </summary>
        public string SearchData { get; set; }

        /// <summary>
        /// Offset from first result [if 50 parts have been found, setting Offset to 40 will result in returning parts 40-50].
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Max count of parts need to be returned
        /// </summary>
        public int Size { get; set; }

        public IReadOnlyCollection<int> Categories { get; set; }

        public SearchFilters Filters { get; set; }

        public ISearchContext SearchContext { get; set; }

        /// <summary>
        /// The words of SearchData.
        /// </summary>
        public List<string> KeyWords => (SearchData ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();

        public FacetsSearchMode FacetsSearchMode { get; set; }

        public bool AllowShadowComponents { get; set; }

        public PartSubjects Subjects { get; set; }

        public string Sort { get; set; }

        public string SortOrder { get; set; }

        public SearchRequest()
        {
            // Filters starts non-null so callers can set flags without creating it.
            Filters = new SearchFilters();
        }

        protected override ISet<string> GetDefaultOptions()
        {
            var options = base.GetDefaultOptions();
            options.Add(Dto.Options.IncludeManufacturParameters);
            options.Add(Dto.Options.IncludeManufacturDocuments);

            return options;
        }

        /// <summary>
        /// Shallow copy: Categories, Filters, SearchContext, Options and Metadata are shared, so
        /// changing Filters on the copy also changes the original.
        /// </summary>
        public virtual object Clone()
        {
            return new SearchRequest
            {
                SearchData = SearchData,
                Offset = Offset,
                Size = Size,
                Categories = Categories,
                Filters = Filters,
                SearchContext = SearchContext,
                FacetsSearchMode = FacetsSearchMode,
                AllowShadowComponents = AllowShadowComponents,
                Subjects = Subjects,
                Sort = Sort,
                SortOrder = SortOrder,
                Options = Options,
                InStock = InStock,
                Metadata = Metadata
            };
        }
    }
}
