using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Melnotro.BOM
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task. On a UI (STA) thread window messages keep being processed meanwhile, so the
        /// UI does not freeze; elsewhere it is a plain wait. Task errors surface as AggregateException.
        /// </summary>
        public static void WaitAndProcessMessages(this Task task)
        {
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                task.Wait();
                return;
            }
            while (!task.Wait(20))
                Application.DoEvents();
            task.Wait();
        }

        /// <summary>
        /// Lets the task run on without waiting for it; its failure, but a cancellation, is
        /// passed to the synchronization context (it is not lost).
        /// </summary>
        public static async void ForgetOkIfCanceled(this Task task)
        {
            try
            {
                await task.ConfigureAwait(true);
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        /// <summary>The same for a task the caller started (written as this.WaitAndProcessMessages(task)).</summary>
        public static void WaitAndProcessMessages(this object caller, Task task)
        {
            task.WaitAndProcessMessages();
        }
    }
}
