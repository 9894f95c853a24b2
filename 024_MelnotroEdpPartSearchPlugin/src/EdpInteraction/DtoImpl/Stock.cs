/*
 * Adapts a supply-chain stock DTO to the host's IStock COM interface, converting the quantity to
 * int and the valid date to text.
 */
using System;
using System.Runtime.InteropServices;
using RT_SupplyChain;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Stock : IStock
    {
        private readonly Melnotro.Edp.SupplyChain.Contracts.Dto.Stock _source;

        public Stock(Melnotro.Edp.SupplyChain.Contracts.Dto.Stock source)
        {
            _source = source;
        }

        public string GetLocation() => _source.Location;
        /// <summary>
        /// Convert.ToInt32 throws OverflowException when the quantity lies outside the int range.
        /// </summary>
        public int GetQuantity() => Convert.ToInt32(_source.Quantity);
        public string GetLeadTime() => _source.LeadTime;
        /// <summary>
        /// When there is no valid date, a dash is returned in place of an empty string.
        /// </summary>
        public string GetValidDate() => _source.ValidDate?.ToString() ?? "-";
    }
}
