/*
 * Saves a project to a new location. The base ProjectCopier handles the referenced files, with
 * updateFiles set to true, and then the project file itself is written to the destination.
 */
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.Errors;
using System.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    class SaveAsRunner : ProjectCopier
    {
        private readonly SaveProjectDestination m_destination;
        private readonly IProjectState m_projectState;

        public SaveAsRunner(IProjectState projectState, IProjectFileEnumerator projectFileEnumerator, CopyFileVisitor copyFileVisitor,
            UpdatePathsVisitorFactory updateVisitorFactory, SaveProjectDestination destination)
            : base(projectFileEnumerator, copyFileVisitor, updateVisitorFactory, updateFiles: true)
        {
            m_projectState = projectState;
            m_destination = destination;
        }

        public override IUndoable SaveProject()
        {
            // Arguments are evaluated left to right, so the base copy runs before the project file
            // is written. Both steps are combined into one undoable.
            return new CompositeUndoable(base.SaveProject(), WriteNewProject());
        }

        private IUndoable WriteNewProject()
        {
            WriteNewProject writeProject = new WriteNewProject(m_projectState, m_destination);

            try
            {
                writeProject.Write();
            }
            catch (IOException ex)
            {
                // A failed write is recorded as an error instead of being thrown. The writer is
                // still returned, so the composite includes it.
                m_errors.Add(new Error($"Failed to write project file - {ex.Message}"));
            }

            return writeProject;
        }
    }
}
