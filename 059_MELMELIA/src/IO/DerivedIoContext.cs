using System.IO;
using MELMELIA.Common;

namespace MELMELIA.IO
{
    /// <summary>
    /// An implementation of the IO context, which is delegated to a parent context,
    /// and uses a 'base directory' to modify the filenames passed to the functions.
    /// This allows us to use 'relative' filenames without manually having to join
    /// the 'base directory' to the path, and also prevents incorrect layering of directories.
    /// <para/>
    /// If the base directory is null, the 'base context' is considered 'no path'.
    /// </summary>
    public sealed class DerivedIoContext : IIoContext
    {
        /// <summary>
        /// Absolute once resolved through the parent.
        /// </summary>
        public string BaseDir { get; }
        public RootIoContext Root { get { return m_parent.Root; } }
        public BaseIoContext BaseContext => m_parent.BaseContext;
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Create a new IO context below the given parent context.
        /// </summary>
        /// <param name="parent">The parent IO context.</param>
        /// <param name="relativeDirectory">The directory of this context, relative to the parent context.</param>
        public DerivedIoContext(IIoContext parent, string relativeDirectory)
        {
            // relativeDirectory is required, so BaseDir comes from the parent's resolution of it.
            Guard.AgainstNull(relativeDirectory, nameof(relativeDirectory));
            m_parent = Guard.AgainstNull(parent, nameof(parent));
            BaseDir = parent.GetFullPath(relativeDirectory);
        }

        public void Dispose()
        {
            // Only sets the flag; nothing else is released.
            IsDisposed = true;
        }

        public IIoContext GetIoContext(string filename)
        {
            // The trailing separator stops a sibling such as "dir2" from matching as inside "dir".
            if (BaseDir != null &&
                PathUtils.IsInDirectory(GetFullPath(string.Empty) + Path.DirectorySeparatorChar, GetFullPath(filename)))
                return this;

            // Files outside this context get a new child context for the file's directory,
            // resolved relative to this one.
            return new DerivedIoContext(this, Path.GetDirectoryName(filename));
        }

        public string GetMelmeliaFileFilePath()
        {            
            // The separator after the root makes the result relative to the root directory itself
            // rather than to its parent.
            return PathUtils.MakeRelative(Root.BaseDir + Path.DirectorySeparatorChar, GetFullPath(string.Empty));
        }

        public bool Access(string filename, AccessMode mode, bool isSystemFile)
        {
            // Every file operation goes through the root with a project-relative path, so
            // validation and pack-file handling happen in one place.
            return Root.Access(GetPathRelativeToProject(filename), mode, isSystemFile);
        }

        public Stream Open(string filename, FileMode mode, FileAccess access, OpenOptions options)
        {
            return Root.Open(GetPathRelativeToProject(filename), mode, access, options);
        }

        public IPrimitiveFile OpenPrimitive(string filename, FileMode mode, FileAccessMode access, OpenOptions options)
        {
            return Root.OpenPrimitive(GetPathRelativeToProject(filename), mode, access, options);
        }

        /// <summary>
        /// The 'full' file path is file path taking into account all parts of the path, e.g.
        /// if the path were 'boundary/segment.xml' the absolute path is returned, or if the
        /// path were 'project.xjz/boundary/segment.xml', the path including pack file is returned.
        /// </summary>
        public string GetFullPath(string path)
        {
            // A null path passes through as null.
            if (path == null)
                return null;
            if (PathUtils.IsAbsolute(path) && BaseDir == null)
                return path;
            // Each level joins its own BaseDir and passes the result up, so the full path is built
            // from the root down.
            return m_parent.GetFullPath(Path.Combine(BaseDir, path));
        }

        public string Relativise(string path)
        {
            // A context with no path leaves paths unchanged.
            if (this.BaseDir == null)
                return path;
            if (PathUtils.IsAbsolute(path))
                return PathUtils.MakeRelative(this.GetFullPath(string.Empty) + Path.DirectorySeparatorChar, path);
            return path;
        }

        /// <summary>
        /// The path this file would live at within the project, taking all parts of the path into account.
        /// </summary>
        public string GetPathRelativeToProject(string path)
        {
            // Validation runs before the null check, so the null branch below is reached only if
            // ValidatePath accepts null.
            PathUtils.ValidatePath(path);
            if (path == null)
                return null;
            if (PathUtils.IsAbsolute(path) && BaseDir == null)
                return path;
            return m_parent.GetPathRelativeToProject(Path.Combine(BaseDir, path));
        }

        /// <summary>
        /// Determines if the two paths refer to the same location, when relative paths are
        /// resolved against the current IO context.
        /// </summary>
        public bool PathsIdentical(string pathA, string pathB)
        {
            if (!PathUtils.IsAbsolute(pathA))
            {
                // Relative paths are resolved against this context's directory, not the current
                // directory.
                pathA = Path.Combine(BaseDir, pathA);
                pathA = Path.GetFullPath(pathA);
            }

            if (!PathUtils.IsAbsolute(pathB))
            {
                pathB = Path.Combine(BaseDir, pathB);
                pathB = Path.GetFullPath(pathB);
            }

            // Both paths are canonicalised before comparing, so paths that differ only in form
            // still match.
            pathA = PathUtils.Canonicalise(pathA);
            pathB = PathUtils.Canonicalise(pathB);

            return PathUtils.PathsEqual(pathA, pathB);
        }

        private readonly IIoContext m_parent;
    }
}
