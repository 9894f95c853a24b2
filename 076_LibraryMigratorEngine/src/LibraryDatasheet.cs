/*
 * Holds one library datasheet item's metadata as plain settable properties, plus a release flag
 * gated by the file state.
 */
namespace LibraryMigrator.Engine
{
    public class LibraryDatasheet
    {
        /// <summary>
        /// Raw value from the IsMustBeReleased setter; reading the property may still return false.
        /// </summary>
        private bool isMustBeReleased;
        public string Description { get; set; }

        public string URL { get; set; }

        public string Hash { get; set; }

        public string ItemHrid { get; set; }

        public string ItemGuid { get; set; }

        public string RevisionGuid { get; set; }

        public string FolderGuid { get; set; }

        public string FileName { get; set; }

        public string FileHash { get; set; }

        public string FileSize { get; set; }

        public string Caption { get; set; }

        public bool IsReleased { get; set; }

        public bool IsFile { get; set; }

        public bool IsAbsent { get; set; }

        public bool IsMigrated { get; set; }

        public bool IsMustBeReleased
        {
            get
            {
                // Example: stored true, IsFile true, IsAbsent true gives false; all three
                // conditions must hold.
                return isMustBeReleased && !IsAbsent && IsFile;
            }
            set
            {
                isMustBeReleased = value;
            }
        }
    }
}
