namespace PartSource.Interface.Data
{
    /// <summary>
    /// Parts are indexed in PartsSource with ManufacturerPartNumber, ManufacturerName as unique key
    /// </summary>
    /// <seealso cref="System.Object" />
    public class PartIdentifier
    {
        /// <summary>
        /// Gets or sets the part identifier of PartSource
        /// </summary>
        /// <value>
        /// The part identifier.
        /// </value>
        public string PartId { get; set; }


        /// <summary>
        /// Gets or sets the manufacturer part number.
        /// </summary>
        /// <value>
        /// The manufacturer part number.
        /// </value>
        public string Mpn { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        public string ManufacturerName { get; set; }
    }
}
