namespace Melnotro.Sch.Base.Settings
{
    /// <summary>
    /// Container to aggregate all kind sheet templates folder info.
    /// </summary>
    public class SheetFolderInfo
    {
        /// <summary>
        /// Active sheet template folder path.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Define where we need to search templates: only inside selected folder or across all subfolders as well.
        /// </summary>
        public bool SearchSubFolders { get; }

        /// <summary>
        /// Both values are fixed at construction. The path is stored as given, with no check that
        /// it exists or is non-null.
        /// </summary>
        public SheetFolderInfo(string path, bool searchSubFolders)
        {
            Path = path;
            SearchSubFolders = searchSubFolders;
        }
    }
}
