using System;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Event args for an event fired when an internal compiler error occurs
    /// </summary>
    public class InternalCompilerErrorEventArgs: EventArgs
    {
        /// <summary>
        /// Each writer receives the name of the file to write to, letting the handler save the
        /// generated source or the error list.
        /// </summary>
        public delegate void FileWriter(string filename);

        public readonly FileWriter WriteFormattedSource;
        public readonly FileWriter WriteErrors;

        public InternalCompilerErrorEventArgs(FileWriter writeSource, FileWriter writeErrors)
        {
            WriteFormattedSource = writeSource;
            WriteErrors = writeErrors;
        }
    }
}
