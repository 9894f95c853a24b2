/*
 * Exposes one catalog part choice as read-only display values for a supply info grid, passing each
 * value straight through from the wrapped choice.
 */
using System.Collections.Generic;
using Melnotro.BOM.Catalog;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class SupplySolutionPlainViewModel
    {
        private readonly IBomPartChoice partChoice;

        /// <summary>
        /// Without a part choice, every text value and Prices are null, while quantity, price and
        /// break count are zero.
        /// </summary>
        public SupplySolutionPlainViewModel()
        {
        }

        public SupplySolutionPlainViewModel(IBomPartChoice partChoice)
        {
            this.partChoice = partChoice;
        }

        public IList<IBomPriceBreak> Prices
        {
            get { return partChoice?.PriceBreak; }
        }

        public string Rank
        {
            // Always empty; no rank is computed.
            get { return ""; }
        }

        public decimal ActualPrice
        {
            // Same value as BestUnitPrice converted to decimal, so 0.25 becomes 0.25m.
            get { return (decimal)BestUnitPrice; }
        }

        public string Description
        {
            get { return partChoice?.Description; }
        }

        public string Manufacturer
        {
            get { return partChoice?.Manufacturer; }
        }

        public string ManufacturerPartNo
        {
            get { return partChoice?.ManufacturerPartNo; }
        }

        public string Supplier
        {
            get { return partChoice?.Supplier; }
        }

        public string SupplierPartNo
        {
            get { return partChoice?.SupplierPartNo; }
        }

        public int AvailableQuantity
        {
            get { return partChoice?.AvailableQuantity ?? 0; }
        }

        public double BestUnitPrice
        {
            get { return partChoice?.BestUnitPrice ?? 0d; }
        }

        public int PriceBreaksCount
        {
            // Zero when there is no part choice.
            get { return partChoice?.PriceBreak.Count ?? 0; }
        }

        public string LifecycleStatus
        {
            get { return partChoice?.LifecycleStatus; }
        }
    }
}
