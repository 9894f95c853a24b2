using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Debugger
{
    // Extensions for XJEase-specific handling of locations.
    internal static class FileLocationExtensions
    {
        // Returns whether the file is a .xje or .xjmodule file.
        public static bool IsXJEaseCode(this FileLocation location)
        {
            string filePath = location.Innermost.FileName;
            // The extension match is delegated to PathUtils.HasAnyExtension.
            return PathUtils.HasAnyExtension(filePath, new[] { ".xje", ".xjmodule" });
        }
    }
}
