/*
 * Extends the search service request message with an optional IgnoreCategoriesProcessing flag, and
 * can copy the inherited fields back into a plain request.
 */
using System.Runtime.Serialization;

using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.DtoWrappers
{
    public class SearchRequestAfsEx : SearchRequest
    {
        /// <summary>
        /// Marked as not required, so a serialized payload without this member still deserializes,
        /// and the flag then stays false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IgnoreCategoriesProcessing { get; set; }

        /// <summary>
        /// Copies the seven inherited fields into a new plain SearchRequest and drops
        /// IgnoreCategoriesProcessing. Array fields such as ReturnFields and SortFields are
        /// assigned by reference, so the two requests share them.
        /// </summary>
        public SearchRequest Base()
        {
            var result = new SearchRequest
            {
                Condition = Condition,
                Start = Start,
                Limit = Limit,
                ReturnFields = ReturnFields,
                IncludeFacets = IncludeFacets,
                UseOnlyBestFacets = UseOnlyBestFacets,
                SortFields = SortFields
            };

            return result;
        }
    }
}
