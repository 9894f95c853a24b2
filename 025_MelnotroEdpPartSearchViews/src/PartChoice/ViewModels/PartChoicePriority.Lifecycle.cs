namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    public partial class PartChoicePriority
    {
        /// <summary>
        /// The smaller lifecycle status value comes first.
        /// </summary>
        private int CompareLifecycleStatus(Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerLifecycleStatusId other)
        {
            return ((int)lifecycleStatus).CompareTo((int)other);
        }
    }
}
