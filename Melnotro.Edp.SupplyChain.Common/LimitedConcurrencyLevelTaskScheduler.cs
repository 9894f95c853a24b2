using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Edp.SupplyChain.Common
{
    /// <summary>
    /// Runs queued tasks on the thread pool, at most maxDegreeOfParallelism at a time, in queue order.
    /// </summary>
    public class LimitedConcurrencyLevelTaskScheduler : TaskScheduler
    {
        private readonly LinkedList<Task> queue = new LinkedList<Task>();
        private readonly int maxDegreeOfParallelism;
        private int running;

        [ThreadStatic]
        private static bool isWorker;

        public LimitedConcurrencyLevelTaskScheduler(int maxDegreeOfParallelism)
        {
            if (maxDegreeOfParallelism < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxDegreeOfParallelism));
            }

            this.maxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        public override int MaximumConcurrencyLevel => maxDegreeOfParallelism;

        protected override void QueueTask(Task task)
        {
            lock (queue)
            {
                queue.AddLast(task);
                if (running >= maxDegreeOfParallelism)
                {
                    return;
                }
                running++;
            }

            ThreadPool.UnsafeQueueUserWorkItem(_ => RunQueued(), null);
        }

        /// <summary>One worker: runs queued tasks until the queue is empty.</summary>
        private void RunQueued()
        {
            isWorker = true;
            while (true)
            {
                Task next;
                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        running--;
                        isWorker = false;
                        return;
                    }
                    next = queue.First.Value;
                    queue.RemoveFirst();
                }

                TryExecuteTask(next);
            }
        }

        /// <summary>Only a worker of this scheduler runs a task inline, so the limit holds.</summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            if (!isWorker)
            {
                return false;
            }

            if (taskWasPreviouslyQueued && !TryDequeue(task))
            {
                return false;
            }

            return TryExecuteTask(task);
        }

        protected override bool TryDequeue(Task task)
        {
            lock (queue)
            {
                return queue.Remove(task);
            }
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            lock (queue)
            {
                return queue.ToList();
            }
        }
    }
}
