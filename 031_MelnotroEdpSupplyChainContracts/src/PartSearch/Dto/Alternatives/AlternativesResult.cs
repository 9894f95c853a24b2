/*
 * Holds the alternative parts found; AlternativeParts and Parts read and write the same list.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Alternatives;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives
{
    public class AlternativesResult
    {
        public IList<AlternativePart> Parts { get; set; }

        public IList<AlternativePart> AlternativeParts
        {
            get => Parts;
            set => Parts = value;
        }

        /// <summary>
        /// One instance shared by every caller, holding an empty list.
        /// </summary>
        public static AlternativesResult Empty { get; } = new AlternativesResult
        {
            Parts = new List<AlternativePart>(0)
        };
    }
}
