/*
 * Holds one grid column's type, ID and category, plus the width, sort order and sort index that
 * the grid and the column settings read and write.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.PartSearch.Views;
using DevExpress.Data;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.Columns
{
    public class ColumnViewModel : ColumnDisplayViewModel
    {
        public ColumnType Type { get; set; }

        /// <summary>
        /// Width, SortOrder and SortIndex assign through the base class's Set rather than writing
        /// the field.
        /// </summary>
        public double Width
        {
            get { return this.width; }
            set { this.Set(ref this.width, value); }
        }

        public ColumnSortOrder SortOrder
        {
            get { return this.sortOrder; }
            set { this.Set(ref this.sortOrder, value); }
        }

        public string Id { get; }

        public string CategoryId { get;  }

        public int SortIndex
        {
            get { return this.sortIndex; }
            set { this.Set(ref this.sortIndex, value); }
        }

        public const double PartNumberColumnSimpleViewMaxWidth = 200d;
        /// <summary>
        /// Starts just above the simple-view maximum width for the part number column. The width
        /// passed to the constructor replaces it.
        /// </summary>
        private double width = PartNumberColumnSimpleViewMaxWidth + 1;
        private ColumnSortOrder sortOrder;
        private int sortIndex;

        public ColumnViewModel(string id, string displayName, ColumnType type, bool isVisible, int sortIndex, double width, string categoryId)
        {
            DisplayName = displayName;
            Type = type;
            IsVisible = isVisible;
            Id = id;
            CategoryId = categoryId;
            // The constructor writes the fields directly instead of going through the setters.
            this.sortIndex = sortIndex;
            this.width = width;
        }

        /// <summary>
        /// DisplayName is what shows wherever the column is turned into text.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
