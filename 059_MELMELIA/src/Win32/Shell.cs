using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Win32
{
    public static class Shell
    {
        public const int MaxPath = 260;

        [DllImport("shell32.dll", SetLastError = true)]
        private static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        [DllImport("shell32.dll", PreserveSig = false)]
        public static extern void SHQueryUserNotificationState(out QueryUserNotificationState pquns);

        public static string[] CommandLineToArgs(string commandLine)
        {
            Guard.AgainstNull(commandLine, nameof(commandLine));
            commandLine = commandLine.Trim();
            // A blank line returns no arguments without calling the native splitter, which would
            // return the executable path for an empty string.
            if (commandLine.Length == 0)
                return Array.Empty<string>();

            IntPtr ptrToSplitArgs = CommandLineToArgvW(commandLine, out int numberOfArgs);
            if (ptrToSplitArgs == IntPtr.Zero)
                throw new Win32Exception();

            try
            {
                string[] splitArgs = new string[numberOfArgs];
                for (int i = 0; i < splitArgs.Length; i++)
                {
                    // The native block starts with numberOfArgs string pointers, each pointing
                    // into the same block.
                    IntPtr ptrToArg = Marshal.ReadIntPtr(ptrToSplitArgs, i * IntPtr.Size);
                    splitArgs[i] = Marshal.PtrToStringUni(ptrToArg);
                }
                return splitArgs;
            }
            finally
            {
                // A single free releases the pointer table and every string, which is why each
                // argument is copied first.
                Marshal.FreeHGlobal(ptrToSplitArgs);
            }
        }
    }

    public static class ShowWindowCommandExtensions
    {
        /// <summary>
        /// Any command other than these three maps to Normal, so converting back does not always
        /// give the original command.
        /// </summary>
        public static FormWindowState ToWindowState(this ShowWindowCommand flags) =>
            flags switch
            {
                ShowWindowCommand.Normal => FormWindowState.Normal,
                ShowWindowCommand.ShowMinimized => FormWindowState.Minimized,
                ShowWindowCommand.Maximize => FormWindowState.Maximized,
                _ => FormWindowState.Normal,
            };

        public static ShowWindowCommand ToShowWindowCommand(this FormWindowState windowState) =>
            windowState switch
            {
                FormWindowState.Normal => ShowWindowCommand.Normal,
                FormWindowState.Maximized => ShowWindowCommand.Maximize,
                FormWindowState.Minimized => ShowWindowCommand.ShowMinimized,
                _ => ShowWindowCommand.Normal,
            };
    }
}
