/*
 * Runs project and device-file compilation through the project state's engine and tells listeners
 * what was recompiled. The three recompile methods make their engine calls inside the preamble's
 * updater. They dispose it, and only then raise CodeFilesRecompiled with the compiled scope. The
 * unused-file method compiles without the updater and raises no event, recording parse errors per
 * file instead.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using ParseException = MELMELIA.Common.ParseException;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerLifetimeScope)]
    public class CompileController : ICompileController
    {
        public event System.EventHandler<CodeFilesRecompiledEventArgs> CodeFilesRecompiled;

        private readonly IProjectState m_state;
        private readonly IQueryDeviceController m_queryDevice;


        public CompileController(IProjectState projectState,
            IQueryDeviceController queryDevice)
        {
            m_state = projectState;
            m_queryDevice = queryDevice;
        }


        /// <summary>
        /// The updater from GetUpdater is disposed before the event is raised, so listeners run
        /// after the using block has closed.
        /// </summary>
        public void Recompile(bool recompileDeviceFiles)
        {
            using (m_state.Preamble.GetUpdater())
            {
                m_state.Engine.RecompileProject(recompileDeviceFiles);
            }

            CompilationType scope = recompileDeviceFiles ? CompilationType.AllDeviceFiles : CompilationType.OnlyMainPreamble;
            CodeFilesRecompiled?.Invoke(this, new CodeFilesRecompiledEventArgs(scope));
        }

        public void RecompileDeviceFile(DeviceFile deviceFile)
        {
            using (m_state.Preamble.GetUpdater())
            {
                m_state.Engine.CompileDeviceFile(deviceFile);
                // After the single file is compiled, the project pass runs with false, the same
                // argument Recompile passes for the OnlyMainPreamble scope.
                m_state.Engine.RecompileProject(false);
            }
            CodeFilesRecompiled?.Invoke(this, new CodeFilesRecompiledEventArgs(CompilationType.SingleDeviceFile));
        }

        public void RecompileDeviceFiles(IEnumerable<DeviceFile> deviceFiles)
        {
            using (m_state.Preamble.GetUpdater())
            {
                foreach (var deviceFile in deviceFiles)
                {
                    m_state.Engine.CompileDeviceFile(deviceFile);
                }
                m_state.Engine.RecompileProject(false);
            }
            // Reports SingleDeviceFile whatever the number of files, and still recompiles and
            // raises the event for an empty sequence.
            CodeFilesRecompiled?.Invoke(this, new CodeFilesRecompiledEventArgs(CompilationType.SingleDeviceFile));
        }

        public void RecompileMatchingUnusedDeviceFiles(IEnumerable<string> files)
        {
            // Cross-joins every unused device file with every given path and keeps the device
            // files whose absolute path equals one of them. The query is lazy and runs when the
            // loop below enumerates it.
            var deviceFiles =
                m_queryDevice.AllUnusedDeviceFiles
                    .SelectMany(df => files, (df, file) => new { df, file })
                    .Where(a => a.df.FileName.GetAbsolutePath().PathsEqual(a.file))
                    .Select(a => a.df);

            foreach (var deviceFile in deviceFiles)
            {
                try
                {
                    // Old errors and warnings for the file are cleared before compiling. A
                    // ParseException is caught per file and recorded against that file, so one
                    // failing file does not stop the rest.
                    m_state.Preamble.DeviceFiles.RemoveErrorsAndWarnings(deviceFile);
                    m_state.Engine.CompileDeviceFile(deviceFile);
                }
                catch (ParseException exc)
                {
                    m_state.Preamble.DeviceFiles.AddParseError(deviceFile, exc);
                }
            }
        }
    }
}
