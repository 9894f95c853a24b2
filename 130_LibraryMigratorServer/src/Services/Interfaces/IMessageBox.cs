/*
 * Shows an error text to the user; the implementation supplies the caption.
 */
namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMessageBox
    {
        #region Public methods

        void ShowError(string text);

        #endregion Public methods
    }
}
