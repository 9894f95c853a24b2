/*
 * Names the current stage, and handlers may set the inherited Cancel flag.
 */
using System.ComponentModel;

namespace LibraryMigrator.Engine
{
    public class ProgressEventArgs : CancelEventArgs
    {
        public string Stage { get; }

        public ProgressEventArgs(string stage) : base()
        {
            Stage = stage;
        }
    }
}
