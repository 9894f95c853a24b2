using System;
using Dapper.Contrib.Extensions;

namespace MELMELIA.Library.DataAccess
{
    /// <summary>
    /// A row of the File table without its Content blob.
    /// </summary>
    [Table("File")]
    class FileEntity : IEquatable<FileEntity>
    {
        [Key]
        public long Id { get; set; }

        public string FileName { get; set; }

        public string DeviceName { get; set; }

        public long CategoryId { get; set; }

        public string Description { get; set; }

        public Version Version { get; set; }

        public Version Compatibility { get; set; }

        public string Checksum { get; set; }

        public FileType Type { get; set; }

        /// <summary>
        /// Rows are the same when their ids are, so a file found by two queries counts once.
        /// </summary>
        public bool Equals(FileEntity other) => other != null && Id == other.Id;

        public override bool Equals(object obj) => Equals(obj as FileEntity);

        public override int GetHashCode() => Id.GetHashCode();

        public override string ToString() => $"File #{Id} {FileName}";
    }

    [Table("Category")]
    class CategoryEntity
    {
        [Key]
        public long Id { get; set; }

        public string Path { get; set; }

        public int SortOrder { get; set; }

        public override string ToString() => $"Category #{Id} {Path}";
    }

    [Table("ChangeLog")]
    class ChangeLogEntity
    {
        public long FileId { get; set; }

        public Version Version { get; set; }

        public string Description { get; set; }

        public override string ToString() => $"File #{FileId} {Version}: {Description}";
    }

    /// <summary>
    /// Registers how the library's own column types are read and written, once per process.
    /// </summary>
    static class DapperSetup
    {
        private static readonly object s_lock = new object();
        private static bool s_initialised;

        public static void Initialise()
        {
            lock (s_lock)
            {
                if (!s_initialised)
                {
                    Dapper.SqlMapper.AddTypeHandler(new VersionHandler());
                    s_initialised = true;
                }
            }
        }
    }
}
