/*
 * Answers whether schematics can be viewed overall or for a named board, by querying the board
 * controller. One instance exists per workspace lifetime scope.
 */
using Autofac;
using MELMELIA.DI;
using MELMELIA.SchematicViewer.BusinessLayer;

namespace MELMELIA.AppsCommon.CircuitView
{
    [Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.Workspace)]
    public class SchematicViewerAvailability : ISchematicViewerAvailability
    {
        private readonly IBoardQueryController m_boardController;

        public SchematicViewerAvailability(IBoardQueryController boardController)
        {
            m_boardController = boardController;
        }

        public virtual bool IsAvailable()
        {
            return m_boardController.SchematicsAvailable;
        }

        public bool IsAvailable(string boardName)
        {
            // A board needs both its own schematic and overall availability; HasSchematic is asked
            // first.
            return m_boardController.HasSchematic(boardName) && IsAvailable();
        }
    }
}
