/*
 * Extends the WinForms ListView with Ctrl+A, Ctrl+C and Delete key handling, drag-resizing of
 * columns from cell edges, per-column comparers for header-click sorting, hiding and restoring of
 * columns, and bold or coloured styling for flagged items. Mouse move, down and up share resize
 * state: mouse move picks the cursor state and the column under the edge, mouse down starts a drag
 * or auto-sizes on double click, and mouse up stores the final width. Widths the user sets are
 * kept by column index and take precedence over measured widths in ResizeColumn. The base Items is
 * hidden by a custom collection that names, styles and reselects items on add and remove, then
 * calls the ItemAdded and ItemRemoved hooks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Column widths are tracked by column index in both m_columnWidthHistory and HiddenColumns, so
    /// adding or removing columns shifts which stored width applies to which column.
    /// </summary>
    public class MELMELIAListView : ListView
    {
        /// <summary>
        /// Shared starting sort order. Every new list view begins with this same instance in
        /// m_sortOrder.
        /// </summary>
        public static readonly ListViewSortOrder DefaultSortOrder = new ListViewSortOrder(0, true, -1, true);

        public enum ListViewCursorState
        {
            Default,
            Resize,
            Sort
        }

        public enum ShiftDirection
        {
            ShiftUp,
            ShiftDown
        }

        public delegate void ReOrderListViewHandler(List<int> newOrder);

        private const int RESIZE_CURSOR_REGION = 4;
        private const int COLUMN_MIN_WIDTH = 50;
        /// <summary>
        /// Created on the first SetComparer call and keyed by the ColumnHeader instance, not by its
        /// index. Columns with no entry fall back to NumStringComparer in GetColumnComparer.
        /// </summary>
        private Dictionary<ColumnHeader, IComparer<string>> m_comparers;
        private bool m_columnSorting;
        [Browsable(true), DefaultValue(true)]
        public bool ReSelectOnAddRemove { get; set; }
        [Browsable(true), DefaultValue(false)]
        public bool UserResizableCells { get; set; }

        private string m_settingsKey;
        private Font m_flaggedItemFont;
        private Font m_defaultFlaggedItemFont;
        private Color? m_flaggedItemForeColour;
        private Color? m_flaggedItemBackColour;

        /// <summary>
        /// Replaced whole through the SortOrder property. Setting that property re-sorts and
        /// persists the order only while ColumnSortingEnabled is true.
        /// </summary>
        private ListViewSortOrder m_sortOrder = DefaultSortOrder;

        private ListViewCursorState m_cursorState;
        private bool m_resizeInProgress;
        private int m_resizingColumnNumber;
        /// <summary>
        /// Offset from the mouse-down X to the column's right edge (width minus X), so that width =
        /// offset + current X while dragging.
        /// </summary>
        private int m_columnResizeStartPoint;
        /// <summary>
        /// Width of the last column when the drag started. Shrinking the dragged column widens the
        /// last column by the same amount from this base.
        /// </summary>
        private int m_lastColumnWidth;
        private int m_currentColumnStartWidth;

        /// <summary>
        /// Floor applied when a width change comes from the native header. Dragging from a cell
        /// edge clamps at COLUMN_MIN_WIDTH (50) instead.
        /// </summary>
        public const int MinimumColumnWidth = 10;


        /// <summary>
        /// Column index to the width the user chose. ResizeColumn uses a stored entry as-is instead
        /// of measuring text.
        /// </summary>
        private readonly Dictionary<int, int> m_columnWidthHistory = new Dictionary<int, int>();
        public readonly HiddenColumns HiddenColumns = new HiddenColumns();

        /// <summary>
        /// Raised by ReDrawListView with the order just applied. Entry i holds the former index of
        /// the row now at position i.
        /// </summary>
        [Browsable(true)]
        public event ReOrderListViewHandler ReOrderListView;
        [Browsable(true)]
        public event EventHandler DeleteKeyPressed;

        /// <summary>
        /// Assigns the custom collection to the Items field. Because that field hides the base
        /// member, the custom Add, Insert and Remove logic runs only when code reaches Items
        /// through a MELMELIAListView-typed reference.
        /// </summary>
        public MELMELIAListView()
        {
            ReSelectOnAddRemove = true;
            DoubleBuffered = true;
            UpdateDefaultFlaggedFont();
            Items = new MelmeliaListViewItemCollection(this);
        }

        /// <summary>
        /// A null comparer removes the column's entry. It takes effect at the next sort, because
        /// OnSortChanged looks comparers up again each time.
        /// </summary>
        public void SetComparer(ColumnHeader header, IComparer<string> comparer)
        {
            if (m_comparers == null)
            {
                m_comparers = new Dictionary<ColumnHeader, IComparer<string>>();
            }

            if (comparer == null)
            {
                m_comparers.Remove(header);
            }
            else
            {
                m_comparers[header] = comparer;
            }
        }

        /// <summary>
        /// Base handling runs first. Ctrl+A selects every item only when MultiSelect is set. Ctrl+C
        /// copies nothing when the selection yields an empty string.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyData)
            {
                case Keys.A | Keys.Control:
                    if (MultiSelect)
                    {
                        foreach (ListViewItem item in Items)
                        {
                            item.Selected = true;
                        }
                    }

                    break;
                case Keys.Delete:
                    DeleteKeyPressed?.Invoke(this, EventArgs.Empty);

                    break;
                case Keys.C | Keys.Control:
                    {
                        string text = SelectedItemsToString();
                        if (!string.IsNullOrEmpty(text))
                        {
                            ClipboardUtils.TrySetText(this, text);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each sub-item is followed by a tab, including the last, and each row ends with a
        /// newline. Rows "a","b" and "c","d" give "a\tb\t\nc\td\t\n". An empty selection returns an
        /// empty string.
        /// </summary>
        private string SelectedItemsToString()
        {
            StringBuilder copyText = new StringBuilder();

            foreach (ListViewItem item in SelectedItems)
            {
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    copyText.Append(subItem.Text);
                    copyText.Append("\t");
                }
                copyText.Append("\n");
            }

            return copyText.ToString();
        }

        /// <summary>
        /// Does nothing while ControlUpdater.Updating is true or ReSelectOnAddRemove is off.
        /// Otherwise the old selection is always cleared, even when the index is out of range and
        /// nothing new is selected.
        /// </summary>
        private void SelectItem(int index)
        {
            if (!ControlUpdater.Updating && ReSelectOnAddRemove == true)
            {
                SelectedItems.Clear();

                if (index >= 0 && index < Items.Count)
                {
                    Items[index].Selected = true;
                    Items[index].EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Assigning SortOrder runs its setter, which re-sorts and saves the order.
        /// </summary>
        private void MELMELIAListViewColumnClick(Object sender, ColumnClickEventArgs e)
        {
            SortOrder = m_sortOrder.SortColumn(e.Column);
        }

        [Browsable(false)]
        public ListViewCursorState CursorState
        {
            get { return m_cursorState; }
            set
            {
                m_cursorState = value;

                switch (value)
                {
                    case ListViewCursorState.Resize:
                        Cursor = Cursors.VSplit;
                        break;
                    case ListViewCursorState.Sort:
                        Cursor = Cursors.Hand;
                        break;
                    default:
                        Cursor = Cursors.Default;
                        break;
                }
            }
        }

        /// <summary>
        /// Worked out lazily, and only once the handle exists and the control has a parent. Until
        /// then it stays null, which makes OnSortChanged skip saving. The first non-null value is
        /// cached, so later re-parenting does not change it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SettingsKey
        {
            get
            {
                if (m_settingsKey == null && IsHandleCreated && Parent != null)
                {
                    m_settingsKey = CommonApplicationSettings.GetControlString(this, null);
                }
                return m_settingsKey;
            }
            set { m_settingsKey = value; }
        }

        /// <summary>
        /// Hit-tests the current global mouse position, not an event's coordinates. Returns null
        /// once the control is disposed.
        /// </summary>
        public ListViewHitTestInfo GetHitInfo()
        {
            if (IsDisposed)
            {
                return null;
            }
            Point screenClient = PointToClient(Control.MousePosition);
            return HitTest(screenClient);
        }

        /// <summary>
        /// Nothing happens unless UserResizableCells is set. During a drag the width follows the
        /// mouse. With Shift or Control held the cursor is forced to Default, so no resize can
        /// start and normal multi-select clicks go through.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (UserResizableCells)
            {
                if (m_resizeInProgress)
                {
                    ColumnHeader resizedColumn = Columns[m_resizingColumnNumber];
                    // Width 100 with the mouse down at X=250 gives an offset of -150. At X=230 the
                    // width is 80, a widthDiff of -20.
                    int currentWidth = m_columnResizeStartPoint + e.X;

                    if (currentWidth < COLUMN_MIN_WIDTH)
                    {
                        currentWidth = COLUMN_MIN_WIDTH;
                    }

                    var widthDiff = currentWidth - m_currentColumnStartWidth;

                    var lastColumn = Columns[Columns.Count - 1];
                    // Only shrinking is compensated, and not when the last column is hidden. In
                    // the example above the last column grows by 20 to fill the gap.
                    if (widthDiff < 0 && !HiddenColumns.Contains(lastColumn.Index))
                    {
                        lastColumn.Width = m_lastColumnWidth - widthDiff;
                    }

                    resizedColumn.Width = currentWidth;
                }
                else if (ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control)
                {
                    CursorState = ListViewCursorState.Default;
                }
                else
                {
                    int columnNum;
                    // The column number is only kept while the cursor is in Resize state, so mouse
                    // down and up act on the column whose edge was hovered.
                    ResolveCursorState(e.X, out columnNum);
                    if (CursorState == ListViewCursorState.Resize)
                    {
                        m_resizingColumnNumber = columnNum;
                    }
                }

            }
        }

        /// <summary>
        /// While the resize cursor shows, the base handler is skipped, so the click starts a resize
        /// instead of changing the selection. A double click drops the stored width and re-measures
        /// the column from its text.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CursorState == ListViewCursorState.Resize)
            {
                if (e.Clicks == 1)
                {
                    m_resizeInProgress = true;
                    m_columnResizeStartPoint = Columns[m_resizingColumnNumber].Width - e.X;
                    m_currentColumnStartWidth = Columns[m_resizingColumnNumber].Width;
                    m_lastColumnWidth = Columns[Columns.Count - 1].Width;
                }
                else if (e.Clicks == 2)
                {
                    m_resizeInProgress = false;
                    ClearUserColumnSize(m_resizingColumnNumber);
                    ResizeColumn(m_resizingColumnNumber);
                }
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Ending a drag auto-sizes the last column, which can undo the widening done during the
        /// drag unless it has a stored width. It then records the dragged column's width as a user
        /// width.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (CursorState == ListViewCursorState.Resize)
            {
                if (m_resizeInProgress)
                {
                    m_resizeInProgress = false;
                    ResizeColumn(Columns.Count - 1);

                    StoreUserColumnSize(m_resizingColumnNumber, Columns[m_resizingColumnNumber].Width);
                }
            }
        }

        /// <summary>
        /// Item dragging is suppressed while the resize cursor shows, so an edge drag does not
        /// start a drag-and-drop.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (CursorState != ListViewCursorState.Resize)
            {
                base.OnItemDrag(e);
            }
        }

        /// <summary>
        /// The column is the hit sub-item's position within its item. Resize is chosen within 4
        /// pixels either side of that column's right edge: Left 100 and width 80 give X from 176 to
        /// 184. Any other position, or a miss, sets Default with columnNum 0.
        /// </summary>
        private void ResolveCursorState(int mouseX, out int columnNum)
        {
            var hitInfo = GetHitInfo();
            columnNum = 0;
            if (hitInfo != null && hitInfo.Item != null && hitInfo.SubItem != null)
            {
                var subItem = hitInfo.SubItem;
                columnNum = hitInfo.Item.SubItems.IndexOf(subItem);
                var columnWidth = Columns[columnNum].Width;
                if (columnNum < hitInfo.Item.SubItems.Count - 1)  //do not fire for last coloumn
                {
                    if (mouseX >= subItem.Bounds.Left + columnWidth - RESIZE_CURSOR_REGION &&
                        mouseX <= subItem.Bounds.Left + columnWidth + RESIZE_CURSOR_REGION)
                    {
                        CursorState = ListViewCursorState.Resize;
                        return;
                    }
                }
            }
            CursorState = ListViewCursorState.Default;
        }

        /// <summary>
        /// Returned object is meant for a using block, as ColumnButtonClick does around show and
        /// hide.
        /// </summary>
        public virtual IDisposable GetUpdater()
        {
            return new MELMELIAListViewUpdater(this);
        }

        /// <summary>
        /// Builds an identity order, swaps each selected row with its neighbour, then applies the
        /// order. With rows 0 to 4 and 1,2 selected, ShiftUp gives [1,2,0,3,4]. With 2,3 selected,
        /// ShiftDown gives [0,1,4,2,3]. The selection must not contain the first row for ShiftUp or
        /// the last row for ShiftDown, as the neighbour index would fall outside the list.
        /// </summary>
        public List<int> ShiftSelectedItems(ShiftDirection shiftDirection)
        {
            List<int> listViewOrder = new List<int>();

            for (int i = 0; i < this.Items.Count; i++)
            {
                listViewOrder.Add(i);
            }

            // Counts down from the last selected entry. In ShiftDown the foreach only drives the
            // count, and the actual row comes from SelectedItems[selectedCount].
            int selectedCount = SelectedItems.Count - 1;
            foreach (ListViewItem item in this.SelectedItems)
            {
                int temp;
                switch (shiftDirection)
                {
                    case ShiftDirection.ShiftUp:
                        temp = listViewOrder[item.Index - 1];
                        listViewOrder[item.Index - 1] = listViewOrder[item.Index];
                        listViewOrder[item.Index] = temp;
                        break;

                    //Have to move from bottom of file up to keep indexes correct
                    case ShiftDirection.ShiftDown:
                        temp = listViewOrder[SelectedItems[selectedCount].Index + 1];
                        listViewOrder[SelectedItems[selectedCount].Index + 1] =
                            listViewOrder[SelectedItems[selectedCount].Index];
                        listViewOrder[SelectedItems[selectedCount].Index] = temp;
                        break;
                }
                selectedCount--;
            }

            ReDrawListView(listViewOrder);
            return listViewOrder;
        }

        /// <summary>
        /// listViewOrder must be a permutation of the current indexes. Items are copied, cleared
        /// and re-added in that order, and Add goes through Insert, whose SelectItem call does
        /// nothing while ControlUpdater.Updating is true. The selected items are re-marked and the
        /// first is scrolled into view before ReOrderListView fires.
        /// </summary>
        public void ReDrawListView(List<int> listViewOrder)
        {
            using (new ListViewUpdater(this))
            using (new ControlUpdater())
            {
                var tempListView = new List<ListViewItem>(Items);
                Items.Clear();

                for (var index = 0; index < listViewOrder.Count; index++)
                {
                    var item = listViewOrder[index];
                    Items.Add(tempListView[item]);
                }
            }

            foreach (ListViewItem item in SelectedItems)
            {
                item.Selected = true;
            }

            if (SelectedItems.Count > 0)
            {
                SelectedItems[0].EnsureVisible();
            }

            ReOrderListView?.Invoke(listViewOrder);
        }

        /// <summary>
        /// Only acts in List view. Column 0 only ever widens, to the widest item text measured with
        /// the control's font, truncated to whole pixels.
        /// </summary>
        public void ResizeListColumn()
        {
            if (View != View.List)
            {
                return;
            }
            using (var graphics = this.CreateGraphics())
            {
                var width = Columns[0].Width;
                foreach (var item in Items)
                {
                    var size = graphics.MeasureString(item.Text, this.Font).Width;
                    if (size > width)
                    {
                        width = (int)size;
                    }
                }
                Columns[0].Width = width;
            }
        }

        #region Sorting

        /// <summary>
        /// Builds the sorter from both sort columns' comparers and sorts at once. The resulting
        /// order is saved under SettingsKey when one is available.
        /// </summary>
        private void OnSortChanged()
        {
            IComparer<string> comp1 = GetColumnComparer(m_sortOrder.Column1);
            IComparer<string> comp2 = GetColumnComparer(m_sortOrder.Column2);
            ListViewItemSorter = new ListViewSorter(m_sortOrder, comp1, comp2);
            Sort();
            if (SettingsKey != null)
            {
                CommonApplicationSettings.UpdateFormProperty(SettingsKey, nameof(SortOrder), SortOrder);
            }
        }

        /// <summary>
        /// Indexes outside the column range return null rather than a comparer.
        /// </summary>
        private IComparer<string> GetColumnComparer(int index)
        {
            if (index < 0 || index >= Columns.Count)
            {
                return null;
            }
            IComparer<string> comparer = null;
            if (m_comparers != null)
            {
                ColumnHeader header = Columns[index];
                m_comparers.TryGetValue(header, out comparer);
            }
            return comparer ?? NumStringComparer.Instance;
        }

        /// <summary>
        /// Enabling makes the header clickable, hooks the column click and sorts at once. Disabling
        /// only unhooks the click handler.
        /// </summary>
        [Browsable(true), DefaultValue(false)]
        public bool ColumnSortingEnabled
        {
            get { return m_columnSorting; }
            set
            {
                if (value)
                {
                    HeaderStyle = ColumnHeaderStyle.Clickable;
                    ColumnClick += MELMELIAListViewColumnClick;
                    OnSortChanged();
                }
                else
                {
                    ColumnClick -= MELMELIAListViewColumnClick;
                }
                m_columnSorting = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListViewSortOrder SortOrder
        {
            get { return m_sortOrder; }
            set
            {
                m_sortOrder = value;
                if (ColumnSortingEnabled)
                {
                    OnSortChanged();
                }
            }
        }

        #endregion

        #region Column Resizing

        /// <summary>
        /// Lazy sequence, one menu item per column. The column index goes in Tag, and the item is
        /// checked when the column is not hidden. Each item's Click and Paint handlers are hooked
        /// to this control.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetColumnSelectorMenuItems()
        {
            foreach (ColumnHeader header in Columns)
            {
                var item = new ToolStripMenuItem(header.Text) { Tag = header.Index, Checked = !HiddenColumns.Contains(header.Index) };
                item.Click += ColumnButtonClick;
                item.Paint += ColumnButtonPaint;

                yield return item;
            }
        }

        /// <summary>
        /// Hidden columns are forced back to zero width first. Passing true discards all user
        /// widths so every visible column is measured again.
        /// </summary>
        public void ResizeColumns(bool overrideSetWidths = false)
        {
            HideColumns();

            if (overrideSetWidths)
            {
                m_columnWidthHistory.Clear();
            }

            foreach (ColumnHeader column in Columns)
            {
                if (!HiddenColumns.Contains(column.Index))
                {
                    ResizeColumn(column);
                }
            }
        }

        public void ResizeColumn(int index)
        {
            if (!HiddenColumns.Contains(index))
            {
                ResizeColumn(Columns[index]);
            }
        }

        /// <summary>
        /// A stored user width wins over measuring. Otherwise the widest of the header text and
        /// each cell's text, measured in the item's own font, plus 6 pixels is used. For column 0,
        /// when a small image list is set and any item has an image, every cell also gets image
        /// width × (IndentCount+1): header 40, cell 70, 16-pixel images and indent 1 give 70+32+6 =
        /// 108.
        /// </summary>
        public virtual void ResizeColumn(ColumnHeader column)
        {
            if (m_columnWidthHistory.TryGetValue(column.Index, out int width)) //Take size from use instead...
            {
                column.Width = width;
            }
            else
            {
                var colWidth = TextRenderer.MeasureText(column.Text, Font).Width;
                var measureCaptionAsWellAsText = column.Index == 0 && SmallImageList != null && Items.Any(x => x.SubItems.Count > column.Index && x.ImageIndex != -1);
                foreach (ListViewItem item in Items)
                {
                    if (item.SubItems.Count > column.Index)
                    {
                        var itemColWidth = TextRenderer.MeasureText(item.SubItems[column.Index].Text, item.Font).Width;

                        if (measureCaptionAsWellAsText)
                        {
                            itemColWidth += (SmallImageList.ImageSize.Width * (item.IndentCount + 1));
                        }

                        if (itemColWidth > colWidth)
                        {
                            colWidth = itemColWidth;
                        }
                    }
                }
                column.Width = colWidth + 6;
            }
        }

        #endregion

        #region Column Hider

        /// <summary>
        /// Ignored for hidden columns. Otherwise the width is also stored, so later auto-sizing
        /// keeps it.
        /// </summary>
        public void SetColumnWidth(int index, int width)
        {
            if (!HiddenColumns.Contains(index))
            {
                Columns[index].Width = width;
                StoreUserColumnSize(index, width);
            }
        }

        public bool UserResizedColumn(int index)
        {
            return m_columnWidthHistory.ContainsKey(index);
        }

        /// <summary>
        /// Out-of-range indexes are ignored. The width before hiding is recorded only the first
        /// time, so hiding twice does not lose it to the zero width.
        /// </summary>
        public void HideColumn(int columnIndex)
        {
            if (columnIndex < Columns.Count && columnIndex > -1)
            {
                if (!HiddenColumns.Contains(columnIndex))
                {
                    HiddenColumns.Add(new HiddenColumn(columnIndex, Columns[columnIndex].Width));
                }
                Columns[columnIndex].Width = 0;
            }
        }

        /// <summary>
        /// Restores the width saved when the column was hidden, then removes its hidden entry.
        /// </summary>
        public void ShowColumn(int columnIndex)
        {
            if (columnIndex < Columns.Count && columnIndex > -1 && HiddenColumns[columnIndex] != null)
            {
                Columns[columnIndex].Width = HiddenColumns[columnIndex].Width;
                HiddenColumns.Remove(columnIndex);
            }
        }

        /// <summary>
        /// Hidden columns are held at zero by cancelling the change. A width under 10 is cancelled
        /// at 10. In both non-hidden cases the resulting width is stored as a user width.
        /// </summary>
        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            if (HiddenColumns.Contains(e.ColumnIndex))
            {
                e.NewWidth = 0;
                e.Cancel = true;
            }
            else
            {
                if (e.NewWidth < MinimumColumnWidth)
                {
                    e.NewWidth = MinimumColumnWidth;
                    e.Cancel = true;
                }
                StoreUserColumnSize(e.ColumnIndex, e.NewWidth);
            }
            base.OnColumnWidthChanging(e);
        }

        //Insures the columns have correct checkmarks when reopened
        private void ColumnButtonPaint(object sender, PaintEventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            int columnIndex = (int)item.Tag;
            item.Checked = !HiddenColumns.Contains(columnIndex);
        }

        /// <summary>
        /// The check state is flipped first and then decides the action: checked shows the column,
        /// unchecked hides it.
        /// </summary>
        private void ColumnButtonClick(object sender, EventArgs e)
        {
            using (GetUpdater())
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                int columnIndex = (int)item.Tag;

                item.Checked = !item.Checked;
                if (item.Checked)
                {
                    ShowColumn(columnIndex);
                }
                else
                {
                    HideColumn(columnIndex);
                }
            }
        }

        /// <summary>
        /// Reapplies zero width to every recorded hidden column. The widths saved at first hiding
        /// are kept.
        /// </summary>
        private void HideColumns()
        {
            foreach (HiddenColumn hiddenColumn in HiddenColumns)
            {
                HideColumn(hiddenColumn.Index);
            }
        }

        #endregion

        #region User Column Sizes

        // Store users special sizes
        private void StoreUserColumnSize(int columnIndex, int width)
        {
            m_columnWidthHistory[columnIndex] = width;
        }

        private void ClearUserColumnSize(int columnIndex)
        {
            m_columnWidthHistory.Remove(columnIndex);
        }

        #endregion

        #region Flagged items

        /// <summary>
        /// Falls back to a bold copy of the control's font when none has been set.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        public Font FlaggedItemFont
        {
            get { return m_flaggedItemFont ?? m_defaultFlaggedItemFont; }
            set { m_flaggedItemFont = value; }
        }

        /// <summary>
        /// Serialized only when a font was set and differs from the bold default.
        /// </summary>
        private bool ShouldSerializeFlaggedItemFont()
        {
            return m_flaggedItemFont?.Equals(m_defaultFlaggedItemFont) == false;
        }

        private void ResetFlaggedItemFont()
        {
            m_flaggedItemFont = null;
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color FlaggedItemForeColor
        {
            // Red unless a colour has been set.
            get { return m_flaggedItemForeColour ?? DefaultFlaggedItemForeColour; }
            set { m_flaggedItemForeColour = value; }
        }

        private bool ShouldSerializeFlaggedItemForeColor()
        {
            return m_flaggedItemForeColour.HasValue && m_flaggedItemForeColour != DefaultFlaggedItemForeColour;
        }

        private void ResetFlaggedItemForeColor()
        {
            m_flaggedItemForeColour = null;
        }

        private static readonly Color DefaultFlaggedItemForeColour = Color.Red;

        [Browsable(true)]
        [Category("Appearance")]
        public Color FlaggedItemBackColor
        {
            // With no colour set, follows the control's current BackColor.
            get { return m_flaggedItemBackColour ?? BackColor; }
            set { m_flaggedItemBackColour = value; }
        }

        private bool ShouldSerializeFlaggedItemBackColor()
        {
            return m_flaggedItemBackColour.HasValue && m_flaggedItemBackColour != BackColor;
        }

        private void ResetFlaggedItemBackColor()
        {
            m_flaggedItemBackColour = null;
        }

        /// <summary>
        /// Rebuilds the bold default so flagged items pick up the new font. Items already styled
        /// keep their old font until RefreshItem runs again.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateDefaultFlaggedFont();
        }

        private void UpdateDefaultFlaggedFont()
        {
            m_defaultFlaggedItemFont = new Font(Font, FontStyle.Bold);
        }

        #endregion

        /// <summary>
        /// Hook called after each item is added through Insert or AddRange, following styling and
        /// reselection.
        /// </summary>
        protected virtual void ItemAdded(ListViewItem item)
        {
        }

        /// <summary>
        /// Hook called after removal through Remove or RemoveAt, once the previous row has been
        /// reselected.
        /// </summary>
        protected virtual void ItemRemoved(ListViewItem item)
        {
        }

        public new MelmeliaListViewItemCollection Items;

        public class MelmeliaListViewItemCollection : ListView.ListViewItemCollection, IEnumerable<ListViewItem>
        {
            private readonly MELMELIAListView m_parent;

            public MelmeliaListViewItemCollection(MELMELIAListView owner) : base(owner)
            {
                m_parent = owner;
            }

            /// <summary>
            /// Removes by the item's current index, so the item must belong to this list.
            /// </summary>
            public void Remove(ListViewItem lvi)
            {
                int removeIndex = lvi.Index;
                RemoveAt(removeIndex);
            }

            /// <summary>
            /// Removing index 3 selects index 2. Removing index 0 selects the new first row, if
            /// there is one.
            /// </summary>
            public void RemoveAt(int index)
            {
                var item = this[index];
                base.RemoveAt(index);
                // Reselect previous index
                m_parent.SelectItem(index == 0 ? 0 : index - 1);
                m_parent.ItemRemoved(item);
            }

            /// <summary>
            /// A null item is returned without being added. Otherwise the item is appended via
            /// Insert, which names, styles and selects it.
            /// </summary>
            public new ListViewItem Add(ListViewItem lvi)
            {
                if (lvi != null)
                {
                    Insert(Count, lvi);
                }
                return lvi;
            }

            /// <summary>
            /// An item with no Name takes its Text as the Name.
            /// </summary>
            private static void SetItemName(ListViewItem lvi)
            {
                if (string.IsNullOrEmpty(lvi.Name))
                {
                    lvi.Name = lvi.Text;
                }
            }

            public new ListViewItem Add(string str)
            {
                MELMELIAListViewItem item = new MELMELIAListViewItem(str) { Name = str };
                return Add(item);
            }

            /// <summary>
            /// All items are named and added in one base call, and only then styled, since styling
            /// needs the owning list. With select set, each SelectItem clears the previous
            /// selection, so only the last item ends up selected.
            /// </summary>
            public void AddRange(ListViewItem[] items, bool select = false)
            {
                foreach (ListViewItem item in items)
                    SetItemName(item);
                base.AddRange(items);
                foreach (ListViewItem item in items)
                {
                    if (item is MELMELIAListViewItem melmeliaListViewItem)
                    {
                        melmeliaListViewItem.RefreshItem();
                    }
                    if (select)
                    {
                        m_parent.SelectItem(item.Index);
                    }

                    m_parent.ItemAdded(item);
                }
            }

            public void AddRange(IEnumerable<ListViewItem> items, bool select = false)
            {
                AddRange(items.ToArray(), select);
            }

            /// <summary>
            /// Styling runs after insertion because RefreshItem does nothing until the item has a
            /// MELMELIAListView. SelectItem is always attempted here, subject to its own Updating
            /// and ReSelectOnAddRemove checks.
            /// </summary>
            public new ListViewItem Insert(int index, ListViewItem lvi)
            {
                SetItemName(lvi);
                base.Insert(index, lvi);
                if (lvi is MELMELIAListViewItem melmeliaListViewItem)
                {
                    melmeliaListViewItem.RefreshItem();
                }
                m_parent.SelectItem(lvi.Index);
                m_parent.ItemAdded(lvi);
                return lvi;
            }

            /// <summary>
            /// OfType walks the collection through the non-generic IEnumerable, so this typed
            /// enumerator does not call itself again.
            /// </summary>
            new public IEnumerator<ListViewItem> GetEnumerator()
            {
                return this.OfType<ListViewItem>().GetEnumerator();
            }
        }
    }
}
