/*
 * Debounces UI actions. Each Execute call cancels the pending one and schedules its own action on
 * the calling thread's dispatcher after 200 ms, so only the last call in a burst runs. The static
 * token source is shared by every caller, so any call cancels whatever is pending.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public static class DelayedInvoke
    {
        private const int DelayMs = 200;
        private static CancellationTokenSource tokenSource;

        public static void Execute(Action action)
        {
            tokenSource?.Cancel();
            tokenSource = new CancellationTokenSource();
            var dispatcher = Dispatcher.CurrentDispatcher;

            // NotOnCanceled drops the continuation whenever the delay was cancelled by a later
            // call.
            Task.Delay(DelayMs, tokenSource.Token)
               .ContinueWith(_ => dispatcher.BeginInvoke(action), TaskContinuationOptions.NotOnCanceled);
        }
    }
}
