namespace Melnotro.SupplyChain.Views.Dto.SupplierParts
{
    /// <summary>
    /// How supplier offers are rated and shown: the quantity to order, the currency prices are
    /// converted to and whether offers rated critical are dropped.
    /// </summary>
    public class PresentationOptions
    {
        /// <summary>
        /// A new instance on every read, so a caller may change what it gets.
        /// </summary>
        public static PresentationOptions Default => new PresentationOptions();

        /// <summary>
        /// The options of the search settings in effect.
        /// </summary>
        public static PresentationOptions Current { get; set; } = Default;

        public int? OrderQuantity { get; set; }

        public string TargetCurrency { get; set; }

        public bool ExcludeInvalidSpns { get; set; }
    }
}
