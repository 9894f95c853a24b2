/*
 * Sends a part feedback report; the call returns nothing, so the caller gets no result back.
 */
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Feedback;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public interface IPartFeedback
    {
        void SendReport(PartFeedbackReportRequest request);
    }
}
