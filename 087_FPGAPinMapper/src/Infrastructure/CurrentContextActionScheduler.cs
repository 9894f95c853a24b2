using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FPGA.PinMapper.Infrastructure
{
    /// <summary>
    /// Wrapping actions and executing them all in the context of the current SynchronizationContext, in the order received.
    /// This allows us to throw as many async actions as we want in the queue and not worry about calling them synchronously.
    /// </summary>
    internal class CurrentContextActionScheduler
    {
        internal CurrentContextActionScheduler()
        {
        }

        /// <summary>
        /// Only touched from the captured synchronization context, so it has no lock.
        /// </summary>
        private readonly List<Action> queue = new List<Action>();

        private Task task;
        internal bool IsEmpty => queue.Count == 0;

        /// <summary>
        /// Processes all items in queue, invoking all their actions in the order received.
        /// </summary>
        /// <remarks>
        /// Queue is emptied after the actions have run, even if one of them throws.
        /// </remarks>
        private void ProcessQueue()
        {
            try
            {
                // An action that schedules more work while the queue runs adds to this list;
                // the index loop then runs those appended actions in the same pass.
                for (int i = 0; i < queue.Count; i++)
                {
                    queue[i]();
                }
            }
            finally
            {
                queue.Clear();
            }
        }

        /// <summary>
        /// Schedule the specified action.
        /// Actions will be executed asynchronously, in the current SynchronizationContext, in the order received.
        /// </summary>
        /// <param name="action">Action to schedule.</param>
        internal void Schedule(Action action)
        {
            queue.Add(action);

            if (task != null)
                return;

            // If the action queue's task is null, it means nothing's running yet, so we can
            // start a new task now AND all following 'Schedule()' calls will ensure its execution
            // in the proper context.
            // The 'null' check and assignment ops must only be called in the same sync context the task is. 
            task = new Task(() =>
                 {
                     try
                     {
                         ProcessQueue();
                     }
                     finally
                     {
                         // Cleared only after the queue ran, so calls to Schedule in between just
                         // append to the current run.
                         task = null;    // reset
                     }
                 });

            // Needs a SynchronizationContext on the calling thread;
            // FromCurrentSynchronizationContext throws InvalidOperationException without one.
            task.Start(TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
