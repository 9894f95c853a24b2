using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// Retrieves test function information for device files
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class DeviceFileFunctionInfoController : IDeviceFileFunctionInfoController
    {
        private readonly IProjectOpener m_projectOpener;

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceFileFunctionInfoController(IProjectOpener projectOpener)
        {
            m_projectOpener = projectOpener;
        }

        /// <inheritdoc />
        public void SetDeviceFileTestFunctions(DeviceFile df)
        {
            // Use its own IO context, because it appears that loading device files is not thread safe
            var projectIoContext = df.FileName.ProjectIoContext;
            SetDeviceFileTestFunctionsCore(df, projectIoContext, false);
        }

        /// <inheritdoc />
        public void SetDeviceFileTestFunctions(DeviceFile df, LibraryFile file)
        {
            using (var tempDir = new TempDir())
            {
                using (var tempContext = new BaseIoContext(tempDir.Path))
                {
                    // Write the file to the temp project
                    CopyLibraryFile(file, tempContext);
                    SetDeviceFileTestFunctionsCore(df, tempContext, true /* createGlobals */);
                }
            }
        }

        /// <summary>
        /// Compiles a clone of the device file inside a throwaway project and copies only its test
        /// functions back onto the original.
        /// </summary>
        private void SetDeviceFileTestFunctionsCore(DeviceFile df, BaseIoContext io, bool createGlobals)
        {
            using (var proj = new Project(io, "dummy", false))
            {
                using (var xjeEngine = new XJEEngine(proj))
                {
                    // Take a clone to protect the original from compiles re-writing the test functions
                    using (var clone = df.Clone())
                    {
                        // Points the clone at the given context so the compile reads files from
                        // there rather than from the original's location.
                        clone.Io = io;

                        if (createGlobals)
                        {
                            // No, this is not the correct place to create the globals file (because compiling device files in
                            // tests isn't the same as a full client compile), but it's what InfoControls does
                            // Also, recreating the project classes here is wrong because the current project could have unsaved modified files in it
                            m_projectOpener.CreateGlobalsFile(proj);
                            // Circuit code is recompiled after the globals file is created, before
                            // the device file compiles against it.
                            xjeEngine.RecompileCircuitCode();
                        }
                        proj.DeviceFiles.Add(clone);
                        xjeEngine.CompileDeviceFile(clone);
                        // Compile errors and warnings for the clone are cleared from the throwaway
                        // project; only the resulting test functions are kept.
                        proj.DeviceFiles.RemoveErrorsAndWarnings(clone);

                        // Set after compiling; the original device file's test functions are
                        // replaced by the clone's.
                        df.TestFunctions = clone.TestFunctions;
                    }
                }
            }
        }

        private static void CopyLibraryFile(LibraryFile file, BaseIoContext io)
        {
            CopyLibraryFile(file, io, new HashSet<LibraryFile>());
        }

        private static void CopyLibraryFile(LibraryFile file, BaseIoContext io, HashSet<LibraryFile> visited)
        {
            if (!visited.Add(file))
            {
                return;
            }

            // A file with null or empty contents is not written, but its includes are still
            // copied.
            if (file.Contents != null && file.Contents.Any())
            {
                file.CopyFile(io.GetFullPath(file.FileName), true, false);
            }

            // Include files are copied recursively; a file already copied in this chain is skipped.
            foreach (var included in file.IncludeFiles)
            {
                CopyLibraryFile(included, io, visited);
            }
        }
    }
}
