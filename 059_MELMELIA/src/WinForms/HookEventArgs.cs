/*
 * Immutable event data holding a hook code and the raw wParam and lParam values exactly as they
 * were passed to the constructor.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Win32;
using static MELMELIA.Win32.HookCode;

namespace MELMELIA.WinForms
{
    public class HookEventArgs : EventArgs
    {
        public HookCode HookCode { get; }
        public UIntPtr WParam { get; }
        public UIntPtr LParam { get; }

        public HookEventArgs(HookCode nCode, UIntPtr wParam, UIntPtr lParam) {
            HookCode = nCode;
            WParam = wParam;
            LParam = lParam;
        }
    }
}
