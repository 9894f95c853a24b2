/*
 * Runs an async worker under a single-slot semaphore so that workers given to one instance never
 * overlap. The caller waits up to the wait period, 60 seconds by default, and the result says
 * whether the worker ran.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Edp.SupplyChain.Helpers
{
    public class AsyncLocker
    {
        private const int DefaultWaitIntervalSeconds = 60;


        private TimeSpan WaitPeriod { get; }


        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public AsyncLocker(TimeSpan waitPeriod)
        {
            this.WaitPeriod = waitPeriod;
        }

        public AsyncLocker() : this(TimeSpan.FromSeconds(DefaultWaitIntervalSeconds))
        {
        }

        public async Task<bool> LockAsync(Func<Task> worker, CancellationToken cancellationToken)
        {
            var taken = await semaphore.WaitAsync(WaitPeriod, cancellationToken).ConfigureAwait(true);
            // False means the wait timed out, while cancellation throws from WaitAsync instead.
            if (!taken)
            {
                return false;
            }

            try
            {
                await worker().ConfigureAwait(false);
                return true;
            }
            finally
            {
                // The slot is released even when the worker throws, and the exception still
                // reaches the caller.
                semaphore.Release();
            }
        }
    }
}
