namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto
{
    /// <summary>
    /// Looks for vault components that use a manufacturer part.
    /// </summary>
    public class PartChoiceSearchRequest
    {
        public string Manufacturer { get; set; }

        public string PartNumber { get; set; }
    }
}
