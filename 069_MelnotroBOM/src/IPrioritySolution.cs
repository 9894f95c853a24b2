using System.Collections.Generic;
using Melnotro.ActiveBOM.Catalog;

namespace Melnotro.ActiveBOM.Solutions
{
    /// <summary>
    /// A solution of a catalog item as ranked for the BOM, with its supplier part choices in priority order.
    /// </summary>
    public interface IPrioritySolution
    {
        IActiveBomSolution Solution { get; }
        IEnumerable<IPriorityPartChoice> PartChoices { get; }
        bool UseInBom { get; }
    }

    /// <summary>
    /// A supplier part choice with the quantities and prices worked out for the BOM.
    /// </summary>
    public interface IPriorityPartChoice
    {
        IActiveBomPartChoice PartChoice { get; }
        bool Pinned { get; set; }
        uint Priority { get; set; }
        BomPartChoiceRiskLevel RiskLevel { get; }
        bool UseInBom { get; }
        int TotalQuantity { get; }
        int OrderQuantity { get; }
        int AvailableQuantity { get; }
        int QuantityPerBoard { get; }
        double UnitPrice { get; }
        double OrderPrice { get; }
        double PricePerBoard { get; }
        string Currency { get; }
        int SupplierIndex { get; }
        string SupplierPackaging { get; }
    }
}
