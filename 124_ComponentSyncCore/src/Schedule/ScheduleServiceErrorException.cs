/*
 * Schedule-service failure that carries a ScheduleServiceErrorReason, letting callers tell, for
 * example, an incorrect password from an incompatible task.
 */
using System;

namespace ComponentSync.Core.Schedule
{
    public class ScheduleServiceErrorException : Exception
    {
        public ScheduleServiceErrorException(string message, ScheduleServiceErrorReason reason, Exception innerException = null)
            : base(message, innerException)
        {
            this.Reason = reason;
        }

        public ScheduleServiceErrorReason Reason { get; }
    }
}
