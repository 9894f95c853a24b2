using System.IO;
using System.Text;

namespace MELMELIA.IO
{
    /// <summary>Path comparisons written on the path string itself.</summary>
    public static class PathStringExtensions
    {
        public static bool PathsEqual(this string pathA, string pathB) => PathUtils.PathsEqual(pathA, pathB);

        /// <summary>True when both files resolve to the same absolute path.</summary>
        public static bool PathsEqual(this Common.MelmeliaFile fileA, Common.MelmeliaFile fileB) => PathUtils.PathsEqual(fileA.GetAbsolutePath(), fileB.GetAbsolutePath());

        public static bool HasExtension(this string path, string extension) => PathUtils.HasExtension(path, extension);

        /// <summary>True for a rooted (absolute) path.</summary>
        public static bool IsAbsolute(this string path) => !string.IsNullOrEmpty(path) && System.IO.Path.IsPathRooted(path);
    }

    public static class StreamTextExtensions
    {
        /// <summary>Reads the rest of the stream as text (UTF-8 unless a byte-order mark says otherwise).</summary>
        public static string ReadToEndAsString(this Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, leaveOpen: true))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>A pack file whose contents are not in the expected format.</summary>
    public class PackFileFormatException : PackFileException
    {
        public PackFileFormatException(string message) : base(message) { }
    }
}
