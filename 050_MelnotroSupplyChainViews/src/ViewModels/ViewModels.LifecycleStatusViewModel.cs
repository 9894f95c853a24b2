/*
 * Holds display data for a manufacturer lifecycle status that cannot change after construction:
 * short and full names plus an attention level. The status-id constructor derives all three from
 * the id through helper lookups and the lifecycle-to-attention mapping. It then hands them to the
 * explicit constructor.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;

namespace Melnotro.SupplyChain.Views.ViewModels
{
    public class LifecycleStatusViewModel : NotifyPropertyChangedBase
    {
        public LifecycleStatusViewModel(ManufacturerLifecycleStatusId id)
            : this(LifecycleStatusUtils.GetShortDisplayName(id), id.GetLifecycleAttentionLevel(), LifecycleStatusUtils.GetDisplayName(id))
        { }

        public LifecycleStatusViewModel(string shortName, AttentionLevel attention, string fullName)
        {
            ShortName = shortName;
            Attention = attention;
            FullName = fullName;
        }

        public string ShortName { get; }

        public AttentionLevel Attention { get; }

        public string FullName { get; }
    }
}
