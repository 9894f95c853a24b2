/*
 * Internal contract with a single Cancel method that takes no arguments.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces
{
    interface ICancelable
    {
        void Cancel();
    }
}
