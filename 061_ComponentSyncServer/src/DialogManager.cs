/*
 * Shows the plugin's modal dialogs: column selection, scheduler, account password and three
 * OK/Cancel warning confirmations. Each method blocks until its window closes and reduces the
 * outcome to a bool or an out value. The confirmations share one helper that builds a warning
 * icon, an OK button labelled by the caller and a Cancel button. It shows them through
 * DialogService in a fixed, centered window.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using Melnotro.Controls.Wpf.Converters;
using Melnotro.Controls.Wpf.Dialogs;
using ComponentSync.Server.Resources;
using ComponentSync.Server.ViewModels;
using ComponentSync.Server.Views;
using DXP;

namespace ComponentSync.Server
{
    public class DialogManager : IDialogManager
    {
        public void DisplaySelectColumnsDialog(IEnumerable<ColumnVisibilityViewModel> columnVisibilityViewModels)
        {
            Melnotro.Controls.Wpf.SelectColumns.ShowDialog(columnVisibilityViewModels);
        }

        public void DisplaySchedulerDialog(SchedulerViewModel schedulerViewModel)
        {
            // The scheduler view model becomes the window's DataContext, which is what lets
            // SchedulerWindow subscribe to its close request and call its Initialize on load.
            var window = new SchedulerWindow { DataContext = schedulerViewModel };
            window.ShowDialog();
        }

        /// <summary>
        /// securePassword stays null unless the dialog closes with DialogResult true. ShowDialog
        /// returns bool?, so both false and null count as cancel. The password is read from the
        /// view model, which AccountPasswordWindow fills when its button is clicked.
        /// </summary>
        public bool DisplayAccountPasswordDialog(out SecureString securePassword)
        {
            securePassword = null;
            var viewModel = new AccountPasswordViewModel();
            bool result = new AccountPasswordWindow { DataContext = viewModel }.ShowDialog() == true;
            if (result)
            {
                securePassword = viewModel.Password;
            }
            return result;
        }

        public bool DisplayChangeDestinationConfirmation()
        {
            return DisplayWarningWithOkCancelButtons(LocalizedStrings.ChangingDestinationConfirmationWindowTitle,
                LocalizedStrings.ChangingDestinationConfirmationWindowMessage, LocalizedStrings.Button_Change);
        }

        public bool DisplayRemoveMultipleSchedulesConfirmation()
        {
            return DisplayWarningWithOkCancelButtons(LocalizedStrings.SchedulerWindow_Warning_Caption_MoreThanOneTaskCreated,
                LocalizedStrings.SchedulerWindow_Warning_Text_MoreThanOneTaskCreated, LocalizedStrings.Button_Remove);
        }

        public bool DisplayRemoveIncompatibleScheduleConfirmation()
        {
            // The host product name fills the placeholder in the localized incompatible-task
            // message.
            string applicationName = GlobalVars.Client.GetProductName();
            return DisplayWarningWithOkCancelButtons(LocalizedStrings.SchedulerWindow_Warning_Caption_IncompatibleTask,
                string.Format(LocalizedStrings.SchedulerWindow_Warning_Text_IncompatibleTask0, applicationName),
                LocalizedStrings.Button_Remove);
        }

        /// <summary>
        /// Returns true only when the OK result comes back; Cancel, or closing the window any other
        /// way, gives false.
        /// </summary>
        private bool DisplayWarningWithOkCancelButtons(string caption, string text, string okButtonText)
        {
            var warningIconPath = new MessageBoxIconToPathConverter().Convert(MessageBoxImage.Exclamation, null, null,
                null);
            var buttons = new[]
            {
                new DialogButtonViewModel
                {
                    // OK is the default button, so pressing Enter confirms the warning.
                    IsDefault = true,
                    Title = okButtonText,
                    Result = DialogResult.OK
                },
                new DialogButtonViewModel
                {
                    IsDefault = false,
                    Title = LocalizedStrings.Button_Cancel,
                    Result = DialogResult.Cancel
                }
            };
            var informationDialog = new InformationDialogViewModel(warningIconPath, text);
            return DialogService.ShowDialog(caption, informationDialog, SetupWindow, buttons) == DialogResult.OK;
        }

        private void SetupWindow(System.Windows.Window window)
        {
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.MaxWidth = 540;
        }
    }
}
