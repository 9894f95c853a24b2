namespace PartSource.Interface.Data
{
    /// <summary>
    /// Pairs the requested identifier with its part; Result may be null on failure.
    /// </summary>
    public class PartItemResult : ResultBase
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public PartChoiceIdentifier Identifier { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The part result item.
        /// </value>
        public PartItem Result { get; set; }
    }
}
