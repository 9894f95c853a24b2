/*
 * Holds the board-choosing logic shared by both combo box types, working directly on the ComboBox
 * it is given. With more than one distinct board, item 0 is "All Boards", followed by each board
 * name. With one board or none, the single item is that board or "All Boards", and the box is
 * disabled. UpdateFilterState turns the current selection into a BoardsFilter state, and the
 * owning control calls it from its selection-changed handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.Selectors
{
    internal class BoardSelectorComboBoxHelper
    {
        private const string AllBoardsText = "All Boards";
        /// <summary>
        /// Created once per helper and returned by reference, so callers that keep it see later
        /// selection changes.
        /// </summary>
        public BoardsFilter Filter { get; } = new BoardsFilter();

        private readonly ComboBox m_comboBox;

        public BoardSelectorComboBoxHelper(ComboBox comboBox)
        {
            m_comboBox = comboBox;
        }

        /// <summary>
        /// True only past index 0. A one-item list therefore never counts as filtering, even when
        /// that item is a real board name.
        /// </summary>
        public bool IsFiltering => m_comboBox.SelectedIndex > 0;

        public string SelectedBoard
        {
            get => m_comboBox.SelectedItem?.ToString();
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_comboBox.SelectedIndex = -1;
                    return;
                }

                // Compares the string against each item object, so only string items with an equal
                // value match. No match clears the selection to -1.
                for (int i = 0; i < m_comboBox.Items.Count; ++i)
                {
                    if (value.Equals(m_comboBox.Items[i]))
                    {
                        m_comboBox.SelectedIndex = i;
                        return;
                    }
                }

                m_comboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Needs both the text and index 0, so a board actually named "All Boards" further down the
        /// list is filtered as an ordinary board.
        /// </summary>
        private bool AllBoardsSelected => SelectedBoard == AllBoardsText && m_comboBox.SelectedIndex == 0;

        public void PopulateBoards(IEnumerable<string> boardNames)
        {
            m_comboBox.Items.Clear();

            // Duplicates are removed before counting. For example, ["A","A"] counts as one board,
            // so the box is disabled with the single item "A".
            var boardNameList = boardNames.Distinct().ToList();

            // The scope holds back the owner's public change event for the selection made below,
            // while the filter is still updated.
            using (new ControlUpdater())
            {
                int boardWidth = 0;

                if (boardNameList.Count > 1)
                {
                    // Add 'All' option at the top
                    m_comboBox.Items.Add(AllBoardsText);

                    m_comboBox.Enabled = true;

                    foreach (var boardName in boardNameList)
                    {
                        m_comboBox.Items.Add(boardName);
                        // Only board names are measured, so the drop-down is as wide as the widest
                        // board name. The "All Boards" text is not included.
                        var sz = TextRenderer.MeasureText(boardName, m_comboBox.Font);
                        if (sz.Width > boardWidth)
                        {
                            boardWidth = sz.Width;
                        }
                    }

                    m_comboBox.DropDownWidth = boardWidth;
                }
                else
                {
                    // If only one board, or no boards, then set to all option anyway
                    string boardName = boardNameList.SingleOrDefault() ?? AllBoardsText;

                    m_comboBox.Items.Add(boardName);
                    m_comboBox.Enabled = false;
                }

                m_comboBox.SelectedIndex = 0;
            }
        }

        public void SelectBoardIfPresent(string boardName)
        {
            // With one item or none, the only choice is already selected, so there is nothing to
            // search.
            if (m_comboBox.Items.Count <= 1)
            {
                return; // Only "All Boards" selection available.
            }

            // Starts at 1 to skip the "All Boards" entry. A match is selected inside an updater
            // scope, so no public change event is raised.
            for (int i = 1; i < m_comboBox.Items.Count; ++i)
            {
                if (m_comboBox.Items[i] is string boardItem && boardItem == boardName)
                {
                    using (new ControlUpdater())
                    {
                        m_comboBox.SelectedIndex = i;
                    }

                    return;
                }
            }

            // If not present, then set to all option anyway
            SelectedBoard = AllBoardsText;
        }

        public bool MatchesFilter(DeviceDescriptor device) => Filter.Matches(device);
        public bool MatchesFilter(string boardName) => Filter.Matches(boardName);

        public void UpdateFilterState()
        {
            // Maps the selection onto the filter. "All Boards" at index 0 clears it, and any other
            // selection, including none (null), goes to SelectBoard.
            if (AllBoardsSelected)
            {
                Filter.SelectAllBoards();
            }
            else
            {
                Filter.SelectBoard(SelectedBoard);
            }
        }
    }
}
