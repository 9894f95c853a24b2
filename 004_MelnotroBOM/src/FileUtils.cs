using System.IO;

namespace Melnotro.BOM
{
    public static class FileUtils
    {
        /// <summary>Creates (or overwrites) the file for writing, creating its folder first when missing.</summary>
        public static FileStream CreateWithDirectories(string path)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            return new FileStream(path, FileMode.Create, FileAccess.Write);
        }

        /// <summary>A new, unused file name in the temporary folder with the given extension (the file is not created).</summary>
        public static string GetTempFileName(string extension)
        {
            return Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>The folder of the path: the path itself when it is a folder; false when there is none.</summary>
        public static bool TryGetDirectoryName(string path, out string directory)
        {
            directory = string.IsNullOrEmpty(path) ? null : Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            return !string.IsNullOrEmpty(directory);
        }

        /// <summary>Asks Windows to delete the file when it next starts.</summary>
        public static void MarkDeleteAfterReboot(string path)
        {
            const int MoveFileDelayUntilReboot = 4;
            MoveFileEx(path, null, MoveFileDelayUntilReboot);
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern bool MoveFileEx(string existingFileName, string newFileName, int flags);
    }
}
