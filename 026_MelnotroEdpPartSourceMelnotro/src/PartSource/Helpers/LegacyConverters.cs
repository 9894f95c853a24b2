/*
 * Each Convert overload builds a legacy object field by field and turns the contract's identifier
 * into a long.
 */
namespace Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers
{
    using global::Melnotro.Alnevio.Dto;
    using System;
    using Dto = global::Melnotro.Edp.SupplyChain.Contracts.Dto;

    /// <summary>
    /// Maps contract suppliers and suggestions onto the older Alnevio types.
    /// </summary>
    static class LegacyConverters
    {
        /// <summary>
        /// The supplier Id goes through System.Convert.ToInt64, while the name and preferred flag
        /// are copied unchanged.
        /// </summary>
        public static Supplier Convert(Dto.Suppliers.Supplier source)
        {
            return new Supplier
            {
                SupId = System.Convert.ToInt64(source.Id),
                SupName = source.Name,
                IsPreferred = source.IsPreferred
            };
        }

        /// <summary>
        /// long.Parse requires the Id to be a decimal integer in the long range; otherwise it
        /// throws.
        /// </summary>
        public static PartNumberSuggestion Convert(Dto.Suggestions.Suggestion source)
        {
            return new PartNumberSuggestion
            {
                ManufacturerComponentId = long.Parse(source.Id),
                ManufacturerName = source.Manufacturer,
                ManufacturerPartNumber = source.PartNumber
            };
        }
    }
}
