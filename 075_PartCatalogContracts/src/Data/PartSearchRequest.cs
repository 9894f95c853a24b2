/*
 * Search request taken by the three search operations: search text, combinable filter flags, page
 * size and offset, and free-form option strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    /// <summary>
    /// The values are powers of two so they combine: InStock | Rohs is 3, InStock | Rohs | LeadFree
    /// is 7, and None (0) sets no filter.
    /// </summary>
    [Flags]
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public enum FilterPartItem
    {
        [EnumMember] None = 0,
        [EnumMember] InStock = 1,
        [EnumMember] Rohs = 2,
        [EnumMember] LeadFree = 4
    }

    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PartSearchRequest
    {
        [DataMember]
        public string SearchValue { get; set; }

        [DataMember]
        public FilterPartItem FilterPartItem { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public int Offset { get; set; }

        [DataMember]
        public List<string> Options { get; set; }
    }
}
