namespace Melnotro.Controls.Wpf.ColumnSettings
{
    /// <summary>A grid column in the column chooser: hidden columns have a negative VisibleIndex.</summary>
    public class ColumnVisibilityViewModel : NotifyPropertyChangedBase, System.IComparable
    {
        private string header;
        private int visibleIndex = -1;

        public string FieldName { get; set; }

        public string Header
        {
            get => header;
            set => Set(ref header, value);
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                if (Set(ref visibleIndex, value))
                    OnPropertyChanged(nameof(IsVisible));
            }
        }

        public bool IsVisible => VisibleIndex >= 0;

        /// <summary>Whether the column was shown before the choice; the choice itself gives VisibleIndex.</summary>
        public bool Visible { get; set; }

        /// <summary>The column's place in the grouping, -1 when not grouped.</summary>
        public int GroupIndex { get; set; } = -1;

        /// <summary>Columns order by their visible index, hidden ones last.</summary>
        int System.IComparable.CompareTo(object obj)
        {
            var other = obj as ColumnVisibilityViewModel;
            return other == null ? 1 : (IsVisible ? VisibleIndex : int.MaxValue).CompareTo(other.IsVisible ? other.VisibleIndex : int.MaxValue);
        }
    }
}
