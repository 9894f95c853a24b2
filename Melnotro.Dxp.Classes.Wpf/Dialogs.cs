using System;

namespace Melnotro.Dxp.Classes.Wpf
{
    /// <summary>
    /// View model of a host dialog: setting DialogResult tells the dialog to close with that result.
    /// </summary>
    public interface IDialogViewModel
    {
        bool? DialogResult { get; set; }

        event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet;
    }

    public class WpfServerDialogResultArgs : EventArgs
    {
        public WpfServerDialogResultArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; }
    }
}
