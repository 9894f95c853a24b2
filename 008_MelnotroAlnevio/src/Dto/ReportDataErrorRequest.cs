    /*
     * Request that reports problems with one manufacturer component. Each IsReport flag marks one
     * area: technical details, datasheet, image, symbol and footprint, pricing, alternatives, or
     * one of four lifecycle states. It also carries an email address and free text.
     */
    using Melnotro.Alnevio.Attributes;

    namespace Melnotro.Alnevio.Dto
    {
    #region Request Parameters
    [Route("/740C3C1F-89DA-4559-9AE0-78E3670F918F")]
    public class ReportDataErrorRequest
    {
        public string AdditionalInformation { get; set; }
        public string EmailAddress { get; set; }
        public bool IsReportTechnicalDetails { get; set; }
        public bool IsReportDatasheet { get; set; }
        public bool IsReportImage { get; set; }
        public bool IsReportSymbolFootprint { get; set; }
        public bool IsReportPricing { get; set; }
        public bool IsReportAlternatives { get; set; }
        public bool IsReportLifecycleNewVolume { get; set; }
        public bool IsReportLifecycleNotRecommendedForNewDesign { get; set; }
        public bool IsReportLifecycleEndOfLife { get; set; }
        public bool IsReportLifecycleObsolete { get; set; }
        public int ManufacturerComponentId { get; set; }
    }

    #endregion Request Parameters
    }
