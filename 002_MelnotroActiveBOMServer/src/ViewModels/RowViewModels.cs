using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    /// <summary>A row of the BOM grid for one BOM line (and its alternates as children).</summary>
    public class BomItemViewModel : IBomItemViewModel
    {
        public BomItemViewModel(BomItem item, string collectionIndex)
        {
            Item = item;
            CollectionIndex = collectionIndex;
            Children = item.Children.Select((child, i) => (IBomItemViewModel)new BomItemViewModel(child, collectionIndex + "." + (i + 1))).ToList();
        }

        public BomItem Item { get; }

        public bool IsGroupingRowModel => false;

        public IReadOnlyList<IBomItemViewModel> Children { get; }

        /// <summary>The row's place: "3" for the third line, "3.1" for its first alternate.</summary>
        public string CollectionIndex { get; }

        public string BomRowId => Item.CatalogItem.UniqueId;

        public IssueLevel SummaryLevel => Item.Issues.SummaryLevel;

        public string SummaryDescription => Item.Issues.SummaryDescription;

        /// <summary>The line's vault item revision was deleted.</summary>
        public bool IsDeleted => Item.Component.IsDeleted() == true;

        public string LifeCycleStateColor => (Item.CatalogItem.SupplyInfo as IBomVaultSupplyInfo)?.LifeCycleStateColor;
    }

    /// <summary>An issue level as the check settings and the grid show it.</summary>
    public sealed class IssueLevelViewModel
    {
        private static readonly Dictionary<IssueLevel, IssueLevelViewModel> levels = new Dictionary<IssueLevel, IssueLevelViewModel>
        {
            { IssueLevel.Clear, new IssueLevelViewModel(IssueLevel.Clear, "No Issue") },
            { IssueLevel.Undefined, new IssueLevelViewModel(IssueLevel.Undefined, "Undefined") },
            { IssueLevel.Warning, new IssueLevelViewModel(IssueLevel.Warning, "Warning") },
            { IssueLevel.Error, new IssueLevelViewModel(IssueLevel.Error, "Error") },
            { IssueLevel.FatalError, new IssueLevelViewModel(IssueLevel.FatalError, "Fatal Error") },
            { IssueLevel.Info, new IssueLevelViewModel(IssueLevel.Info, "Info") },
            { IssueLevel.Debug, new IssueLevelViewModel(IssueLevel.Debug, "Debug") },
        };

        private IssueLevelViewModel(IssueLevel level, string displayName)
        {
            Level = level;
            DisplayName = displayName;
        }

        public static IssueLevelViewModel ForLevel(IssueLevel level) => levels[level];

        public IssueLevel Level { get; }

        public string DisplayName { get; }
    }

    /// <summary>A column the BOM is grouped by, as the grouping panel drags it around.</summary>
    public class GroupingColumnModel
    {
        public GroupingColumnModel(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
