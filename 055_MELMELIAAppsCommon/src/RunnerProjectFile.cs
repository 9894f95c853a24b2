/*
 * Wraps a MelmeliaProject to give typed access to its runner settings. Reading any settings
 * section creates and stores an empty one when it is null, so callers never see null sections.
 * Setting a section to null only lasts until the next read. Load reads a project file and wraps
 * it, and Save writes the wrapped project back to a path or stream.
 */
using System.IO;
using Diag = System.Diagnostics;
using MELMELIA.ProjectClasses;
using MELMELIA.ConnectionTest;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Wraps a MelmeliaProject and creates its runner settings when they are missing, so ProjectData
    /// is never null after construction.
    /// </summary>
    public class RunnerProjectFile
    {
        public readonly MelmeliaProject                        MelmeliaProject;

        /// <summary>
        /// The project must not be null, because its RunnerInfo is read straight away.
        /// </summary>
        public RunnerProjectFile(MelmeliaProject project)
        {
            this.MelmeliaProject = project;
            if (MelmeliaProject.RunnerInfo == null)
                MelmeliaProject.RunnerInfo = new RunnerProjectInfo();
        }

        /// <summary>
        /// Returns the live RunnerInfo object, so changes made through this wrapper alter the
        /// project itself.
        /// </summary>
        public RunnerProjectInfo                            ProjectData                             { get { return MelmeliaProject.RunnerInfo; } }

        public string                                       ProjectNotes
        {
            get { return MelmeliaProject.ProjectNotes; }
            set { MelmeliaProject.ProjectNotes = value; }
        }

        /// <summary>
        /// The project object itself serves as the extra board info collection.
        /// </summary>
        public IExtraBoardInfoCollection                    ExtraBoardInfo                          { get { return MelmeliaProject; } }

        public string                                       Preamble                                { get { return MelmeliaProject.PreamblePath; } }

        public CTDebugLevel                                 ConnTestDefaultOutputLevel              { get { return MelmeliaProject.ConnTestOutputLevel; } }

        public bool                                         ContinueOnTestFailure
        {
            get { return ProjectData.ContinueOnTestFailure; }
            set { ProjectData.ContinueOnTestFailure = value; }
        }

        public TestOutputInfo                               TestOutputOptions
        {
            // Creates and stores a default TestOutputInfo on first read, so even reading changes
            // the project's runner data.
            get        { if (ProjectData.Output == null)
                            ProjectData.Output = new TestOutputInfo();
                         return ProjectData.Output; }
            set        { ProjectData.Output = value; }
        }

        public RuntimeInfo                                  RuntimeInfo
        {
            // Lazily creates RuntimeInfo in the same way as the other sections.
            get        { if (ProjectData.RuntimeInfo == null)
                            ProjectData.RuntimeInfo = new RuntimeInfo();
                         return ProjectData.RuntimeInfo; }
            set        { ProjectData.RuntimeInfo = value; }
        }

        public LoggingInfo                                  LogFileInfo
        {
            // Lazily creates LogFileInfo in the same way as the other sections.
            get        { if (ProjectData.LogFileInfo == null)
                             ProjectData.LogFileInfo = new LoggingInfo();
                         return ProjectData.LogFileInfo; }
            set        { ProjectData.LogFileInfo = value; }
        }

        public SerialNumbersInfo                            SerialsInfo
        {
            // Lazily creates SerialsInfo in the same way as the other sections.
            get        { if (ProjectData.SerialsInfo == null)
                             ProjectData.SerialsInfo = new SerialNumbersInfo();
                         return ProjectData.SerialsInfo; }
            set        { ProjectData.SerialsInfo = value; }
        }

        public TestListInfo                                 DefaultTests
        {
            // Lazily creates TestListInfo in the same way as the other sections.
            get { if (ProjectData.TestListInfo == null)
                         ProjectData.TestListInfo = new TestListInfo();
                    return ProjectData.TestListInfo; }
            set { ProjectData.TestListInfo = value; }
        }

        public void Save(string fileName)
        {
            MelmeliaProject.Write(fileName);
        }

        public void Save(Stream curStream)
        {
            MelmeliaProject.Write(curStream);
        }

        public static RunnerProjectFile Load(string path)
        {
            var proj = MelmeliaProject.Read(path);
            // Trace.Assert reports a null project, but if execution continues, the constructor
            // then dereferences null.
            Diag.Trace.Assert(proj != null, "Project is not null");

            return new RunnerProjectFile(proj);
        }
    }
}
