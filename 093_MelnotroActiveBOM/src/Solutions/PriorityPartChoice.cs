/*
 * Wraps a catalog part choice. Pinned, Priority, Currency, AvailableQuantity and SupplierPackaging
 * read through to the wrapped object, and the setters write through, so they change the catalog
 * data. Risk level, BOM use, quantities, prices and supplier index are held only in this wrapper
 * and are filled in by the solutions factory.
 */
using Melnotro.ActiveBOM.Catalog;

namespace Melnotro.ActiveBOM.Solutions
{
    internal sealed class PriorityPartChoice : IPriorityPartChoice
    {
        private readonly IActiveBomPartChoice partChoice;

        public PriorityPartChoice(IActiveBomPartChoice partChoice)
        {
            this.partChoice = partChoice;
        }

        public IActiveBomPartChoice PartChoice => partChoice;

        public bool Pinned
        {
            get { return PartChoice.Pinned; }
            set { PartChoice.Pinned = value; }
        }

        public uint Priority
        {
            get { return PartChoice.Priority; }
            set { PartChoice.Priority = value; }
        }

        public BomPartChoiceRiskLevel RiskLevel { get; set; }
        public bool UseInBom { get; set; }

        public int TotalQuantity { get; set; }
        public int OrderQuantity { get; set; }
        public int AvailableQuantity => PartChoice.AvailableQuantity;
        public int QuantityPerBoard { get; set; }

        public double UnitPrice { get; set; }
        public double OrderPrice { get; set; }
        public double PricePerBoard { get; set; }

        public string Currency
        {
            get { return PartChoice.Currency; }
            set { PartChoice.Currency = value; }
        }

        public int SupplierIndex { get; set; }

        public string SupplierPackaging => partChoice.SupplierPackaging;
    }
}
