using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.SupplyChain.Views.Services
{
    public interface ISupplierLinksPresentationManager
    {
        IList<SupplierLinkPresentation> GetPresentation(IEnumerable<SupplierPart> source, PresentationOptions options);

        IList<SupplierLinkPresentation> GetPresentationAndSummary(IEnumerable<SupplierPart> source, PresentationOptions options, out SummaryStatus summaryStatus);

        SummaryStatus GetSummaryStatus(IEnumerable<SupplierLinkPresentation> source, PresentationOptions options);
    }
}
