/*
 * Extension that awaits a task but throws TimeoutException if the task has not finished within the
 * given milliseconds. The task itself keeps running after the timeout.
 */
using System;
using System.Threading.Tasks;

namespace Melnotro.Sch.Core.Utils
{
    public static class TaskHelper
    {
        public static async Task TimeoutAfter(this Task task, int millisecondsTimeout)
        {
            if (task == await Task.WhenAny(task, Task.Delay(millisecondsTimeout)))
            {
                await task;
            }
            else
            {
                throw new TimeoutException();
            }
        }
    }
}
