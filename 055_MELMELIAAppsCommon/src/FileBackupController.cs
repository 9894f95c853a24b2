/*
 * Copies a project file into a "Backup" folder next to it, optionally adding a suffix before the
 * extension. If the backup name is taken, a numbered name is tried instead, so existing backups
 * are never overwritten. IOException reaching BackupFile is discarded, so the caller gets no
 * signal when a backup fails.
 */
using System.IO;
using Autofac;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
    [Lifetime(Lifetime.InstancePerDependency)]
    public class FileBackupController : IFileBackupController
    {
        public void BackupFile(MelmeliaFile file, string suffix = "")
        {
            try
            {
                IoHelpers.WrapIoExceptions(() => { BackupCore(file, suffix); });
            }
            catch (IOException)
            {
            }
        }

        private void BackupCore(MelmeliaFile file, string suffix)
        {
            var backUpDirectory = CreateBackUpDirectory(file);

            var oldPath = file.GetAbsolutePath();
            var noExtension = Path.GetFileNameWithoutExtension(file.FileName);
            var extension = Path.GetExtension(file.FileName);
            // Example: FileName "board.prj" with suffix "_old" gives "board_old.prj".
            var newPath = noExtension + suffix + extension;
            var backupFilePath = Path.Combine(backUpDirectory, newPath);

            // For a taken name, "board(1)_old.prj", "board(2)_old.prj" and so on are tried until a
            // free one is found. The number goes before the suffix.
            if (File.Exists(backupFilePath))
            {
                int backupNo = 1;

                do
                {
                    backupFilePath = $"{backUpDirectory}\\{noExtension}({backupNo++}){suffix}{extension}";
                } while (File.Exists(backupFilePath));
            }

            // File.Copy without the overwrite flag throws IOException if the target exists, and
            // BackupFile discards that exception.
            File.Copy(oldPath, backupFilePath);
        }

        private string CreateBackUpDirectory(MelmeliaFile file)
        {
            var absolutePath = file.GetAbsolutePath();
            // The backup folder sits in the directory of the file's absolute path.
            var backupDir = Path.Combine(Path.GetDirectoryName(absolutePath), "Backup");

            if (!Directory.Exists(backupDir))
            {
                Directory.CreateDirectory(backupDir);
            }

            return backupDir;
        }
    }
}
