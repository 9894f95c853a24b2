namespace MELMELIA.IO
{
    internal static class PathExtensions
    {
        public static bool IsPathValid(this string path)
        {
            return PathUtils.IsPathValid(path);
        }
    }
}
