/*
 * Gives a standalone combo box for picking a board, with the list, the selection and the filter
 * state all kept in a shared helper that wraps this control. When the selection changes, the
 * helper's filter is refreshed first. The public change event is raised only when ControlUpdater
 * is not updating, so selections made in bulk or by code inside an updater scope still refresh the
 * filter but notify nobody.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.Selectors
{
    public class BoardSelectorComboBox : ComboBox
    {
        #region Private fields

        private readonly BoardSelectorComboBoxHelper m_helper;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        public BoardSelectorComboBox()
        {
            InitializeComponent();
            // Built after InitializeComponent and wraps this control, so every Items and
            // SelectedIndex access in the helper acts on this combo box.
            m_helper = new BoardSelectorComboBoxHelper(this);
        }

        #endregion

        #region Public properties

        public string SelectedBoard
        {
            get => m_helper.SelectedBoard;
            set => m_helper.SelectedBoard = value;
        }

        public bool IsFiltering => m_helper.IsFiltering;
        public BoardsFilter Filter => m_helper.Filter;

        #endregion

        #region Public methods

        public void PopulateBoards(System.Collections.Generic.IEnumerable<string> boardNames)
        {
            m_helper.PopulateBoards(boardNames);
        }

        public void SelectBoardIfPresent(string boardName)
        {
            m_helper.SelectBoardIfPresent(boardName);
        }

        public bool MatchesFilter(DeviceDescriptor device) => m_helper.MatchesFilter(device);
        public bool MatchesFilter(string boardName) => m_helper.MatchesFilter(boardName);

        #endregion

        #region Private methods

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Runs even while the event is held back, so Filter always follows the current
            // selection before any handler reads it.
            m_helper.UpdateFilterState();

            if (!ControlUpdater.Updating)
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first so the window finishes moving or resizing. Only then is
            // the edit text collapsed to a caret at position 0.
            base.WndProc(ref m);

            // make sure text is unhighlighted on WM_WINDOWPOSCHANGED if text is not empty
            if (m.Msg == 0x47 /*WM_WINDOWPOSCHANGED*/ && Text.Length > 0)
                Select(0, 0);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
