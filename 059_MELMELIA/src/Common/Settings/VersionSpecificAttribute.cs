using System;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// Denotes that a file is versioned by filename. When loading this file we'll look for files of XXX.1.2.xml and
    /// find the most up-to-date match for our version.
    /// </summary>
    public class VersionSpecificAttribute : Attribute
    {
        /// <summary>
        /// Checked by SettingsStoreFolder.GetFile. Marked types load only the current-version file,
        /// with no fallback to older files.
        /// </summary>
        public VersionSpecificAttribute()
        {
        }
    }
}
