/*
 * Progress payload: a status text that is never null, plus the inherited Cancel flag that handlers
 * set to request a stop.
 */
using System.ComponentModel;

namespace ComponentSync.Core.Execution
{
    public class SynchronizationProgressEventArgs : CancelEventArgs
    {
        public SynchronizationProgressEventArgs(string statusText)
        {
            Status = statusText ?? string.Empty;
        }

        public string Status { get; }
    }
}
