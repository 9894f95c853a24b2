/*
 * Holds one price point: a quantity with its price, location and currency.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public class PriceBreak
    {
        public int Quantity { get; set; }

        public decimal Price { get; set; }

        public string Location { get; set; }

        public string Currency { get; set; }
    }
}
