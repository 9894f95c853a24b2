/*
 * A WinForms ListView that adds column sorting through per-column string comparers, user column
 * resizing by dragging near column borders with remembered widths, hidden columns held at zero
 * width, key shortcuts, row tooltips, flagged-item appearance settings and custom header drawing
 * with sort arrows. Item adds and removes go through the nested collection, which names items,
 * refreshes MELMELIAListViewItem instances, reselects near the change and calls the ItemAdded and
 * ItemRemoved hooks. A sort order change builds a new ListViewSorter, sorts, and saves the order
 * through FormSettings. Mouse move, down and up share the resize fields: move picks the cursor
 * state and column, down records the starting widths, and up ends the drag and stores the width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.WinForms;

namespace MELMELIA.Controls.Lists
{
    public class MELMELIAListView : ListView
    {
        /// <summary>
        /// Starting value of m_sortOrder, and the order passed as the previous one when sorting is
        /// switched on.
        /// </summary>
        public static readonly ListViewSortOrder DefaultSortOrder = new ListViewSortOrder(0, true, -1, true);

        /// <summary>
        /// Hides the base Items so adds and removes go through MelmeliaListViewItemCollection and
        /// its reselection.
        /// </summary>
        public MelmeliaListViewItemCollection Items;

        /// <summary>
        /// The CursorState setter changes the Cursor only for Resize, Sort and Default;
        /// VerticalSpace leaves the cursor as it was.
        /// </summary>
        public enum ListViewCursorState
        {
            Default,
            Resize,
            Sort,
            /// <summary>Over the space below the last row (this list view does not report it).</summary>
            VerticalSpace,
            /// <summary>
            /// An alias with the same value as Resize, so the two compare equal.
            /// </summary>
            ResizableColumn = Resize,
        }

        public enum ShiftDirection
        {
            ShiftUp,
            ShiftDown
        }

        /// <summary>
        /// Each read of these properties builds a new VisualStyleRenderer, and building one fails
        /// where visual styles are unsupported; that is why OnDrawColumnHeader checks
        /// VisualStyleRenderer.IsSupported first.
        /// </summary>
        private static VisualStyleRenderer m_selectedRenderer => new VisualStyleRenderer(VisualStyleElement.Header.Item.Hot);
        private static VisualStyleRenderer m_unselectedRenderer => new VisualStyleRenderer(VisualStyleElement.Header.Item.Normal);

        private static VisualStyleRenderer m_sortAscendingRenderer => new VisualStyleRenderer(VisualStyleElement.Header.SortArrow.SortedUp);
        private static VisualStyleRenderer m_sortDescendingRenderer => new VisualStyleRenderer(VisualStyleElement.Header.SortArrow.SortedDown);

        private ListViewSortOrder m_sortOrder = DefaultSortOrder;
        /// <summary>
        /// Created lazily by SetComparer. While it is null or lacks a column, that column sorts
        /// with NumStringComparer.
        /// </summary>
        private Dictionary<ColumnHeader, IComparer<string>> m_comparers = null;
        private bool m_columnSorting = false;
        /// <summary>
        /// The header area where the sort arrow was last drawn. OnSortChanged invalidates it so
        /// that the old arrow is cleared.
        /// </summary>
        private Rectangle m_lastSortHeaderBounds;

        /// <summary>
        /// Column index to width chosen by the user. ResizeColumn uses a stored width instead of
        /// measuring the column.
        /// </summary>
        private readonly Dictionary<int, int> m_columnWidthHistory = new Dictionary<int, int>();

        [Browsable(true)]
        public event ReOrderListViewHandler ReOrderListView;

        [Browsable(true)]
        [DefaultValue(true)]
        public bool ReSelectOnAddRemove { get; set; }

        /// <summary>
        /// Gates only the border-dragging code in OnMouseMove. While it is false, the cursor state
        /// is never changed by mouse moves.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool UserResizableCells { get; set; }

        [Browsable(false)]
        public ListViewCursorState CursorState
        {
            get => m_cursorState;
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

                    case ListViewCursorState.Default:
                        Cursor = Cursors.Default;
                        break;
                }
            }
        }

        private ListViewCursorState m_cursorState;
        private bool m_resizeInProgress;
        /// <summary>
        /// Set during mouse moves whenever the cursor resolves to Resize, and read by the next
        /// mouse down.
        /// </summary>
        private int m_resizingColumnNumber;
        /// <summary>
        /// Column width minus the mouse X at press, so adding the current X gives the new width.
        /// </summary>
        private int m_columnResizeStartPoint;
        /// <summary>
        /// Width of the last column at press. A narrowing drag gives the lost width to this column.
        /// </summary>
        private int m_lastColumnWidth;
        private int m_currentColumnStartWidth;


        /// <summary>
        /// Turning sorting on makes the header clickable, hooks column clicks and sorts at once
        /// with the current order.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ColumnSortingEnabled
        {
            get => m_columnSorting;
            set
            {
                if (value)
                {
                    HeaderStyle = ColumnHeaderStyle.Clickable;
                    ColumnClick += MELMELIAListViewColumnClick;
                    OnSortChanged(DefaultSortOrder);
                }
                else
                {
                    ColumnClick -= MELMELIAListViewColumnClick;
                }
                m_columnSorting = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool DisplaySortArrows { get; set; }

        /// <summary>
        /// Kept out of designer serialization; it is persisted through FormSettings in
        /// OnSortChanged instead. While sorting is off, the value is only stored and nothing is
        /// re-sorted or saved.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListViewSortOrder SortOrder
        {
            get => m_sortOrder;
            set
            {
                var oldSort = m_sortOrder;
                m_sortOrder = value;
                if (ColumnSortingEnabled)
                {
                    OnSortChanged(oldSort);
                }
            }
        }

        [Browsable(true), Category("Appearance")]
        public Font FlaggedItemFont
        {
            // Unless a font is set explicitly, this returns the bold variant of the current Font.
            get => m_flaggedItemFont ?? m_defaultFlaggedItemFont;
            set => m_flaggedItemFont = value;
        }

        /// <summary>
        /// The designer calls ShouldSerialize and Reset methods by naming convention. A font is
        /// written only when one was set and it differs from the bold default.
        /// </summary>
        private bool ShouldSerializeFlaggedItemFont() => m_flaggedItemFont?.Equals(m_defaultFlaggedItemFont) == false;

        private void ResetFlaggedItemFont()
        {
            m_flaggedItemFont = null;
        }

        private Font m_flaggedItemFont;
        private Font m_defaultFlaggedItemFont;

        [Browsable(true), Category("Appearance")]
        public Color FlaggedItemForeColor
        {
            // Falls back to red when no colour has been set.
            get => m_flaggedItemForeColour ?? DefaultFlaggedItemForeColour;
            set => m_flaggedItemForeColour = value;
        }

        private bool ShouldSerializeFlaggedItemForeColor() => m_flaggedItemForeColour?.Equals(DefaultFlaggedItemForeColour) == false;

        private void ResetFlaggedItemForeColor()
        {
            m_flaggedItemForeColour = null;
        }

        private static readonly Color DefaultFlaggedItemForeColour = Color.Red;
        private Color? m_flaggedItemForeColour = null;

        [Browsable(true), Category("Appearance")]
        public Color FlaggedItemBackColor
        {
            // With no colour set, this follows the control's BackColor, including later changes to
            // it.
            get => m_flaggedItemBackColour ?? BackColor;
            set => m_flaggedItemBackColour = value;
        }

        private bool ShouldSerializeFlaggedItemBackColor() => m_flaggedItemBackColour?.Equals(BackColor) == false;

        private void ResetFlaggedItemBackColor()
        {
            m_flaggedItemBackColour = null;
        }

        private Color? m_flaggedItemBackColour;

        /// <summary>
        /// This shadows the base property. Only the control's own ToolTip logic in OnMouseHover
        /// reads it.
        /// </summary>
        public bool ShowItemToolTips { get; set; }

        [Browsable(true)]
        public event EventHandler DeleteKeyPressed;

        [Browsable(true)]
        public event EventHandler EnterKeyPressed;

        /// <summary>
        /// Lower limit for header drags, applied in OnColumnWidthChanging.
        /// </summary>
        public const int MinimumColumnWidth = 10;
        /// <summary>
        /// Pixels on each side of a column's right edge that count as its resize border.
        /// </summary>
        private const int RESIZE_CURSOR_REGION = 4;
        /// <summary>
        /// Lower limit for drags in the item area, applied in OnMouseMove.
        /// </summary>
        private const int COLUMN_MIN_WIDTH = 50;
        private ToolTip m_rowToolTip = new ToolTip();
        /// <summary>
        /// The item the tooltip was last shown for, so hovering again over the same item does not
        /// re-show it.
        /// </summary>
        private ListViewItem m_tooltipItem;

        public readonly HiddenColumns HiddenColumns = new HiddenColumns();

        /// <summary>
        /// UpdateDefaultFlaggedFont runs before anything reads FlaggedItemFont. OwnerDraw is needed
        /// for OnDrawColumnHeader to run, while items and subitems still draw the default way.
        /// </summary>
        public MELMELIAListView()
        {
            ReSelectOnAddRemove = true;
            DoubleBuffered = true;
            UpdateDefaultFlaggedFont();
            Items = new MelmeliaListViewItemCollection(this);
            // Mono's item collections keep their own store, so the list itself (its layout) is pointed at this one.
            var store = typeof(ListView).GetField("items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // If no such field exists, or its type cannot hold this collection, the base list
            // keeps its own collection and nothing changes.
            if (store != null && store.FieldType.IsInstanceOfType(Items)) store.SetValue(this, Items);
            OwnerDraw = true;
        }

        /// <summary>
        /// Comparers are keyed by the ColumnHeader object. A null comparer removes the entry, so
        /// the column falls back to NumStringComparer. The change takes effect at the next
        /// OnSortChanged, not at once.
        /// </summary>
        public void SetComparer(ColumnHeader header, IComparer<string> comparer)
        {
            m_comparers ??= new Dictionary<ColumnHeader, IComparer<string>>();
            if(comparer == null)
            {
                m_comparers.Remove(header);
                return;
            }

            m_comparers[header] = comparer;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // KeyData must match exactly, so Shift+Delete or Ctrl+Shift+C match no case.
            switch (e.KeyData)
            {
                case Keys.Delete:
                    DeleteKeyPressed?.Invoke(this, EventArgs.Empty);
                    break;

                case Keys.Return:
                    EnterKeyPressed?.Invoke(this, EventArgs.Empty);
                    break;

                case Keys.A | Keys.Control:
                {
                    // Ctrl+A selects every item only when multiple selection is allowed.
                    if (MultiSelect == false)
                    {
                        break;
                    }

                    foreach (ListViewItem item in Items)
                    {
                        item.Selected = true;
                    }

                    break;
                }
                case Keys.C | Keys.Control:
                {
                    // An empty selection gives an empty string, so the clipboard is left
                    // untouched.
                    var selectionString = SelectedItemsToString();
                    if (string.IsNullOrEmpty(selectionString) == false)
                    {
                        ClipboardUtils.TrySetText(this, selectionString);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Every subitem, the last one included, is followed by a tab, and each row ends with "\n".
        /// A row with texts "a" and "b" gives "a\tb\t\n".
        /// </summary>
        private string SelectedItemsToString()
        {
            var sb = new StringBuilder();
            foreach (ListViewItem item in SelectedItems)
            {
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    sb.Append(subItem.Text);
                    sb.Append("\t");
                }
                sb.Append("\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// This is skipped inside a ControlUpdater scope or when reselection is off. Otherwise the
        /// selection is cleared even when index is out of range. Removing the only item calls this
        /// with 0 on an empty list, which leaves nothing selected.
        /// </summary>
        private void SelectItem(int index)
        {
            if (ControlUpdater.Updating || ReSelectOnAddRemove == false)
            {
                return;
            }

            SelectedItems.Clear();

            if (index < 0 || index >= Items.Count)
            {
                return;
            }

            Items[index].Selected = Items[index].Focused = true;
            Items[index].EnsureVisible();
        }

        /// <summary>
        /// The result goes through the SortOrder property, so its setter re-sorts and saves the
        /// order.
        /// </summary>
        private void MELMELIAListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortOrder = m_sortOrder.SortColumn(e.Column);
        }

        /// <summary>
        /// Returns null once the control is disposed.
        /// </summary>
        public ListViewHitTestInfo GetHitInfo(Point mousePos = default)
        {
            if (IsDisposed)
            {
                return null;
            }

            //use the control position if we're not given one (this will work even if we're not captured)
            Point p = mousePos == default ? PointToClient(MousePosition) : mousePos;

            //go grab some data about the mouse hit
            return HitTest(p);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            if (ShowItemToolTips == false)
            {
                return;
            }

            Point mousePos = PointToClient(MousePosition);
            ListViewItem item = GetItemAt(mousePos.X, mousePos.Y);

            if (m_tooltipItem != item)
            {
                m_tooltipItem = item;
                string tip = item?.ToolTipText;
                if (string.IsNullOrEmpty(tip) == false)
                {
                    var listItem = item as MELMELIAListViewItem;
                    m_rowToolTip.ToolTipTitle = listItem?.ToolTipTitle;
                    // Shown 22 pixels below the pointer. The title comes from MELMELIAListViewItem
                    // and is null for plain items.
                    m_rowToolTip.Show(tip, this, new Point(mousePos.X, mousePos.Y + 22));
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_rowToolTip.Hide(this);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs me)
        {
            ListViewItem item = GetItemAt(me.X, me.Y);

            // The tooltip is hidden over empty space and over items whose text is empty.
            if (string.IsNullOrEmpty(item?.Text))
            {
                m_rowToolTip.Hide(this);
            }

            base.OnMouseMove(me);

            //The user column sizing section
            if (UserResizableCells == false)
            {
                return;
            }

            if (m_resizeInProgress)
            {
                var columnHeader = Columns[m_resizingColumnNumber];

                // Worked case: a column 100 wide pressed at X=300 gives a start point of -200.
                // Moving to X=280 gives 80, and moving to X=230 gives 30, which is raised to 50.
                int resultSize = m_columnResizeStartPoint + me.X;
                if (resultSize < COLUMN_MIN_WIDTH)
                {
                    resultSize = COLUMN_MIN_WIDTH;
                }

                int sizeDiff = resultSize - m_currentColumnStartWidth;

                var lastColumn = Columns[Columns.Count - 1];

                // Only a narrowing drag changes the last column. With sizeDiff -20 it gets its
                // width at press plus 20, which keeps the total width steady. A hidden last column
                // stays at zero.
                if (sizeDiff < 0 && this.HiddenColumns.Contains(lastColumn.Index) == false)
                {
                    lastColumn.Width = m_lastColumnWidth - sizeDiff;
                }

                columnHeader.Width = resultSize;
            }
            else
            {
                // Holding exactly Shift or Control turns resize detection off.
                if (ModifierKeys != Keys.Shift && ModifierKeys != Keys.Control)
                {
                    ResolveCursorState(me.X, out int columnNum);

                    //check to see if we've resolved the resize case
                    if (CursorState == ListViewCursorState.Resize)
                    {
                        m_resizingColumnNumber = columnNum;
                    }
                }
                else
                {
                    CursorState = ListViewCursorState.Default;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs me)
        {
            // In Resize state the base handler is not called, so a press on a border does not
            // change the selection.
            if (CursorState == ListViewCursorState.Resize)
            {
                if (me.Clicks == 1)
                {
                    m_resizeInProgress = true;
                    m_columnResizeStartPoint = Columns[m_resizingColumnNumber].Width - me.X;
                    m_currentColumnStartWidth = Columns[m_resizingColumnNumber].Width;
                    m_lastColumnWidth = Columns[Columns.Count - 1].Width;
                }
                else if (me.Clicks == 2)
                {
                    m_resizeInProgress = false;
                    ClearUserColumnSize(m_resizingColumnNumber);
                    ResizeColumn(m_resizingColumnNumber);
                }
            }
            else
            {
                base.OnMouseDown(me);
            }
        }

        protected override void OnMouseUp(MouseEventArgs me)
        {
            base.OnMouseUp(me);
            if (CursorState == ListViewCursorState.Resize && m_resizeInProgress)
            {
                m_resizeInProgress = false;
                // The last column is resized again (to its stored width, or measured), and the
                // dragged column's width is stored so later ResizeColumns calls keep it.
                ResizeColumn(Columns.Count - 1);
                StoreUserColumnSize(m_resizingColumnNumber, Columns[m_resizingColumnNumber].Width);
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Keeps a border drag from starting an item drag.
            if (CursorState != ListViewCursorState.Resize)
            {
                base.OnItemDrag(e);
            }
        }

        private void ResolveCursorState(int mouseX, out int columnNum)
        {
            // The hit test uses the current mouse position, while mouseX comes from the event.
            var hitInfo = GetHitInfo();

            columnNum = 0; //deal with the controls being dynamic here.

            if (hitInfo != null && hitInfo.Item != null && hitInfo.SubItem != null)
            {
                ListViewItem.ListViewSubItem lsv = hitInfo.SubItem;
                // The column is the index of the hit subitem in its row, so the cursor can become
                // Resize only over a row that has a subitem there.
                columnNum = hitInfo.Item.SubItems.IndexOf(lsv);

                //create a couple of size markers.
                int subItemRightBoundary = Columns[columnNum].Width;

                //only do this for all but the last item
                if (columnNum < hitInfo.Item.SubItems.Count - 1)
                {
                    // The border is at the subitem's left plus the column width. With left 100 and
                    // width 80, X from 176 to 184 gives Resize.
                    if (mouseX >= lsv.Bounds.Left + subItemRightBoundary - RESIZE_CURSOR_REGION &&
                        mouseX <= lsv.Bounds.Left + subItemRightBoundary + RESIZE_CURSOR_REGION)
                    {
                        CursorState = ListViewCursorState.Resize;
                        return;
                    }
                }
            }

            CursorState = ListViewCursorState.Default;
        }

        /// <summary>
        /// Virtual so subclasses can supply their own update scope. ColumnButtonClick wraps show
        /// and hide in it.
        /// </summary>
        public virtual IDisposable GetUpdater()
        {
            return new MELMELIAListViewUpdater(this);
        }
        //Shifting
        public List<int> ShiftSelectedItems(ShiftDirection shiftDirection)
        {
            List<int> listViewOrder = new List<int>();

            for (int index = 0; index < Items.Count; index++)
            {
                listViewOrder.Add(index);
            }

            // Shifting down walks the selection from last to first, so neighbouring selected items
            // do not overtake each other.
            int orderedListViewItemIndex = SelectedItems.Count - 1;

            foreach (ListViewItem selectedItem in SelectedItems)
            {
                switch (shiftDirection)
                {
                    case ShiftDirection.ShiftUp:
                        int tmp = listViewOrder[selectedItem.Index - 1];
                        listViewOrder[selectedItem.Index - 1] = listViewOrder[selectedItem.Index];
                        listViewOrder[selectedItem.Index] = tmp;
                        break;

                    case ShiftDirection.ShiftDown:
                        // Worked case: with four items and 1 and 2 selected, shifting down swaps 2
                        // and 3 to give [0,1,3,2], then swaps 1 and 2 to give [0,3,1,2].
                        tmp = listViewOrder[SelectedItems[orderedListViewItemIndex].Index + 1];
                        listViewOrder[SelectedItems[orderedListViewItemIndex].Index + 1] = listViewOrder[SelectedItems[orderedListViewItemIndex].Index];
                        listViewOrder[SelectedItems[orderedListViewItemIndex].Index] = tmp;
                        break;
                }
                orderedListViewItemIndex--;
            }

            ReDrawListView(listViewOrder);

            return listViewOrder;
        }

        public void ReDrawListView(List<int> listViewOrder)
        {

            // The adds run inside a ControlUpdater scope, and SelectItem returns early while
            // ControlUpdater.Updating is set. Each add still calls RefreshItem and ItemAdded.
            // Clear is the base method, so ItemRemoved is not called.
            using (new ListViewUpdater(this))
            using (new ControlUpdater())
            {
                List<ListViewItem> originalItems = new List<ListViewItem>(Items);
                Items.Clear();
                foreach (int order in listViewOrder)
                {
                    Items.Add(originalItems[order]);
                }
            }

            // The same item objects are added back, so their Selected flags carry over. These
            // lines set selection again and scroll the first selected item into view.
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
        /// Only in List view: widens column 0 to the widest item text, and never makes it narrower
        /// than it is. The list needs at least one column.
        /// </summary>
        public void ResizeListColumn()
        {
            if (View != View.List)
            {
                return;
            }

            using (Graphics g = CreateGraphics())
            {
                int maxWidth = Columns[0].Width;

                foreach (ListViewItem item in Items)
                {
                    int currentWidth = (int)g.MeasureString(item.Text, Font).Width;

                    if (currentWidth > maxWidth)
                    {
                        maxWidth = currentWidth;
                    }
                }
                Columns[0].Width = maxWidth;
            }
        }

        private void OnSortChanged(ListViewSortOrder oldSort)
        {
            // An old order with no primary column (-1) drew no arrow, so there is nothing to
            // invalidate.
            if(oldSort.Column1 != -1)
            {
                this.Invalidate(m_lastSortHeaderBounds, true);
            }

            IComparer<string> primaryComparer = GetColumnComparer(m_sortOrder.Column1);
            // An out-of-range column, such as -1, gives a null comparer for that level.
            IComparer<string> secondaryComparer = GetColumnComparer(m_sortOrder.Column2);

            ListViewItemSorter = new ListViewSorter(m_sortOrder, primaryComparer, secondaryComparer);
            Sort();

            FormSettings.SaveControlProperty(this, nameof(SortOrder), SortOrder);
        }

        private IComparer<string> GetColumnComparer(int index)
        {
            if(index < 0 || index >= Columns.Count)
            {
                return null;
            }

            IComparer<string> comparer = null;

            if(m_comparers != null)
            {
                var column = Columns[index];
                m_comparers.TryGetValue(column, out comparer);
            }

            return comparer ?? NumStringComparer.Instance;
        }

        public bool AnyUserResizedColumns => m_columnWidthHistory.Any();

        /// <summary>
        /// An iterator, so each enumeration builds new menu items. Tag holds the column index that
        /// the handlers read.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetColumnSelectorMenuItems()
        {
            foreach (var c in Columns.OfType<ColumnHeader>())
            {
                var button = new ToolStripMenuItem(c.Text)
                {
                    Tag = c.Index,
                    Checked = HiddenColumns.Contains(c.Index) == false
                };
                button.Click += ColumnButtonClick;
                button.Paint += ColumnButtonPaint;

                yield return button;
            }
        }

        public void ResizeColumns(bool overrideSetWidths = false)
        {
            // Hidden columns are set back to zero width first. overrideSetWidths forgets all user
            // widths, so every visible column is measured again.
            HideColumns();

            if (overrideSetWidths)
            {
                m_columnWidthHistory.Clear();
            }

            foreach (ColumnHeader col in Columns)
            {
                if (HiddenColumns.Contains(col.Index))
                {
                    continue;
                }

                ResizeColumn(col);
            }
        }

        public void ResizeColumn(int index)
        {
            if (HiddenColumns.Contains(index) == false)
            {
                ResizeColumn(Columns[index]);
            }
        }

        /// <summary>
        /// A stored user width wins. Otherwise the width is the widest of the header text and each
        /// subitem text in its item's font, plus 6 pixels of padding.
        /// </summary>
        public virtual void ResizeColumn(ColumnHeader column)
        {
            //first check to see if we've manually set a column width for a particular item prior to doing a full resize.
            if (m_columnWidthHistory.TryGetValue(column.Index, out var newColumnSize))
            {
                column.Width = newColumnSize;
                return;
            }

            int width = TextRenderer.MeasureText(column.Text, Font).Width;
            // Icon space is added only to column 0, when there is a small image list and at least
            // one item has an image.
            bool wasIcon = column.Index == 0 && SmallImageList != null && Items.OfType<ListViewItem>().Any(x => x.SubItems.Count > column.Index && x.ImageIndex != -1);

            foreach (ListViewItem item in Items)
            {
                //there are occasions where subitems are used in the headers, but not populated in the item list items
                if (item.SubItems.Count <= column.Index)
                {
                    continue;
                }

                ListViewItem.ListViewSubItem subitem = item.SubItems[column.Index];

                int itemWidth = TextRenderer.MeasureText(subitem.Text, item.Font).Width;
                if (wasIcon)
                {
                    // Worked case: text 70 wide, a 16-pixel icon and IndentCount 1 give 70 + 32 =
                    // 102, so the column becomes 108.
                    itemWidth += SmallImageList.ImageSize.Width * (item.IndentCount + 1);
                }

                if (itemWidth > width)
                {
                    width = itemWidth;
                }
            }
            //Padding
            column.Width = width + 6;
        }

        /// <summary>
        /// Ignored for hidden columns. The width is stored as a user size so later resizes keep it.
        /// </summary>
        public void SetColumnWidth(int index, int width)
        {
            if (HiddenColumns.Contains(index) == false)
            {
                Columns[index].Width = width;
                StoreUserColumnSize(index, width);
            }
        }

        public bool UserResizedColumn(int index) => m_columnWidthHistory.ContainsKey(index);

        /// <summary>
        /// Out-of-range indexes are ignored. The width is recorded only on the first hide, so
        /// hiding twice still restores the original width.
        /// </summary>
        public void HideColumn(int columnIndex)
        {
            if (columnIndex >= Columns.Count || columnIndex <= -1)
            {
                return;
            }

            if (HiddenColumns.Contains(columnIndex) == false)
            {
                HiddenColumns.Add(new HiddenColumn(columnIndex, Columns[columnIndex].Width));
            }

            Columns[columnIndex].Width = 0;
        }

        /// <summary>
        /// Restores the width recorded when the column was hidden, then drops the record.
        /// </summary>
        public void ShowColumn(int columnIndex)
        {
            if (columnIndex >= Columns.Count || columnIndex <= -1 || HiddenColumns[columnIndex] == null)
            {
                return;
            }

            Columns[columnIndex].Width = HiddenColumns[columnIndex].Width;
            HiddenColumns.Remove(columnIndex);
        }

        /// <summary>
        /// Hidden columns are pinned at zero. Visible ones are held at 10 or more, and each width
        /// kept here is stored as a user size, so header drags count as user resizing.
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

        /// <summary>
        /// Runs on each repaint, so the check mark follows columns hidden or shown by other code.
        /// </summary>
        private void ColumnButtonPaint(object sender, PaintEventArgs e)
        {
            var columnContextMenuItem = sender as ToolStripMenuItem;
            int columnIndex = (int)columnContextMenuItem.Tag;
            columnContextMenuItem.Checked = HiddenColumns.Contains(columnIndex) == false;

        }

        /// <summary>
        /// The check state is flipped by hand here and then decides whether the column is shown or
        /// hidden.
        /// </summary>
        private void ColumnButtonClick(object sender, EventArgs e)
        {
            using (GetUpdater())
            {
                var columnContextMenuItem = sender as ToolStripMenuItem;
                int columnIndex = (int)columnContextMenuItem.Tag;
                columnContextMenuItem.Checked = !columnContextMenuItem.Checked;
                if (columnContextMenuItem.Checked)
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
        /// Every recorded column is already in HiddenColumns, so HideColumn adds no entry while
        /// this loop runs and only sets the width to zero.
        /// </summary>
        private void HideColumns()
        {
            foreach (HiddenColumn hc in HiddenColumns)
            {
                HideColumn(hc.Index);
            }
        }

        private void StoreUserColumnSize(int columnIndex, int width)
        {
            m_columnWidthHistory[columnIndex] = width;
        }

        private void ClearUserColumnSize(int columnIndex)
        {
            m_columnWidthHistory.Remove(columnIndex);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);

            // Without visual styles (Mono) the renderers cannot be made: the header is drawn the default way.
            if (!VisualStyleRenderer.IsSupported)
            {
                e.DrawDefault = true;
                return;
            }

            // The Hot header style is used for the Selected state.
            var renderer = e.State == ListViewItemStates.Selected
                ? m_selectedRenderer
                : m_unselectedRenderer;

            // The header is drawn one pixel to the right, and the text is inset a further 2 pixels
            // on each side.
            var bounds = new Rectangle(new Point(e.Bounds.X + 1, e.Bounds.Y), e.Bounds.Size);

            renderer.DrawBackground(e.Graphics, bounds);

            bounds.Inflate(-2, 0);
            renderer.DrawText(e.Graphics, bounds, e.Header.Text, false, TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

            // The arrow is drawn only on the primary sort column, in a strip as wide as a vertical
            // scroll bar at the header's right edge.
            if (ColumnSortingEnabled && DisplaySortArrows && e.ColumnIndex == SortOrder.Column1)
            {
                var sortRenderer = SortOrder.Ascending1
                    ? m_sortAscendingRenderer
                    : m_sortDescendingRenderer;

                m_lastSortHeaderBounds = bounds;

                int sortWidth = SystemInformation.VerticalScrollBarWidth;

                sortRenderer.DrawBackground(e.Graphics, new Rectangle(
                    bounds.Right - sortWidth,
                    bounds.Top,
                    sortWidth,
                    bounds.Height));
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Only headers are custom drawn. Items and subitems are left to the system.
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateDefaultFlaggedFont();
        }

        /// <summary>
        /// Built again on every font change, so the default flagged font stays the bold form of the
        /// current Font.
        /// </summary>
        private void UpdateDefaultFlaggedFont()
        {
            m_defaultFlaggedItemFont = new Font(Font, FontStyle.Bold);
        }

        /// <summary>
        /// Called by the item collection after each item is added. It does nothing here.
        /// </summary>
        protected virtual void ItemAdded(ListViewItem item)
        {
        }

        /// <summary>
        /// Called by the item collection after RemoveAt. It does nothing here.
        /// </summary>
        protected virtual void ItemRemoved(ListViewItem item)
        {
        }

        /// <summary>
        /// These members hide the base ones with new rather than override them. A call through a
        /// ListView.ListViewItemCollection reference therefore runs the base method and skips the
        /// naming, reselection and hooks.
        /// </summary>
        public class MelmeliaListViewItemCollection : ListView.ListViewItemCollection, IEnumerable<ListViewItem>
        {
            private readonly MELMELIAListView m_parent;

            public MelmeliaListViewItemCollection(MELMELIAListView owner)
                : base(owner)
            {
                m_parent = owner;
            }

            /// <summary>
            /// Goes through RemoveAt by the item's current index.
            /// </summary>
            public void Remove(ListViewItem lvi)
            {
                int index = lvi.Index;
                RemoveAt(index);
            }

            /// <summary>
            /// Selects the item before the removed one, or the new first item when index 0 was
            /// removed. Removing index 3 selects 2.
            /// </summary>
            public new void RemoveAt(int index)
            {
                var lvi = this[index];
                base.RemoveAt(index);
                m_parent.SelectItem(index == 0 ? 0 : index - 1);
                m_parent.ItemRemoved(lvi);
            }

            /// <summary>
            /// A null item is ignored and null is returned. Otherwise this is an Insert at the end,
            /// so it gets the same naming, refresh, selection and hook.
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
            /// An unnamed item gets its text as its name, so key lookups on the collection, which
            /// go by Name, can find it.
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
                var item = new MELMELIAListViewItem(str) { Name = str };
                return Add(item);
            }

            /// <summary>
            /// With select set, each item is selected in turn, and SelectItem clears the selection
            /// every time. The last item ends up selected.
            /// </summary>
            public void AddRange(ListViewItem[] items, bool select = false)
            {
                foreach (var item in items)
                {
                    SetItemName(item);
                }

                base.AddRange(items);

                foreach (ListViewItem item in items)
                {
                    if (item is MELMELIAListViewItem xiItem)
                    {
                        xiItem.RefreshItem();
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
            /// The inserted item becomes the selection, subject to the checks in SelectItem.
            /// </summary>
            public new ListViewItem Insert(int index, ListViewItem lvi)
            {
                SetItemName(lvi);
                base.Insert(index, lvi);
                if (lvi is MELMELIAListViewItem xiItem)
                {
                    xiItem.RefreshItem();
                }

                m_parent.SelectItem(lvi.Index);
                m_parent.ItemAdded(lvi);

                return lvi;
            }

            /// <summary>
            /// Gives a typed enumerator for foreach, LINQ and the List copy in ReDrawListView.
            /// </summary>
            public new IEnumerator<ListViewItem> GetEnumerator()
            {
                return this.OfType<ListViewItem>().GetEnumerator();
            }
        }

        /// <summary>
        /// Receives the permutation built by ShiftSelectedItems, where entry i is the original
        /// index of the item now at i.
        /// </summary>
        public delegate void ReOrderListViewHandler(List<int> newOrder);
    }
}
