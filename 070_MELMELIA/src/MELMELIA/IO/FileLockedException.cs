using System;
using System.IO;

namespace MELMELIA.IO
{
    /// <summary>
    /// An IOException subtype, so callers that catch IOException catch this too.
    /// </summary>
    [Serializable]
    public class FileLockedException : IOException
    {
        public FileLockedException() { }
        public FileLockedException(string message) : base(message) { }
        public FileLockedException(string message, Exception innerException) : base(message, innerException) { }
    }
}
