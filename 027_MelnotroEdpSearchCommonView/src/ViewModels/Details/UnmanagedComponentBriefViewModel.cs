/*
 * Brief card for an unmanaged component; it always passes false as the server-model flag.
 */
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class UnmanagedComponentBriefViewModel : ComponentBriefViewModel
    {
        public UnmanagedComponentBriefViewModel(ComponentBriefDto dto)
            : base(dto, false)
        {
        }
    }
}
