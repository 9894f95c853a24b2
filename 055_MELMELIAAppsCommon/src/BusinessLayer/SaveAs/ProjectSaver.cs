/*
 * Writes the current project state to disk in a fixed order. It prunes hidden warnings that the
 * tracker no longer reports, copies the preamble into the developer project, and stores
 * per-project layout settings when that option is on. It then writes the developer project file,
 * and last the circuit file beside it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    class ProjectSaver
    {
        readonly ApplicationOptionSettings m_options;

        readonly IProjectState m_projectState;
        readonly string m_projectPath;

        public IEnumerable<Error> Errors { get; } = Enumerable.Empty<Error>();

        public ProjectSaver(IProjectState projectState, string projectPath, ApplicationOptionSettings options)
        {
            m_projectState = projectState;
            m_projectPath = projectPath;

            m_options = options;
        }

        public void SaveProject()
        {
            MelmeliaProject developerProject = m_projectState.DeveloperProject;
            Project project = m_projectState.Preamble;

            developerProject.RemoveObsoleteHiddenWarnings(m_projectState.Tracker.Warnings);
            // Must run before the Write call below, or the saved developer project would miss the
            // preamble's current state.
            developerProject.WriteBack(project);

            WriteSettings();

            developerProject.Write(m_projectPath);
            WriteCircuitFile();
        }

        void WriteSettings()
        {
            if (m_options.StoreLayoutSettingsPerProject)
            {
                m_projectState.ProjectSettings.WriteSettings();
            }
        }

        void WriteCircuitFile()
        {
            IoHelpers.WrapIoExceptions(() =>
            {
                // The circuit file goes into the directory that contains the project path, not to
                // the path itself.
                m_projectState.Preamble.Write(Path.GetDirectoryName(m_projectPath), false );
            }, null);
        }
    }
}
