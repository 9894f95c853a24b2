using Melnotro.TemplateManager.Common.Interfaces;
using RT_CommonInterfaces;
using System;

namespace Melnotro.TemplateManager.Common
{
    /// <summary>
    /// Stores the results of template-list fetching tasks.
    /// </summary>
    public class TemplatesAsyncResult : ITemplatesAsyncResult
    {
        private bool isDone;
        private bool isSuccess;
        private string errorMessage;
        /// <summary>
        /// Created once per result and cleared on error, so callers never get null back from it.
        /// </summary>
        private IInterfaces templateList = new DXP.ADInterfaces();
        private Action<ITemplatesAsyncResult> callback;

        /// <summary>
        /// Initializes a new instance of the TemplatesAsyncResult class.
        /// </summary>
        /// <param name="callback">Callback function that is called when async call has finished.</param>
        public TemplatesAsyncResult(Action<ITemplatesAsyncResult> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Cancels the callback.
        /// </summary>
        public void CancelCallback()
        {
            // After this the result can still be marked done, but nobody is notified.
            callback = null;
        }

        /// <summary>
        /// Gets error message.
        /// </summary>
        /// <returns>Error message.</returns>
        public string ErrorMessage()
        {
            return errorMessage;
        }

        /// <summary>
        /// Gets IsDone.
        /// </summary>
        /// <returns>Async call has finished.</returns>
        public bool IsDone()
        {
            return isDone;
        }

        /// <summary>
        /// Gets IsSuccess.
        /// </summary>
        /// <returns>Async call has finished successful.</returns>
        public bool IsSuccess()
        {
            return isSuccess;
        }

        /// <summary>
        /// Gets template list.
        /// </summary>
        /// <returns>List of template.</returns>
        public IInterfaces TemplateList()
        {
            return this.templateList;
        }

        /// <summary>
        /// Sets to success status.
        /// </summary>
        public void SetSuccess()
        {
            // Flags are set before the callback so the handler sees the final state.
            isDone = true;
            isSuccess = true;

            DoCallback();
        }

        /// <summary>
        /// Sets to error status.
        /// </summary>
        /// <param name="errorMessage">Error message of unsuccessful execution.</param>
        public void SetError(string errorMessage)
        {
            this.isDone = true;
            this.isSuccess = false;
            this.errorMessage = errorMessage;
            // An error empties any partially filled list so callers never see part of a list.
            this.templateList.Clear();

            DoCallback();
        }

        /// <summary>
        /// Does a custom callback.
        /// </summary>
        private void DoCallback()
        {
            callback?.Invoke(this);
        }
    }
}
