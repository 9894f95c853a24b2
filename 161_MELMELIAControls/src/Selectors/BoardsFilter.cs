/*
 * Holds which board devices are filtered to, with null meaning all boards. Matching compares board
 * names case-insensitively using the current culture. Its constructor and setters are internal, so
 * only code in this assembly can change the selection.
 */
using MELMELIA.Common;

namespace MELMELIA.Controls.Selectors
{
    public class BoardsFilter
    {
        public string SelectedBoard { get; private set; }

        private bool AllBoardsSelected => SelectedBoard == null;

        internal BoardsFilter()
        {
        }

        internal void SelectBoard(string selectedBoard)
        {
            // An empty or null name is treated as "all boards", so SelectedBoard is never left as
            // an empty string.
            if (string.IsNullOrEmpty(selectedBoard))
            {
                SelectAllBoards();
            }
            else
            {
                SelectedBoard = selectedBoard;
            }
        }

        internal void SelectAllBoards()
        {
            SelectedBoard = null;
        }

        public bool Matches(DeviceDescriptor device)
        {
            return Matches(device.BoardName);
        }

        public bool Matches(string boardName)
        {
            // An element with no board name passes every filter. For example, with "Main"
            // selected, "MAIN" and "" both match and "Aux" does not.
            if (string.IsNullOrEmpty(boardName) || AllBoardsSelected)
            {
                return true;
            }

            if (string.Equals(boardName, SelectedBoard, System.StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }
    }
}
