using System;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>A request to open the options dialog at a page, over a window.</summary>
    public class OptionsDialogRequestedEventArgs : EventArgs
    {
        public OptionsDialogRequestedEventArgs(OptionsDialogPages page, IWin32Window owner)
        {
            Page = page;
            Owner = owner;
        }

        public OptionsDialogPages Page { get; }

        public IWin32Window Owner { get; }
    }

    /// <summary>Tells that the output fonts set in the options changed.</summary>
    public class FontChangedEventArgs : EventArgs
    {
    }
}
