using System.Linq;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    public partial class ConnectPDD
    {
        /// <summary>
        /// On an external hardware board, the passive device must not join nets of different
        /// voltage domains; on other boards there is nothing to check.
        /// </summary>
        private bool CheckVoltageDomains(ConnectorResolveContext context)
        {
            var board = (Reference.BoardName != null ? context.Project.Boards[Reference.BoardName] : context.Project.FirstBoard)?.ExternalHardware;
            if (board == null || m_pddFileConnections == null)
            {
                m_checkVoltageDomains.Error = null;
                return true;
            }

            var checker = new VoltageDomainChecker(board, board);
            foreach (IPddConnection cnxn in m_pddFileConnections)
            {
                checker.CheckPins(cnxn.PinFrom.NCPin, cnxn.PinTo.NCPin);
            }

            if (!checker.ErrorMessages.Any())
            {
                m_checkVoltageDomains.Error = null;
                return true;
            }

            var error = new Error(Location, $"Passive device {Reference.ToLink()} connects nets assigned to conflicting voltage domains.")
                .AddScreens(ScreenId.BoardConnections, ScreenId.BoardConnectionsEditor);
            foreach (string message in checker.ErrorMessages)
            {
                error.AddDetail(new ErrorDetail(message));
            }
            m_checkVoltageDomains.Error = error;
            return false;
        }
    }
}
