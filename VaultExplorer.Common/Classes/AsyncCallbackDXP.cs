using System;
using System.Runtime.InteropServices;
using VaultExplorer.Common.EventArguments;

namespace VaultExplorer.Common.EventArguments
{
    public class AsyncCallbackEventArgs : EventArgs
    {
        public AsyncCallbackEventArgs(IEDM_AsyncResult result)
        {
            Result = result;
        }

        /// <summary>
        /// The vault's answer; callers cast it to the result kind of their request.
        /// </summary>
        public IEDM_AsyncResult Result { get; }
    }

    /// <summary>What a view's request produced (or why it failed), for the view that asked (Id).</summary>
    public class ResultsEventArgs : EventArgs
    {
        public string Id { get; set; }

        public object Result { get; set; }
    }
}

namespace VaultExplorer.Common.Entities.SDK
{
    /// <summary>
    /// The callback handed to the vault's asynchronous requests: the vault's result is passed on
    /// to the subscribers of OnRecieveResult.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AsyncCallbackDXP : IEDM_AsyncCallback
    {
        public event EventHandler<AsyncCallbackEventArgs> OnRecieveResult;

        public void HandleResult(IEDM_AsyncResult argResult)
        {
            OnRecieveResult?.Invoke(this, new AsyncCallbackEventArgs(argResult));
        }
    }
}
