/*
 * Bridges EDM asynchronous callbacks to tasks. ForCompletion wraps a TaskCompletionSource so that
 * when the EDM layer calls HandleResult, the task completes with the result cast to the expected
 * type, or faults with the output's message when the output reports failure.
 */
using System;
using System.Threading.Tasks;
using Rt_EDMS;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal sealed class EdmAsyncCallback : IEDM_AsyncCallback
    {
        private readonly Action<IEDM_AsyncResult> callback;

        private EdmAsyncCallback(Action<IEDM_AsyncResult> callback)
        {
            this.callback = callback;
        }

        public static IEDM_AsyncCallback ForCompletion<TAsyncResult>(TaskCompletionSource<TAsyncResult> completionSource) where TAsyncResult : IEDM_AsyncResult
        {
            return new EdmAsyncCallback(result =>
            {
                if (result.GetOutput().GetSuccess())
                {
                    // TrySet calls mean a second callback on an already completed source is
                    // ignored instead of throwing.
                    completionSource.TrySetResult((TAsyncResult)result);
                }
                else
                {
                    completionSource.TrySetException(new Exception(result.GetOutput().GetMessage()));
                }
            });
        }

        public void HandleResult(IEDM_AsyncResult argResult)
        {
            callback?.Invoke(argResult);
        }
    }
}
