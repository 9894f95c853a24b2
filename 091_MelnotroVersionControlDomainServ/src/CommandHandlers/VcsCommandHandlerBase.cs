/*
 * Base class for the version-control command handlers, holding five injected services and offering
 * helpers that derived handlers call. Refresh hands a project and its files to the background
 * service for invalidation. Every SendNotification overload builds a notification through the
 * notification service and broadcasts it through the client. The remaining helpers are guard
 * checks: a Shift-key test against the project's command options, an editor licence check, and a
 * write-access prompt.
 */
using Melnotro.VersionControl.Contracts.Enumerations.Notification;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using static Melnotro.VersionControl.Contracts.IoC;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.VersionControl.DomainServices.CommandHandlers
{
    public abstract class VcsCommandHandlerBase
    {
        protected IVcsBackgroundService BackgroundService { get; private set; }
        protected INotificationService NotificationService { get; private set; }
        protected IClient Client { get; private set; }
        protected IFileSystemService FileSystemService { get; private set; }
        protected IUIService UIService { get; private set; }

        public VcsCommandHandlerBase(IVcsBackgroundService backgroundService, INotificationService notificationService, IClient client, IUIService uiService, IFileSystemService fileSystemService)
        {
            this.BackgroundService = backgroundService;
            this.NotificationService = notificationService;
            this.Client = client;
            this.FileSystemService = fileSystemService;
            this.UIService = uiService;
        }

        /// <summary>
        /// A null project is ignored silently; otherwise the background service is asked to
        /// invalidate the state of the given files.
        /// </summary>
        public void Refresh(IVcsProject vcsProject, IVcsFileNames fileNames)
        {
            if (vcsProject == null) return;

            this.BackgroundService.Invalidate(vcsProject, fileNames);
        }

        protected void SendNotification(int code, IVcsFileNames fileNames, string projectGuid = "")
        {
            // The null is cast so the compiler picks the CreateVcsNotification overload that takes
            // a second IVcsFileNames list.
            InternalSendNotification(NotificationService.CreateVcsNotification(code, fileNames, (IVcsFileNames)null, projectGuid));
        }

        protected void SendNotification(int code, IVcsFileNames fileNames, IVcsFileNames fileNamesEx, string projectGuid = "")
        {
            InternalSendNotification(NotificationService.CreateVcsNotification(code, fileNames, fileNamesEx, projectGuid));
        }

        protected void SendNotification(int code, string fileNames, string projectGuid = "")
        {
            InternalSendNotification(NotificationService.CreateVcsNotification(code, fileNames, "", projectGuid));
        }

        protected void SendNotification(int code, IEnumerable<string> fileNames, string projectGuid = "")
        {
            // The cast to IEnumerable<string> chooses the list-of-strings overload, leaving the
            // second list empty.
            InternalSendNotification(NotificationService.CreateVcsNotification(code, fileNames, (IEnumerable<string>)null, projectGuid));
        }

        protected bool CanExecuteCommand(IVcsProject project, TVcsCommand command)
        {
            // Because && binds tighter than ||, the command may run when no Shift key is down, or
            // when the project reports options 0 for it. With Shift held and nonzero options, the
            // result is false.
            var result = !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) || project.GetCommandOptions(command) == 0;
            return result;
        }

        protected bool CheckUsingEditorLicense()
        {
            return DXP.Utils.CheckUsingEditorLicense(Container.Resolve<IServerSecurity>());
        }

        protected bool CheckWriteAccessRights(IVcsProject vcsProject)
        {
            // Any state other than WriteAccessRead passes without a prompt. A read-only project
            // proceeds only if the user clicks OK.
            if (vcsProject.GetProject().DM_WriteAccessState() != TWriteAccessState.WriteAccessRead)
                return true;
            else
            {
                return Melnotro.Controls.Wpf.MessageBox.Show("Only local commit can be performed, but data will not be sent to the server and become available to others. Are you sure you want to proceed?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;
            }
            
        }

        /// <summary>
        /// All SendNotification overloads meet here, so every notification goes out through the
        /// client broadcast.
        /// </summary>
        private void InternalSendNotification(INotification notification)
        {
            Client.BroadcastNotification(notification);
        }
    }
}
