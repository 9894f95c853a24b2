/*
 * Supplies the part-request UI with a session handle, the URLs for attachment download and upload,
 * and browsable part items.
 */
namespace Plugins.PartRequests.Wpf
{
    using System.Collections.Generic;

    using VaultExplorer.Common.Classes;

    public interface IPartRequestDataProvider
    {
        string GetCurrentSessionHandle();

        string GetDownloadAttachmentURL(string attachmentGuid);

        string GetBeginUploadAttachmentURL();

        string GetUploadAttachmentURL();

        IEnumerable<StringItemWithID> BrowsePartItems();
    }
}
