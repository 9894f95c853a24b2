/*
 * Pairs a manufacturer part with the option list that decides which of its data gets copied into a
 * PartItem.
 */
namespace Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers
{
    using System;
    using System.Collections.Generic;
    using Dto = global::Melnotro.Edp.SupplyChain.Contracts.Dto;

    class PartModel
    {
        public Dto.ManufacturerPart ManufacturerPart { get; }

        public List<string> Options { get; }

        public PartModel(Dto.ManufacturerPart manufacturerPart, List<string> options)
        {
            if (manufacturerPart == null)
            {
                throw new ArgumentNullException(nameof(manufacturerPart));
            }
            // Only the part is checked, so Options may be null and is stored as the given
            // reference.
            this.Options = options;
            this.ManufacturerPart = manufacturerPart;
        }
    }
}
