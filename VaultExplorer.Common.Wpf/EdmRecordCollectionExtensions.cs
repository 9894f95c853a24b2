using System.Collections.Generic;
using VaultExplorer.Common.Entities.SDK;

namespace VaultExplorer.Common.Wpf.Utils
{
    public static class EdmRecordCollectionExtensions
    {
        /// <summary>
        /// Replaces the records by the files of the result's data folder of the given type (each
        /// released file type is one top data folder named after the type).
        /// </summary>
        public static void LoadFromFolderResult(this ICollection<EdmRecordWrapper> records, IULB_DataFoldersResult result, Rt_EDMS.TULB_ReleasedFileType fileType)
        {
            records.Clear();
            var list = result?.GetDataFolders();
            if (list == null)
            {
                return;
            }
            for (var i = 0; i < list.GetCount(); i++)
            {
                var folder = list.Get(i) as IULB_DataFolder;
                if (folder == null)
                {
                    continue;
                }
                // The type's top folder itself is not shown: its folders and files are the records,
                // placed in the download folder as they are in the top folder.
                foreach (var child in FolderWrapper.Contents(folder, string.Empty))
                {
                    records.Add(child);
                }
            }
        }
    }
}
