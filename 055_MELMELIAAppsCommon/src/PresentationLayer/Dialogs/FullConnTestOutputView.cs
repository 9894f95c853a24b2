/*
 * Shows full connection test results in a read-only DataGridView in virtual mode, where each cell
 * value is read from the controller's table on demand. Rows 0 and 1 hold the net and pin names as
 * rotated vertical text, row 2 is also frozen, and the rows after it hold test results. The
 * controller owns the data, the mode list and the DataViewSettings (frozen, hidden and filtered
 * pins, saved header heights), and the view reacts to its calls by freezing, hiding, moving and
 * selecting columns. Grid columns are looked up by the name net + tab + pin, so that name must
 * stay unique per column. m_finishedLoading is set only in OnCreateControl and keeps the crosshair
 * and frozen-width checks off until then.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Controls;
using MELMELIA.Controls.NetlistElement;
using MELMELIA.ConnectionTest;
using MELMELIA.Help;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Displays a colour-coded table of the data from the full connection tests.
    /// Columns are test dates; rows are net/pin names and results.
    /// </summary>
    [HelpTopic("XJDeveloper.belritix", "conntestviewer.html")]
    public class FullConnTestOutputView : XJForm
    {
        /// <summary>
        /// Holds the table data in a file.
        /// </summary>
        public string FilePath { get; }

        private readonly IFullConnTestOutputController m_controller;
        private readonly IGlobalCommandKeyProcessor m_commandKeyProcessor;

        /// <summary>
        /// Mode to select in SetUp, cast to CTMode and looked up in the controller's Modes list.
        /// </summary>
        private readonly int m_startingMode;
        /// <summary>
        /// Nets handed to the controller on Load; when set, Load returns before clearing the
        /// current cell's selection.
        /// </summary>
        private readonly string m_startingFrozenNets;

        /// <summary>
        /// The colour of an error cell.
        /// </summary>
        private DataGridViewCellStyle m_errorStyle;
        /// <summary>
        /// The colour of the selection crosshair.
        /// </summary>
        private DataGridViewCellStyle m_selectionCrosshairStyle;
        /// <summary>
        /// Cells selected at the last selection change, kept so their rows and columns can be reset
        /// to the default style when the selection moves.
        /// </summary>
        private DataGridViewSelectedCellCollection m_previouslySelectedCells;

        /// <summary>
        /// Result of the last frozen-width check, so the warning appears only when the state turns
        /// from fitting to not fitting.
        /// </summary>
        private bool m_tooManyFrozenNets;

        private bool m_finishedLoading;

        private System.ComponentModel.IContainer components;
        private DoubleBufferedDataGridView m_dgv;
        private ComboBox m_comboBoxModeSelect;
        private Label m_label;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem m_freezeThisNetToolStripMenuItem;
        private ToolStripMenuItem m_hideThisNetToolStripMenuItem;
        private ToolStripMenuItem m_clearSelectionToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton1;
        private NetlistElementComboBox m_comboBoxSearch;
        private Label label1;
        private ToolStripMenuItem m_moveThisNetToolStripMenuItem;
        private ToolStripMenuItem toFarLeftToolStripMenuItem;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripMenuItem toFarRightToolStripMenuItem;

        /// <summary>
        /// Gets the DataGridView in which this full connection test output is displayed.
        /// </summary>
        public DataGridView Grid { get => m_dgv; }


        /// <summary>
        /// Builds the designer controls and connects the search box to the controller's search
        /// controller; the header size mode set here replaces the DisableResizing value set in
        /// InitializeComponent.
        /// </summary>
        public FullConnTestOutputView(IFormLayoutSettings settings, IFullConnTestOutputController controller, IGlobalCommandKeyProcessor commandKeyProcessor, string filepath, int startingMode = 0, string nets = null) : base(settings)
        {
            m_controller = controller;
            m_commandKeyProcessor = commandKeyProcessor;
            FilePath = filepath;
            m_startingMode = startingMode;
            m_startingFrozenNets = nets;

            InitializeComponent();

            m_comboBoxSearch.SetController(m_controller.SearchComboBoxController);

            m_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        /// <summary>
        /// Sets up the contents of the data grid.
        /// </summary>
        /// <param name="table">The data from the full connection test.</param>
        /// <param name="numberOfLastTest">The index of the latest test in the grid that contains data.</param>
        public void SetUpGrid(CTFullOutputTable table, int numberOfLastTest)
        {
            // Rebuilds the columns on every call, so a new mode or table fully replaces the old
            // layout.
            m_dgv.Columns.Clear();

            m_dgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            m_dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            m_dgv.AutoGenerateColumns = false;
            m_dgv.ScrollBars = ScrollBars.None;

            // Each column's Name is its net and pin joined by a tab; NetToggleFrozen,
            // NetToggleHidden and HideNet find columns by this key.
            DataGridViewColumn[] columns = new DataGridViewColumn[table.NumCols];
            for (int i = 0; i < table.NumCols; ++i)
            {
                DataGridViewColumn column = new DataGridViewTextBoxColumn()
                {
                    Name = table[0, i] + "\t" + table[1, i],
                    FillWeight = 1,
                    Width = 40
                };
                columns[i] = column;
            }

            m_dgv.Columns.AddRange(columns);

            // Example: numberOfLastTest 5 gives 9 rows, indexes 0 to 8; ColourErrorCells adds 3 to
            // each error row number, so error value 0 lands on row 3.
            m_dgv.RowCount = numberOfLastTest + 4; //4 = NETS, PINS + 2 for no. of faults/no. of tested faults
            m_dgv.ScrollBars = ScrollBars.Both;

            // Header heights are fitted before the frozen rows and column are set and before
            // CheckHeaderHeightValidity shrinks them to fit the grid.
            SetHeadersToMaxHeightOrWidth();
            m_dgv.Rows[0].Frozen = true;
            m_dgv.Rows[1].Frozen = true;
            m_dgv.Rows[2].Frozen = true;
            m_dgv.Columns["Net\tPin"].Frozen = true;

            CheckHeaderHeightValidity();

            // Clear selection before CurrentCell change to allow change even if selected cell is disabled
            if (m_dgv.CurrentCell != null)
                m_dgv.CurrentCell.Selected = false;

            // The error style is made here, after the grid is built, so ColourErrorCells needs
            // SetUpGrid to have run first.
            m_errorStyle = new DataGridViewCellStyle
            {
                BackColor = System.Drawing.ColorTranslator.FromHtml("#FF8080")
            };

            m_selectionCrosshairStyle = new DataGridViewCellStyle
            {
                BackColor = System.Drawing.Color.LightBlue
            };
        }

        /// <summary>
        /// Freezes a net.
        /// </summary>
        /// <param name="pinInfo">The net name and pin number.</param>
        public void NetToggleFrozen(FullConnTestOutputColumn pinInfo)
        {
            // Uses the same net + tab + pin key as the column Name set in SetUpGrid; an unknown
            // pair ends the method without any change.
            DataGridViewColumn column = m_dgv.Columns[pinInfo.Net + "\t" + pinInfo.Pin];
            if (column == null)
                return;

            // In DataGridView, freezing a column also freezes every column to its left and
            // unfreezing one unfreezes those to its right. So the column is first moved to the
            // edge of the frozen block (display index 0 is the Net/Pin column, frozen pins follow
            // from 1) before Frozen is changed.
            if (column.Frozen)
            {
                int originalDisplayIndex = column.DisplayIndex;
                column.DisplayIndex = m_controller.DataViewSettings.FrozenPins.Count + 1;
                column.Frozen = false;
                // Example: Index 10, FrozenPins.Count 2 and originalDisplayIndex 3 give 10 + 2 -
                // (3 - 1) = 10.
                column.DisplayIndex = column.Index + m_controller.DataViewSettings.FrozenPins.Count - (originalDisplayIndex - 1);
            }
            else
            {
                column.DisplayIndex = m_controller.DataViewSettings.FrozenPins.Count;
                column.Frozen = true;

                // Orders the frozen block by original column index, so frozen pins keep their
                // table order no matter when each was frozen.
                column.DisplayIndex = m_controller.DataViewSettings.FrozenPins.OrderBy(c => c.OriginalColumnIndex).IndexOf(pinInfo) + 1;

                CheckIfTooManyFrozenNets();
            }
            
            //If it was hidden previously by right-clicking then unhide
            if (m_controller.DataViewSettings.FilteredColumns.Contains(pinInfo))
                NetToggleHidden(new[] { pinInfo });
        }
        /// <summary>
        /// Hides or unhides a net.
        /// </summary>
        /// <param name="columns">The net name and pin number.</param>
        public void NetToggleHidden(IEnumerable<FullConnTestOutputColumn> columns)
        {
            // A pair with no matching column ends the whole loop, so later pairs in the sequence
            // are not toggled.
            foreach (var pinInfo in columns)
            {
                DataGridViewColumn column = m_dgv.Columns[pinInfo.Net + "\t" + pinInfo.Pin];
                if (column == null)
                    return;

                if (column.Visible)
                {
                    column.Visible = false;

                    // Cells in the hidden column are deselected by comparing the grid column index
                    // with OriginalColumnIndex, so both are treated as the same index.
                    foreach (DataGridViewCell cell in m_dgv.SelectedCells)
                    {
                        if (cell.ColumnIndex == pinInfo.OriginalColumnIndex)
                            cell.Selected = false;
                    }
                }
                else
                {
                    column.Visible = true;
                }
            }
        }

        /// <summary>
        /// Unlike NetToggleHidden this only hides and never shows a column, and it changes no
        /// settings.
        /// </summary>
        public void HideNet(FullConnTestOutputColumn columnInfo)
        {
            DataGridViewColumn column = m_dgv.Columns[columnInfo.Net + "\t" + columnInfo.Pin];
            if (column == null)
                return;

            column.Visible = false;

            foreach (DataGridViewCell cell in m_dgv.SelectedCells)
            {
                if (cell.ColumnIndex == columnInfo.OriginalColumnIndex)
                    cell.Selected = false;
            }
        }

        public void HideTest(int row)
        {
            m_dgv.Rows[row].Visible = false;
        }

        /// <summary>
        /// Unhides all nets.
        /// </summary>
        public void ShowAllNets()
        {
            foreach (DataGridViewColumn column in m_dgv.Columns)
            {
                column.Visible = true;
            }
        }

        public void ShowAllTests()
        {
            foreach (DataGridViewRow row in m_dgv.Rows)
            {
                row.Visible = true;
            }
        }

        public void ShowPopup(string message, string title)
        {
            DialogBoxHelper.Show(() => MessageBox.Show(this, message, title, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning), PopupWindowType.DIALOG_BOX);
        }

        /// <summary>
        /// Sets up this form.
        /// </summary>
        public void SetUp()
        {
            // Takes the starting selection before any mode is filled, so the first
            // SelectionChanged has cells to reset.
            m_previouslySelectedCells = m_dgv.SelectedCells;

            // If the starting mode is not in Modes, IndexOf gives the combo box index passed to
            // SelectCTMode unchanged.
            SelectCTMode(m_controller.Modes.IndexOf((CTMode)m_startingMode));

            if (m_controller.Table.NumCols > 1)
            {
                // Clear selection before CurrentCell change to allow change even if selected cell is disabled
                if (m_dgv.CurrentCell != null)
                    m_dgv.CurrentCell.Selected = false;

                //Resizable cannot be set in the DataGridView's properties window in Visual Studio, it's only able to be set programmatically
                m_dgv.Rows[0].Resizable = DataGridViewTriState.True;
                // Only the two name rows are made resizable, so the user can adjust header height;
                // the heights are stored in settings through RowHeightInfoPushed.
                m_dgv.Rows[1].Resizable = DataGridViewTriState.True;
                m_dgv.Font = m_controller.Font;
            }
        }

        /// <summary>
        /// Fills the mode selection menu with all the modes that have data.
        /// </summary>
        /// <param name="modes">The modes to put as options in the menu.</param>
        public void FillComboBox(List<string> modes)
        {
            foreach (string modeStr in modes)
            {
                m_comboBoxModeSelect.Items.Add(modeStr);
            }
        }

        /// <summary>
        /// Select and unhides a set of cells.
        /// </summary>
        /// <param name="cells">Coordinates of the cells to select.</param>
        public void SelectAndShowCells(List<(int Item1, int Item2)> cells)
        {
            // Returns early on an empty list because cells[0] is read below.
            if (cells.Count == 0)
                return;

            foreach (var cell in cells)
            {
                // Each tuple is (column, row), matching the DataGridView indexer [columnIndex,
                // rowIndex]; the pin info is built from the table's name rows for that column.
                var pinInfo = new FullConnTestOutputColumn(m_controller.Table[0, cell.Item1], m_controller.Table[1, cell.Item1], cell.Item1);
                if (!m_dgv.Columns[cell.Item1].Visible)
                {
                    // Pins hidden by the user go back through the controller so its settings stay
                    // in sync; filtered columns are removed from the filter and shown directly.
                    if (m_controller.DataViewSettings.HiddenPins.Contains(pinInfo))
                        m_controller.NetToggleHidden(pinInfo.Net, false);
                    else if (m_controller.DataViewSettings.FilteredColumns.Contains(pinInfo))
                    {
                        m_controller.DataViewSettings.FilteredColumns.Remove(pinInfo);
                        m_dgv.Columns[cell.Item1].Visible = true;
                    }
                }
            }

            // The first cell becomes the current cell, which scrolls the grid to it, and then
            // every cell in the list is selected.
            m_dgv.CurrentCell = m_dgv[cells[0].Item1,cells[0].Item2];

            foreach (var cell in cells)
            {
                m_dgv[cell.Item1, cell.Item2].Selected = true;
            }
        }

        private void FullConnTestOutputView_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(m_startingFrozenNets))
            {
                m_controller.SetInitialFrozenNets(m_startingFrozenNets);
                return;
            }

            // Clear selection before CurrentCell change to allow change even if selected cell is disabled
            if (m_dgv.CurrentCell != null)
                m_dgv.CurrentCell.Selected = false;
        }

        /// <summary>
        /// Virtual-mode value source: the grid row and column map straight onto the controller's
        /// table, so grid and table indexes must match.
        /// </summary>
        private void dgv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            e.Value = m_controller.Table[e.RowIndex, e.ColumnIndex];
        }

        private void SetHeadersToMaxHeightOrWidth()
        {
            // A stored height of 0 means the user has not set one, so the row is fitted to its
            // content; a saved height is kept as it is.
            if (m_controller.DataViewSettings.NetRowHeight == 0)
                m_dgv.Rows[0].Height = m_controller.GetMaxRowHeight(0);

            if (m_controller.DataViewSettings.PinRowHeight == 0)
                m_dgv.Rows[1].Height = m_controller.GetMaxRowHeight(1);

            m_dgv.Columns[0].Width = m_controller.GetFirstColumnMaxWidth();
        }

        /// <summary>
        /// Shrinks the two name rows in proportion so together they use no more than half of the
        /// grid height left after the horizontal scroll bar.
        /// </summary>
        private void CheckHeaderHeightValidity()
        {
            //Do not let the user set the rows to a much greater height such that there isn't enough space to display everything else
            float difference = m_dgv.Rows[0].Height + m_dgv.Rows[1].Height - ((m_dgv.Height - SystemInformation.HorizontalScrollBarHeight) / 2);
            if (difference > 0)
            {
                // Example: grid height 621 and scroll bar 17 give a limit of 302; heights 300 and
                // 100 exceed it by 98 and become 300 - 73.5 and 100 - 24.5, floored to 226 and 75.
                float perc0 = m_dgv.Rows[0].Height - (difference * (m_dgv.Rows[0].Height / ((float)m_dgv.Rows[0].Height + (float)m_dgv.Rows[1].Height)));
                float perc1 = m_dgv.Rows[1].Height - (difference * (m_dgv.Rows[1].Height / ((float)m_dgv.Rows[0].Height + (float)m_dgv.Rows[1].Height)));

                m_dgv.Rows[0].Height = (int)Math.Floor(perc0);
                m_dgv.Rows[1].Height = (int)Math.Floor(perc1);
            }
        }

        private void dgv1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Column 0 is left to default painting, so its Net and Pin labels stay horizontal.
            if (e.RowIndex == 0 && e.ColumnIndex != 0 || (e.RowIndex == 1 && e.ColumnIndex != 0)) //rows 0 and 1 have to be treated differently because we have to rotate the text
            {
                e.PaintBackground(e.CellBounds, true);
                // After moving the origin to the cell's bottom-left corner and rotating -90
                // degrees, the row height is the drawing length and the cell width is the drawing
                // height.
                e.Graphics.TranslateTransform(e.CellBounds.Left, e.CellBounds.Bottom);
                e.Graphics.RotateTransform(-90);
                string value = e.FormattedValue.ToString();
                int length = (sender as DataGridView).Rows[e.RowIndex].Height;
                int width = 38;
                // MeasureString wraps at the row height, so a long name grows in measured height;
                // 38 is the limit for that height across the 40-pixel column.
                SizeF size = e.Graphics.MeasureString(value, e.CellStyle.Font, length);

                if (size.Height > width) //if string does not fit into cell then add "..."
                {
                    // Adds the ellipsis, then removes the character just before it until the text
                    // fits: "ABCDEF" becomes "ABCDEF...", then "ABCDE...", and so on.
                    value = value + "...";
                    while (size.Height > width && value.Length > 3)
                    {
                        value = value.Remove(value.Length - 4, 1);
                        size = e.Graphics.MeasureString(value, e.CellStyle.Font, length);
                    }
                }

                e.Graphics.DrawString(value, e.CellStyle.Font, System.Drawing.Brushes.Black, new System.Drawing.RectangleF(5, 5, length, width));
                // The transform is reset so later cells are not drawn rotated, and Handled stops
                // the default painting from drawing over the text.
                e.Graphics.ResetTransform();
                e.Handled = true;
            }
        }

        private void m_comboBoxModeSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ControlUpdater marks code-driven index changes, so SelectCTMode setting the index
            // does not call itself again through this handler.
            if (ControlUpdater.Updating)
                return;

            SelectCTMode(m_comboBoxModeSelect.SelectedIndex);
        }

        /// <summary>
        /// Switches the displayed data set and returns whether the switch happened; callers such as
        /// CheckModeAndNets stop when it returns false.
        /// </summary>
        private bool SelectCTMode(int comboboxIndex)
        {
            // The current cell is cleared before the grid is refilled.
            m_dgv.CurrentCell = null;

            if (!m_controller.CanChangeDataSet)
            {
                ShowPopup($"Please close the Edit View dialog before changing the current data set.", "Unable to change data set");
                // Puts the combo box back on the mode in use without raising another mode change.
                using(new ControlUpdater())
                {
                    m_comboBoxModeSelect.SelectedIndex = m_controller.Modes.IndexOf((CTMode)m_controller.CurrentCTMode);
                }
                    
                return false;
            }

            using (new ControlUpdater())
            {
                m_comboBoxModeSelect.SelectedIndex = comboboxIndex; //update selected index without calling this function

            }
            
            // The controller fills the grid from the mode's display text; on failure the view
            // selects the mode in use again.
            if (!m_controller.FillGrid(m_comboBoxModeSelect.Text))
            {
                SelectCTMode(m_controller.Modes.IndexOf((CTMode)m_controller.CurrentCTMode));
                return false;
            }

            // Error styles are set on cells, so they are applied again after each refill.
            ColourErrorCells();

            if (m_dgv.Rows.Count > 1)
            {
                m_dgv.Rows[0].Resizable = DataGridViewTriState.True;
                m_dgv.Rows[1].Resizable = DataGridViewTriState.True;
            }
            return true;
        }

        private void ColourErrorCells()
        {
            foreach (var data in m_controller.Errors)
            {
                for (int i = 0; i < data.Value.Count; ++i)
                {
                    // Error values are test rows counted from below the three frozen rows; values
                    // beyond the current row count are skipped. Example: Errors[5] = [0, 2]
                    // colours rows 3 and 5 of column 5.
                    if (m_dgv.RowCount > m_controller.Errors[data.Key][i] + 3)
                        m_dgv.Rows[m_controller.Errors[data.Key][i] + 3].Cells[data.Key].Style = m_errorStyle; //set error cell style
                }
            }
        }

        private void dgv_Resize(object sender, EventArgs e)
        {
            // Resize can fire before SetUpGrid has made rows, and the header code reads rows 0 and
            // 1.
            if (m_dgv.RowCount > 0)
            {
                SetHeadersToMaxHeightOrWidth();
                CheckHeaderHeightValidity();
            }
        }

        private void m_editViewButton_Click(object sender, EventArgs e)
        {
            m_controller.EditView();
        }

        private void m_buttonExport_Click(object sender, EventArgs e)
        {
            m_controller.Export();
        }

        private void m_dgv_RowDividerDoubleClick(object sender, DataGridViewRowDividerDoubleClickEventArgs e)
        {
            // Double-clicking a row divider fits the row to its content, then the pair is shrunk
            // again if it no longer fits.
            m_dgv.Rows[e.RowIndex].Height = m_controller.GetMaxRowHeight(e.RowIndex);
            CheckHeaderHeightValidity();
            e.Handled = true;
        }

        private void m_dgv_SelectionChanged(object sender, EventArgs e)
        {
            // Sets the style on every row and column that holds a given cell, which draws a
            // crosshair through the selection; a null style returns them to the grid defaults.
            void ChangeRowAndColumnStyles(DataGridViewSelectedCellCollection cells, DataGridViewCellStyle style)
            {
                HashSet<int> rows = new HashSet<int>();
                HashSet<int> columns = new HashSet<int>();

                foreach (DataGridViewCell cell in cells)
                {
                    rows.Add(cell.RowIndex);
                    columns.Add(cell.ColumnIndex);
                }

                foreach (int row in rows)
                {
                    m_dgv.Rows[row].DefaultCellStyle = style;
                }

                foreach (int column in columns)
                {
                    m_dgv.Columns[column].DefaultCellStyle = style;
                }
            }

            //this gets fired when resizing the form because it firstly sets the selected cells to none which we do not want
            if (!m_finishedLoading)
                return;

            // The old crosshair is cleared before the new one is drawn, so rows and columns in
            // both selections end up highlighted.
            ChangeRowAndColumnStyles(m_previouslySelectedCells, null);
            ChangeRowAndColumnStyles(m_dgv.SelectedCells, m_selectionCrosshairStyle);

            m_previouslySelectedCells = m_dgv.SelectedCells;

            // Error cells have their own cell Style, which in DataGridView style order outranks
            // row and column defaults, and they are set again here after the crosshair change.
            ColourErrorCells();
        }

        private void m_dgv_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Right-clicking outside the selection replaces it with the clicked cell, so the menu
            // acts on what was clicked.
            if (!m_dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected)
            {
                m_dgv.ClearSelection();
                if (e.RowIndex != -1)
                    m_dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
            }

            // Any selected cell in column 0 hides freeze and hide, as that column holds test
            // labels and not a net.
            bool isSelectedTestColumn = false;
            foreach (DataGridViewCell cell in m_dgv.SelectedCells)
            {
                if (cell.ColumnIndex == 0)
                    isSelectedTestColumn = true;
            }

            List<ToolStripItem> strips = new List<ToolStripItem>
            {
                m_freezeThisNetToolStripMenuItem,
                m_hideThisNetToolStripMenuItem,
                m_moveThisNetToolStripMenuItem,
                m_clearSelectionToolStripMenuItem
            };

            if (isSelectedTestColumn)
            {
                m_freezeThisNetToolStripMenuItem.Visible = false;
                m_hideThisNetToolStripMenuItem.Visible = false;
            }
            else
            {
                m_freezeThisNetToolStripMenuItem.Visible = true;
                m_hideThisNetToolStripMenuItem.Visible = true;

                // The controller may add navigation links for the selection; a null result means
                // none, and they follow a separator.
                var viewLinks = m_controller.GetExplorerEtcLinks(m_dgv.SelectedCells);
                if (viewLinks != null)
                {
                    var links = viewLinks.Items.Cast<ToolStripItem>().ToArray();
                    strips.Add(new ToolStripSeparator());
                    strips.AddRange(links);
                }
            }

            // The menu is rebuilt on every opening from the list made above.
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.Items.AddRange(strips.ToArray());
        }

        private void freezeThisNetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<int> cellIndices = new List<int>();
            foreach (DataGridViewCell cell in m_dgv.SelectedCells)
            {
                cellIndices.Add(cell.ColumnIndex);
            }
            // Works per net and not per pin: each distinct net name from the selected columns is
            // toggled once through the controller.
            var netNames = cellIndices.Select(c => m_controller.Table[0, c]).Distinct();
            foreach (var netName in netNames)
            {
                m_controller.NetToggleFrozen(netName, false);
            }
        }

        private void hideThisNetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Unfreeze nets
            List<int> cellIndices = new List<int>();
            foreach (DataGridViewCell cell in m_dgv.SelectedCells)
            {
                cellIndices.Add(cell.ColumnIndex);
            }
            // Groups the selected columns by net, so a net with several selected pins is handled
            // once.
            var netNames = cellIndices.GroupBy(c => m_controller.Table[0, c]);
            foreach (var net in netNames)
            {
                // A net with any frozen pin is unfrozen before it is hidden.
                if (net.Any(c => m_controller.DataViewSettings.FrozenPins.Contains(new FullConnTestOutputColumn(m_controller.Table[0, c], m_controller.Table[1, c], c))))
                    m_controller.NetToggleFrozen(net.Key, false);

                //Hide
                m_controller.NetToggleHidden(net.Key, false);
            }

            m_dgv.ClearSelection();
        }

        private void clearSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_dgv.ClearSelection();
        }

        /// <summary>
        /// Switches to the given mode if needed, then freezes and shows the columns the controller
        /// finds for the given nets and selects their row 0 cells.
        /// </summary>
        internal void CheckModeAndNets(int mode, string nets)
        {
            if (mode != m_controller.CurrentCTMode)
            {
                if (!SelectCTMode(m_controller.Modes.IndexOf((CTMode)mode)))
                    return;
            }

            // A null result means no matching columns and leaves the grid unchanged.
            var columnIndices = m_controller.GetColumnIndices(nets);

            if (columnIndices == null)
                return;

            foreach (int col in columnIndices)
            {
                var pinInfo = new FullConnTestOutputColumn(m_controller.Table[0, col], m_controller.Table[1, col], col);
                if (m_controller.DataViewSettings.HiddenPins.Contains(pinInfo) && !m_dgv.Columns[col].Visible)
                    m_controller.NetToggleHidden(pinInfo.Net, false);

                // Only unfrozen columns are toggled, since toggling a frozen one would unfreeze
                // it.
                if (!m_dgv.Columns[col].Frozen)
                    m_controller.NetToggleFrozen(pinInfo.Net, false);
            }

            // Each tuple is (column, row 0), the net name row, matching SelectAndShowCells'
            // (column, row) order.
            var values = columnIndices.Select(x => (x, 0));
            SelectAndShowCells(values.ToList());
        }

        private void m_dgv_RowHeightInfoPushed(object sender, DataGridViewRowHeightInfoPushedEventArgs e)
        {
            // Saves the user's header heights so SetHeadersToMaxHeightOrWidth keeps them and does
            // not fit the rows again.
            if (e.RowIndex == 0)
                m_controller.DataViewSettings.NetRowHeight = e.Height;
            else if (e.RowIndex == 1)
                m_controller.DataViewSettings.PinRowHeight = e.Height;
        }

        private void FullConnTestOutputView_ResizeEnd(object sender, EventArgs e)
        {
            CheckIfTooManyFrozenNets();
            // Keeps the search drop-down list as wide as the anchored box after the window
            // resizes.
            m_comboBoxSearch.DropDownWidth = m_comboBoxSearch.Width;
        }

        /// <summary>
        /// If nothing is selected in the search box, its first item is used; with no items the
        /// search is skipped.
        /// </summary>
        private void m_comboBoxSearch_ItemSelected(IDescriptor obj)
        {
            string selectedText;
            //if the neelElementComboBox has something selected then use that
            if (m_comboBoxSearch.SelectedIndex == -1)
            {
                if (m_comboBoxSearch.Items.Count > 0)
                    selectedText = m_comboBoxSearch.Items[0].ToString();
                else
                    return;
            }
            else
                selectedText = m_comboBoxSearch.Items[m_comboBoxSearch.SelectedIndex].ToString();

            m_controller.SearchNetsAndPins(selectedText);
        }

        private void CheckIfTooManyFrozenNets()
        {
            if (!m_finishedLoading)
                return;

            int verticalScrollbarWidth = 0;
            // Takes the grid's own vertical scroll bar; its width counts only while it is visible.
            if (m_dgv.Controls.OfType<VScrollBar>().First().Visible)
                verticalScrollbarWidth = SystemInformation.VerticalScrollBarWidth;

            // Example: 15 frozen pins and a Net/Pin column 120 wide give 720; a grid 766 wide
            // leaves 724 with no vertical bar, so it fits, but 707 with a 17-pixel bar, so it does
            // not.
            int totalFrozenWidths = m_controller.DataViewSettings.FrozenPins.Count * 40 + m_dgv.Columns[0].Width;
            bool tooManyFrozenNets = totalFrozenWidths > (m_dgv.Width - 2 - 40 - verticalScrollbarWidth); //2 for border, 40 is width of a pin column
            if (tooManyFrozenNets && tooManyFrozenNets != m_tooManyFrozenNets)
            {
                DialogBoxHelper.Show(() => MessageBox.Show("There are too many frozen nets for the current size of the Full Connection Test Output Viewer and you may not be able to scroll horizontally to view the rest of the data. Please resize the window or unfreeze some nets.", "Warning"),
                    PopupWindowType.DIALOG_BOX);
            }
            m_tooManyFrozenNets = tooManyFrozenNets;
        }

        /// <summary>Handles creation of the control. Calls <see cref="OnLoad(EventArgs)"/> after 
        /// its base class is called.</summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        /// <exception cref="T:System.InvalidOperationException">The control has already been created.</exception>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Set after the base call so the selection and frozen-width handlers stay off while
            // the form is being built.
            m_finishedLoading = true;
            CheckIfTooManyFrozenNets();
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A <see cref="T:System.Windows.Forms.Message" />, passed by reference, that represents the window message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys" /> values that represents the key to process.</param>
        /// <returns>
        /// true if the character was processed by the control; otherwise, false.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+F moves focus to the search box before global shortcuts are checked.
            if (keyData == (Keys.F | Keys.Control))
            {
                m_comboBoxSearch.Focus();
                return true;
            }

            if (m_commandKeyProcessor.ProcessCommandKey(keyData))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Columns are handled from the highest display index down, each placed at the start of its
        /// section (1 for frozen, FrozenPins.Count + 1 for unfrozen), so their order is kept.
        /// Example: with 2 frozen pins, columns at 5 and 7 end at 3 and 4.
        /// </summary>
        private void toFarLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var columns = GetSelectedColumnsOrderedByDisplayIndex(true);

            foreach (var column in columns)
            {
                if (column.Frozen)
                    column.DisplayIndex = 1;
                else
                    column.DisplayIndex = m_controller.DataViewSettings.FrozenPins.Count + 1;
            }
        }

        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var columns = GetSelectedColumnsOrderedByDisplayIndex();

            //Can only move (at once) blocks of columns, otherwise it's ambiguous what they would be like once moved to the left
            var movableBlock = new List<DataGridViewColumn>();
            // Display index 0 is the Net/Pin column, so checking starts at 1, the first frozen
            // slot.
            int checkingIndex = 1;
            // Finds selected columns already packed at the start of the frozen or unfrozen
            // section; they cannot move left and are left out. Example: 2 frozen pins and
            // selection at 3, 4 and 6 leave 3 and 4 in place and move 6 to 5.
            for(int i = 0; i < columns.Count; i++)
            {
                if(columns[i].DisplayIndex == checkingIndex)
                {
                    movableBlock.Add(columns[i]);
                    checkingIndex++;
                }
                else
                {
                    if(checkingIndex >= (m_controller.DataViewSettings.FrozenPins.Count + 1))
                    {
                        break;
                    }
                    else
                    {
                        checkingIndex = m_controller.DataViewSettings.FrozenPins.Count + 1;
                        // Checks the same column again against the start of the unfrozen section.
                        i--;
                    }
                }
            }
            columns = columns.Except(movableBlock).ToList();

            foreach(var column in columns)
            {
                if(column.Frozen)
                    column.DisplayIndex = Math.Max(1, column.DisplayIndex - 1);
                else
                    column.DisplayIndex = Math.Max(m_controller.DataViewSettings.FrozenPins.Count + 1, column.DisplayIndex - 1);
            }
        }

        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var columns = GetSelectedColumnsOrderedByDisplayIndex(true);
            // The last display slot is where unfrozen columns end; the frozen section ends at
            // FrozenPins.Count.
            int movingIndex = m_dgv.ColumnCount - 1;

            var movableBlock = new List<DataGridViewColumn>();
            // Same as the left move with the sides swapped: columns already packed at the end of
            // their section are left out, from the right edge inward.
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].DisplayIndex == movingIndex)
                {
                    movableBlock.Add(columns[i]);
                    movingIndex--;
                }
                else
                {
                    if (movingIndex <= m_controller.DataViewSettings.FrozenPins.Count)
                    {
                        break;
                    }
                    else
                    {
                        // Moves the check to the end of the frozen section and checks the same
                        // column again.
                        movingIndex = m_controller.DataViewSettings.FrozenPins.Count;
                        i--;
                    }
                }
            }
            columns = columns.Except(movableBlock).ToList();


            foreach (var column in columns)
            {
                if (column.Frozen)
                    column.DisplayIndex = Math.Min(column.DisplayIndex + 1, m_controller.DataViewSettings.FrozenPins.Count);
                else
                    column.DisplayIndex = Math.Min(column.DisplayIndex + 1, m_dgv.ColumnCount - 1);
            }
        }

        /// <summary>
        /// Columns are handled from the lowest display index up, each sent to the end of its
        /// section, so the earlier ones move left and the order is kept. Example: with 10 columns,
        /// columns at 4 and 6 end at 8 and 9.
        /// </summary>
        private void toFarRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var columns = GetSelectedColumnsOrderedByDisplayIndex();

            foreach (var column in columns)
            {
                if (column.Frozen)
                    column.DisplayIndex = m_controller.DataViewSettings.FrozenPins.Count;
                else
                    column.DisplayIndex = m_dgv.ColumnCount - 1;
            }
        }

        /// <summary>
        /// Extends the selection to every column of each selected net through the controller, so
        /// move commands shift whole nets.
        /// </summary>
        private List<DataGridViewColumn> GetSelectedColumnsOrderedByDisplayIndex(bool orderByDescending = false)
        {
            HashSet<int> columnIndices = new HashSet<int>();
            foreach (DataGridViewCell cell in m_dgv.SelectedCells)
            {
                columnIndices.Add(cell.ColumnIndex);
            }
            IEnumerable<int> indicesFromSelectedColumns = columnIndices
                .SelectMany(c => m_controller.GetColumnIndices(m_controller.Table[0, c]))
                .Distinct();
            var columns = indicesFromSelectedColumns.Select(c => m_dgv.Columns[c]);

            if (orderByDescending)
                return columns.OrderByDescending(c => c.DisplayIndex).ToList();
            else
                return columns.OrderBy(c => c.DisplayIndex).ToList();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. VirtualMode makes the grid ask CellValueNeeded for each value, and
        /// column headers are hidden because rows 0 and 1 hold the net and pin names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullConnTestOutputView));
            this.m_comboBoxModeSelect = new ComboBox();
            this.m_label = new Label();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.m_freezeThisNetToolStripMenuItem = new ToolStripMenuItem();
            this.m_hideThisNetToolStripMenuItem = new ToolStripMenuItem();
            this.m_clearSelectionToolStripMenuItem = new ToolStripMenuItem();
            this.m_moveThisNetToolStripMenuItem = new ToolStripMenuItem();
            this.toFarLeftToolStripMenuItem = new ToolStripMenuItem();
            this.leftToolStripMenuItem = new ToolStripMenuItem();
            this.rightToolStripMenuItem = new ToolStripMenuItem();
            this.toFarRightToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton1 = new ToolStripButton();
            this.m_comboBoxSearch = new NetlistElementComboBox();
            this.label1 = new Label();
            this.m_dgv = new DoubleBufferedDataGridView();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // m_comboBoxModeSelect
            // 
            this.m_comboBoxModeSelect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboBoxModeSelect.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_comboBoxModeSelect.FormattingEnabled = true;
            this.m_comboBoxModeSelect.Location = new Point(113, 6);
            this.m_comboBoxModeSelect.Name = "m_comboBoxModeSelect";
            this.m_comboBoxModeSelect.Size = new Size(194, 21);
            this.m_comboBoxModeSelect.TabIndex = 3;
            this.m_comboBoxModeSelect.SelectedIndexChanged += new EventHandler(this.m_comboBoxModeSelect_SelectedIndexChanged);
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = SystemColors.Control;
            this.m_label.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_label.Location = new Point(12, 9);
            this.m_label.Name = "m_label";
            this.m_label.Size = new Size(95, 13);
            this.m_label.TabIndex = 5;
            this.m_label.Text = "Showing data from";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.m_freezeThisNetToolStripMenuItem,
            this.m_hideThisNetToolStripMenuItem,
            this.m_clearSelectionToolStripMenuItem,
            this.m_moveThisNetToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(200, 92);
            // 
            // m_freezeThisNetToolStripMenuItem
            // 
            this.m_freezeThisNetToolStripMenuItem.Name = "freezeThisNetToolStripMenuItem";
            this.m_freezeThisNetToolStripMenuItem.Size = new Size(199, 22);
            this.m_freezeThisNetToolStripMenuItem.Text = "Freeze/unfreeze this net";
            this.m_freezeThisNetToolStripMenuItem.Click += new EventHandler(this.freezeThisNetToolStripMenuItem_Click);
            // 
            // m_hideThisNetToolStripMenuItem
            // 
            this.m_hideThisNetToolStripMenuItem.Name = "hideThisNetToolStripMenuItem";
            this.m_hideThisNetToolStripMenuItem.Size = new Size(199, 22);
            this.m_hideThisNetToolStripMenuItem.Text = "Hide this net";
            this.m_hideThisNetToolStripMenuItem.Click += new EventHandler(this.hideThisNetToolStripMenuItem_Click);
            // 
            // m_clearSelectionToolStripMenuItem
            // 
            this.m_clearSelectionToolStripMenuItem.Name = "clearSelectionToolStripMenuItem";
            this.m_clearSelectionToolStripMenuItem.Size = new Size(199, 22);
            this.m_clearSelectionToolStripMenuItem.Text = "Clear selection";
            this.m_clearSelectionToolStripMenuItem.Click += new EventHandler(this.clearSelectionToolStripMenuItem_Click);
            // 
            // m_moveThisNetToolStripMenuItem
            // 
            this.m_moveThisNetToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toFarLeftToolStripMenuItem,
            this.leftToolStripMenuItem,
            this.rightToolStripMenuItem,
            this.toFarRightToolStripMenuItem});
            this.m_moveThisNetToolStripMenuItem.Name = "moveToolStripMenuItem";
            this.m_moveThisNetToolStripMenuItem.Size = new Size(199, 22);
            this.m_moveThisNetToolStripMenuItem.Text = "Move this net";
            // 
            // toFarLeftToolStripMenuItem
            // 
            this.toFarLeftToolStripMenuItem.Name = "toFarLeftToolStripMenuItem";
            this.toFarLeftToolStripMenuItem.Size = new Size(180, 22);
            this.toFarLeftToolStripMenuItem.Text = "To far left";
            this.toFarLeftToolStripMenuItem.Click += new EventHandler(this.toFarLeftToolStripMenuItem_Click);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            this.leftToolStripMenuItem.Size = new Size(180, 22);
            this.leftToolStripMenuItem.Text = "Left";
            this.leftToolStripMenuItem.Click += new EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            this.rightToolStripMenuItem.Size = new Size(180, 22);
            this.rightToolStripMenuItem.Text = "Right";
            this.rightToolStripMenuItem.Click += new EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // toFarRightToolStripMenuItem
            // 
            this.toFarRightToolStripMenuItem.Name = "toFarRightToolStripMenuItem";
            this.toFarRightToolStripMenuItem.Size = new Size(180, 22);
            this.toFarRightToolStripMenuItem.Text = "To far right";
            this.toFarRightToolStripMenuItem.Click += new EventHandler(this.toFarRightToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton2,
            this.toolStripButton1});
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RightToLeft = RightToLeft.Yes;
            this.toolStrip1.Size = new Size(784, 30);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton2.Image = Resources.reports;
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.RightToLeft = RightToLeft.No;
            this.toolStripButton2.Size = new Size(83, 27);
            this.toolStripButton2.Text = "Export Data";
            this.toolStripButton2.Click += new EventHandler(this.m_buttonExport_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton1.Image = Resources.settings;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.RightToLeft = RightToLeft.No;
            this.toolStripButton1.Size = new Size(71, 27);
            this.toolStripButton1.Text = "Edit View";
            this.toolStripButton1.Click += new EventHandler(this.m_editViewButton_Click);
            // 
            // m_comboBoxSearch
            // 
            this.m_comboBoxSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_comboBoxSearch.DrawMode = DrawMode.OwnerDrawFixed;
            this.m_comboBoxSearch.DropDownWidth = 131;
            this.m_comboBoxSearch.FormattingEnabled = true;
            this.m_comboBoxSearch.Hint = null;
            this.m_comboBoxSearch.IncludeBoardNames = true;
            this.m_comboBoxSearch.Location = new Point(440, 6);
            this.m_comboBoxSearch.MaxItemCount = 200;
            this.m_comboBoxSearch.Name = "m_comboBoxSearch";
            this.m_comboBoxSearch.RecentHistoryCount = 10;
            this.m_comboBoxSearch.ShowRecentHistory = true;
            this.m_comboBoxSearch.Size = new Size(182, 21);
            this.m_comboBoxSearch.TabIndex = 16;
            this.m_comboBoxSearch.ItemSelected += new Action<IDescriptor>(this.m_comboBoxSearch_ItemSelected);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.Control;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(330, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(110, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Search nets and pins:";
            // 
            // m_dgv
            // 
            this.m_dgv.AllowUserToAddRows = false;
            this.m_dgv.AllowUserToDeleteRows = false;
            this.m_dgv.AllowUserToResizeColumns = false;
            this.m_dgv.AllowUserToResizeRows = false;
            this.m_dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.m_dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_dgv.ColumnHeadersVisible = false;
            this.m_dgv.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.m_dgv.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_dgv.Location = new Point(9, 31);
            this.m_dgv.Margin = new Padding(0);
            this.m_dgv.Name = "m_dgv";
            this.m_dgv.ReadOnly = true;
            this.m_dgv.RowHeadersVisible = false;
            this.m_dgv.Size = new Size(766, 621);
            this.m_dgv.TabIndex = 0;
            this.m_dgv.VirtualMode = true;
            this.m_dgv.CellContextMenuStripNeeded += new DataGridViewCellContextMenuStripNeededEventHandler(this.m_dgv_CellContextMenuStripNeeded);
            this.m_dgv.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgv1_CellPainting);
            this.m_dgv.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dgv_CellValueNeeded);
            this.m_dgv.RowDividerDoubleClick += new DataGridViewRowDividerDoubleClickEventHandler(this.m_dgv_RowDividerDoubleClick);
            this.m_dgv.RowHeightInfoPushed += new DataGridViewRowHeightInfoPushedEventHandler(this.m_dgv_RowHeightInfoPushed);
            this.m_dgv.SelectionChanged += new EventHandler(this.m_dgv_SelectionChanged);
            this.m_dgv.Resize += new EventHandler(this.dgv_Resize);
            // 
            // FullConnTestOutputView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 661);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_comboBoxSearch);
            this.Controls.Add(this.m_comboBoxModeSelect);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.m_dgv);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(800, 300);
            this.Name = "FullConnTestOutputView";
            this.Text = "Full Connection Test Output";
            this.Load += new EventHandler(this.FullConnTestOutputView_Load);
            this.ResizeEnd += new EventHandler(this.FullConnTestOutputView_ResizeEnd);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
