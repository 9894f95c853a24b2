/*
 * Opens modal windows for view models and task dialogs, returning the user's result.
 */
using static Melnotro.ActiveBOM.Server.Common.TaskDialog;
using Melnotro.Dxp.Interfaces;

namespace Melnotro.ActiveBOM.Server.Dialogs.Core
{
    public interface IDialogService
    {
        bool? ShowModalWindowFor(object viewModel);
        SelectionOption ShowTaskDialog(Common.TaskDialog.Options options);
    }
}
