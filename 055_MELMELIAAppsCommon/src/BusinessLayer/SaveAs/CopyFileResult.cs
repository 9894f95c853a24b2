using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// The outcome of copying one file or folder: where it ended up (its own place when no copy was
    /// made), whether a copy was made, and the error of a copy that failed.
    /// </summary>
    internal class CopyFileResult
    {
        private CopyFileResult(string destination, bool copied, Error error)
        {
            Destination = destination;
            Copied = copied;
            Error = error;
        }

        public string Destination { get; }

        public bool Copied { get; }

        public Error Error { get; }

        public static CopyFileResult Success(string destination) => new CopyFileResult(destination, true, null);

        public static CopyFileResult NoCopyAttempted(string path) => new CopyFileResult(path, false, null);

        public static CopyFileResult Failed(Error error) => new CopyFileResult(null, false, error);

        public static CopyFileResult SourceFileDoesNotExist(MelmeliaFile file) =>
            Failed(new Error($"Could not copy file: {file.GetAbsolutePath()} does not exist."));

        public static CopyFileResult SourceDirectoryDoesNotExist(MelmeliaFile directory) =>
            Failed(new Error($"Could not copy directory: {directory.GetAbsolutePath()} does not exist."));
    }
}
