using System.Diagnostics;
using System.IO;
using MELMELIA.Common;

namespace MELMELIA.IO
{
    /// <summary>
    /// An implementation of the IO context interface which uses a file-system directory
    /// as the 'base'. This provides the thing at the root of the tree of IO contexts.
    /// <para/>
    /// All paths passed to this IO context are considered relative to the base context. If
    /// a 'base context' is not passed to the constructor, the resulting IO context is 'pathless',
    /// and the paths given will be resolved by the host file-system directly.
    /// </summary>
    [DebuggerDisplay("{BaseDir,nq}")]
    public class BaseIoContext : RootIoContext
    {
        /// <summary>
        /// Simple base IO context with no root directory.
        /// </summary>
        public static BaseIoContext Default { get; } = new BaseIoContext("");
        /// <summary>
        /// Either empty, meaning paths go straight to the host file system, or an absolute path.
        /// </summary>
        public override string BaseDir { get; }

        /// <summary>
        /// This is the root, so it returns itself.
        /// </summary>
        public BaseIoContext BaseContext { get { return this; } }

        /// <summary>
        /// Construct a new base IO context.
        /// </summary>
        /// <param name="baseDir">The path at the 'root' of this IO context. Unless empty, it is made absolute.</param>
        public BaseIoContext(string baseDir)
        {
            // The empty string skips validation, because it means the context has no path.
            if (baseDir.Length > 0 && !PathUtils.IsDirectoryNameValid(baseDir))
                throw new InvalidFilenameException("Invalid base directory", baseDir);

            // Made absolute once at construction, so a later change to the current directory does
            // not move the base.
            BaseDir = baseDir.Length == 0 ? "" : Path.GetFullPath(baseDir);
        }

        public override bool Access(string filename, AccessMode mode, bool isSystemFile)
        {
            // An invalid path is reported as not accessible instead of throwing, unlike Open.
            if (!PathUtils.IsPathValid(filename))
                return false;

            return AccessCore(GetFullPath(filename), mode);
        }

        public override Stream Open(string filename, FileMode mode, FileAccess access, OpenOptions options)
        {
            // Invalid paths throw here, before any file-system access.
            PathUtils.ValidatePath(filename);
            // The original relative name is passed along with the resolved path.
            return OpenCore(GetFullPath(filename), filename, mode, access);
        }

        /// <summary>
        /// This context has no pack file, so this is simply the plain full path.
        /// </summary>
        public override string GetFullPathOutsidePackFile(string filename)
        {
            return GetFullPath(filename);
        }
    }
}
