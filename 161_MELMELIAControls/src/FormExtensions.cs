using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    public static class FormExtensions
    {
        /// <summary>
        /// Centres the dialog on the parent and shows it modeless, owned by the parent.
        /// </summary>
        public static void ShowCenteredInParent(this Form dialog, Control parent)
        {
            // A top-level parent's Location is already in screen coordinates. Example: a parent at
            // (100,100) sized 400x300 with a 200x100 dialog puts the dialog at (200,200).
            var parentLocation = parent.Parent == null ? parent.Location : parent.Parent.PointToScreen(parent.Location);

            dialog.Location = new Point(parentLocation.X + parent.Size.Width / 2 - dialog.Size.Width / 2,
                parentLocation.Y + parent.Size.Height / 2 - dialog.Size.Height / 2);
            // Manual is required, otherwise Show applies the default start position and ignores
            // Location.
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Show(parent);
        }

        /// <summary>
        /// Helper method when calling Invoke on a form the dialogs also need to be invoked on the same thread as the
        /// parent form as otherwise focus won't work correctly in tabbed docking mode.  This method just invokes the calling
        /// method on the same thread as the parent form before calling the action which will create the dialogs.
        /// </summary>
        /// <param name="form">The form who's invoke is going to be used</param>
        /// <param name="action">An action that invokes a method that creates the dialogs which should be shown in modally</param>
        public static void InvokeWithModalDialogs(this Form form, System.Action action)
        {
            // Any other form, or null, runs the action directly on the calling thread.
            if (form is XJForm xjForm)
            {
                xjForm.InvokeWithModalDialogs(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Helper method when calling Invoke on a form the dialogs also need to be invoked on the same thread as the
        /// parent form as otherwise focus won't work correctly in tabbed docking mode.  This method just invokes the calling
        /// method on the same thread as the parent form before calling the action which will create the dialogs.
        /// </summary>
        public static async Task InvokeWithModalDialogsAsync(this XJForm form, System.Func<Task> action)
        {
            if (form is XJForm parentForm)
            {
                // With ConfigureAwait(false), whatever follows may resume on a thread-pool thread,
                // not the UI thread.
                await parentForm.InvokeWithModalDialogsAsync(action).ConfigureAwait(false);
            }
            else
            {
                await action().ConfigureAwait(false);
            }
        }
    }
}
