/*
 * Adapts the EDMS asynchronous callback interface to a delegate. ForCompletion turns one result
 * into the outcome of a TaskCompletionSource, so callers can await a vault operation. A successful
 * output completes the task with the result cast to the expected type. A failed output faults it
 * with a VaultException carrying the output message.
 */
using System;
using Rt_EDMS;
using System.Threading.Tasks;

namespace Melnotro.BOM.Repository
{
    internal sealed class EdmAsyncCallback: IEDM_AsyncCallback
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
                    completionSource.TrySetResult((TAsyncResult)result);
                else
                    completionSource.TrySetException(new VaultException(result.GetOutput().GetMessage()));
            });
        }

        public void HandleResult(IEDM_AsyncResult argResult)
        {
            // The private constructor is reached only through ForCompletion, which always passes a
            // delegate.
            callback?.Invoke(argResult);
        }
    }
}
