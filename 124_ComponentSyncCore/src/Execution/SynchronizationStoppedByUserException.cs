/*
 * Signals a stop requested by the user, always with the localized stopped message and an optional
 * inner exception.
 */
using System;
using ComponentSync.Core.Resources;

namespace ComponentSync.Core.Execution
{
    public class SynchronizationStoppedByUserException : Exception
    {
        public SynchronizationStoppedByUserException(Exception innerException = null) : 
            base(LocalizedStrings.Message_SynchronizationStopped, innerException)
        {
        }
    }
}
