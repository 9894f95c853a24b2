/*
 * Saves a project in place or under a new path, or copies its files somewhere else, with XJEase
 * files copied unless the caller opts out.
 */
using System.Collections.Generic;

namespace MELMELIA.AppsCommon
{
    public interface IProjectSaver
    {
        void CopyAllProjectFiles(IProjectState projectState, string newPath, List<Errors.Error> errors, bool updateFile, bool copyXJEaseFiles = true);
        void Save(IProjectState projectState, string projectPath);
        bool SaveAs(IProjectState projectState, string newProjectPath, out string fullNewProjectPath, ISaveUi ui, bool copyXJEaseFiles = true);
    }
}
