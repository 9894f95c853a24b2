using System;
using System.Collections.Generic;
using System.Linq;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// One supplier's offer for a part, with prices, stock and parameters.
    /// </summary>
    public class SupplierItem : ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the supplier.
        /// </summary>
        /// <value>
        /// The name of the supplier.
        /// </value>
        public string SupplierName { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>
        /// The sku.
        /// </value>
        public string Sku { get; set; }
        
        /// <summary>
        /// Gets or sets the supplier URL.
        /// </summary>
        /// <value>
        /// The supplier URL.
        /// </value>
        public string SupplierUrl { get; set; }



        /// <summary>
        /// Gets or sets the currency.
        /// PDN delegates the currency conversion issue to the external supply chain system
        /// But this PriceItem(PartItem) must carry the Currency information
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the last updated at.
        /// </summary>
        /// <value>
        /// The last updated at.
        /// </value>
        public DateTime? LastUpdatedAt { get; set; }


        /// <summary>
        /// Gets or sets the last updated UTC.
        /// </summary>
        /// <value>
        /// The last updated UTC.
        /// </value>
        public string LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the packaging.
        /// </summary>
        /// <value>
        /// The packaging.
        /// </value>
        public List<string> Packaging { get; set; }

        /// <summary>
        /// Gets or sets the price items.
        /// </summary>
        /// <value>
        /// The price items.
        /// </value>
        public IEnumerable<PriceItem> PriceItems { get; set; }

        /// <summary>
        /// Gets or sets the stock items.
        /// </summary>
        /// <value>
        /// The stock items.
        /// </value>
        public IEnumerable<StockItem> StockItems { get; set; }

        /// <summary>
        /// Gets or sets the parameter items.
        /// </summary>
        /// <value>
        /// The parameter items.
        /// </value>
        public IEnumerable<ParameterItem> ParameterItems { get; set; }

        /// <summary>
        /// Packaging is assigned by reference, so the clone shares that list with the original. The
        /// other collections get cloned elements.
        /// </summary>
        public object Clone()
        {
            return new SupplierItem
            {
                SupplierName = SupplierName,
                Sku = Sku,
                SupplierUrl = SupplierUrl,
                Currency = Currency,
                LastUpdatedAt = LastUpdatedAt,
                LastUpdated = LastUpdated,
                Packaging = Packaging,
                PriceItems = PriceItems == null ? null : new List<PriceItem>(PriceItems.Select(p => (PriceItem)p.Clone())),
                StockItems = StockItems == null ? null : new List<StockItem>(StockItems.Select(p => (StockItem)p.Clone())),

                ParameterItems = ParameterItems == null ? null : new List<ParameterItem>(ParameterItems.Select(p => (ParameterItem)p.Clone()))
            };
        }
    }
}
