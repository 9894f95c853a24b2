using System.Collections.Generic;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    /// <summary>
    /// The supplier offers of a part as presented, with their summary.
    /// </summary>
    public class SupplierData
    {
        public SupplierData(IList<SupplierLinkPresentation> presentation, SummaryStatus summary)
        {
            Presentation = presentation;
            Summary = summary;
        }

        public IList<SupplierLinkPresentation> Presentation { get; }

        public SummaryStatus Summary { get; }
    }
}
