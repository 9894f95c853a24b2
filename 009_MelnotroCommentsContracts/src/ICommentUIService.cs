using Melnotro.Comments.Contracts.Model;
using RT_ClientServerInterface;
using DXP;

namespace Melnotro.Comments.Contracts
{
    /// <summary>
    /// Creates the comments panel and opens, moves and closes the comment dialogs.
    /// </summary>
    public interface ICommentUIService
    {
        /// <summary>
        /// Create the comments panel.
        /// </summary>
        /// <returns>
        /// Returns the comments panel.
        /// </returns>
        ServerPanelForm CreateCommentPanel();

        /// <summary>
        /// Shows the comment dialog.
        /// </summary>
        /// <param name="commentThread">The comment thread to view.</param>
        /// <param name="x">The x coordinate of the top-left corner of the dialog.</param>
        /// <param name="y">The y coordinate of the top-left corner of the dialog.</param>
        void ShowCommentDialog(CommentThread commentThread, int x, int y);

        /// <summary>
        /// Shows the create thread dialog.
        /// </summary>
        /// <param name="commentThread">The comment thread to create.</param>
        /// <param name="x">The x coordinate of the top-left corner of the dialog.</param>
        /// <param name="y">The y coordinate of the top-left corner of the dialog.</param>
        void ShowCreateThreadDialog(CommentThread commentThread, int x, int y);

        /// <summary>
        /// Shows the Notification Settings dialog.
        /// </summary>
        void ShowNotificationSettingsDialog();

        /// <summary>
        /// Moves the active dialog
        /// </summary>
        /// <param name="x">The x coordinate of the top-left corner of the dialog.</param>
        /// <param name="y">The y coordinate of the top-left corner of the dialog.</param>
        void MoveActiveDialog(int x, int y);

        /// <summary>
        /// Closes the active dialog.
        /// </summary>
        void CloseActiveDialog();
    }
}
