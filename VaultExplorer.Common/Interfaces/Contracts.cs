using System;

namespace VaultExplorer.Common.Interfaces
{
    /// <summary>
    /// A view the explorer places in one of its panes; Content is the UI element itself.
    /// </summary>
    public interface IView
    {
        object ViewContent { get; }
    }

    /// <summary>
    /// Gives the explorer the main view (folder details above, revision details below) of a pane.
    /// </summary>
    public interface IFolderViewPlugin
    {
        IFolderViewMain GetView(string id);
    }

    public interface IFolderViewMain : IView
    {
        UI.IFolderDetailsView FolderDetailsView { get; }
        UI.IRevisionDetailsView RevisionDetailsView { get; }
        void HideRevisionDetails();
        void ShowRevisionDetails();
        void ShowHideRevisionDetails();
    }
}

namespace VaultExplorer.Common.Interfaces.UI
{
    /// <summary>
    /// A search field or parameter that can take the keyboard focus.
    /// </summary>
    public interface IFocusable
    {
        bool IsFocused { get; set; }
    }

    public interface IFolderDetailsView
    {
        string Id { get; set; }
        IEDMS_Vault Vault { get; }
        IULB_Folder Folder { get; }
        void SetState(IEDMS_Vault vault, IULB_Folder folder);
    }

    public interface IRevisionDetailsView
    {
        IULB_ItemRevision Revision { get; }
        void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision);
    }
}

namespace VaultExplorer.Common.Interfaces.Services
{
    /// <summary>
    /// Messages and choices put to the user (the explorer exports it).
    /// </summary>
    public interface IUserInteractionService
    {
        void ShowErrorMessage(string message);
        void ShowWarningMessage(string message, string details);
        bool SelectFolderSafe(string title, out string folder);
        /// <summary>
        /// Runs the action; a path too long for the file system is reported to the user instead of thrown.
        /// </summary>
        void InvokedWithoutPathTooLongException(Action action, bool showError);
    }

    public interface IUiService
    {
        void ShowDocumentsDownloadedDialog(string folder, bool notAllDownloaded);

        /// <summary>Where on the screen the element (a button the user clicked) is.</summary>
        System.Windows.Point GetScreenPosition(object element);
    }
}

namespace VaultExplorer.Common.Interfaces
{
    /// <summary>A grid row that knows its item's content type.</summary>
    public interface IContentTypeGUIDProvider
    {
        string ContentTypeGUID { get; }
    }
}

namespace VaultExplorer.Common.Interfaces.IDataProviders
{
    /// <summary>A view the explorer can ask to read its data again.</summary>
    public interface IRefreshable
    {
        void Refresh();
    }
}
