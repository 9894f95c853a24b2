using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MELMELIA.Common;
using MELMELIA.Win32;


namespace MELMELIA.DotNetPorts
{
    /// <summary>
    /// Displays information and receives input from a user. The dialog box can contain text, buttons, and icons.
    /// </summary>
    public class TaskDialog : IWin32Window
    {
        /// <summary>
        /// This holds the page currently shown. The page drives display through
        /// DisplayPageInDialog.
        /// </summary>
        internal TaskDialogPage CurrentPage { get; set; }
        internal IntPtr OwnerHandle { get; }
        internal TaskDialogStartupLocation StartupLocation { get; }

        #region Public API

        /// <summary>
        /// Handle stays IntPtr.Zero until the native dialog window exists and after it closes. The
        /// Zero checks below rely on this.
        /// </summary>
        public IntPtr Handle { get; internal set; }

        /// <summary>
        /// Construction goes only through ShowDialog or derived types, so every instance is tied to
        /// exactly one displayed page.
        /// </summary>
        private protected TaskDialog(IntPtr ownerHandle, TaskDialogStartupLocation startupLocation)
        {
            OwnerHandle = ownerHandle;
            StartupLocation = startupLocation;
        }

        /// <summary>
        /// Close sends TdmClickButton with zero wParam and lParam to simulate a button click, and
        /// it does nothing if the dialog is not showing.
        /// </summary>
        public void Close()
        {
            if (Handle != IntPtr.Zero)
            {
                User.SendMessage(Handle, WindowsMessage.TdmClickButton, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public static TaskDialogButton ShowDialog(TaskDialogPage page, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner)
        {
            // IntPtr.Zero as the owner makes this a top-level dialog with no owner window.
            return ShowDialog(IntPtr.Zero, page, startupLocation);
        }

        /// <summary>
        /// Runs the dialog box with an owner specified by the handle to a native window and the specified button as the result button of the dialog box.
        /// </summary>
        /// <param name="hwndOwner">The handle of the owner window. If null, this task dialog is a top level task dialog.</param>
        /// <param name="page">TaskDialogPage object containing settings of this TaskDialog object. Cannot be null.</param>
        /// <param name="startupLocation">Use this to specify this dialog should be positioned at the owner window's center or the screen's center.</param>
        /// <returns>TaskDialogResult object representing the return value from this dialog.</returns>
        public static TaskDialogButton ShowDialog(IntPtr hwndOwner, TaskDialogPage page, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner)
        {
            // The page is checked before a dialog object exists. A null page therefore fails
            // before anything native is created.
            Guard.AgainstNull(page, nameof(page));
            TaskDialog dlg = new TaskDialog(hwndOwner, startupLocation);
            return page.DisplayPageInDialog(dlg);
        }

        /// <summary>
        /// Runs the dialog box with an owner window and the specified button as the result button of the dialog box.
        /// </summary>
        /// <param name="owner">The owner window. If null, this task dialog is a top level task dialog.</param>
        /// <param name="page">TaskDialogPage object containing settings of this TaskDialog object. Cannot be null.</param>
        /// <param name="startupLocation">Use this to specify this dialog should be positioned at the owner window's center or the screen's center.</param>
        /// <returns>TaskDialogResult object representing the return value from this dialog.</returns>
        public static TaskDialogButton ShowDialog(IWin32Window owner, TaskDialogPage page, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner)
        {
            // Unlike the handle overload, a null owner throws here even though the documentation
            // describes null as meaning top-level. Callers who want no owner should use the handle
            // overload instead.
            Guard.AgainstNull(owner, nameof(owner));
            return ShowDialog(owner.Handle, page, startupLocation);
        }

        internal virtual void SendMessageToDialog(WindowsMessage msg, IntPtr wParam, IntPtr lParam)
        {
            // Avoid sending messages to a closed dialog.
            if (Handle != IntPtr.Zero)
            {
                User.SendMessage(Handle, msg, wParam, lParam);
            }
        }
        #endregion
    }
}
