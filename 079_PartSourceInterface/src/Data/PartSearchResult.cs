using System.Collections.Generic;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// One page of results from a part source.
    /// </summary>
    public class PartSearchResult : ResultBase
    {
        /// <summary>
        /// Gets or sets the part source unique identifier.
        /// </summary>
        /// <value>
        /// The part source unique identifier.
        /// </value>
        public string PartSourceGuid { get; set; }

        /// <summary>
        /// Gets or sets the name of the part source.
        /// </summary>
        /// <value>
        /// The name of the part source.
        /// </value>
        public string PartSourceName { get; set; }

        /// <summary>
        /// Gets or sets the total number.
        /// </summary>
        /// <value>
        /// The total number.
        /// </value>
        public long TotalNumber { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        public long Offset { get; set; }

        /// <summary>
        /// Gets or sets the part items.
        /// </summary>
        /// <value>
        /// The part items.
        /// </value>
        public IEnumerable<PartItem> PartItems { get; set; }
    }
}
