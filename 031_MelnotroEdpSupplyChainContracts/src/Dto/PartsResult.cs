/*
 * Holds found manufacturer parts with a total count; CreateEmpty gives a starting value that Merge
 * can fold other results into.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public class PartsResult : ResultBase
    {
        public IList<ManufacturerPart> ManufacturerParts { get; set; }

        public int TotalFound { get; set; }

        public static PartsResult CreateEmpty()
        {
            return new PartsResult
            {
                ManufacturerParts = new List<ManufacturerPart>(),
                TotalFound = 0,
            };
        }

        /// <summary>
        /// Appends the other result's parts and adds its TotalFound; other must not be null. E.g. 3
        /// parts with total 10, merged with 2 parts with total 5, gives 5 parts with total 15.
        /// </summary>
        public void Merge(PartsResult other)
        {
            ManufacturerParts.AddRange(other.ManufacturerParts);
            TotalFound += other.TotalFound;
        }
    }
}
