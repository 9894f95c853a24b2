/*
 * Decides which grid columns are visible by keeping a set of hidden column sources; a column
 * passes only if its source is not in that set. The constructor takes a column provider, which
 * feeds a lazily built collection of per-source filter view models. Each of those models reads and
 * writes visibility back through the owning ColumnsFilter. Changed is raised when visibility of a
 * source actually flips, and when NotifyColumnsChanged rebuilds the per-source list.
 */
using Melnotro.BOM.Common.UI.Utils;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melnotro.BOM.Common.UI.Columns
{
    public class ColumnsFilter
    {
        /// <summary>
        /// Holds only the hidden sources, so any source never touched is shown by default.
        /// </summary>
        private readonly HashSet<BomColumnSource> hiddenSources;
        private readonly SourcedCollection<ColumnSourcedBasedFilter> sourceBasedFilters;

        public ColumnsFilter(Func<IEnumerable<IColumnViewModel>> getColumns)
        {
            hiddenSources = new HashSet<BomColumnSource>();
            sourceBasedFilters =
                new SourcedCollection<ColumnSourcedBasedFilter>(() => ColumnSourcedBasedFilter.CreateFor(this, getColumns()));
        }

        public bool GetShowColumns(BomColumnSource columnType) { return !hiddenSources.Contains(columnType); }

        public void SetShowColumns(BomColumnSource columnType, bool value)
        {
            // Returns early when the state already matches, so Changed fires only on a real
            // change; e.g. hiding an already hidden source gives true == true and exits.
            if (hiddenSources.Contains(columnType) == !value)
                return;

            if (value)
                hiddenSources.Remove(columnType);
            else
                hiddenSources.Add(columnType);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public ReadOnlyObservableCollection<ColumnSourcedBasedFilter> SourceBasedFilters => sourceBasedFilters.AsReadonly;

        public bool Accepts(IColumnViewModel column)
        {
            BomColumnSource columnType = column.Source;
            return !hiddenSources.Contains(columnType);
        }

        public event EventHandler Changed;

        public void NotifyColumnsChanged()
        {
            // Rebuilds the per-source filters from the current columns before listeners are told,
            // so they see the new list.
            sourceBasedFilters.Update(true);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ColumnSourcedBasedFilter : ViewModelBase
    {
        public static IEnumerable<ColumnSourcedBasedFilter> CreateFor(ColumnsFilter target, IEnumerable<IColumnViewModel> columns)
        {
            // Columns with sources A, A, B and Generated yield two filters, for A and B; Generated
            // columns never get a toggle.
            return columns.Select(c => c.Source)
                .Distinct()
                .Except(new[] { BomColumnSource.Generated })
                .Select(s => new ColumnSourcedBasedFilter(target, s));
        }

        public ColumnSourcedBasedFilter(ColumnsFilter owner, BomColumnSource columnSource)
        {
            Owner = owner;
            ColumnSource = columnSource;
            Comment = $"{ColumnSource} parameters";
        }

        public ColumnsFilter Owner { get; }
        public BomColumnSource ColumnSource { get; }
        public string Comment { get; }

        public bool DisplayColumns
        {
            // Has no backing field of its own; the value always comes from the owner's hidden set.
            get { return Owner.GetShowColumns(ColumnSource);  }
            set { Owner.SetShowColumns(ColumnSource, value); }
        }
    }
}
