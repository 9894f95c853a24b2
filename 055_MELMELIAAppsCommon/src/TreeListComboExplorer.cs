/*
 * A sortable tree-list control that takes over left and right clicks and the arrow, Escape and
 * Ctrl keys so that selection follows explorer-style rules. It records FirstClickedItem as the
 * anchor of a Shift range and LastClickedItem as its moving end. A plain click can sort by the
 * clicked column, and OnSelectionChangeCompleted is called once a click or key has finished
 * changing the selection. The arrow handlers move LastClickedItem one row and grow, shrink or
 * replace the selection from there, so they depend on WndProc keeping both items current. The
 * interface members only forward to the control's existing members.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.TreeList;
using MELMELIA.Win32;

namespace MELMELIA.AppsCommon
{
    public class TreeListComboExplorer : TreeListComboSortable, ITreeListComboControl, ITreeControl
    {
        /// <summary>
        /// When true, a plain click sorts only if the clicked item was already selected before the
        /// click. The first click on an item selects it and a later click sorts.
        /// </summary>
        [DefaultValue(false)]
        #region public properties
        public bool OnlySortIfHeaderSelected { get; set; }

        /// <summary>
        /// A plain left click sorts by a column only while this is true. The default is true.
        /// </summary>
        private bool m_sortSubNodesOnClick = true;
        [DefaultValue(true)]
        public bool SortSubNodesOnClick
        {
            get
            {
                return m_sortSubNodesOnClick;
            }
            set
            {
                m_sortSubNodesOnClick = value;
            }
        }
        #endregion

        #region protected overriden methods

        protected override void WndProc(ref Message message)
        {
            switch (message.Msg)
            {
                case (int)WindowsMessage.WM_LBUTTONDOWN:
                    // The hit info and wasSelected are taken before the base handler runs, so they
                    // describe the row and its selection state at the moment of the press.
                    ListViewHitTestInfo clickedInfo = GetHitInfo();
                    // Clicks on the expand/collapse sign go straight to the base handler. The
                    // anchor items are left alone and OnSelectionChangeCompleted is not called.
                    if (PlusMinusSignWasClicked(clickedInfo))
                    {
                        base.WndProc(ref message);
                        return;
                    }
                    TreeListItem item = (TreeListItem)clickedInfo.Item;

                    bool wasSelected = item != null && item.Selected;
                    if (item == null)
                    {
                        // This is a click on empty space. Only Shift alone or Ctrl alone takes
                        // this branch; Shift+Ctrl or no modifier takes the plain path below.
                        if (ModifierKeys == Keys.Shift
                            || ModifierKeys == Keys.Control)
                        {
                            base.WndProc(ref message);

                            TreeListItem i = GetHitInfo().Item as TreeListItem;
                            if (i != null) i.Focused = true;
                        }
                        else
                        {
                            // The selected indices are copied before the base handler runs because
                            // a plain click on empty space can clear the selection. For example,
                            // if rows 2 and 5 were selected and the base handler leaves nothing
                            // selected, rows 2 and 5 are selected again and the method returns.
                            int[] selected = new int[base.SelectedIndices.Count];
                            base.SelectedIndices.CopyTo(selected, 0);

                            base.WndProc(ref message);

                            //to stop purple highlight on something in head
                            if (base.SelectedIndices.Count == 0)
                            {
                                foreach (int index in selected)
                                {
                                    Items[index].Selected = true;
                                }
                                
                                return;
                            }

                            TreeListItem i = GetHitInfo().Item as TreeListItem;
                            if (i != null) i.Focused = true;
                        }
                        // Clicks on empty space never update FirstClickedItem or LastClickedItem
                        // and never call OnSelectionChangeCompleted.
                        return;
                    }
                    // With Shift, the existing anchor is kept when multi-select is on and an
                    // anchor exists, so the range runs from the anchor to this item. With Ctrl,
                    // both ends restart at the clicked item.
                    if (ModifierKeys == Keys.Shift)
                    {
                        base.WndProc(ref message);

                        if (!MultiSelect || FirstClickedItem == null)
                        {
                            FirstClickedItem = item;
                        }
                        LastClickedItem = item;
                    }
                    else if (ModifierKeys == Keys.Control)
                    {
                        base.WndProc(ref message);

                        FirstClickedItem = LastClickedItem = item;
                    }
                    else
                    {
                        // A plain click on an unselected item clears the selection first. Clicking
                        // an item that is already selected leaves the current selection in place
                        // for the base handler.
                        if (!item.Selected)
                        {
                            ClearSelection();
                        }
                        base.WndProc(ref message);

                        FirstClickedItem = LastClickedItem = item;

                        int colIndex;
                        // Sorting needs three things: the cursor must not be in column-resize
                        // state, the click must land on a sortable column (IsSortable returns that
                        // column in colIndex), and SortSubNodesOnClick must be true.
                        if (CursorState != ListViewCursorState.ResizableColumn && IsSortable(clickedInfo, out colIndex) && SortSubNodesOnClick)
                        {
                            if (!OnlySortIfHeaderSelected ||
                                (OnlySortIfHeaderSelected && wasSelected != false))
                            {
                                // a column is marked to be sorted if it or at least one of its sub items has been clicked
                                // sorting will be performed to all items in a one level
                                SortItemByColumn(item.Name, colIndex);
                            }
                        }
                    }
                    OnSelectionChangeCompleted();
                    break;
                case (int)WindowsMessage.WM_RBUTTONDOWN:
                    // For a right click, the base handler runs first. The item under the cursor
                    // then becomes both ends of the range; on empty space that item is null, which
                    // clears both.
                    base.WndProc(ref message);
                    clickedInfo = GetHitInfo();
                    item = (TreeListItem)clickedInfo.Item;
                    FirstClickedItem = LastClickedItem = item;
                    OnSelectionChangeCompleted();
                    break;
                default:
                    base.WndProc(ref message);
                    break;
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // While exactly Ctrl is held, only Ctrl+C and Ctrl+A reach the base handler and every
            // other Ctrl key is dropped. Only Ctrl+A calls OnSelectionChangeCompleted.
            if (ModifierKeys == Keys.Control)
            {
                if (e.KeyCode != Keys.C && e.KeyCode != Keys.A)
                {
                    return;
                }

                base.OnKeyDown(e);

                if (e.KeyCode == Keys.A)
                {
                    OnSelectionChangeCompleted();
                }
            }
            else
            {
                // Up and Down are handled here and marked Handled before the base handler runs.
                // Escape clears the selection. Right passes to the base handler unchanged.
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        HandleUpKeyPressed();
                        e.Handled = true;
                        break;
                    case Keys.Down:
                        HandleDownKeyPressed();
                        e.Handled = true;
                        break;
                    case Keys.Escape:
                        ClearSelection();
                        OnSelectionChangeCompleted();
                        break;
                    case Keys.Right:
                        break;
                }

                base.OnKeyDown(e);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Moves one row up from LastClickedItem. With no recorded range, it starts from the
        /// focused item, or from row 0 when nothing has focus. Nothing happens at row 0.
        /// </summary>
        private void HandleUpKeyPressed()
        {
            if (Items.Count == 0)
            {
                return;
            }

            if (FirstClickedItem == null || LastClickedItem == null)
            {
                if (FocusedItem == null)
                {
                    FocusedItem = Items[0];
                }

                FirstClickedItem = LastClickedItem = FocusedItem as TreeListItem;
            }

            if (LastClickedItem.Index <= 0)
            {
                return;
            }

            TreeListItem node = (TreeListItem)Items[LastClickedItem.Index - 1];

            // With Shift the anchor stays where it is. Example: with the anchor at row 2 and the
            // end at row 5, Up deselects row 5 and makes row 4 the end. With anchor and end both
            // at row 5, Up clears all other rows, keeps row 5 and adds row 4.
            if (ModifierKeys == Keys.Shift)
            {
                int first = FirstClickedItem.Index;
                int last = LastClickedItem.Index;

                if (first < last)  // Selecting from the bottom
                {
                    node.Focused = true;
                    LastClickedItem.Selected = false;
                    LastClickedItem = node;
                    node.EnsureVisible();
                }
                else  // Selecting at the sam level as last
                {
                    if (FirstClickedItem == LastClickedItem)  // first movement in up direction results in cleaning selected items
                    {
                        ClearSelection();
                        LastClickedItem.Selected = true;
                    }
                    node.Selected = true;
                    LastClickedItem = node;
                    node.Focused = true;
                    node.EnsureVisible();
                }
            }
            else
            {
                // Without Shift, the selection becomes only the row above, which is also the new
                // anchor.
                ClearSelection();
                FirstClickedItem = LastClickedItem = node;
                node.Selected = true;
                node.Focused = true;
                node.EnsureVisible();
            }

            OnSelectionChangeCompleted();
        }

        /// <summary>
        /// Mirrors HandleUpKeyPressed. With no recorded range, it starts from the focused item or
        /// the last row, and nothing happens at the last row. With Shift and anchor and end both at
        /// row 2, Down clears all other rows and selects rows 2 and 3. With the anchor at row 5 and
        /// the end at row 3, Down deselects row 3 and makes row 4 the end.
        /// </summary>
        private void HandleDownKeyPressed()
        {
            if (Items.Count == 0)
            {
                return;
            }

            if (FirstClickedItem == null || LastClickedItem == null)
            {
                if (FocusedItem == null)
                {
                    FocusedItem = Items[Items.Count - 1];
                }

                FirstClickedItem = LastClickedItem = FocusedItem as TreeListItem;
            }

            if (LastClickedItem.Index >= Items.Count - 1)
            {
                return;
            }

            TreeListItem node = (TreeListItem)Items[LastClickedItem.Index + 1];

            if (ModifierKeys == Keys.Shift)
            {
                int first = FirstClickedItem.Index;
                int last = LastClickedItem.Index;

                if (first <= last)  // Selecting from the bottom
                {
                    if (FirstClickedItem == LastClickedItem) // first movement in down direction results in cleaning selected items
                    {
                        ClearSelection();
                        LastClickedItem.Selected = true;
                    }
                    node.Selected = true;
                    LastClickedItem = node;
                    node.Focused = true;
                    node.EnsureVisible();
                }
                else
                {
                    node.Focused = true;
                    LastClickedItem.Selected = false;
                    LastClickedItem = node;
                    node.EnsureVisible();
                }
            }
            else
            {
                ClearSelection();
                FirstClickedItem = LastClickedItem = node;
                node.Selected = true;
                node.Focused = true;
                node.EnsureVisible();
            }

            OnSelectionChangeCompleted();
        }
        #endregion

        #region ITreeListComboControl

        /// <summary>
        /// Each ITreeListComboControl member forwards to the base member of the same name.
        /// </summary>
        void ITreeListComboControl.AddNode(TreeListItem a)
        {
            base.AddNode(a);
        }

        TreeListItem ITreeListComboControl.GetItemAt(int a, int b)
        {
            return base.GetItemAt(a, b);
        }

        void ITreeListComboControl.BeginUpdate()
        {
            base.BeginUpdate();
        }

        void ITreeListComboControl.EndUpdate()
        {
            base.EndUpdate();
        }

        void ITreeListComboControl.ResizeColumns()
        {
            base.ResizeColumns();
        }

        IDisposable ITreeListComboControl.GetUpdater(bool a)
        {
            return base.GetUpdater(a);
        }

        bool ITreeListComboControl.HideSelection
        {
            get { return base.HideSelection; }
            set { base.HideSelection = value; }
        }

        bool ITreeListComboControl.ReSelectOnAddRemove
        {
            get { return base.ReSelectOnAddRemove; }
            set { base.ReSelectOnAddRemove = value; }
        }

        bool ITreeListComboControl.ShowItemToolTips
        {
            get { return base.ShowItemToolTips; }
            set { base.ShowItemToolTips = value; }
        }

        bool ITreeListComboControl.UseCompatibleStateImageBehavior
        {
            get { return base.UseCompatibleStateImageBehavior; }
            set { base.UseCompatibleStateImageBehavior = value; }
        }

        View ITreeListComboControl.View
        {
            get { return base.View; }
            set { base.View = value; }
        }

        event EventHandler ITreeListComboControl.DeleteKeyPressed
        {
            add { base.DeleteKeyPressed += value; }
            remove { base.DeleteKeyPressed -= value; }
        }

        event Action ITreeListComboControl.SelectionChangeCompleted
        {
            add { base.SelectionChangeCompleted += value; }
            remove { base.SelectionChangeCompleted -= value; }
        }
        #endregion

        #region TreeControl

        /// <summary>
        /// ClearSelection and Clear called through ITreeControl do not call
        /// OnSelectionChangeCompleted.
        /// </summary>
        void ITreeControl.ClearSelection()
        {
            base.ClearSelection();
        }

        void ITreeControl.Clear()
        {
            base.Clear();
        }

        System.Drawing.Point ITreeControl.PointToClient(System.Drawing.Point a)
        {
            return base.PointToClient(a);
        }

        /// <summary>
        /// The drag and double-click events subscribe handlers to this control's own Control events
        /// of the same name.
        /// </summary>
        event ItemDragEventHandler ITreeControl.ItemDrag
        {
            add
            {
                ItemDrag += value;
            }
            remove
            {
                ItemDrag -= value;
            }
        }

        event DragEventHandler ITreeControl.DragDrop
        {
            add
            {
                DragDrop += value;
            }
            remove
            {
                DragDrop -= value;
            }
        }

        event DragEventHandler ITreeControl.DragEnter
        {
            add
            {
                DragEnter += value;
            }
            remove
            {
                DragEnter -= value;
            }
        }

        event EventHandler ITreeControl.DoubleClick
        {
            add
            {
                DoubleClick += value;
            }
            remove
            {
                DoubleClick -= value;
            }
        }

        #endregion
    }
}
