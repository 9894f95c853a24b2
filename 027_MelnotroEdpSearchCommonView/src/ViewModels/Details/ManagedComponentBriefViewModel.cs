/*
 * Brief card for a managed component. It adds nothing to ComponentBriefViewModel and passes the
 * server-model flag through, which defaults to false.
 */
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class ManagedComponentBriefViewModel : ComponentBriefViewModel
    {
        public ManagedComponentBriefViewModel(ComponentBriefDto dto, bool isServerModelComponent=false)
            : base(dto, isServerModelComponent)
        {
        }
    }
}
