/*
 * Feedback on the part with PartId: each IsReport flag marks one aspect being reported, along with
 * optional free text and a contact email address.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Feedback
{
    public class PartFeedbackReportRequest
    {
        public string AdditionalInformation { get; set; }
        public string EmailAddress { get; set; }
        public bool IsReportTechnicalDetails { get; set; }
        public bool IsReportDatasheet { get; set; }
        public bool IsReportImage { get; set; }
        public bool IsReportSymbolFootprint { get; set; }
        public bool IsReportPricing { get; set; }
        public bool IsReportAlternatives { get; set; }
        public bool IsReportLifecycleEndOfLife { get; set; }
        public int PartId { get; set; }
    }
}
