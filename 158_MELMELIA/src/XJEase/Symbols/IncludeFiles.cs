using System.Linq;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Collections;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// Allocate unique filenames to XJEase files that are included into multiple main
    /// XJEase files.
    /// </summary>
    /// <remarks>
    /// The first main file that includes a file uses the include filename unchanged.
    /// Further main files including the same file get a unique index added:
    /// <c>filename + ",1"</c>, <c>filename + ",2"</c>, ...
    /// </remarks>
    internal class IncludeFiles
    {
        private readonly RootIoContext m_projectIo;

        private readonly Dictionary<string, IncludeFileUsage> m_includes;

        public IncludeFiles(RootIoContext projectIo)
        {
            m_projectIo = projectIo;
            // Keys use the path comparer, so spellings the comparer treats as equal share one
            // usage.
            m_includes = new Dictionary<string, IncludeFileUsage>(PathUtils.PathComparer);
        }

        /// <summary>
        /// Returns the existing usage for the file, creating it on first use; it never makes a
        /// duplicate entry.
        /// </summary>
        public IncludeFileUsage AddUsage(string includeFilename)
        {
            IncludeFileUsage usage = GetUsage(includeFilename);
            if (usage == null)
            {
                usage = new IncludeFileUsage(includeFilename);
                m_includes[includeFilename] = usage;
            }

            return usage;
        }

        public IncludeFileUsage GetUsage(string includeFilename)
        {
            m_includes.TryGetValue(includeFilename, out IncludeFileUsage usage);
            return usage;
        }

        public void RemoveDeviceFile(string filename)
        {
            // Frees this main file's index in every include usage so a later main file can reuse
            // it.
            m_includes.Values.ForEach(x => x.RemoveMainFile(filename));
        }

        public string GetSourcePath(FileLocation location)
        {
            if (!location.HasSubLocation)
                throw new System.ArgumentException("Location is not an include file");

            // The lookup key is the project path while the returned name is built from the full
            // path.
            string path = location.GetIncludeProjectPath(m_projectIo);
            string includeFilename = m_projectIo.GetFullPath(path);
            var usage = this.GetUsage(path);
            if (usage == null)
                return null;

            // Index 0 gives the plain filename; higher indexes get the ",n" suffix.
            int index = usage.GetIndex(location.FileName);
            // A negative index means this main file holds no slot for the include.
            if (index < 0)
                return null;    // Not a main file

            return MakeSourceFilename(includeFilename, index);
        }

        public static string MakeSourceFilename(string includeFilename, int index)
        {
            return index > 0 ? $"{includeFilename},{index}" : includeFilename;
        }
    }

    /// <summary>
    /// Unique usage for an XJEase file included into main XJEase file(s).
    /// </summary>
    internal class IncludeFileUsage: IEnumerable<string>
    {
        private readonly string m_includeFilename;

        /// <summary>
        /// Main XJEase files that include the file; the position in the list is the index
        /// allocated to that main file. Removed main files leave a <c>null</c> entry.
        /// </summary>
        /// <remarks>
        /// <see cref="AddIndex"/> reuses the first slot freed by a removed main file before
        /// appending a new index.
        /// </remarks>
        private readonly List<string> m_mainFiles = new List<string>(1);

        public IncludeFileUsage(string includeFilename)
        {
            m_includeFilename = includeFilename;
        }

        /// <summary>
        /// Returns the main file's existing index if already present; otherwise takes the lowest
        /// freed slot, or appends when none is free. For example, with slots [a, null, c], adding d
        /// returns 1.
        /// </summary>
        public int AddIndex(string mainFile)
        {
            int free = -1;
            for (int i = 0; i < m_mainFiles.Count; i++)
            {
                // Only the first free slot is kept, but scanning continues so an existing entry
                // later in the list is still found.
                if (m_mainFiles[i] == null && free < 0)
                {
                    free = i;
                }
                else if (PathUtils.PathsEqual(mainFile, m_mainFiles[i]))
                {
                    return i;
                }
            }

            if (free < 0)
            {
                m_mainFiles.Add(mainFile);
                return m_mainFiles.Count - 1;
            }

            m_mainFiles[free] = mainFile;
            return free;
        }

        public int GetIndex(string mainFile)
        {
            return m_mainFiles.IndexOf(mainFile, PathUtils.PathComparer);
        }

        public void RemoveMainFile(string mainFilename)
        {
            int index = m_mainFiles.IndexOf(mainFilename, PathUtils.PathComparer);
            if (index >= 0)
            {
                // The slot is set to null rather than removed so the indexes of the other main
                // files do not shift.
                m_mainFiles[index] = null;
            }
        }

        /// <summary>
        /// Enumerates only live main files, skipping slots freed by removal.
        /// </summary>
        public IEnumerator<string> GetEnumerator() =>
            m_mainFiles.Where(f => f != null).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() =>
            this.GetEnumerator();

        public override string ToString()
        {
            string main = m_mainFiles.Select((f, i) => $"{f}(#{i})").StringJoin(", ");
            return $"{m_includeFilename}: {(main.Length == 0 ? "(none)" : main)}";
        }
    }
}
