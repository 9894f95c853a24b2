/*
 * Saves a project in place, copies all its files while collecting errors into a caller's list, or
 * runs Save As with an ISaveUi for error prompts.
 */
using System.Collections.Generic;

using MELMELIA.Errors;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;

namespace MELMELIA.AppsCommon
{
    public interface IProjectSaveManager
    {
        void CopyAllProjectFiles(IProjectState projectState, CopyProjectConfig config, List<Error> errors, bool updateFile);

        void Save(IProjectState projectState, string projectPath);

        bool SaveAs(IProjectState projectState, CopyProjectConfig config, ISaveUi saveUi);
    }
}
