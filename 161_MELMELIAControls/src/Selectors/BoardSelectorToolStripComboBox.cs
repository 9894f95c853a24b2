/*
 * Gives a tool strip version of the board selector. Board listing, selection and filtering are
 * delegated to the same helper, which wraps the hosted ComboBox. Selection changes refresh the
 * helper's filter first. The public event is raised only when ControlUpdater is not updating, so
 * changes made inside an updater scope update the filter silently.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.Selectors
{
    public class BoardSelectorToolStripComboBox : ToolStripComboBox
    {
        #region Private fields

        private readonly BoardSelectorComboBoxHelper m_helper;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        public BoardSelectorToolStripComboBox()
        {
            InitializeComponent();
            // The helper is given the inner hosted ComboBox, so it works on the real list and
            // selection, not on the tool strip item.
            m_helper = new BoardSelectorComboBoxHelper(ComboBox);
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
            // Called before the event check, so Filter matches the selection even when the
            // notification is held back.
            m_helper.UpdateFilterState();

            if (!ControlUpdater.Updating)
            {
                base.OnSelectedIndexChanged(e);
            }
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
