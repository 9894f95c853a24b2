using System;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// One price tier; Price applies from BreakQuantity pieces upward. It holds no currency
    /// conversion, so Currency must be set.
    /// </summary>
    public class PriceItem : ICloneable
    {
        /// <summary>
        /// Gets or sets the break quantity.
        /// </summary>
        /// <value>
        /// The break quantity.
        /// </value>
        public int BreakQuantity { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public decimal Price { get; set; }


        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// PDN delegates the currency conversion issue to the external supply chain system
        /// But this PriceItem(PartItem) must carry the Currency information
        /// </value>
        public string Currency { get; set; }


        /// <summary>
        /// Every field is a value or a string, so this copy is complete.
        /// </summary>
        public object Clone()
        {
            return new PriceItem
            {
                BreakQuantity = BreakQuantity,
                Price = Price,
                Location = Location,
                Currency = Currency,
            };
        }
    }
}
