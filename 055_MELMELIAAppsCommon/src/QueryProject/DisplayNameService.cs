/*
 * Builds the text shown for a descriptor and decides whether that text includes the board name.
 * The project is read once from the project state in the constructor. The board name is looked up
 * among internal boards and then external boards, and a resolved board's own display setting
 * decides. Names that match neither use a fallback rule.
 */
using MELMELIA.Common;
using MELMELIA.ExternalHardware;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.AppsCommon.QueryProject
{
    [Lifetime(Lifetime.PerDependency, LifetimeScope.SeparateInstances)]
    public class DisplayNameService : IDisplayNameService
    {
        private readonly Project m_project;

        public DisplayNameService(IProjectState projectState)
        {
            m_project = projectState.Preamble;
        }

        public string DisplayName(IDescriptor descriptor)
        {
            return descriptor.ToString(ShouldIncludeBoardName(descriptor));
        }

        public bool ShouldIncludeBoardName(IDescriptor descriptor)
        {
            Guard.AgainstNull(descriptor, nameof(descriptor));

            // A null or empty board name gives null here, so it goes to the fallback rule.
            NCBoard board = GetBoard(descriptor.BoardName);

            if (board != null)
                return board.ShouldDisplayBoardName;

            return ShouldIncludeBoardNameForUnresolved(descriptor.BoardName);
        }

        private NCBoard GetBoard(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            Board board;
            // Internal boards are checked first, so a name present in both dictionaries resolves
            // to the internal board.
            if (m_project.Boards.TryGetValue(name, out board))
                return board.NCBoard;

            ExternalBoard externalBoard;
            if (m_project.ExternalBoards.TryGetValue(name, out externalBoard))
                return externalBoard.NCBoard;

            return null;
        }

        private bool ShouldIncludeBoardNameForUnresolved(string boardName)
        {
            // Example: one internal and one external board sum to 2, so the name is shown; with
            // only one board it is shown only if ExternalBoards.Boards contains it.
            return m_project.Boards.Count + m_project.ExternalBoards.Count > 1 
                || ExternalBoards.Boards.Contains(boardName);
        }
    }
}
