/*
 * Lets the user choose which comments trigger notifications for the current project. On
 * construction it reads the current provider's CommentsFilter and defaults to AllInboundComments
 * when there is no provider or filter. The update command writes the choice into that same
 * settings object and closes the dialog.
 */
using System.Windows.Input;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.Contracts;
using Melnotro.Controls.Wpf;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.UI.ViewModels
{
    public class NotificationSettingsDialogViewModel : DialogViewModel
    {
        /// <summary>
        /// Reference to the provider's own settings object, so assigning to it changes the filter
        /// that provider returns; nothing here saves it elsewhere.
        /// </summary>
        private Contracts.Model.UserSettings model;
        private NotificationsFilter notificationsFrom;

        public NotificationSettingsDialogViewModel(IClosable dialogView, ICommentServiceInternal commentServiceInternal, ICommentDocumentService commentDocumentService, IUserManagerService userManagerService)
            : base(dialogView, commentServiceInternal, commentDocumentService, userManagerService)
        {
            UpdateNotificationSettingsCommand = new SimpleCommand(OnUpdateNotificationSettings);
            ApplyFilterValueFromSettings();
        }

        private void ApplyFilterValueFromSettings()
        {
            model = CommentServiceInternal.GetProvider(CommentServiceInternal.CurrentProject)?.CommentsFilter;
            NotificationsFrom = model?.NotificationFrom ?? NotificationsFilter.AllInboundComments;
        }

        public ICommand UpdateNotificationSettingsCommand { get; }

        private void OnUpdateNotificationSettings()
        {
            // Without a settings object the choice is discarded, but the dialog still closes.
            if (model != null)
            {
                model.NotificationFrom = NotificationsFrom;
            }
            CloseDialog();
        }

        public NotificationsFilter NotificationsFrom
        {
            get => notificationsFrom;
            set => Set(ref notificationsFrom, value);
        }
    }
}
