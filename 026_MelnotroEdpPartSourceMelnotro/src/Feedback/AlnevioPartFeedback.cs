using static Melnotro.Edp.PartSource.Melnotro.SearchManager.Alnevio;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Feedback;
using Melnotro.Alnevio.Dto;
using System;

namespace Melnotro.Edp.PartSource.Melnotro.Feedback
{
    public class AlnevioPartFeedback : IPartFeedback
    {
        public void SendReport(PartFeedbackReportRequest request)
        {
            var alnevioRequest = new ReportDataErrorRequest
            {
                EmailAddress = request.EmailAddress,
                AdditionalInformation = request.AdditionalInformation,
                IsReportImage = request.IsReportImage,
                IsReportDatasheet = request.IsReportDatasheet,
                IsReportLifecycleEndOfLife = request.IsReportLifecycleEndOfLife,
                IsReportAlternatives = request.IsReportAlternatives,
                IsReportPricing = request.IsReportPricing,
                IsReportSymbolFootprint = request.IsReportSymbolFootprint,
                IsReportTechnicalDetails = request.IsReportTechnicalDetails,
                ManufacturerComponentId = Convert.ToInt32(request.PartId)
            };
            Client.SendReport(alnevioRequest);
        }
    }
}
