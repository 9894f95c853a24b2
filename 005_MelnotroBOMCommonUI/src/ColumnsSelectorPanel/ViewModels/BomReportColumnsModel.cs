using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Melnotro.BOM.Common.UI.Columns;
using Melnotro.Controls.Wpf;

namespace Melnotro.BOM.Common.UI.ColumnsSelectorPanel.ViewModels
{
    /// <summary>
    /// A column of a BOM report: the parameter it shows, its source, whether and where it is
    /// shown, its width and its place in the sort order.
    /// </summary>
    public class BomReportColumn : NotifyPropertyChangedBase, IColumnViewModel
    {
        private readonly Func<int> getMaxVisibleIndex;
        private string name;
        private string alias;
        private bool visible;
        private double width;
        private int visibleIndex = -1;
        private ListSortDirection sortDirection;
        private int sortIndex = -1;

        public BomReportColumn(string name, BomColumnSource source, Func<int> getMaxVisibleIndex)
        {
            this.name = name;
            Source = source;
            this.getMaxVisibleIndex = getMaxVisibleIndex;
        }

        public string Name { get => name; set => Set(ref name, value); }

        public string Alias
        {
            get => alias;
            set
            {
                if (Set(ref alias, value))
                    OnPropertyChanged(nameof(DisplayName));
            }
        }

        public string DisplayName => string.IsNullOrWhiteSpace(Alias) ? Name : Alias;

        public BomColumnSource Source { get; }

        /// <summary>
        /// A column that is shown without a place yet goes after the last shown column.
        /// </summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (value && !visible && visibleIndex < 0)
                    VisibleIndex = getMaxVisibleIndex() + 1;
                Set(ref visible, value);
            }
        }

        public double Width { get => width; set => Set(ref width, value); }

        public int VisibleIndex { get => visibleIndex; set => Set(ref visibleIndex, value); }

        public ListSortDirection SortDirection { get => sortDirection; set => Set(ref sortDirection, value); }

        public int SortIndex { get => sortIndex; set => Set(ref sortIndex, value); }

        public bool Is(string parameterName) => string.Equals(Name, parameterName, StringComparison.OrdinalIgnoreCase);

        /// <summary>The parameter a report column shows is fixed; whether and how wide it is shown is not.</summary>
        public bool AllowEditingProperty(string propertyName) => propertyName == nameof(Visible) || propertyName == nameof(Width);
    }

    /// <summary>
    /// The columns of a BOM report; ColumnChanged tells of a change to any of them. The search
    /// text chooses the columns FilteredItems shows.
    /// </summary>
    public class BomReportColumnsModel : NotifyPropertyChangedBase
    {
        private string filter = string.Empty;

        public ObservableCollection<IColumnViewModel> Items { get; } = new ObservableCollection<IColumnViewModel>();

        public IEnumerable<BomReportColumn> BomColumns => Items.OfType<BomReportColumn>();

        public IEnumerable<IColumnViewModel> FilteredItems =>
            Items.Where(c => filter.Length == 0 || (c as BomReportColumn)?.DisplayName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);

        public event PropertyChangedEventHandler ColumnChanged;

        public void SetFilter(string searchString)
        {
            filter = searchString?.Trim() ?? string.Empty;
            OnPropertyChanged(nameof(FilteredItems));
        }

        public void UpdateItems(IEnumerable<BomReportColumn> columns)
        {
            foreach (var column in BomColumns)
                column.PropertyChanged -= Column_PropertyChanged;
            Items.Clear();
            foreach (var column in columns)
            {
                column.PropertyChanged += Column_PropertyChanged;
                Items.Add(column);
            }
            OnPropertyChanged(nameof(FilteredItems));
        }

        private void Column_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ColumnChanged?.Invoke(sender, e);
        }
    }
}
