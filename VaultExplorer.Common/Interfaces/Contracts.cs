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

        /// <summary>The folder of a search: its items are the ones the filter finds.</summary>
        void SetState(IEDMS_Vault vault, IULB_Folder folder, IEDM_SearchFilter filter);
        VaultExplorer.Common.Entities.SDK.FolderEntities.FolderDetailsFrame FolderDetailsFrame { get; set; }
        IFolderDetailsHeaderView HeaderView { get; }
        /// <summary>Raised when the user changes how the items are browsed (the frame's options).</summary>
        event EventHandler OnBrowseOptionsChanged;
        void ShowEmptyMessage(bool show);
        /// <summary>Keeps the browse options the user set in the frame for the filter (by its GUID).</summary>
        void SaveUserDefinedBrowseItemsOptions(IEDM_SearchFilter filter);
        IULB_Item GetSelectedItem { get; }
        IInterfaceList GetSelectedItems { get; }
        IULB_ItemRevision GetSelectedRevision { get; }
        IInterfaceList GetSelectedRevisions { get; }
    }

    public interface IRevisionDetailsView
    {
        IULB_ItemRevision Revision { get; }
        void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision);

        VaultExplorer.Common.Entities.SDK.RevisionEntities.RevisionDetailsFrame DetailsFrame { get; set; }
        void ShowEmptyMessage(bool show);
        /// <summary>Shows the aspects (views) for the content type of the notification's revision.</summary>
        void UpdateUI(System.Collections.Generic.IEnumerable<VaultExplorer.Common.Framework.AspectViewInfo> viewInfos, string contentTypeGUID, VaultExplorer.Common.NotificationEntities.VaultNotification notification);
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
        void ShowMessage(string message);
        /// <summary>Asks the question with No as the default answer; true for Yes.</summary>
        bool ConfirmNoYes(string message);
        void ShowWarningMessage(string message, string details);
        /// <summary>Asks No/Yes with a note of at most maxNoteLength characters; true for Yes.</summary>
        bool ConfirmNoYesWithNote(string message, string notePrompt, out string note, int maxNoteLength);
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
