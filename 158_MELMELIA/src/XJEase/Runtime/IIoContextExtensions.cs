/*
 * Turns a path into an absolute, canonical one: absolute paths return unchanged after validation,
 * while relative ones are joined to the folder holding the pack file when the IO root is a pack
 * file, or else to the IO context's own full path.
 */
using System.IO;
using MELMELIA.IO;
using Trace = System.Diagnostics.Trace;

namespace MELMELIA.XJEase.Runtime
{
    internal static class IIoContextExtensions
    {
        public static string ResolveAbsolutePath(this IIoContext io, string relativePath)
        {
            PathUtils.ValidateDirectoryName(relativePath);

            if (PathUtils.IsAbsolute(relativePath))
            {
                return relativePath;
            }

            string root;
            if (io.Root is PackFileIoContext packFile)
            {
                root = Path.GetDirectoryName(packFile.Filename);
            }
            else
            {
                root = io.GetFullPath("");
            }

            Trace.Assert(PathUtils.IsAbsolute(root));

            return PathUtils.Canonicalise(Path.Combine(root, relativePath));
        }
    }
}
