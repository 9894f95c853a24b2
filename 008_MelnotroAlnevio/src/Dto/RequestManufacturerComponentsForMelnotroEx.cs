using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{

    [Route("/E2E6945D-818B-4793-B01F-D0AF5168EA57")]
    public class RequestManufacturerComponentsForMelnotroEx
    {
        /// <summary>
        /// Upper bound for Limit, also inherited by the faceted search request.
        /// </summary>
        public const int MaxLimit = 100;

        /// <summary>
        /// Search key words.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Filter by category ids.
        /// </summary>
        public List<int> ComponentCategoryIds { get; set; }

        public MelnotroFilterMode MelnotroFilterMode { get; set; }

        /// <summary>
        /// Includes all technical details defined in Melnotro vault.
        /// WARNING! This request returns both all parameters defined in the Melnotro content vault and all technical parameters contained in Alnevio DB.
        /// </summary>
        public List<string> Include { get; set; }
        /// <summary>
        /// Start and Limit carry no defaults here, so both are 0 unless set.
        /// </summary>
        public int Start { get; set; }
        public int Limit { get; set; }
        public bool? IsRoHS { get; set; }
        public bool? InStock { get; set; }
        public string Metadata { get; set; }
    }

    /// <summary>
    /// Layer and All are sent as the filter mode; their server-side meaning is not defined here.
    /// </summary>
    public enum MelnotroFilterMode
    {
        Layer,
        All,
        None,
        HasAtLeastOneModel
    }

}
