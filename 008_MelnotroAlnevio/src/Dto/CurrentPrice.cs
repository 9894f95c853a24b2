/*
 * Price data for one supplier component: a realtime flag and a list of price breaks. Each break
 * gives a minimum quantity, unit price, currency and location.
 */
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class CurrentPrice
    {
        public CurrentPrice()
        {
            // Starts as an empty list, so callers can add breaks without a null check.
            PriceBreaks = new List<CurrentPriceBreak>();
        }

        public long SupplierComponentId { get; set; }

        public bool IsRealtime { get; set; }

        public List<CurrentPriceBreak> PriceBreaks { get; set; }
    }

    public class CurrentPriceBreak
    {
        public int MinQuantity { get; set; }
        public decimal UnitPrice { get; set; }
        public string CurrencyName { get; set; }
        public string LocationName { get; set; }
    }
    #endregion Response Data
}
