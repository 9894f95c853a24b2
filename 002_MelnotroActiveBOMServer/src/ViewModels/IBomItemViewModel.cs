/*
 * Row contract for a BOM tree: grouping flag, child rows, index and row ids, and a summary issue
 * level with its description.
 */
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    using Melnotro.BOM.Validation;

    public interface IBomItemViewModel
    {
        bool IsGroupingRowModel { get; }
        IReadOnlyList<IBomItemViewModel> Children { get; }
        string CollectionIndex { get; }
        string BomRowId { get; }
        IssueLevel SummaryLevel { get; }
        string SummaryDescription { get; }
    }
}
