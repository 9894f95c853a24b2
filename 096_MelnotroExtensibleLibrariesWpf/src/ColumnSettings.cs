/*
 * Holds one grid column's layout state (ordering, visibility, visual index, width, sort index and
 * DevExpress sort order) as properties implementing IColumnSettings. Each setter passes its
 * backing field by reference to the inherited SetAndNotify, so all six properties share one change
 * path.
 */
using Melnotro.Infrastructure.Data;
using DevExpress.Data;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    public class ColumnSettings : ObservableObject, IColumnSettings
    {
        private int ordering;
        private bool isVisible;
        private int visualIndex;
        private double width;
        /// <summary>
        /// Starts at -1 rather than 0, so a new instance does not claim the first sort position;
        /// the other fields keep their type defaults.
        /// </summary>
        private int sortIndex = -1;
        private ColumnSortOrder sortOrder;

        public int Ordering
        {
            get { return ordering; }
            set { SetAndNotify(ref ordering, value); }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { SetAndNotify(ref isVisible, value); }
        }

        public int VisualIndex
        {
            get { return visualIndex; }
            set { SetAndNotify(ref visualIndex, value); }
        }

        public double Width
        {
            get { return width; }
            set { SetAndNotify(ref width, value); }
        }

        public int SortIndex
        {
            get { return sortIndex; }
            set { SetAndNotify(ref sortIndex, value); }
        }

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set { SetAndNotify(ref sortOrder, value); }
        }
    }
}
