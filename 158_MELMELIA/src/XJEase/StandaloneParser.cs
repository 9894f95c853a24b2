using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Engine;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Provides a simple way to parse a device file or include file in isolation from the rest of a project, so that external proces can inspect parsed XJEase data
    /// </summary>
    /// <remarks>
    /// This is not used by MELMELIA as XJEase is normally only used in the context of a loaded project, which is a lot more heavy-duty and designed for editable, long-lifetime scenarios
    /// </remarks>
    public class StandaloneParser
    {
        private const string DummyProjectFilename = "main.xje";

        /// <summary>
        /// When parsing include files, indicates if the project should automatically include the 'Globals.xje' file, which defines shared test functions for XJEase.
        /// </summary>
        public bool IncludeGlobals { get; set; }

        /// <summary>
        /// Parse a device file.
        /// </summary>
        /// <param name="file">The object to represent the device file.  You are responsible for loading the file into memory before calling this method</param>
        /// <param name="includeCode">If true, the device file's $code block is also parsed</param>
        /// <returns>A DeviceFile object that represents the file contents</returns>
        public DeviceFile ParseDeviceFile(MelmeliaFile file, bool includeCode = false)
        {
            return ParseDeviceFileCore(file, null, includeCode);
        }

        /// <summary>
        /// Parse a device file, without loading the file from disk
        /// </summary>
        /// <param name="file">The absolute location of the device file</param>
        /// <param name="contents">The contents of the file</param>
        /// <param name="includeCode">If true, the device file's $code block is also parsed</param>
        /// <returns>A DeviceFile object that represents the file contents</returns>
        public DeviceFile ParseDeviceFileFromMemory(MelmeliaFile file, byte[] contents, bool includeCode = false)
        {
            return ParseDeviceFileCore(file, contents, includeCode);
        }

        /// <summary>
        /// A null contents means the preamble parser reads the file itself; otherwise the given
        /// bytes are used.
        /// </summary>
        private DeviceFile ParseDeviceFileCore(MelmeliaFile file, byte[] contents = null, bool includeCode = false)
        {
            var df = new DeviceFile(file.IoContext.GetIoContext(file.FileName), file);

            XJEEngine.ParseDeviceFilePreamble(df, contents);

            if (includeCode)
            {
                ParseDeviceFileCode(df);
            }

            return df;
        }

        /// <summary>
        /// Device code is compiled against a throwaway project state, so circuit code must be
        /// compiled before the device code.
        /// </summary>
        private void ParseDeviceFileCode(DeviceFile df)
        {
            var ps = CreateProjectState(df.Io);
            var dfs = new DeviceFileState(df, ps);

            using (var compiler = new Compiler(ps))
            {
                compiler.CompileCircuitCode();
                compiler.CompileDeviceCode(dfs, false);
            }
        }

        /// <summary>
        /// Parse an include file
        /// </summary>
        /// <param name="includeFile">An MelmeliaFile object that defines an include file already on the disk</param>
        public IReadOnlyList<Error> ParseIncludeFile(MelmeliaFile includeFile)
        {
            // Errors raised in the dummy project are reported against its placeholder file name;
            // those are rewritten to their sub-location so they point into the include file.
            Error FixErrorLocation(Error f)
            {
                if (PathUtils.PathsEqual(f.Location.FileName, DummyProjectFilename))
                {
                    return f.Modify(location: f.Location.SubLocation);
                }

                return f;
            }

            var ps = CreateProjectState(includeFile.IoContext);
            var p = ps.Project;

            // The project root is taken from the include file's context, overriding the root set
            // when the project was created.
            p.Io = includeFile.IoContext.Root;
            p.AddIncludeFile(includeFile);

            using (var compiler = new Compiler(ps))
            {
                compiler.CompileCircuitCode();

                // The cast requires CodeErrors to be an ObservableErrorsAndWarnings; any other
                // implementation throws here.
                var errors = ((ObservableErrorsAndWarnings)p.CodeErrors).Errors;
                // The list is materialised before the compiler is disposed.
                return errors.Select(FixErrorLocation).ToList();
            }
        }

        private CircuitFileState CreateProjectState(IIoContext ioContext)
        {
            // Automatic adding is off so only explicitly added include files take part.
            var p = new Project(ioContext.Root, DummyProjectFilename, false) { AutoAdd = false };

            if (IncludeGlobals)
            {
                // This is not quite robust, because the dummy context we add here may not really point to the same file on disk as the context
                // in the dependency container inside MelmeliaFile.  However, it works in the current state of the source, so we'll leave it for now...
                var globalsIncludeFile = ioContext.CreateFile("Globals.xje", MelmeliaFileType.StandaloneIncludeFile);
                p.AddIncludeFile(globalsIncludeFile);
            }

            return new CircuitFileState(p);
        }
    }
}
