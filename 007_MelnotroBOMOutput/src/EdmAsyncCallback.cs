/*
 * Adapts the EDM asynchronous callback interface to a TaskCompletionSource so that vault
 * operations can be awaited as tasks. ForCompletion wraps a lambda that completes the task with
 * the typed result on success, or faults it with a VaultException carrying the output message;
 * HandleResult forwards each result to that lambda.
 */
using System;
using System.Threading.Tasks;
using Rt_EDMS;

namespace Melnotro.BOM.Output
{
    internal sealed class EdmAsyncCallback : IEDM_AsyncCallback
    {
        private readonly Action<IEDM_AsyncResult> callback;

        private EdmAsyncCallback(Action<IEDM_AsyncResult> callback)
        {
            this.callback = callback;
        }

        public static IEDM_AsyncCallback ForCompletion<TAsyncResult>(TaskCompletionSource<TAsyncResult> completionSource)
            where TAsyncResult : IEDM_AsyncResult
        {
            return new EdmAsyncCallback(result =>
            {
                // The TrySet methods return false instead of throwing if the source has already
                // completed.
                if (result.GetOutput().GetSuccess())
                    completionSource.TrySetResult((TAsyncResult)result);
                else
                    completionSource.TrySetException(new VaultException(result.GetOutput().GetMessage()));
            });
        }

        public void HandleResult(IEDM_AsyncResult argResult)
        {
            callback?.Invoke(argResult);
        }
    }
}
