/*
 * Immutable pair of a manufacturer part and its supplier summary status, the payload that a
 * part-choice row's dynamic-data loader delivers once the fetch finishes.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using Melnotro.Edp.SupplyChain.Contracts.Dto;
    using Melnotro.SupplyChain.Views.Dto.SupplierParts;

    public class PartChoiceDynamicDataItem
    {
        public PartChoiceDynamicDataItem(ManufacturerPart part, SummaryStatus supplierSummary)
        {
            this.Part = part;
            this.SupplierSummary = supplierSummary;
        }

        public ManufacturerPart Part { get; }

        public SummaryStatus SupplierSummary { get; }
    }
}
