namespace Melnotro.VersionControl.DomainServices.Notification
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contracts.Interfaces.Notification;
    using Contracts.Models.Notification;
    using RT_ClientServerInterface;

    public class NotificationService : INotificationService
    {
        /// <summary>
        /// Identify that document object should be refreshed
        /// </summary>
        /// <param name="code">Notification code</param>
        /// <param name="fileNames">This data is related to notification (can be empty string)</param>
        /// <param name="fileNamesExt">This data is unrelated to notification (can be empty string)</param>
        /// <param name="projectGuid">Vcs project GUID</param>
        public INotification CreateVcsNotification(int code, IEnumerable<string> fileNames, IEnumerable<string> fileNamesExt = null, string projectGuid = "")
        {
            return CreateVcsNotification(code, EnumerableToString(fileNames), (fileNamesExt != null) ? EnumerableToString(fileNamesExt) : "", projectGuid);
        }

        public INotification CreateVcsNotification(int code, RT_VCSFileNames.IVcsFileNames fileNames, RT_VCSFileNames.IVcsFileNames fileNamesExt = null, string projectGuid = "")
        {
            // Reads items by index from zero up to GetCount; fileNames must not be null.
            return CreateVcsNotification(code, EnumerableToString(Enumerable.Range(0, fileNames.GetCount()).Select(fileNames.GetItems)), (fileNamesExt != null) ? EnumerableToString(Enumerable.Range(0, fileNamesExt.GetCount()).Select(fileNamesExt.GetItems)) : "", projectGuid);
        }

        public INotification CreateVcsNotification(int code, string fileNamesAsString, string fileNamesExtAsString = "", string projectGuid = "")
        {
            return new VcsNotification(code, fileNamesAsString, fileNamesExtAsString, projectGuid);
        }

        private string EnumerableToString(IEnumerable<string> fileNames)
        {
            return string.Join(Environment.NewLine, fileNames);
        }
    }
}
