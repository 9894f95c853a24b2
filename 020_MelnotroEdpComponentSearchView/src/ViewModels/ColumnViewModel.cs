/*
 * Holds one grid column's display state (header, field and parameter names, visibility, position,
 * width, grouping and sorting) as a bindable object. FieldName falls back to the header when no
 * field name is given. Changing GroupIndex raises GroupingInfoChanged, and changing GroupSortOrder
 * also announces VisibleSortOrder, which is derived from the grouping state.
 */
using System;
using Melnotro.Controls.Wpf;
using DevExpress.Data;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ColumnViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Marks an ungrouped column; IsGrouped compares against this exact value.
        /// </summary>
        private const int GroupIndexDefaultValue = -1;
        internal const int SortIndexDefaultValue = -1;

        public event EventHandler GroupingInfoChanged;

        public bool Visible { get; set; } = true;
        public bool NeedsBestFit { get; set; }

        public string Header { get; }
        public string FieldName { get; }
        public string ParamName { get; }
        private int visibleIndex;
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { Set(ref visibleIndex, value); }
        }

        private int groupIndex = GroupIndexDefaultValue;
        public int GroupIndex
        {
            get { return groupIndex; }
            // The callback passed here raises GroupingInfoChanged so listeners can react to
            // grouping changes, separately from ordinary property notification.
            set { SetAndRun(ref groupIndex, value, () => GroupingInfoChanged?.Invoke(this, EventArgs.Empty)); }
        }

        private ColumnSortOrder groupSortOrder;
        public ColumnSortOrder GroupSortOrder
        {
            get { return groupSortOrder; }
            set
            {
                Set(ref groupSortOrder, value);
                // VisibleSortOrder is computed from GroupSortOrder, so it must be announced
                // whenever GroupSortOrder is set.
                OnPropertyChanged(nameof(VisibleSortOrder));
            }
        }

        private ColumnSortOrder sortOrder;
        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                Set(ref sortOrder, value);
            }
        }

        public ColumnSortOrder VisibleSortOrder
        {
            // A grouped column shows its group sort order; an ungrouped one shows None, whatever
            // SortOrder holds.
            get { return IsGrouped() ? GroupSortOrder : ColumnSortOrder.None; }
            set { }
        }
        
        private double width = double.NaN;
        public double Width
        {
            get { return width; }
            set { Set(ref width, value); }
        }
        
        public ColumnViewModel(string header, string paramName, string fieldName = null, bool needsBestFit = false)
        {
            SortIndex = SortIndexDefaultValue;

            Header = header;
            
            // With fieldName omitted, new ColumnViewModel("Name", "p") gets FieldName "Name".
            FieldName = fieldName ?? header;
            
            NeedsBestFit = needsBestFit;

            ParamName = paramName;
        }

        public bool IsGrouped()
        {
            // Any index other than -1 counts as grouped, including other negative values.
            return !(GroupIndex == GroupIndexDefaultValue);
        }

        public bool IsVisible()
        {
            // visibleIndex starts at 0, so a new column counts as visible until given a negative
            // index.
            return VisibleIndex >= 0;
        }

        public int SortIndex { get; set; }

        public override string ToString()
        {
            return FieldName ?? "";
        }
    }
}
