/*
 * Backs up a project file, with an optional name suffix.
 */
using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
    public interface IFileBackupController
    {
        void BackupFile(MelmeliaFile file, string suffix = "");
    }
}
