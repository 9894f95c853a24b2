using System;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// Stock quantity at one named location; decimal allows non-integer units.
    /// </summary>
    public class StockItem : ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the location.
        /// </summary>
        /// <value>
        /// The name of the location.
        /// </value>
        public string LocationName { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Copies value fields only; nothing is shared.
        /// </summary>
        public object Clone()
        {
            return new StockItem
            {
                LocationName = LocationName,
                Quantity = Quantity
            };
        }
    }
}
