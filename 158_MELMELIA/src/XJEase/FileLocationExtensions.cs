using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase {
    public static class FileLocationExtensions {
        public static FileLocation Relativise(this FileLocation location, [NotNull] string baseDir) {
            FileLocation relativised = location;
            // Only absolute paths are rewritten, and a relative file name passes through
            // unchanged.
            if (PathUtils.IsAbsolute(location.FileName)) {
                relativised = new FileLocation(PathUtils.MakeRelativeToDirectory(baseDir, location.FileName), location.LineNumber);
            }

            // Nested sub-locations are relativised recursively against the same base directory.
            if (location.HasSubLocation) {
                return relativised.WithSubLocation(location.SubLocation.Relativise(baseDir));
            }

            return relativised;
        }

        /// <summary>
        /// Changes the location's line number to the supplied new line number.
        /// </summary>
        /// <remarks>
        /// Note that new file locations often apply a -1 bias when the new line number is constructed so that single-line errors
        /// are reported as being on the same line as code expects.
        /// This function applies no bias because it is expected you already know the true line number you want the location to have.
        /// </remarks>
        public static FileLocation ChangeLineNumber(this FileLocation location, int newLineNumber) {
            // Only the innermost location gets the new line; outer locations keep their own line
            // numbers.
            if (location.HasSubLocation) {
                return new FileLocation(location.FileName, location.LineNumber, location.SubLocation.ChangeLineNumber(newLineNumber));
            }
            return new FileLocation(location.FileName, (uint) newLineNumber);
        }

        public static bool InModule(this FileLocation location) {
            // Judged by the innermost file, so code inlined from a module counts as in the module.
            string filename = location.Innermost.FileName;
            return PathUtils.IsPathValid(filename) && PathUtils.HasExtension(filename, ".xjmodule");
        }
    }
}
