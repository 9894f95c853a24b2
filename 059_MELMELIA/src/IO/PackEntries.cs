using System.IO;

namespace MELMELIA.IO
{
    /// <summary>
    /// A file to be stored under a name when a project or job is packed; the packer opens it when
    /// it writes the entry.
    /// </summary>
    public abstract class PackEntry
    {
        protected PackEntry(string storedName)
        {
            StoredName = storedName;
        }

        public string StoredName { get; }

        public abstract Stream Open();

        public override string ToString() => StoredName;
    }

    /// <summary>A pack entry read from a file on disk.</summary>
    public class FileOnDiskPackEntry : PackEntry
    {
        public FileOnDiskPackEntry(string pathOnDisk, string storedName) : base(storedName)
        {
            PathOnDisk = pathOnDisk;
        }

        public string PathOnDisk { get; }

        public override Stream Open() => new FileStream(PathOnDisk, FileMode.Open, FileAccess.Read, FileShare.Read);
    }
}
