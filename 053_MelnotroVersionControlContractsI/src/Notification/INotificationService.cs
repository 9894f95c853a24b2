/*
 * Builds a version control notification from a numeric code and the affected file names. The names
 * can be given as a string, an IVcsFileNames set or a string sequence, with optional extra names
 * and a project GUID.
 */
using System.Collections.Generic;
using RT_ClientServerInterface;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.Contracts.Interfaces.Notification
{
    public interface INotificationService
    {
        INotification CreateVcsNotification(int code, string fileNamesAsString, string fileNamesExtAsString = "", string projectGuid = "");
        INotification CreateVcsNotification(int code, IVcsFileNames fileNames, IVcsFileNames fileNamesExt = null, string projectGuid = "");
        INotification CreateVcsNotification(int code, IEnumerable<string> fileNames, IEnumerable<string> fileNamesExt = null, string projectGuid = "");
    }
}
