using System;

namespace Melnotro.Controls.Wpf.Dialogs
{
    /// <summary>
    /// A dialog content's view model that can ask the dialog to close as accepted (e.g. on a double click).
    /// </summary>
    public interface IDialogEventsProvider
    {
        event Action DialogAcceptRequested;
    }
}
