/*
 * Holds data for one price tier: a quantity, its unit price and a location. Location can only be
 * set through the three-argument constructor, so the parameterless one leaves it null.
 */
namespace Melnotro.BOM.Catalog
{
    internal sealed class BomPriceBreak : IBomPriceBreak
    {
        #region Constructors

        public BomPriceBreak() { }

        public BomPriceBreak(int quantity, double unitPrice, string location)
        {
            Quantity = quantity;
            UnitPrice = unitPrice;
            Location = location;
        }

        #endregion

        #region IPriceBreak Implementation

        public int Quantity { get; set; }

        public double UnitPrice { get; set; }

		public string Location { get; }

		#endregion
	}
}
