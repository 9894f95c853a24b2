using System.IO;

namespace MELMELIA.IO
{
    /// <summary>
    /// A folder path that does not name an existing file or folder yet: the preferred path, or the first
    /// free "name (n)" beside it.
    /// </summary>
    public class UniqueDirectoryName
    {
        private readonly string m_preferredPath;
        private int m_index;

        public UniqueDirectoryName(string fullPreferredPath)
        {
            m_preferredPath = fullPreferredPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            FullPath = m_preferredPath;
        }

        /// <summary>The path being tried.</summary>
        public string FullPath { get; private set; }

        protected virtual bool IsCurrentPathAvailable() => !File.Exists(FullPath) && !Directory.Exists(FullPath);

        public string GetUniquePath()
        {
            while (!IsCurrentPathAvailable())
            {
                m_index++;
                FullPath = m_preferredPath + $" ({m_index})";
            }
            return FullPath;
        }

        public override string ToString() => FullPath;
    }
}
