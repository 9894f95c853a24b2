using System;
using System.Windows.Forms;

namespace MELMELIA.Controls.Threading
{
    public static class IUiInvokerExtensions
    {
        /// <summary>
        /// Sends the action to the UI thread if required, waiting for it to complete.
        /// </summary>
        public static void SendIfRequired(this IUiInvoker uiInvoker,
            Action action)
        {
            // On the UI thread the action runs directly, which avoids sending back to the same
            // thread.
            if (uiInvoker.InvokeRequired)
            {
                uiInvoker.Send(action);
                return;
            }

            action();
        }

        /// <summary>
        /// Sends the given action to the UI thread if required, waiting for it to complete,
        /// returning the return value of the action.
        /// </summary>
        public static T SendIfRequired<T>(this IUiInvoker uiInvoker,
            Func<T> action)
        {
            // Same rule as the void overload: inline on the UI thread, otherwise a blocking Send
            // that returns the result.
            if (!uiInvoker.InvokeRequired)
            {
                return action();
            }

            return uiInvoker.Send(action);
        }

        /// <summary>
        /// Posts the given action to the UI context if required, otherwise runs it directly.
        /// </summary>
        public static void PostIfRequired(this IUiInvoker uiInvoker,
            Action action)
        {
            // Off the UI thread the action is queued and this returns at once; on it, the action
            // runs synchronously before returning.
            if (uiInvoker.InvokeRequired)
            {
                uiInvoker.Post(action);
                return;
            }

            action();
        }
    }
}
