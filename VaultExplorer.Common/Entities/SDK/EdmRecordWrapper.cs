using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Rt_EDMS;

namespace VaultExplorer.Common.Entities.SDK
{
    /// <summary>
    /// A data folder or file of a released revision, with its place (relative path) in the
    /// revision's file tree.
    /// </summary>
    public abstract class EdmRecordWrapper
    {
        protected EdmRecordWrapper(string name, string relativePath)
        {
            Name = name;
            RelativePath = relativePath;
        }

        public string Name { get; }
        public string RelativePath { get; }
        public List<EdmRecordWrapper> Children { get; } = new List<EdmRecordWrapper>();

        public int CalculateChildrenByType<T>() where T : EdmRecordWrapper
        {
            return Children.Sum(c => (c is T ? 1 : 0) + c.CalculateChildrenByType<T>());
        }

        /// <summary>
        /// Downloads the revision's files of the given type below folder\&lt;revision HRID&gt; and
        /// returns how many of this record's files are there.
        /// </summary>
        public int Download(string folder, IEDMS_Vault vault, IULB_ItemRevision revision, Rt_EDMS.TULB_ReleasedFileType fileType)
        {
            var target = Path.Combine(folder, revision.GetHRID());
            Directory.CreateDirectory(target);
            var result = vault.DownloadDataFilesForItemRevision(revision.GetGUID(), new Rt_EDMS.TULB_ReleasedFileTypeSet(fileType), target,
                new TEDMS_VaultFlags(TEDMS_VaultFlag.edmsWait), null, null);
            result?.WaitUntilDone(int.MaxValue);
            return Files().Count(f => File.Exists(Path.Combine(target, f.RelativePath)));
        }

        /// <summary>
        /// Downloads the revision's files to a temporary folder and opens this record's files there.
        /// </summary>
        public void Open(IEDMS_Vault vault, IULB_ItemRevision revision, Rt_EDMS.TULB_ReleasedFileType fileType)
        {
            var folder = Path.Combine(Path.GetTempPath(), "VaultExplorer", revision.GetGUID());
            Download(folder, vault, revision, fileType);
            foreach (var file in Files().Select(f => Path.Combine(folder, revision.GetHRID(), f.RelativePath)).Where(File.Exists))
            {
                Process.Start(file);
            }
        }

        private IEnumerable<FileWrapper> Files()
        {
            if (this is FileWrapper file)
            {
                yield return file;
            }
            foreach (var child in Children.SelectMany(c => c.Files()))
            {
                yield return child;
            }
        }
    }

    public class FolderWrapper : EdmRecordWrapper
    {
        public FolderWrapper(IULB_DataFolder folder, string parentPath)
            : base(folder.GetHRID(), Path.Combine(parentPath, folder.GetHRID()))
        {
            Children.AddRange(Contents(folder, RelativePath));
        }

        /// <summary>
        /// The folders and files of a data folder; path is where the folder itself lies.
        /// </summary>
        public static IEnumerable<EdmRecordWrapper> Contents(IULB_DataFolder folder, string path)
        {
            for (var i = 0; i < folder.GetFolderCount(); i++)
            {
                yield return new FolderWrapper(folder.GetFolder(i), path);
            }
            for (var i = 0; i < folder.GetFileCount(); i++)
            {
                yield return new FileWrapper(folder.GetFile(i), path);
            }
        }
    }

    public class FileWrapper : EdmRecordWrapper
    {
        public FileWrapper(IULB_DataFile file, string parentPath)
            : base(file.GetHRID(), Path.Combine(parentPath, file.GetHRID()))
        {
        }
    }
}
