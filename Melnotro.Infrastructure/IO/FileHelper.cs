using System;
using System.IO;

namespace Melnotro.Infrastructure
{
    public static class FileHelper
    {
        /// <summary>
        /// Writes the file by <paramref name="write"/>, keeping its former content as the backup
        /// file; when writing fails the former content is put back and the error is thrown on.
        /// </summary>
        public static void SaveToFileWithBackup(string filePath, string backupFilePath, Action<FileStream> write)
        {
            bool hadFile = File.Exists(filePath);
            if (hadFile)
                File.Copy(filePath, backupFilePath, true);
            try
            {
                using (var file = File.Create(filePath))
                    write(file);
            }
            catch
            {
                if (hadFile)
                    File.Copy(backupFilePath, filePath, true);
                throw;
            }
        }
    }
}
