using System;
using System.IO;
using System.Linq;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// A job unpacked in a folder: the folder holding matrix/matrix, found at or below the given
    /// one.
    /// </summary>
    public class DirectoryArchive : IArchive
    {
        private readonly string m_root;

        public DirectoryArchive(string folder)
        {
            m_root = FindJobFolder(folder) ?? throw new OdbException($"No ODB++ job found in '{folder}'");
        }

        public string Root => m_root;

        private static string FindJobFolder(string folder)
        {
            if (File.Exists(Path.Combine(folder, "matrix", "matrix")))
            {
                return folder;
            }
            return Directory.EnumerateDirectories(folder).Select(FindJobFolder).FirstOrDefault(f => f != null);
        }

        private string GetPath(string filename)
        {
            string path = m_root;
            foreach (string part in ArchivePath.Normalise(filename).Split('/'))
            {
                string exact = Directory.Exists(path)
                    ? Directory.EnumerateFileSystemEntries(path).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase))
                    : null;
                path = exact ?? Path.Combine(path, part);
            }
            return path;
        }

        public bool FileExists(string filename) => File.Exists(GetPath(filename));

        public FileContents GetFileContents(string filename) => ArchivePath.ReadAll(OpenFile(filename));

        public Stream OpenFile(string filename) => new FileStream(GetPath(filename), FileMode.Open, FileAccess.Read, FileShare.Read);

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
            string path = GetPath(filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new FileStream(path, FileMode.Create, FileAccess.Write);
        }

        public void DeleteFile(string filename)
        {
            string path = GetPath(filename);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public void Dispose()
        {
        }

        public override string ToString() => m_root;
    }
}
