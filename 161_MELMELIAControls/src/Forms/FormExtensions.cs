/*
 * Lets callers run an action through an XJForm's modal-dialog wrapper without checking the form
 * type. A plain Form, or a null form, just runs the action directly.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELMELIA.Controls.Forms
{
    public static class FormExtensions
    {
        public static void InvokeWithModalDialogs(this Form form, Action action)
        {
            if (form is XJForm modalForm)
            {
                modalForm.InvokeWithModalDialogs(action);
            }
            else
            {
                action();
            }
        }

        public static async Task InvokeWithModalDialogsAsync(this XJForm form, Func<Task> action)
        {
            // A null form runs the action unwrapped, which matches the synchronous overload, where
            // a null form fails the type test.
            if (form != null)
            {
                await form.InvokeWithModalDialogsAsync(action).ConfigureAwait(false);
            }
            else
            {
                await action().ConfigureAwait(false);
            }
        }    }
}
