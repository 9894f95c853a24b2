/*
 * Wraps message box arguments in a dialog-box state whose result is a Windows Forms DialogResult.
 * Instances come only from two factory methods: one for a synchronous box and one that also passes
 * a continuation for the result task.
 */
using System;
using System.Threading.Tasks;
using MELMELIA.XJEase.Runtime;

using MBxResult = System.Windows.Forms.DialogResult;

namespace MELMELIA.AppsCommon
{
    public class MessageBoxState : UiDialogBoxState<MessageBoxEventArgs, MBxResult>
    {
        private MessageBoxState(MessageBoxEventArgs e)
            : base(e)
        {
        }

        /// <summary>
        /// The continuation goes to the base state unchanged, and the base decides when it runs.
        /// </summary>
        private MessageBoxState(MessageBoxEventArgs e, Action<Task<MBxResult>> onCompletion)
            : base(e, onCompletion)
        {
        }

        public static MessageBoxState CreateSynchronous(MessageBoxEventArgs e)
        {
            return new MessageBoxState(e);
        }

        public static MessageBoxState CreateAsynchronous(MessageBoxEventArgs e, Action<Task<MBxResult>> continuation)
        {
            return new MessageBoxState(e, continuation);
        }
    }
}
