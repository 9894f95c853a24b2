/*
 * Reports a synchronization failure with a user-facing message, optionally wrapping the error that
 * caused it.
 */
using System;

namespace ComponentSync.Core.Execution
{
    public class SynchronizationException : Exception
    {
        public SynchronizationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public SynchronizationException(string message) : base(message)
        {
        }
    }
}
