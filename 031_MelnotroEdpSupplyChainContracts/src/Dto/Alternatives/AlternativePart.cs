/*
 * Holds one alternative part: its maker, part number, description, two links and a confidence
 * rate.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Alternatives
{
    public class AlternativePart
    {
        public string Id { get; set; }

        public string Manufacturer { get; set; }

        public string PartNumber { get; set; }

        public string Description { get; set; }

        public string DetailsUrl { get; set; }

        public string ImageUrl { get; set; }

        public double ConfidenceRate { get; set; }
    }
}
