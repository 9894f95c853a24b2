/*
 * Requests an options dialog page for an owner window; OptionsDialogRequested carries such
 * requests.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public interface IOptionsDialog
    {
        event EventHandler<OptionsDialogRequestedEventArgs> OptionsDialogRequested;

        void RequestOptionsDialog(OptionsDialogPages pageType, IWin32Window owner);
    }
}
