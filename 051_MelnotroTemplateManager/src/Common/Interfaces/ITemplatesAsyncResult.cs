using RT_CommonInterfaces;

namespace Melnotro.TemplateManager.Common.Interfaces
{
    /// <summary>
    /// An interface that defines the the contract between the object that holds the templates
    /// asynchronous operation result and the actual operation result.
    /// </summary>
    public interface ITemplatesAsyncResult
    {
        /// <summary>
        /// True once the asynchronous operation has finished, whether it succeeded or failed.
        /// </summary>
        bool IsDone();
        bool IsSuccess();
        string ErrorMessage();
        /// <summary>
        /// Cancels the pending callback of the operation.
        /// </summary>
        void CancelCallback();
        /// <summary>
        /// Templates that the operation produced.
        /// </summary>
        IInterfaces TemplateList();
    }
}
