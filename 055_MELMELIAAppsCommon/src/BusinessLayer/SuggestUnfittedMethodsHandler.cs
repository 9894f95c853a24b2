using System;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// The boards' rules for suggesting unfitted devices, kept with each board's BOM settings in the open project (which
    /// the developer project saves per board). A board the project does not hold has no rules.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    public class SuggestUnfittedMethodsHandler : ISuggestUnfittedMethodsHandler
    {
        private readonly Project m_project;

        public SuggestUnfittedMethodsHandler(Project project)
        {
            m_project = project;
        }

        public event EventHandler<SuggestUnfittedMethodChangedEventArgs> SuggestUnfittedMethodsChanged;

        public SuggestUnfittedMethod GetForBoard(string boardName)
        {
            return FindBoard(boardName)?.BomInfo.UnfittedSuggestionMethod ?? SuggestUnfittedMethod.None;
        }

        public void SetForBoard(string boardName, SuggestUnfittedMethod newMethods)
        {
            Board board = FindBoard(boardName);
            if (board == null || board.BomInfo.UnfittedSuggestionMethod == newMethods)
            {
                return;
            }

            board.BomInfo.UnfittedSuggestionMethod = newMethods;
            SuggestUnfittedMethodsChanged?.Invoke(this, new SuggestUnfittedMethodChangedEventArgs(board.Name, newMethods));
        }

        /// <summary>
        /// A rule that looks for devices missing from a BOM source the board's BOM had and no longer has is dropped; true
        /// when a rule was dropped.
        /// </summary>
        public bool UpdateRulesForBomChange(string boardName, BomParameters oldParameters)
        {
            Board board = FindBoard(boardName);
            if (board == null)
            {
                return false;
            }

            SuggestUnfittedMethod methods = board.BomInfo.UnfittedSuggestionMethod;
            if (oldParameters.HasImportedBomFile && !board.BomInfo.HasImportedBomFile)
            {
                methods &= ~SuggestUnfittedMethod.MissingFromBomFile;
            }
            if (oldParameters.CurrentNetlistSource != BomSource.Null && board.BomInfo.CurrentNetlistSource == BomSource.Null)
            {
                methods &= ~SuggestUnfittedMethod.MissingFromNetlistBom;
            }

            if (methods == board.BomInfo.UnfittedSuggestionMethod)
            {
                return false;
            }

            SetForBoard(board.Name, methods);
            return true;
        }

        private Board FindBoard(string boardName)
        {
            return m_project.Boards.FirstOrDefault(b => string.Equals(b.Name, boardName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
