/*
 * Parameter subtype for the three fixed fields a part has (manufacturer, part number and
 * category), where the base parameter name is looked up from the kind.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Parameters.ViewModels
{
    public class SpecialParameter : Parameter
    {
        private static readonly IDictionary<SpecialParameterKind, string> ParameterNames = new Dictionary<SpecialParameterKind, string>
        {
            {SpecialParameterKind.Manufacturer, "Manufacturer"},
            {SpecialParameterKind.PartNumber, "Manufacturer Part Number"},
            {SpecialParameterKind.Category, "Category"},
        };

        public enum SpecialParameterKind
        {
            Manufacturer,
            PartNumber,
            Category
        }

        public SpecialParameterKind Kind { get; set; }

        /// <summary>
        /// The name lookup throws KeyNotFoundException for a kind missing from the table, so a new
        /// enum member needs an entry there.
        /// </summary>
        public SpecialParameter(SpecialParameterKind kind, string value) 
            : base(ParameterNames[kind], value)
        {
            Kind = kind;
        }
    }
}
