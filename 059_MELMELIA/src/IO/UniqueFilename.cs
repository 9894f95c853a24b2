using System.IO;

namespace MELMELIA.IO
{
    /// <summary>
    /// A path that does not name an existing file or folder yet: the preferred path, or the first
    /// free "name (n).ext" beside it.
    /// </summary>
    public class UniqueFilename
    {
        private readonly string m_preferredPath;
        private int m_index;

        public UniqueFilename(string fullPreferredPath)
        {
            m_preferredPath = fullPreferredPath;
            FullPath = fullPreferredPath;
        }

        /// <summary>The path being tried.</summary>
        public string FullPath { get; private set; }

        protected virtual bool IsCurrentPathAvailable() => !File.Exists(FullPath) && !Directory.Exists(FullPath);

        public string GetUniquePath()
        {
            while (!IsCurrentPathAvailable())
            {
                m_index++;
                string name = Path.GetFileNameWithoutExtension(m_preferredPath) + $" ({m_index})" + Path.GetExtension(m_preferredPath);
                FullPath = Path.Combine(Path.GetDirectoryName(m_preferredPath) ?? "", name);
            }
            return FullPath;
        }

        public static implicit operator string(UniqueFilename filename) => filename.GetUniquePath();

        public override string ToString() => FullPath;
    }
}
