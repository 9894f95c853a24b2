using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.Common;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// A job read from another archive, with the files written or deleted since kept in a
    /// temporary folder; disposing drops both.
    /// </summary>
    public class ExtractedArchive : IArchive
    {
        private readonly string m_name;
        private readonly TempDir m_tempDir;
        private readonly IArchive m_base;
        private readonly HashSet<string> m_deleted = new HashSet<string>();

        public ExtractedArchive(string name, TempDir tempDir, IArchive baseArchive)
        {
            m_name = name;
            m_tempDir = tempDir;
            m_base = baseArchive;
        }

        private string GetTempPath(string filename) => Path.Combine(m_tempDir.Path, ArchivePath.Normalise(filename).Replace('/', Path.DirectorySeparatorChar));

        public bool FileExists(string filename)
        {
            lock (m_deleted)
            {
                if (File.Exists(GetTempPath(filename)))
                {
                    return true;
                }
                return !m_deleted.Contains(ArchivePath.Normalise(filename)) && m_base.FileExists(filename);
            }
        }

        public FileContents GetFileContents(string filename) => ArchivePath.ReadAll(OpenFile(filename));

        public Stream OpenFile(string filename)
        {
            string temp = GetTempPath(filename);
            if (File.Exists(temp))
            {
                return new FileStream(temp, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            lock (m_deleted)
            {
                if (m_deleted.Contains(ArchivePath.Normalise(filename)))
                {
                    throw new FileNotFoundException($"{filename} has been deleted", filename);
                }
            }
            return m_base.OpenFile(filename);
        }

        public bool IsWriteable => true;

        public void WriteFile(string filename, Action<TextWriter> write)
        {
            using (var writer = new StreamWriter(CreateFile(filename)))
            {
                write(writer);
            }
        }

        public void WriteFile(string filename, Stream contents)
        {
            using (var file = CreateFile(filename))
            {
                contents.CopyTo(file);
            }
        }

        private Stream CreateFile(string filename)
        {
            lock (m_deleted)
            {
                m_deleted.Remove(ArchivePath.Normalise(filename));
            }
            string path = GetTempPath(filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new FileStream(path, FileMode.Create, FileAccess.Write);
        }

        public void DeleteFile(string filename)
        {
            string path = GetTempPath(filename);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            lock (m_deleted)
            {
                m_deleted.Add(ArchivePath.Normalise(filename));
            }
        }

        public void Dispose()
        {
            m_base.Dispose();
            m_tempDir.Dispose();
        }

        public override string ToString() => m_name;
    }
}
