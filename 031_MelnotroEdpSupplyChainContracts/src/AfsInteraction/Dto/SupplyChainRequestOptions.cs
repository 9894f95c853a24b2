namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto
{
    public class SupplyChainRequestOptions
    {
        /// <summary>
        /// Also read the manufacturer parameters.
        /// </summary>
        public bool IncludeParameters { get; set; }

        /// <summary>
        /// Ask the server for the supplier's direct answer.
        /// </summary>
        public bool DirectApiResult { get; set; }
    }
}
