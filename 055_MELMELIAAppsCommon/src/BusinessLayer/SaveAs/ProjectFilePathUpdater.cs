/*
 * Wraps each path change in a ProjectPathUpdate, applies it at once, and returns that object as
 * the undo handle, which restores the file's original IO context and absolute path.
 */
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    class ProjectFilePathUpdater : IProjectFilePathUpdater
    {
        readonly RootIoContext m_originalProjectIo;
        readonly IIoContext m_copyToIo;

        public ProjectFilePathUpdater(RootIoContext originalIoContext, IIoContext copyToIoContext)
        {
            m_originalProjectIo = originalIoContext;
            m_copyToIo = copyToIoContext;
        }

        public IUndoable UpdateFile(MelmeliaFile file, string destination)
        {
            var pathUpdate = new ProjectPathUpdate(m_originalProjectIo, m_copyToIo, file, destination);
            pathUpdate.UpdateFile();

            return pathUpdate;
        }
    }
}
