/*
 * Declares recompilation of circuit and device code files, reported through CodeFilesRecompiled,
 * with CompilationType flags naming what is compiled.
 */
using System;
using System.Collections.Generic;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Flags]
    public enum CompilationType
    {
        None = 0,
        CircuitFiles = 1,
        /// <summary>
        /// OnlyMainPreamble is an alias equal to CircuitFiles, value 1.
        /// </summary>
        OnlyMainPreamble = CircuitFiles,
        AllDeviceFiles = 2,
        SingleDeviceFile = 4,
        /// <summary>
        /// All is 1 | 2 = 3, so SingleDeviceFile (4) is not part of it.
        /// </summary>
        All = CircuitFiles | AllDeviceFiles,
    }

    public interface ICompileController
    {
        event EventHandler<CodeFilesRecompiledEventArgs> CodeFilesRecompiled;

        void Recompile(bool recompileDeviceFiles);

        void RecompileDeviceFile(DeviceFile deviceFile);

        void RecompileDeviceFiles(IEnumerable<DeviceFile> deviceFiles);

        void RecompileMatchingUnusedDeviceFiles(IEnumerable<string> files);
    }
}
