/*
 * Internal factory building the copier, Save As runner and saver, each from a project state plus
 * copy config or path.
 */
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    internal interface IProjectSaverFactory
    {
        ProjectCopier CreateCopier(IProjectState projectState, CopyProjectConfig config, bool updateFiles);

        SaveAsRunner CreateSaveAsRunner(IProjectState projectState, CopyProjectConfig config);

        SaveAs.ProjectSaver CreateSaver(IProjectState projectState, string projectPath);
    }
}
