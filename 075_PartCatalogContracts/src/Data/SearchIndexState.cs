/*
 * States returned by the index rebuild operations; InActive is 0, so it is also the value of an
 * unset state.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public enum SearchIndexState
    {
        [EnumMember] InActive = 0,
        [EnumMember] Started = 1,
        [EnumMember] InProgress = 2,
        [EnumMember] Disabled = 3,
        [EnumMember] NotFound = 4
    }
}
