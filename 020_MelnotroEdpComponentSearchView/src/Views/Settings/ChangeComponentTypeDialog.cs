/*
 * Shows a modal picker of component types and returns the chosen type's GUID through an out
 * parameter. Services come from a new ViewContainer, a view model is built around the current type
 * GUID, and its tree is reloaded before the dialog opens. The dialog accepts only while a single
 * category is selected; on acceptance that category's GUID is returned with true, and otherwise
 * the result is false with an empty string.
 */
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.ComponentSearch.ServerWrapper;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.Search.Common.Interfaces;
using System;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    public class ChangeComponentTypeDialog
    {
        private static string dialogSettingName = "EDesignData.Dlg.FormComponentTypeEditor";
        private static string regSettingKeyFormat = "HKEY_CURRENT_USER\\{0}\\Forms\\TEditComponentTypeForm";

        public static bool ShowDialog(string currentComponentTypeGuid, out string newComponentTypeGuid)
        {
            // Set first so a cancelled dialog leaves an empty string, not an unassigned value.
            newComponentTypeGuid = string.Empty;
            var viewContainer = new ViewContainer();
            var optionManager = viewContainer.Resolve<IComponentSearchOptionsManager>();
            var conn = viewContainer.Resolve<IAfsConnectionsProvider>();
            var fact = viewContainer.Resolve<IComponentSettingsServerInteractionFactory>();

            var control = new ComponentTypesSettings();
            var viewModel = ComponentTypesSettingsViewModel.CreateModelForChangeTypeDialog(conn, fact, currentComponentTypeGuid);
            control.DataContext = viewModel;
            // Its return value is ignored; ShowDialog goes on to open the dialog without waiting
            // on it.
            viewModel.ReloadTreeDataAsync();

            var additionalDialogContent = new GoToPreferencesControl();
            // The lambda enables acceptance only while SingleSelectedCategory is set, and the
            // registry path is built by the options manager from the format string.
            var result = DialogContentPresenter.Show(control, "Choose component type", optionManager.ComposeRegistryPathForKey(regSettingKeyFormat), 400, 600, false,
                new HelpWindowDecorator(dialogSettingName), () => viewModel.SingleSelectedCategory != null,
                additionalDialogContent: additionalDialogContent,
                showAdditionalDialogSeparator: true);

            if (result)
            {
                // The null-conditional yields null if no single category is selected when the
                // result is read.
                newComponentTypeGuid = viewModel.SingleSelectedCategory?.Guid;
                return true;
            }

            return false;
        }
    }
}
