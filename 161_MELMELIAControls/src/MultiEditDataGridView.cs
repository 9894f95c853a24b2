/*
 * Adds right-button drag fill, Delete-key clearing, and clipboard copy and paste over several
 * cells to a Windows Forms DataGridView. A right press on a cell stores either that cell or the
 * bounding box of the selection in the m_AutoFill fields and starts a drag. OnDragOver moves the
 * fill end as the pointer moves, OnCellPainting draws the pending area from the same fields, and
 * OnDragDrop writes the values and clears the fields. Key input goes through a PreviewKeyDown
 * handler, which turns HTML or tab-separated clipboard text into rows and hands them to one
 * routine that writes from the top-left selected cell. Cell writes run inside ControlUpdater
 * scopes, and UpdatingMultipleCells is raised once after any operation that wrote at least one
 * cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// A data grid view that supports updating of multiple selected cells via RMB click and drag
    /// or copy & paste via Ctrl+C and Ctrl+V
    /// </summary>
    public class MultiEditDataGridView : DataGridView
    {
        /// <summary>
        /// Row of the source cell, or the top row of the source block in multi-cell mode; -1 means
        /// no fill is in progress, and every drag and paint step checks for that.
        /// </summary>
        private int m_AutoFillRowStartIndex;
        private int m_AutoFillColumnStartIndex;
        /// <summary>
        /// End row and column of the fill, taken from the cell under the pointer during a drag and
        /// then constrained in multi-cell mode; both are -1 outside a fill.
        /// </summary>
        private int m_AutoFillRowEndIndex;
        private int m_AutoFillColumnEndIndex;
        /// <summary>
        /// True when the fill started from more than one selected cell, which switches drag, drop
        /// and paint to block-based logic.
        /// </summary>
        private bool m_AutoFillMultipleCells;
        /// <summary>
        /// Bottom row and rightmost column of the source block, used only in multi-cell mode; with
        /// the start fields they bound the block that is repeated.
        /// </summary>
        private int m_AutoFillRowStartIndex2;
        private int m_AutoFillColumnStartIndex2;
        /// <summary>
        /// Maps each display position to a column index so that ColumnsReordered fires only once
        /// the positions form a full permutation again.
        /// </summary>
        private int[] m_columnIndices;

        /// <summary>
        /// True only while OnDragDrop writes fill values, so CellValueChanged handlers can tell a
        /// drop from a single edit; paste and delete do not set it.
        /// </summary>
        public bool UpdatingCells { get; private set; }

        /// <summary>
        /// Allows the user to clear multiple cells by pressing Delete after selecting cells
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Browsable(true)]
        public bool AllowCellDelete { get; set; }

        /// <summary>
        /// Raised with a null sender after a drop, a delete or a paste that wrote at least one
        /// cell, or after a row delete was attempted.
        /// </summary>
        public event EventHandler UpdatingMultipleCells;
        /// <summary>
        /// Raised when the recorded display order has no duplicate column indices after a
        /// display-index change.
        /// </summary>
        public event Action ColumnsReordered;

        public MultiEditDataGridView()
        {
            // The drag started in OnMouseDown targets this grid, so it must accept drops for
            // OnDragOver and OnDragDrop to run.
            AllowDrop = true;
            m_AutoFillRowStartIndex = -1;
            m_AutoFillColumnStartIndex = -1;
            m_AutoFillRowEndIndex = -1;
            m_AutoFillColumnEndIndex = -1;
            PreviewKeyDown += MultiEditDataGridView_PreviewKeyDown;
            // These handlers keep an open combo box editor in step with values written by the grid
            // and route the editor's keys to the same shortcut handler.
            this.CellValueChanged += MultiEditDataGridView_CellValueChanged;
            this.EditingControlShowing += MultiEditDataGridView_EditingControlShowing;
        }

        /// <summary>
        /// While an edit is open in a combo box on the changed cell, copies the cell's new value
        /// into the combo's text so the editor shows it. Nothing happens unless
        /// ControlUpdater.Updating is set; the writes in this class run inside ControlUpdater
        /// scopes.
        /// </summary>
        private void MultiEditDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (ControlUpdater.Updating)
            {
                var comboBoxControl = EditingControl as ComboBox;
                if (comboBoxControl != null && CurrentCell.RowIndex == e.RowIndex && CurrentCell.ColumnIndex == e.ColumnIndex)
                {
                    comboBoxControl.Text = Convert.ToString(this[e.ColumnIndex, e.RowIndex].Value);
                }
            }
        }

        /// <summary>
        /// The same editing control can be shown again for later cells, so the handler is removed
        /// before it is added, which keeps it attached only once. This lets Delete and the Ctrl
        /// shortcuts work while a combo box has focus.
        /// </summary>
        private void MultiEditDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var comboBoxControl = e.Control as ComboBox;
            if (comboBoxControl != null)
            {
                comboBoxControl.PreviewKeyDown -= MultiEditDataGridView_PreviewKeyDown;
                comboBoxControl.PreviewKeyDown += MultiEditDataGridView_PreviewKeyDown;
            }
        }

        /// <summary>
        /// Only a right press on a cell starts a fill; every other press just clears the fill state
        /// and falls through to the base behaviour.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var hitTestInfo = HitTest(e.X, e.Y);
            
            if (hitTestInfo.Type == DataGridViewHitTestType.Cell && e.Button == MouseButtons.Right)
            {
                Size dragSize = SystemInformation.DragSize;
                // With several cells selected, the loop takes their bounding box: for selected
                // cells (row 2, col 1) and (row 4, col 3), the start becomes (2,1), the block end
                // (4,3), and the fill end begins at (4,3). A selection that is not rectangular is
                // treated as its full bounding box.
                if (SelectedCells.Count > 1)
                {
                    m_AutoFillMultipleCells = true;
                    foreach (DataGridViewCell cell in SelectedCells)
                    {
                        if (m_AutoFillRowStartIndex == -1 || cell.RowIndex <= m_AutoFillRowStartIndex)
                        {
                            m_AutoFillRowStartIndex = cell.RowIndex;
                        }
                        if (m_AutoFillRowStartIndex2 == -1 || cell.RowIndex >= m_AutoFillRowStartIndex2)
                        {
                            m_AutoFillRowStartIndex2 = cell.RowIndex;
                        }
                        if (m_AutoFillColumnStartIndex == -1 || cell.ColumnIndex <= m_AutoFillColumnStartIndex)
                        {
                            m_AutoFillColumnStartIndex = cell.ColumnIndex;
                        }
                        if (m_AutoFillColumnStartIndex2 == -1 || cell.ColumnIndex >= m_AutoFillColumnStartIndex2)
                        {
                            m_AutoFillColumnStartIndex2 = cell.ColumnIndex;
                        }
                        m_AutoFillRowEndIndex = m_AutoFillRowStartIndex2;
                        m_AutoFillColumnEndIndex = m_AutoFillColumnStartIndex2;
                    }
                }
                else
                {
                    m_AutoFillMultipleCells = false;
                    // With one cell, start and end are the clicked cell, so the drag begins with a
                    // one-cell fill area.
                    m_AutoFillRowStartIndex = hitTestInfo.RowIndex;
                    m_AutoFillColumnStartIndex = hitTestInfo.ColumnIndex;
                    m_AutoFillRowEndIndex = hitTestInfo.RowIndex;
                    m_AutoFillColumnEndIndex = hitTestInfo.ColumnIndex;
                }
                
                // DoDragDrop does not return until the drag ends, so OnDragOver and OnDragDrop run
                // during this call and the reset below runs after the drop has been handled.
                DoDragDrop(this[m_AutoFillColumnStartIndex, m_AutoFillRowStartIndex], DragDropEffects.Copy);
                Invalidate();
            }

            // The fill state is cleared once a drag is over, and on any other press.
            m_AutoFillMultipleCells = false;
            m_AutoFillRowStartIndex = -1;
            m_AutoFillColumnStartIndex = -1;
            m_AutoFillRowEndIndex = -1;
            m_AutoFillColumnEndIndex = -1;
            m_AutoFillColumnStartIndex2 = -1;
            m_AutoFillRowStartIndex2 = -1;

            base.OnMouseDown(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Drags that did not start here leave the start fields at -1 and get no Copy effect
            // and no fill update.
            if (m_AutoFillColumnStartIndex != -1 && m_AutoFillRowStartIndex != -1)
            {
                drgevent.Effect = DragDropEffects.Copy;
                // The drag event gives screen coordinates, so they are converted to client
                // coordinates before the hit test.
                var clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));

                int columnIndex = HitTest(clientPoint.X, clientPoint.Y).ColumnIndex;
                int rowIndex = HitTest(clientPoint.X, clientPoint.Y).RowIndex;
                if (columnIndex != -1 && rowIndex != -1)
                {
                    // The last row is never used as a fill end; pointing at it targets the row
                    // above.
                    if (rowIndex == RowCount - 1)
                    {
                        rowIndex--;
                    }
                    if (!m_AutoFillMultipleCells)
                    {
                        m_AutoFillColumnEndIndex = columnIndex;
                        m_AutoFillRowEndIndex = rowIndex;
                    }
                    else
                    {
                        // In multi-cell mode the end is forced onto the block's far edge on one
                        // axis, so the fill extends in only one direction. For a block of rows 2
                        // to 4 and columns 1 to 2, pointing at (row 7, col 2) gives an end of (7,
                        // 2) and the fill goes down, while pointing at (row 3, col 5) gives (4, 5)
                        // and the fill goes right.
                        m_AutoFillColumnEndIndex = columnIndex;
                        m_AutoFillRowEndIndex = rowIndex;

                        if (columnIndex > m_AutoFillColumnStartIndex2 || columnIndex < m_AutoFillColumnStartIndex)
                        {
                            m_AutoFillRowEndIndex = m_AutoFillRowStartIndex2;
                        }
                        else if (rowIndex > m_AutoFillRowStartIndex2 || columnIndex < m_AutoFillRowStartIndex)
                        {
                            m_AutoFillColumnEndIndex = m_AutoFillColumnStartIndex2;
                        }
                        // A pointer row inside the block's rows keeps the row end at the block
                        // bottom, and a pointer column inside the block's columns keeps the column
                        // end at the block's right edge.
                        if (rowIndex >= m_AutoFillRowStartIndex && rowIndex <= m_AutoFillRowStartIndex2)
                        {
                            m_AutoFillRowEndIndex = m_AutoFillRowStartIndex2;
                        }
                        if (columnIndex >= m_AutoFillColumnStartIndex && columnIndex <= m_AutoFillColumnStartIndex2)
                        {
                            m_AutoFillColumnEndIndex = m_AutoFillColumnStartIndex2;
                        }
                    }
                }
                Invalidate();
            }

            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Tracks whether any cell was written, so the event is raised only after a real
            // change.
            bool updatedValue = false;
            UpdatingCells = true;
            if(!m_AutoFillMultipleCells)
            {
                if (m_AutoFillColumnStartIndex != -1 && m_AutoFillRowStartIndex != -1 && m_AutoFillColumnEndIndex != -1 && m_AutoFillRowEndIndex != -1)
                {
                    int rowIndexStart, rowIndexEnd, columnIndexStart, columnIndexEnd;
                    // The single source value is read once and copied into every other cell of the
                    // rectangle.
                    object sourceValue = this[m_AutoFillColumnStartIndex, m_AutoFillRowStartIndex].Value;
                    // Start and end may be in either order, because the pointer can move up or
                    // left of the source, so both axes are put in ascending order before the
                    // loops.
                    if (m_AutoFillColumnStartIndex > m_AutoFillColumnEndIndex)
                    {
                        columnIndexStart = m_AutoFillColumnEndIndex;
                        columnIndexEnd = m_AutoFillColumnStartIndex;
                    }
                    else
                    {
                        columnIndexStart = m_AutoFillColumnStartIndex;
                        columnIndexEnd = m_AutoFillColumnEndIndex;
                    }
                    if (m_AutoFillRowStartIndex > m_AutoFillRowEndIndex)
                    {
                        rowIndexStart = m_AutoFillRowEndIndex;
                        rowIndexEnd = m_AutoFillRowStartIndex;
                    }
                    else
                    {
                        rowIndexStart = m_AutoFillRowStartIndex;
                        rowIndexEnd = m_AutoFillRowEndIndex;
                    }
                    for (int i = rowIndexStart; i <= rowIndexEnd; i++)
                    {
                        for (int j = columnIndexStart; j <= columnIndexEnd; j++)
                        {
                            // The source cell itself is skipped, and read-only cells are left
                            // unchanged.
                            if (i != m_AutoFillRowStartIndex || j != m_AutoFillColumnStartIndex)
                            {
                                try
                                {
                                    if (!this[j, i].ReadOnly)
                                    {
                                        using (new ControlUpdater())
                                        {
                                            // The value is converted to the target cell's
                                            // ValueType. If the conversion or the assignment
                                            // throws, the empty catch leaves that cell unchanged
                                            // and the loop goes on.
                                            this[j, i].Value = Convert.ChangeType(sourceValue, this[j, i].ValueType);
                                        }
                                        updatedValue = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (m_AutoFillColumnStartIndex != -1 && m_AutoFillRowStartIndex != -1 && m_AutoFillColumnEndIndex != -1 && m_AutoFillRowEndIndex != -1)
                {
                    // Only one direction is filled, checked in this order: below the block, above
                    // it, right of it, left of it. An end inside the block matches no branch and
                    // writes nothing.
                    if (m_AutoFillRowEndIndex > m_AutoFillRowStartIndex2)
                    {
                        // Rows below the block take their values from the block's rows, starting
                        // at its top row. The counter advances after each target row and is reset
                        // to zero once it reaches the block height.
                        int selectionRowCount = m_AutoFillRowStartIndex2 - m_AutoFillRowStartIndex + 1;
                        int selectionRow = 0;
                        for (int i = m_AutoFillRowStartIndex2 + 1; i <= m_AutoFillRowEndIndex; i++)
                        {
                            for(int j = m_AutoFillColumnStartIndex; j <= m_AutoFillColumnStartIndex2; j++)
                            {
                                var sourceValue = this[j, m_AutoFillRowStartIndex + selectionRow].Value;
                                try
                                {
                                    if (!this[j, i].ReadOnly)
                                    {
                                        using (new ControlUpdater())
                                        {
                                            this[j, i].Value = Convert.ChangeType(sourceValue, this[j, i].ValueType);
                                        }
                                        updatedValue = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (selectionRow >= selectionRowCount)
                            {
                                selectionRow = 0;
                            }
                            selectionRow++;
                        }
                    }
                    else if (m_AutoFillRowEndIndex < m_AutoFillRowStartIndex)
                    {
                        int selectionRowCount = m_AutoFillRowStartIndex2 - m_AutoFillRowStartIndex + 1;
                        int selectionRow = 0;
                        // Filling upward starts at the row just above the block and reads source
                        // rows from the block's bottom row upward.
                        for (int i = m_AutoFillRowStartIndex - 1; i >= m_AutoFillRowEndIndex; i--)
                        {
                            for (int j = m_AutoFillColumnStartIndex; j <= m_AutoFillColumnStartIndex2; j++)
                            {
                                var sourceValue = this[j, m_AutoFillRowStartIndex2 - selectionRow].Value;
                                try
                                {
                                    if (!this[j, i].ReadOnly)
                                    {
                                        using (new ControlUpdater())
                                        {
                                            this[j, i].Value = Convert.ChangeType(sourceValue, this[j, i].ValueType);
                                        }
                                        updatedValue = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (selectionRow >= selectionRowCount)
                            {
                                selectionRow = 0;
                            }
                            selectionRow++;
                        }
                    }
                    else if (m_AutoFillColumnEndIndex > m_AutoFillColumnStartIndex2)
                    {
                        int selectionColumnCount = m_AutoFillColumnStartIndex2 - m_AutoFillColumnStartIndex + 1;
                        int selectionColumn = 0;
                        // In the column branches i is a column index and j a row index, the
                        // reverse of the row branches, so the indexer is this[i, j]. Columns right
                        // of the block copy from its columns, starting at the leftmost.
                        for (int i = m_AutoFillColumnStartIndex2 + 1; i <= m_AutoFillColumnEndIndex; i++)
                        {
                            for (int j = m_AutoFillRowStartIndex; j <= m_AutoFillRowStartIndex2; j++)
                            {
                                var sourceValue = this[m_AutoFillColumnStartIndex + selectionColumn, j].Value;
                                try
                                {
                                    if (!this[i, j].ReadOnly)
                                    {
                                        using (new ControlUpdater())
                                        {
                                            this[i, j].Value = Convert.ChangeType(sourceValue, this[i, j].ValueType);
                                        }
                                        updatedValue = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if(selectionColumn >= selectionColumnCount)
                            {
                                selectionColumn = 0;
                            }
                            selectionColumn++;
                        }
                    }
                    else if(m_AutoFillColumnEndIndex < m_AutoFillColumnStartIndex)
                    {
                        int selectionColumnCount = m_AutoFillColumnStartIndex2 - m_AutoFillColumnStartIndex + 1;
                        int selectionColumn = 0;
                        // Filling left starts at the column just left of the block and reads
                        // source columns from its rightmost column leftward.
                        for (int i = m_AutoFillColumnStartIndex - 1; i >= m_AutoFillColumnEndIndex; i--)
                        {
                            for (int j = m_AutoFillRowStartIndex; j <= m_AutoFillRowStartIndex2; j++)
                            {
                                var sourceValue = this[m_AutoFillColumnStartIndex2 - selectionColumn, j].Value;
                                try
                                {
                                    if (!this[i, j].ReadOnly)
                                    {
                                        using (new ControlUpdater())
                                        {
                                            this[i, j].Value = Convert.ChangeType(sourceValue, this[i, j].ValueType);
                                        }
                                        updatedValue = true;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (selectionColumn >= selectionColumnCount)
                            {
                                selectionColumn = 0;
                            }
                            selectionColumn++;
                        }
                    }
                }
            }
            // The fill state is cleared before Invalidate, so the repaint no longer draws the
            // overlay.
            m_AutoFillMultipleCells = false;
            m_AutoFillRowStartIndex = -1;
            m_AutoFillColumnStartIndex = -1;
            m_AutoFillRowEndIndex = -1;
            m_AutoFillColumnEndIndex = -1;
            m_AutoFillColumnStartIndex2 = -1;
            m_AutoFillRowStartIndex2 = -1;
            Invalidate();
            // EndEdit commits any edit that is still open on the current cell.
            EndEdit();

            base.OnDragDrop(drgevent);
            // UpdatingCells is cleared before the event is raised, so subscribers see the drop as
            // finished.
            UpdatingCells = false;
            if (updatedValue && UpdatingMultipleCells != null)
            {
                UpdatingMultipleCells(null, new EventArgs());
            }
        }

        /// <summary>
        /// Draws the pending fill over cells while a drag is in progress: a red frame around the
        /// whole fill area and a blue frame around the source cell or block. The overlay is drawn
        /// before base painting on each cell paint call.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (!m_AutoFillMultipleCells)
            {
                if (m_AutoFillColumnStartIndex != -1 && m_AutoFillRowStartIndex != -1 && m_AutoFillColumnEndIndex != -1 && m_AutoFillRowEndIndex != -1)
                {
                    var rectStart = GetCellDisplayRectangle(m_AutoFillColumnStartIndex, m_AutoFillRowStartIndex, false);
                    var rectEnd = GetCellDisplayRectangle(m_AutoFillColumnEndIndex, m_AutoFillRowEndIndex, false);
                    
                    int width;
                    int x;
                    // The frame spans from whichever cell lies further left or up to the far edge
                    // of the other. With the start at X=100 and width 50 and the end at X=200 and
                    // width 60, the width is 200-100+60=160 and x is 100.
                    if (rectEnd.X > rectStart.X)
                    {
                        width = rectEnd.X - rectStart.X + rectEnd.Width;
                        x = rectStart.X;
                    }
                    else
                    {
                        width = rectStart.X - rectEnd.X + rectStart.Width;
                        x = rectEnd.X;
                    }
                    int height;
                    int y;
                    if (rectEnd.Y > rectStart.Y)
                    {
                        height = rectEnd.Y - rectStart.Y + rectEnd.Height;
                        y = rectStart.Y;
                    }
                    else
                    {
                        height = rectStart.Y - rectEnd.Y + rectStart.Height;
                        y = rectEnd.Y;
                    }
                    var rect = new Rectangle(x, y, width, height);
                    using (Pen redPen = new Pen(Color.Red, 1f))
                    {
                        using (Pen bluePen = new Pen(Color.Blue, 2f))
                        {
                            e.Graphics.DrawRectangle(redPen, rect);
                            e.Graphics.DrawRectangle(bluePen, rectStart);
                        }
                    }
                }
            }
            else
            {
                // In multi-cell mode the red frame spans from the block's top-left cell to the
                // fill end, and the blue frame covers the whole block from its top-left cell to
                // its bottom-right cell.
                if (m_AutoFillColumnStartIndex != -1 && m_AutoFillRowStartIndex != -1 && m_AutoFillColumnEndIndex != -1 && m_AutoFillRowEndIndex != -1)
                {
                    var rectTopLeftCell = GetCellDisplayRectangle(m_AutoFillColumnStartIndex, m_AutoFillRowStartIndex, false);
                    var rectBottomRighttCell = GetCellDisplayRectangle(m_AutoFillColumnStartIndex2, m_AutoFillRowStartIndex2, false);
                    var rectEnd = GetCellDisplayRectangle(m_AutoFillColumnEndIndex, m_AutoFillRowEndIndex, false);

                    int width;
                    int x;
                    if (rectEnd.X > rectTopLeftCell.X)
                    {
                        width = rectEnd.X - rectTopLeftCell.X + rectEnd.Width;
                        x = rectTopLeftCell.X;
                    }
                    else
                    {
                        width = rectTopLeftCell.X - rectEnd.X + rectTopLeftCell.Width;
                        x = rectEnd.X;
                    }
                    int height;
                    int y;
                    if (rectEnd.Y > rectTopLeftCell.Y)
                    {
                        height = rectEnd.Y - rectTopLeftCell.Y + rectEnd.Height;
                        y = rectTopLeftCell.Y;
                    }
                    else
                    {
                        height = rectTopLeftCell.Y - rectEnd.Y + rectTopLeftCell.Height;
                        y = rectEnd.Y;
                    }
                    var rect = new Rectangle(x, y, width, height);
                    using (Pen redPen = new Pen(Color.Red, 1f))
                    {
                        using (Pen bluePen = new Pen(Color.Blue, 2f))
                        {
                            e.Graphics.DrawRectangle(redPen, rect);
                            e.Graphics.DrawRectangle(bluePen, new Rectangle(rectTopLeftCell.X, rectTopLeftCell.Y, rectBottomRighttCell.X - rectTopLeftCell.X + rectBottomRighttCell.Width, rectBottomRighttCell.Y - rectTopLeftCell.Y + rectBottomRighttCell.Height));
                        }
                    }
                }
            }
            base.OnCellPainting(e);
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            // The base call runs first so that Column.DisplayIndex already holds the new position.
            base.OnColumnDisplayIndexChanged(e);

            if (ColumnsReordered != null)
            {
                var columnCount = Columns.Count;
                // The map is rebuilt as the identity whenever the column count changes, for
                // example [0,1,2] for three columns.
                if (m_columnIndices == null || m_columnIndices.Length != columnCount)
                {
                    m_columnIndices = new int[columnCount];
                    for (int i = 0; i < columnCount; i ++)
                    {
                        m_columnIndices[i] = i;
                    }
                }

                // Several display indices change during one move, so duplicates appear until all
                // of them are recorded. With [0,1,2], placing column 2 at position 0 gives
                // [2,1,2]; once columns 0 and 1 report positions 1 and 2 the map is [2,0,1], every
                // entry is distinct, and the event fires.
                m_columnIndices[e.Column.DisplayIndex] = e.Column.Index;

                var indexCount = m_columnIndices.Distinct().Count();
                if (indexCount == m_columnIndices.Length)
                {
                    ColumnsReordered();
                }
            }
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Delete is claimed here so the grid's own Delete handling does not run; clearing
            // cells or removing rows is done in the PreviewKeyDown handler instead.
            if (e.KeyCode == Keys.Delete)
            {
                return true;
            }
            else
            {
                return base.ProcessDataGridViewKey(e);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var ret = true;

            // Escape while focus is inside the grid cancels an open edit; otherwise the message
            // goes to the parent's PreProcessMessage. In both cases the key counts as handled,
            // because ret stays true.
            if (keyData == Keys.Escape && ContainsFocus)
            {
                if (IsCurrentCellInEditMode)
                {
                    CancelEdit();
                }
                else
                {
                    Parent.PreProcessMessage(ref msg);
                }
            }
            else
            {
                ret = base.ProcessCmdKey(ref msg, keyData);
            }

            return ret;
        }
        
        private void MultiEditDataGridView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            bool updatedValue = false;

            if (e.KeyCode == Keys.Delete)
            {
                // Cells are cleared only when no whole row is selected and AllowCellDelete is on.
                // Each editable cell gets its DefaultNewRowValue, and read-only cells keep their
                // values.
                if (SelectedCells.Count > 0 && SelectedRows.Count == 0 && AllowCellDelete)
                {
                    foreach (DataGridViewCell cell in SelectedCells)
                    {
                        if (cell.ReadOnly)
                        {
                            continue;
                        }
                        using (new ControlUpdater())
                        {
                            cell.Value = cell.DefaultNewRowValue;
                        }
                        updatedValue = true;
                    }
                }
                else if (SelectedRows.Count > 0 && AllowUserToDeleteRows)
                {
                    updatedValue = true;
                    // The selected rows are copied to a list first because removing a row changes
                    // SelectedRows during the loop. A row whose removal throws
                    // InvalidOperationException is skipped.
                    foreach (DataGridViewRow row in SelectedRows.Cast<DataGridViewRow>().ToList())
                    {
                        try
                        {
                            Rows.Remove(row);
                        }
                        catch (InvalidOperationException)
                        {
                        }
                    }
                }
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                // GetClipboardContent can return null, and in that case nothing is put on the
                // clipboard.
                var clipboardContent = GetClipboardContent();
                if (clipboardContent != null)
                {
                    ClipboardUtils.TrySetDataObject(this, clipboardContent);
                }
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                // Pasting needs an anchor cell, so nothing happens when no cell is selected.
                if (SelectedCells.Count == 0)
                {
                    return;
                }

                // HTML is tried first because it keeps cell boundaries even when a cell contains
                // tabs or line breaks. Plain text is read when no HTML string is available.
                if (ClipboardUtils.TryGetData(this, DataFormats.Html, out object objData))
                {
                    if (objData is string htmlFormat)
                    {
                        updatedValue = PasteHtml(htmlFormat);
                    }
                    else
                    {
                        if (ClipboardUtils.TryGetText(this, out string copiedText))
                        {
                            updatedValue = PasteText(copiedText);
                        }

                    }
                }
            }

            if (updatedValue && UpdatingMultipleCells != null)
            {
                UpdatingMultipleCells(null, new EventArgs());
            }
        }

        /// <summary>
        /// Parses an HTML table from the clipboard into rows of cell strings and pastes them. Each
        /// &lt;tr&gt; runs up to the next &lt;/tr&gt;, and each &lt;td&gt; inside it runs up to the
        /// next &lt;/td&gt;.
        /// </summary>
        private bool PasteHtml(string htmlFormat)
        {
            List<List<string>> rowContents = new List<List<string>>();

            Regex rxRows = new Regex(@"<( )*tr([^>])*>", RegexOptions.IgnoreCase);
            Regex rxCells = new Regex(@"<( )*td([^>])*>", RegexOptions.IgnoreCase);

            // A failed Match has an empty Value, which ends the loop once no more opening tags are
            // found.
            for (Match matchRow = rxRows.Match(htmlFormat); !string.IsNullOrEmpty(matchRow.Value); matchRow = matchRow.NextMatch())
            {
                int rowIndexStart = matchRow.Index + matchRow.Length;
                int rowIndexEnd = htmlFormat.IndexOf(@"</tr>", rowIndexStart, StringComparison.InvariantCultureIgnoreCase);
                // A row or cell without a closing tag ends the parsing, and only the rows gathered
                // so far are pasted.
                if (rowIndexEnd < 0)
                {
                    break;
                }
                // The cell search is limited to the text between this row's opening tag and its
                // </tr>, so cells from later rows are not picked up here.
                Match matchCell = rxCells.Match(htmlFormat, rowIndexStart, rowIndexEnd - rowIndexStart);

                List<string> contents = new List<string>();
                for (; !string.IsNullOrEmpty(matchCell.Value); matchCell = matchCell.NextMatch())
                {
                    int cellIndexStart = matchCell.Index + matchCell.Length;
                    int cellIndexEnd = htmlFormat.IndexOf(@"</td>", cellIndexStart, StringComparison.InvariantCultureIgnoreCase);
                    if (cellIndexEnd < 0)
                    {
                        break;
                    }
                    string value = htmlFormat.Substring(cellIndexStart, cellIndexEnd - cellIndexStart);
                    // Line breaks in the HTML source are layout, not content, so they are removed
                    // before tags are turned into breaks: "a\r\n<br>b" becomes "a\r\nb". Div and p
                    // tags become a blank line.
                    value = Regex.Replace(value, @"\r\n", @"");
                    value = Regex.Replace(value, @"<( )*br( )*>", "\r\n", RegexOptions.IgnoreCase);
                    value = Regex.Replace(value, @"<( )*li( )*>", "\r\n", RegexOptions.IgnoreCase);
                    value = Regex.Replace(value, @"<( )*div([^>])*>", "\r\n\r\n", RegexOptions.IgnoreCase);
                    value = Regex.Replace(value, @"<( )*p([^>])*>", "\r\n\r\n", RegexOptions.IgnoreCase);
                    // A cell holding only &nbsp; is pasted as an empty value, so later cells in
                    // that row keep their columns.
                    if (value != "&nbsp;")
                    {
                        value = value.Replace("&nbsp;", " ");
                        // After other &nbsp; entities become spaces, HtmlDecode turns the
                        // remaining entities into characters, so "&amp;" becomes "&".
                        value = System.Net.WebUtility.HtmlDecode(value);
                    }
                    else
                    {
                        value = string.Empty;
                    }
                    contents.Add(value);
                }

                // Rows without any cells are dropped, so they do not use up a target row.
                if (contents.Count > 0)
                {
                    rowContents.Add(contents);
                }
            }

            return Paste(rowContents);
        }

        /// <summary>
        /// Splits plain text into lines on CRLF or LF and each line on tabs. Split always returns
        /// at least one element, so every line, even an empty one, becomes a row: "a\tb\r\nc" gives
        /// ["a","b"] and ["c"].
        /// </summary>
        private bool PasteText(string copiedText)
        {
            List<List<string>> rowContents = new List<List<string>>();

            var rowData = Regex.Split(copiedText, @"\r?\n");
            foreach (string rowItem in rowData)
            {
                var contents = new List<string>(rowItem.Split('\t'));
                if (contents.Count > 0)
                {
                    rowContents.Add(contents);
                }
            }

            return Paste(rowContents);
        }

        /// <summary>
        /// Writes the parsed rows into the grid from the selected cell that is topmost, and
        /// leftmost within that row. Each pasted row goes one grid row lower, starting at the
        /// anchor's column index. Returns whether any cell was written.
        /// </summary>
        private bool Paste(List<List<string>> rowContents)
        {
            bool updatedValue = false;

            DataGridViewCell firstCell = SelectedCells[0];
            for (int i = 1; i < SelectedCells.Count; i++)
            {
                DataGridViewCell cell = SelectedCells[i];
                if(cell.RowIndex < firstCell.RowIndex || (cell.RowIndex == firstCell.RowIndex && cell.ColumnIndex < firstCell.ColumnIndex))
                {
                    firstCell = cell;
                }
            }
            var rowIndex = firstCell.RowIndex;
            // Rows are added when the paste would reach the last row or beyond. With 10 rows, an
            // anchor in row 8 and 3 pasted rows, 8+3 > 9, so 8+3-10+1 = 2 rows are added. Unbound
            // grids add rows directly.
            if (rowIndex + rowContents.Count > Rows.Count - 1)
            {
                var numrows = rowIndex + rowContents.Count - Rows.Count + 1;
                if (DataSource == null)
                {
                    Rows.Add(numrows);
                }
                else
                {
                    try
                    {
                        // For a BindingSource, a pending new row is cancelled before AddNew is
                        // called once per missing row. Other data sources get no rows added, and
                        // any exception while adding is swallowed.
                        var bindingSource = DataSource as BindingSource;
                        if (bindingSource != null)
                        {
                            if (CurrentRow.IsNewRow)
                            {
                                bindingSource.CancelEdit();
                            }
                            for (int r = 0; r < numrows; ++r)
                            {
                                bindingSource.AddNew();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            
            foreach (var rowcont in rowContents)
            {
                int colIndex = firstCell.ColumnIndex;

                foreach (var colcont in rowcont)
                {
                    try
                    {
                        // Values beyond the last column are dropped. Columns are counted by
                        // Columns index, not by display order, and read-only cells are skipped.
                        if (colIndex < Columns.Count)
                        {
                            var dgvr = this[colIndex, rowIndex];
                            if (!dgvr.ReadOnly)
                            {
                                using (new ControlUpdater())
                                {
                                    PasteValue(dgvr, colcont);
                                }
                                updatedValue = true;
                            }
                        }
                    }
                    catch
                    {
                    }
                    colIndex++;
                }
                rowIndex++;
                // Once the grid runs out of rows, the remaining pasted rows are dropped.
                if (rowIndex >= Rows.Count)
                {
                    break;
                }
            }

            return updatedValue;
        }

        /// <summary>
        /// Converts the pasted text to the cell's ValueType and assigns it. Paste catches any
        /// exception this throws and leaves the cell unchanged. Subclasses can override this to
        /// parse text differently.
        /// </summary>
        protected virtual void PasteValue(DataGridViewCell targetCell, string content)
        {
            targetCell.Value = Convert.ChangeType(content, targetCell.ValueType);
        }
    }
}
