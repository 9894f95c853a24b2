using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public static partial class Website
    {
        /// <summary>Opens the address in the default web browser; a failure is reported in a message box over the window.</summary>
        public static void Open(Uri uri, IWin32Window window)
        {
            try
            {
                Process.Start(uri.AbsoluteUri);
            }
            catch (Exception e) when (e is Win32Exception || e is FileNotFoundException)
            {
                DialogBoxHelper.Show(() => MessageBox.Show(window, $"Could not open {uri}:\n{e.Message}", "Open Website",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning));
            }
        }
    }
}
