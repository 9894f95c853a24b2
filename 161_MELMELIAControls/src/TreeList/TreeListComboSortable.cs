using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Controls.TreeList
{
    /// <summary>What a tree list offers to the group and explorer controls that host it.</summary>
    public interface ITreeListComboControl
    {
        void AddNode(TreeListItem item);
        TreeListItem GetItemAt(int x, int y);
        void BeginUpdate();
        void EndUpdate();
        void ResizeColumns();
        IDisposable GetUpdater(bool disableReselect);
        bool HideSelection { get; set; }
        bool ReSelectOnAddRemove { get; set; }
        bool ShowItemToolTips { get; set; }
        bool UseCompatibleStateImageBehavior { get; set; }
        View View { get; set; }
        event EventHandler DeleteKeyPressed;
        event Action SelectionChangeCompleted;
    }

    /// <summary>
    /// A tree list that keeps its own expanded state and sort order, and sorts the rows of an
    /// expanded header when one of its columns is clicked.
    /// </summary>
    public abstract class TreeListComboSortable : TreeListCombo
    {
        // Set before the base constructor reads the default sort.
        private IDisplayDataCollection m_dataDisplayInformation = new ExpandAndSortDataCollection();

        /// <summary>Setting null (as a new model does) starts an empty collection; a new collection is applied at once.</summary>
        public override IDisplayDataCollection DataDisplayInformation
        {
            get { return m_dataDisplayInformation; }
            set
            {
                m_dataDisplayInformation = value ?? new ExpandAndSortDataCollection();
                if (value != null)
                {
                    ResetByDisplayInformation();
                }
            }
        }

        /// <summary>A click on a column of an expanded header row sorts that header's rows, when its data allows sorting.</summary>
        protected bool IsSortable(ListViewHitTestInfo hitInfo, out int columnIndex)
        {
            columnIndex = -1;
            if (!(hitInfo?.Item is TreeListItem item) || !item.IsHeaderItem || !item.Expanded || hitInfo.SubItem == null)
            {
                return false;
            }

            columnIndex = item.SubItems.IndexOf(hitInfo.SubItem);
            var data = DataDisplayInformation.GetExpandAndSortData(item.Name);
            return columnIndex >= 0 && (data == null || data.CanSort);
        }
    }

    /// <summary>The expanded state and sort order of a tree list's nodes, by node name; the null key holds the list's own sort.</summary>
    public class ExpandAndSortDataCollection : IDisplayDataCollection
    {
        private readonly Dictionary<string, ExpandAndSortData> m_data = new Dictionary<string, ExpandAndSortData>();
        private ExpandAndSortData m_default = new ExpandAndSortData(null);

        public ExpandAndSortDataCollection()
        {
        }

        public ExpandAndSortDataCollection(params ExpandAndSortData[] data) : this((IEnumerable<ExpandAndSortData>)data)
        {
        }

        public ExpandAndSortDataCollection(IEnumerable<ExpandAndSortData> data)
        {
            foreach (var item in data)
            {
                ReplaceSortData(item);
            }
        }

        public IEnumerable<ExpandAndSortData> SortData => new[] { m_default }.Concat(m_data.Values);

        public void ReplaceSortData(ExpandAndSortData data)
        {
            if (data.Key == null)
            {
                m_default = data;
            }
            else
            {
                m_data[data.Key] = data;
            }
        }

        /// <summary>Null for a node that has no data yet.</summary>
        public ExpandAndSortData GetExpandAndSortData(string key)
        {
            if (key == null)
            {
                return m_default;
            }

            return m_data.TryGetValue(key, out var data) ? data : null;
        }

        public void SetExpanded(string key, bool expanded) => SetExpanded(GetOrAdd(key), expanded);

        public void SetExpanded(ExpandAndSortData expandData, bool expanded) => expandData.ItemExpanded = expanded;

        public void SetSortCriteria(string key, int column) => SetSortCriteria(GetOrAdd(key), column);

        /// <summary>The sorted column clicked again reverses; another column sorts ascending and the old one becomes the secondary sort.</summary>
        public void SetSortCriteria(ExpandAndSortData sortData, int column)
        {
            if (sortData.Column == column)
            {
                sortData.Ascending = !sortData.Ascending;
                return;
            }

            sortData.SecondaryColumn = sortData.Column;
            sortData.SecondaryAscending = sortData.Ascending;
            sortData.Column = column;
            sortData.Ascending = true;
        }

        private ExpandAndSortData GetOrAdd(string key)
        {
            var data = GetExpandAndSortData(key);
            if (data == null)
            {
                data = new ExpandAndSortData(key);
                m_data[key] = data;
            }

            return data;
        }
    }
}
