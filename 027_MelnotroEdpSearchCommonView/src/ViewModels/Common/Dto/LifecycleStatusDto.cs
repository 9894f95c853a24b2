/*
 * Carries a manufacturer lifecycle status id, which LifecycleStatusLoaderViewModel wraps in a
 * status view model.
 */
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto
{
    public class LifecycleStatusDto
    {
        public ManufacturerLifecycleStatusId Id { get; set; }
    }
}
