/*
 * Extends the options dialog with test output and log viewer fonts, and FontChanged notification
 * via NotifyFontChanged.
 */
using System;
using System.Drawing;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public interface IOptionsDialogFonts : IOptionsDialog
    {
        event EventHandler<FontChangedEventArgs> FontChanged;

        void NotifyFontChanged();

        bool IsHandled { get; }

        Font TestOutputFont { get; }

        Font LogFileViewerFont { get; }
    }
}
