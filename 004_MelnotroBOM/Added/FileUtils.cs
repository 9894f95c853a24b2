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
    }
}
