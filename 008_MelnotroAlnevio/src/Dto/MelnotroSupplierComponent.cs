/*
 * A supplier component extended with price breaks and stock items.
 */
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class MelnotroSupplierComponent : SupplierComponent
    {
        /// <summary>
        /// Starts both lists empty, so callers can add entries without first checking for null.
        /// </summary>
        public MelnotroSupplierComponent()
        {
            PriceBreaks = new List<CurrentPriceBreak>();
            StockItems = new List<StockItem>();
        }

        public List<CurrentPriceBreak> PriceBreaks { get; set; }
        public List<StockItem> StockItems { get; set; }
    }

    #endregion Response Data
}
