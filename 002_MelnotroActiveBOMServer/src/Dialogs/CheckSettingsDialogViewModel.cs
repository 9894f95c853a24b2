/*
 * Dialog view model titled "BOM Checks" whose only content is a checking settings view model,
 * built once from the allowance delegate the caller supplies.
 */
namespace Melnotro.ActiveBOM.Server.Dialogs
{
    #region CheckSettingsDialogViewModel

    public class CheckSettingsDialogViewModel : BOM.Common.UI.Dialogs.Core.DialogViewModelBase
    {
        public override string Title { get; } = "BOM Checks";

        public ActiveBOM.Server.ViewModels.Checking.CheckSettingsViewModel Settings { get; }

        public CheckSettingsDialogViewModel(
            ActiveBOM.Server.ViewModels.Checking.GetBomCheckAllowanceDelegate getBomCheckAllowance)
        {
            // The delegate is passed through unchanged, and the dialog holds no other state.
            Settings = new ActiveBOM.Server.ViewModels.Checking.CheckSettingsViewModel(getBomCheckAllowance);
        }
    }

    #endregion
}
